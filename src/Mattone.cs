/*
 * Handles one draggable brick. Update keeps the brick's shadow level and drops it by raycast onto
 * whatever lies toward the height coordinataOmbra. The touch handlers pass dragging to Draggable,
 * and a release over a slot returned by ControllerMattoni cements the brick there.
 */
using UnityEngine;

public class Mattone : MonoBehaviour
{
    public float coordinataOmbra;
    public Vector3 offsetOmbra;
    public Transform containerOmbra;
    public Transform ombraMesh;
    public ControllerMattoni controller;
    public Draggable draggable;
    public Rigidbody myRigid;
    public TipoMattone tipoMattone;
    public enum TipoMattone { Intero, Mezzo}

    void Start()
    {
        myRigid = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // Points straight up or down from the shadow to the height coordinataOmbra, keeping its x
        // and z, so the ray searches only along the vertical.
        Vector3 direzione = (Vector3.right * ombraMesh.transform.position.x + Vector3.up * coordinataOmbra + Vector3.forward * ombraMesh.transform.position.z) - ombraMesh.transform.position;

        // Reset every frame so the shadow stays level however the brick tilts.
        ombraMesh.transform.rotation = containerOmbra.rotation = Quaternion.identity;

        Ray ray = new Ray(ombraMesh.transform.position, direzione.normalized);

        if (Physics.Raycast(ray, out RaycastHit hit, maxDistance: 15))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);

            ombraMesh.position = hit.point + offsetOmbra;
            
        }

        Debug.DrawLine(ray.origin, ray.origin + ray.direction * 15, Color.blue);
    }

    public void OnPress(Tocco tocco)
    {
        // The clip plays at half volume.
        AudioManager.Instance.Play(FindObjectOfType<AudioReferences>().audioMattoni, volume: 0.5f);

    }

    public void OnKeep(Tocco tocco)
    {
        draggable.OnKeep(tocco);
    }

    /// <summary>
    /// Let go on a free slot of the wall, the brick is cemented into it.
    /// </summary>
    public void OnRelease(Tocco tocco)
    {                                               
        draggable.OnRelease(tocco);
        Transform incavo = controller.PrendiIncavo(transform.position);
        if (incavo != null)
            Cementa(incavo);
    }

    public void Cementa(Transform incavo)
    {
        transform.position = incavo.position;
        transform.rotation = incavo.rotation;

        ombraMesh.gameObject.SetActive(false);

        // Removing the Rigidbody and Draggable leaves the cemented brick fixed in place and no
        // longer draggable.
        Destroy(myRigid);
        Destroy(draggable);
    }
}
