using UnityEngine;
/// <summary>
/// On a held press, raycasts past the layerMask layers; a hit on layer 13 creates a visible stroke
/// under containerScie and a matching one under the camera found beside that wall.
/// </summary>
public class MirrorPaint : MonoBehaviour
{
    public LayerMask layerMask; //make sure we aren't in this layer 
    public int tocchiMassimi;
    public GameObject prefabTocco;
    public GameObject prefabToccoMirror;
    public GameObject sciaAttuale;
    public GameObject sciaAttualeMirror;

    public Transform containerScie;
    public GameObject pulsanteUndo;
    public GameObject pulsanteCancella;

    private Camera teleCamera;
    private bool toccato;

    void Start()
    {

    }

    void Update()
    {
        //Check for input 
        if (Input.GetMouseButton(0))
        {
            //Create a ray from the Mouse click position
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            //Initialise the RaycastHit variable
            RaycastHit hit;

            //Check if the ray hits something
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, ~layerMask))
            {
                Transform hitTransform = hit.transform;

                // Only layer 13 counts as paintable; hits on any other layer are ignored.
                if (hitTransform.gameObject.layer == 13)
                {
                    //Se stiamo toccando ma non siamo abbastanza lontani, ignoriamo il tocco, non permettiamo di toccare meno in là all'infinito
                    if (toccato && Vector3.Distance(teleCamera.transform.position, hit.point) <= 0.5f)
                    {
                        return;
                    }
                    //Se abbiamo toccato la prima volta, salviamo la telecamera
                    if (!toccato)
                    {
                        // The camera is looked up once per press, from the hit wall's parent, and
                        // kept until release.
                        teleCamera = hit.transform.parent.GetComponentInChildren<Camera>();
                    }
                    //Mettiamo sul muro la scia visibile
                    if (!sciaAttuale)
                    {
                        sciaAttuale = Instantiate(prefabTocco, hit.point, hit.transform.rotation, containerScie);
                        // Instantiate has already parented it, so the count includes this stroke
                        // and the first one is numbered 1.
                        sciaAttuale.name = "Scia Visibile: " + containerScie.childCount;
                        foreach (Transform trans in sciaAttuale.transform)
                        {
                            // Each child's Y scale becomes tocchiMassimi + 1, e.g. 20 gives 21.
                            trans.localScale = new Vector3(trans.localScale.x, tocchiMassimi + 1, trans.localScale.z);
                        }
                    }
                    //Aggiungiamo quella nel mirror
                    if (!sciaAttualeMirror)
                    {
                        sciaAttualeMirror = Instantiate(prefabToccoMirror, teleCamera.transform);
                        sciaAttualeMirror.name = "Scia Invisibile: " + containerScie.childCount;
                        if (Vector3.Distance(teleCamera.transform.position, hit.point) <= 0.5001f)
                        {
                            Debug.Break();
                        }
                    }

                        toccato = true;
                }
            }
        }
        // Release resets toccato, so the next press fetches the camera again and skips the
        // distance check, and ends the strokes, so the next press starts new ones.
        if (Input.GetMouseButtonUp(0))
        {
            toccato = false;
            sciaAttuale = null;
            sciaAttualeMirror = null;
        }
    }

    /// <summary>
    /// teleCamera must already be set by an earlier touch. Clearing both references makes the next
    /// touch start new strokes.
    /// </summary>
    public void Cancella()
    {
        sciaAttualeMirror = null;
        sciaAttuale = null;
        foreach (Transform child in teleCamera.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in GameObject.Find("SCIE").transform)
        {
            Destroy(child.gameObject);
        }

    }

    /// <summary>
    /// The last child of the camera and of containerScie are removed together, so both lists must
    /// grow in step. Destroy is deferred to the end of the frame, so two calls in one frame hit the
    /// same children.
    /// </summary>
    public void Undo()
    {
        if(containerScie.childCount < 1)
        {
            PluginManager.instance.Avviso("STAI PREMENDO TROPPO");
            return;
        }
        Debug.Log("Undo");
        Destroy(teleCamera.transform.GetChild(teleCamera.transform.childCount - 1).gameObject);
        Destroy(containerScie.GetChild(containerScie.childCount - 1).gameObject);

    }
}
