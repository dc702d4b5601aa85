/*
 * Runs a wall-painting step with a roller dragged by touch. A press starts the roller sound and
 * paint particles in the current colour. Each held frame pulls the roller toward the touch and
 * turns it along the drag. A release stops both and shows the next-wall button once the drawing
 * camera's texture holds enough of that colour. CambiaMuro then marks the current wall painted,
 * moves the paintable material to the next wall and resets the roller. Start also dresses the shed
 * model from Capanno_Control, hides a few scene objects and sets a global shader float from saved
 * data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RulloPittura : MonoBehaviour
{
   
    /// <summary>
    /// Least share of the current colour, as returned by PercentualeColore, that OnRelease needs
    /// before showing bottoneMuroSuccessivo.
    /// </summary>
    public float sogliaCompletato;
    public Color[] colori;
    public int indiceColoreAttuale;
    [ReadOnly]
    public int numParetiDipinte;
    [ReadOnly]
    public int pareteAttuale;
    public MeshRenderer[] pareti;
    public float velocitaLerp, potenzaRotazione;
    public GameObject bottoneMuroSuccessivo;
    public CameraDrawTexture scriptCheDisegna;
    public Material materialeRulloBase;
    public Material materialeRulloPeloso;
    public ParticleSystem particelleVernice;
    public Transform rullo;
    public Transform rulloGirevole;
    public Material materialeCemento, materialeDipinto;
    public Material materialeMuroDaDipingere;
    bool isCambiandoMuro;
    bool canTap;
    public Transform fabbricato;

    public bool rulloInMano;
    [ButtonInspector]
    [SerializeField]
    bool inspector_bottone_27;
    /// <summary>
    /// Cached in Start; writes to it, as in OnPress, reach the particle system.
    /// </summary>
    ParticleSystem.MainModule main;
    void Start()
    {
        rullo.transform.position = rulloGirevole.parent.position;
        particelleVernice.gameObject.SetActive(false);
        canTap = false;
        main = particelleVernice.main;

        // Aggiungo i capanni con texturing che va
        if (fabbricato != null)
        {
            if (Capanno_Control.current != null)
            {
                MeshRenderer[] meshCapannone = fabbricato.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < meshCapannone.Length; i++)
                {
                    // Meshes on layer 20 keep their material; every other one takes the first
                    // capanno entry's material.
                    if (meshCapannone[i].gameObject.layer != 20)
                    {
                        if (meshCapannone != null)
                        {
                            meshCapannone[i].sharedMaterial = Capanno_Control.current.capanno[0].material;
                        }
                    }

                }
            }
            else
            {
                fabbricato.gameObject.SetActive(false);
            }

            GameObject riflesso = GameObject.Find("Riflesso_Scena_4(Clone)");

            if (riflesso != null)
            {
                riflesso.SetActive(false);
            }

            GameObject parquet = GameObject.Find("Cube");
            if (parquet != null)
                parquet.SetActive(false);
        }

        if (SaveController.current != null)
            Shader.SetGlobalFloat("_MetallicMet", SaveController.current.vernice);
    }

    public void CambiaColore()
    {
        // Stops at the last colour without wrapping: with three colours the index goes 0, 1, 2 and
        // then stays at 2.
        if (indiceColoreAttuale + 1 < colori.Length)
        {
            indiceColoreAttuale++;
        }
    }

    public void Inizializza(RenderTexture renderTexture)
    {
        canTap = true;
    }

    public void OnPress(Tocco tocco)
    {
        AudioManager.Instance.FadeIn(GetComponent<AudioSource>(), 0.35f, 0.05f);
        particelleVernice.gameObject.SetActive(true);
        main.startColor = colori[indiceColoreAttuale];
    }

    public void OnKeep(Tocco tocco)
    {
        // The touch's z is ignored, so the roller keeps its own depth.
        Vector3 target = new Vector3(tocco.posizioneMondo.x, tocco.posizioneMondo.y, transform.position.z);

        // velocitaLerp is the share of the remaining gap closed per call: at 0.2 the roller covers
        // a fifth of the way on each OnKeep.
        transform.position = Vector3.Lerp(transform.position, target, velocitaLerp);
        // The roller's x axis is pointed along the drag from the touch start, then a -90 degree
        // turn about its own up axis sets its final facing; the particles aim against the drag.
        transform.right = tocco.direzioneDaInizioTocco.normalized;
        transform.Rotate(Vector3.up, -90, Space.Self);
        particelleVernice.transform.up = -tocco.direzioneDaInizioTocco.normalized;
    }

    public void OnRelease(Tocco tocco)
    {
        AudioManager.Instance.FadeOut(GetComponent<AudioSource>(), 0.25f, 0.05f);
        particelleVernice.gameObject.SetActive(false);

        // What the roller painted is in its colour in the drawing camera's texture: past
        // sogliaCompletato the button to the next wall comes up.
        if (scriptCheDisegna.PercentualeColore(colori[indiceColoreAttuale]) >= sogliaCompletato)
            bottoneMuroSuccessivo.SetActive(true);
    }

    public void CambiaMuro()
    {
        if (!isCambiandoMuro)
            StartCoroutine(CambiaMuroCoroutine());
    }

    /// <summary>
    /// The wall just painted keeps its paint and counts; the next wall comes up to be painted.
    /// </summary>
    IEnumerator CambiaMuroCoroutine()
    {
        // The flag makes CambiaMuro ignore further calls until the half-second wait ends.
        isCambiandoMuro = true;
        pareti[pareteAttuale].sharedMaterial = materialeDipinto;
        numParetiDipinte++;
        // Wraps around: with four walls, wall 3 is followed by wall 0.
        pareteAttuale = (pareteAttuale + 1) % pareti.Length;
        pareti[pareteAttuale].sharedMaterial = materialeMuroDaDipingere;

        rullo.transform.position = rulloGirevole.parent.position;
        rullo.transform.rotation = Quaternion.Euler(0, 0, 0);

        yield return new WaitForSeconds(0.5f);

        bottoneMuroSuccessivo.SetActive(false);
        isCambiandoMuro = false;
    }
}
