/*
 * Animates one mouse button mesh and plays its click sounds when a touch presses or releases it.
 * OnPress and OnKeep do the same work: they record the starting depth and push the mesh out and
 * back. OnRelease then moves the mesh from that recorded depth. Each movement is a StringaOutIn
 * coroutine hosted on the ControllerMouse, which also supplies the AudioSource used for the
 * one-shot clips. The wheel button moves a fixed 0.006 instead of lunghezzaClick. On release it
 * can also reset the particle effect when the touch hit that effect's target collider.
 */
using UnityEngine;

public class ClickDelMouse : MonoBehaviour
{
    public enum PulsanteDelMouse {Sinistro,Destro,Rotellina}
    
    [Header("Pulsante del mouse")] public PulsanteDelMouse pulsante;
    
    /// <summary>
    /// Local z distance the mesh travels on a press. For example, with a starting depth of 0 and
    /// 0.002 here, the mesh goes to 0.002 and back to 0.
    /// </summary>
    public float lunghezzaClick;
    /// <summary>
    /// Legs of the movement per second passed to StringaOutIn. Each leg lasts about 1 /
    /// velocitaClick seconds, and it must be positive or the coroutine never finishes.
    /// </summary>
    public float velocitaClick;

    [Header("Mesh del pulsante")] public Transform pulsanteMesh;//mesh del pulsante da muovere
    public ControllerMouse controller;//pulsante logico padre (stesso gameObject di ClickDelMouse)
    public ParticleSystem particella;
    public AudioClip[] suoniClickGiu;
    public AudioClip[] suoniClickSu;
    public AudioSource suonoRotellina;

    bool isPressed;//SINGLETON:stato del pulsante
    Tocco tocco;//SINGLETON:chi ha toccato il pulsante
    /// <summary>
    /// Recorded on every press and reused by OnRelease, so a release with no press before it starts
    /// from 0.
    /// </summary>
    float coordinataIniziale;//SINGLETON:posizione locale iniziale del pulsante
    

    bool IsRotellina() 
    {
        return this.pulsante == PulsanteDelMouse.Rotellina;
    }

    /// <summary>
    /// Porta la coordinata locale z della mesh a quella di fuori, poi a quella di dentro; ogni tratto dura 1 / velocita secondi.
    /// </summary>
    System.Collections.IEnumerator StringaOutIn(Transform mesh, Vector3 fuori, Vector3 dentro, float velocita)
    {
        // Runs the same lerp twice, first to fuori and then to dentro. Only the z of each target
        // is read, and the mesh keeps its own x and y.
        foreach (Vector3 arrivo in new[] { fuori, dentro })
        {
            float partenza = mesh.localPosition.z;
            // t grows by velocita * deltaTime each frame. At velocita 5 and 60 frames per second,
            // each leg takes about 12 frames.
            for (float t = 0; t < 1; t += velocita * Time.deltaTime)
            {
                mesh.localPosition = new Vector3(mesh.localPosition.x, mesh.localPosition.y, Mathf.Lerp(partenza, arrivo.z, t));
                yield return null;
            }
            // The loop stops before t reaches 1, so this snaps the mesh exactly onto the target.
            mesh.localPosition = new Vector3(mesh.localPosition.x, mesh.localPosition.y, arrivo.z);
        }
    }

    //---UNITY
    void Start()
    {
        // Both lookups only fill references left empty in the inspector.
        if(pulsanteMesh==null) pulsanteMesh = transform.GetChild(0);//il gruppoMesh è il primo figlio del pulsante quindi si assegna in automatico
        if(controller==null) controller = transform.root.GetComponentInChildren<ControllerMouse>();
    }

    //---FUNZIONI UFFICIALI DEL TOCCO

