/*
 * Runs a minigolf hole. A held touch is projected onto the horizontal plane through the ball to
 * aim the arrow and the trajectory, and release kicks the ball along that aim with an impulse of
 * potenza. FixedUpdate puts the ball back at spawer when it stops, unless isOnGameObject was set
 * since the last stop. TriggerBuca hides the hole when called with the ball's tag. With the hole's
 * tag it moves the hole and its trigger to a random spot and scores. After two rounds
 * GiocoManager.levaSchermoFinePartita is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Minigolf : MonoBehaviour
{
    public Rigidbody pallina;
    public Transform spawer;
    public TrailRenderer sciaPallina;
    public Transform freccia;
    public Transform traiettoria;
    public ParticleSystem particelleVittoria;
    public TextMesh scrittaPunti;
    int punti;
    Vector3 direzioneLancio;
    public float potenza;
    public AudioClip applauso;
    public Transform buca;
    public Transform[] posizioniBuche;
    int indiceBuca;
    public bool isOnGameObject;
    public Transform trigger;
    
 
    public void Lancia(Tocco tocco)
    {
        if (tocco.tipoTocco == Tocco.TipoTocco.Press)
        {
            return;
        }
        else if (tocco.tipoTocco == Tocco.TipoTocco.Keep)
        {
            Vector3 direzione = Camera.main.ScreenPointToRay(tocco.posizioneSchermo).direction;

            Plane piano = new Plane(Vector3.up, pallina.position);

            // The ray from the camera through the touch meets the ball's plane, and the aim is the
            // unit vector from the ball to that point, so the ball goes toward the finger.
            if (piano.Raycast(new Ray(Camera.main.ScreenPointToRay(tocco.posizioneSchermo).origin, direzione), out float distanza))
            {
                this.direzioneLancio = Camera.main.ScreenPointToRay(tocco.posizioneSchermo).origin + direzione * distanza;
                direzioneLancio = (direzioneLancio - pallina.position).normalized;

                freccia.gameObject.SetActive(true);
                traiettoria.gameObject.SetActive(true);

                freccia.forward = direzioneLancio;
                traiettoria.forward = direzioneLancio;
            }
        }
        else if (tocco.tipoTocco == Tocco.TipoTocco.Release)
        {
            freccia.gameObject.SetActive(false);
            traiettoria.gameObject.SetActive(false);
            pallina.AddForce(direzioneLancio * potenza, ForceMode.Impulse);

            AudioManager.Instance.Play(FindObjectOfType<AudioReferences>().audiocolpo, volume: 0.4f);
        }
    }

    public void OnKeep(Tocco tocco)
    {
        Vector3 direzione = Camera.main.ScreenPointToRay(tocco.posizioneSchermo).direction;
        Plane piano = new Plane(Vector3.up, pallina.position);

        if (piano.Raycast(new Ray(Camera.main.ScreenPointToRay(tocco.posizioneSchermo).origin, direzione), out float distanza))
        {
            this.direzioneLancio = Camera.main.ScreenPointToRay(tocco.posizioneSchermo).origin + direzione * distanza;
            direzioneLancio = (direzioneLancio - pallina.position).normalized;

            freccia.gameObject.SetActive(true);
            traiettoria.gameObject.SetActive(true);
            
            freccia.forward = direzioneLancio;

            traiettoria.forward = direzioneLancio;
        }
        

    }

    void FixedUpdate()
    {

        // Unity's Vector3 equality allows a tiny tolerance, so a ball that has practically stopped
        // counts as at rest.
        if (pallina.velocity == Vector3.zero)
        {
            if (!isOnGameObject)
            {
                ResetPalla();
                
            }

            // Cleared on each rest, so a true isOnGameObject spares the ball from one reset only.
            isOnGameObject = false;

            

        }
                                                            
        
    }

    public void OnPress(Tocco tocco)
    {
        direzioneLancio = pallina.transform.position;
    }


    public void ResetPalla()
    {
        if (spawer == null) return;

        if (pallina == null)
        {
            pallina = Instantiate(pallina.gameObject).GetComponent<Rigidbody>();
            pallina.gameObject.GetComponent<Minigolf>().enabled = false;
        }

        pallina.transform.position = spawer.transform.position;
        pallina.velocity = Vector3.zero;
        // The trail is off during the jump back to spawer so no streak is drawn, and ResetScia
        // turns it on again after 0.1 seconds.
        sciaPallina.enabled = false;

                                                                                                   
        StartCoroutine(ResetScia());


    }

    IEnumerator ResetScia()
    {
        yield return new WaitForSeconds(0.1f);
        sciaPallina.enabled = true;
    }

    public void TriggerBuca(string tag)
    {
        if(tag.Equals("Palla"))
        {
            
            
            buca.gameObject.SetActive(false);

        } 
        else if (tag.Equals("Buca"))
        {
            

            // Random.Range with ints excludes the upper bound, so any index of posizioniBuche can
            // be picked, the current one included.
            indiceBuca = Random.Range(0, posizioniBuche.Length);
            

            buca.transform.position = posizioniBuche[indiceBuca].position;

            
            buca.gameObject.SetActive(true);
            // The trigger is moved and turned to match the hole's new place.
            trigger.SetPositionAndRotation(buca.transform.position, buca.transform.rotation);
            Buca();
            
        }


    }

    public void Buca()
    {
        punti += 10;
        scrittaPunti.text = punti.ToString();
        // Each hole ends a round.
        GetComponent<GiocoInterno>().roundAttuali++;

        // The test is equal to 2, not at least 2, so the applause and the scene change run only
        // when the count reaches exactly 2.
        if (GetComponent<GiocoInterno>().roundAttuali == 2)
        {
            AudioManager.Instance.Play(applauso);
            particelleVittoria.Play();
            // Invoke finds the method by its name string, so renaming CambiaScena breaks the
            // delayed call.
            Invoke("CambiaScena", 2.5f);
        }
    }

    void CambiaScena()
    {
        FindObjectOfType<GiocoManager>().levaSchermoFinePartita();
    }

}
