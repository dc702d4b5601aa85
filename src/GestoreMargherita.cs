/*
 * Runs a petal-plucking game on a flower. Start takes the petals from the inspector, or else from
 * the container's children, and records each petal's local position and rotation. Each call to
 * Strappa plays a sound, adds 24 to the inventory through DataManager and hides the petal at that
 * index. At eight calls it hides the container and calls VittoriaGioco. ResetPetali restores the
 * recorded transforms, colliders and physics state, then Colora assigns each petal a random mesh.
 * ResetPetali depends on the arrays that Start fills, so Start must run first.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GestoreMargherita : MonoBehaviour
{
    public AudioClip suono;

    public Color[] colori;

    public GameObject[] petali; //Se impostati, non pesco i child del container!
    public GameObject containerPetali;

    public int strappati; //Quanti ne ho strappati finora

    private Vector3[] posizioniIniziali;
    private Quaternion[] rotazioniIniziali;

    public bool[] visibili;

    private bool tuttiNascosti;


    // Start is called before the first frame update
    void Start()
    {
        //Sistemo il container se necessario
        if (containerPetali == null) containerPetali = transform.GetChild(1).gameObject; //Se tutto è in ordine!

        // A strappati value of 8 or more set in the inspector counts as a finished game, so
        // victory fires at once.
        if (strappati < 8)
        {
            containerPetali.SetActive(true);
        }
        else
        {
            containerPetali.SetActive(false);
            GetComponent<VittoriaGiochi>().VittoriaGioco();
        }

        //Recupero petali se necessario
        if(petali == null || petali.Length == 0)
        {
            // Children are read only when the inspector array is null or empty. Their order sets
            // the indices that Strappa expects.
            petali = new GameObject[containerPetali.transform.childCount];
            for(int i=0;i<petali.Length;i++)
            {
                petali[i] = containerPetali.transform.GetChild(i).gameObject;
            }
        }

        //Rotazioni e posizioni
        posizioniIniziali = new Vector3[petali.Length];
        rotazioniIniziali = new Quaternion[petali.Length];
        // visibili is rebuilt here, so any inspector values are overwritten.
        visibili = new bool[petali.Length];

        for(int i=0;i<petali.Length;i++)
        {
            // Local values are stored so a reset puts each petal back relative to the container.
            posizioniIniziali[i] = petali[i].transform.localPosition;
            rotazioniIniziali[i] = petali[i].transform.localRotation;
            visibili[i] = true;
        }
    }

    public void ResetPetali()
    {
        //Reset petali
        strappati = 0;
        tuttiNascosti = false;
        for (int i=0;i<petali.Length;i++)
        {
            petali[i].GetComponent<MeshRenderer>().enabled = true;
            petali[i].transform.localPosition = posizioniIniziali[i];
            petali[i].transform.localRotation = rotazioniIniziali[i];
            petali[i].GetComponent<BoxCollider>().enabled = true;
            // The plucked petal's trigger comes back on and it stops falling.
            petali[i].GetComponent<Collider2D>().enabled = true;
            petali[i].GetComponent<Rigidbody2D>().gravityScale = 0;
            petali[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Mesh 0 is set here but is replaced by Colora's random pick right after this loop.
            petali[i].GetComponent<MeshFilter>().mesh = petali[i].GetComponent<NetworkMeshGrafico>().scriptableMesh.meshes[0];
            visibili[i] = true;
        }

        Colora();
        containerPetali.SetActive(true);
    }

    public void Strappa(int indice) //Strappo il petalo selezionato
    {
        GetComponent<AudioSource>().PlayOneShot(suono);
        // strappati and the inventory rise on every call, whether or not the petal at indice is
        // still visible.
        strappati++;

        DataManager.Instance.AggiungiFarfalleInventario(24);

        // For example, when strappati goes from 7 to 8, the whole container is hidden and victory
        // fires; the petal loop below still runs.
        if (strappati >= 8) {
            containerPetali.SetActive(false);
            GetComponent<VittoriaGiochi>().VittoriaGioco(); 
        }

        // Hides the touched petal, petali[indice].
        for (int i=0;i<petali.Length;i++)
        {
            // An out-of-range index or a petal already hidden matches nothing, so the loop changes
            // nothing.
            if(i == indice && visibili[i] == true)
            {
                petali[i].GetComponent<MeshRenderer>().enabled = false;
                petali[i].GetComponent<BoxCollider>().enabled = false;

                visibili[i] = false;
                break;
            }
        }
    }

    private void Colora()
    {
        for(int i=0;i<petali.Length;i++)
        {
            // Random.Range(0, 2) with ints gives 0 or 1, so only the first two meshes are ever
            // chosen.
            petali[i].GetComponent<MeshFilter>().mesh = petali[i].GetComponent<NetworkMeshGrafico>().scriptableMesh.meshes[UnityEngine.Random.Range(0, 2)];
        }
    }

    void Update()
    {
        //PROTOTIPO!
        if(Input.GetKeyDown(KeyCode.Space))
        {
            // Space resets the petals at any time, including after victory.
            ResetPetali();
        }
    }
}