    public void OnKeep(Tocco tocco)
    {
        isPressed = true;
        this.tocco = tocco;
        
        // The depth comes from this object's own local z, while the coroutines move pulsanteMesh.
        coordinataIniziale = transform.localPosition.z;
        // With an empty array this gives 0, and the Length checks below stop it from being used as
        // an index.
        int indiceCasuale = Random.Range(0,suoniClickGiu.Length);

          switch (pulsante)
                {
                    case PulsanteDelMouse.Sinistro:
                        // Lerp at 1 gives coordinataIniziale + lunghezzaClick, and at 0 gives
                        // coordinataIniziale itself. The mesh dips by the click length, then comes
                        // back.
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,1)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)),
                        velocitaClick));
                        // The volume 1 - Random.Range(0, 0.4) falls between 0.6 and 1, so repeated
                        // clicks vary slightly.
                        if(suoniClickGiu.Length > 0)controller.source.PlayOneShot(suoniClickGiu[indiceCasuale],1-Random.Range(0,0.4f));
                        break;
                    
                    case PulsanteDelMouse.Destro:
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,1)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)),
                        velocitaClick));
                        if(suoniClickGiu.Length > 0)controller.source.PlayOneShot(suoniClickGiu[indiceCasuale],1-Random.Range(0,0.4f));
                        break;

                    case PulsanteDelMouse.Rotellina:
                        // The wheel travels 0.006 toward the sign of its own local z. Mathf.Sign
                        // returns 1 for 0, so a zero depth moves toward positive z.
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+Mathf.Sign(transform.localPosition.z)*0.006f,1)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+Mathf.Sign(transform.localPosition.z)*0.006f,0)),
                        velocitaClick));

                        // The wheel press plays at full volume and also starts the looping wheel
                        // sound.
                        if(suoniClickGiu.Length > 0) controller.source.PlayOneShot(suoniClickGiu[indiceCasuale],1);

                        if(suonoRotellina!=null) suonoRotellina.Play();
                        break;
                    
                    default: 
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,1)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)),
                        velocitaClick));
                        if(suoniClickGiu.Length > 0)controller.source.PlayOneShot(suoniClickGiu[indiceCasuale],1-Random.Range(0,0.4f));
                        break;  
                }
    }

    /// <summary>
    /// A first press behaves exactly like a held press.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        OnKeep(tocco);
    }

    public void OnRelease(Tocco tocco)
    {
        // Only the release sound index is chosen here. The starting depth stays as the last press
        // left it.
        isPressed = false;
        int indiceCasuale = Random.Range(0,suoniClickSu.Length);

                switch (pulsante)
                {
                    case PulsanteDelMouse.Sinistro:

                        // The mesh returns to the starting depth, then settles 0.0005 past it, 1.4
                        // times faster than the press.
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)+0.0005f),
                        velocitaClick*1.4f));

                        // Release clicks are quieter than presses, with a volume between 0.2 and
                        // 0.5.
                        if(suoniClickSu.Length > 0) controller.source.PlayOneShot(suoniClickSu[indiceCasuale],0.2f+Random.Range(0,0.3f));
                        break;
                    
                    case PulsanteDelMouse.Destro:
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)+0.0005f),
                        velocitaClick*1.4f));

                        if(suoniClickSu.Length > 0) controller.source.PlayOneShot(suoniClickSu[indiceCasuale],0.2f+Random.Range(0,0.3f));
                        break;

                    case PulsanteDelMouse.Rotellina:
                        // Only when the controller has its scroll wheel flag on and the touch hit
                        // the collider that the effect targets.
                        if(controller.scrollWheel && tocco != null && tocco.hit.collider != null && tocco.hit.collider == particella.GetComponent<SistemaDiParticelle>().bersaglioEffetto.colliderBersaglio)
                        {
                            // Turning the effect's GameObject off and on again disables and
                            // re-enables all its components.
                            particella.gameObject.SetActive(false);///guarda COMANDO PRIMARIO in DadoInDado.cd
                            particella.gameObject.SetActive(true);
                        }
                        
                        // Both targets equal the starting depth, so the wheel simply returns
                        // there.
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+Mathf.Sign(transform.localPosition.z) * 0.006f,0)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+Mathf.Sign(transform.localPosition.z) * 0.006f,0)),
                        velocitaClick));
            
                        if(suoniClickSu.Length > 0) controller.source.PlayOneShot(suoniClickSu[indiceCasuale],0.2f+Random.Range(0,0.3f));
                        
                        // Stops the looping sound started by the press.
                        if(suonoRotellina!=null) suonoRotellina.Stop();
                        break;
                    
                    default: 
                        controller.StartCoroutine(StringaOutIn(pulsanteMesh,
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)),
                        new Vector3(0,0,Mathf.Lerp(coordinataIniziale,coordinataIniziale+lunghezzaClick,0)+0.0005f),
                        velocitaClick*1.4f));

                        if(suoniClickSu.Length > 0) controller.source.PlayOneShot(suoniClickSu[indiceCasuale],0.2f+Random.Range(0,0.3f));
                        break;
                }
    }
}
