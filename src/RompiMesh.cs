/*
 * Swaps an intact object for its broken version and can set the pieces loose as physics bodies.
 * The pieces are the direct children of this object's transform. SelezionaPezzi, also run by
 * Reset, gathers them into pezzi, and PrendiReferences builds a parallel pezziRigidbody array,
 * adding a Rigidbody where one is missing; PulisciPezzi empties both arrays. Both Rompi overloads
 * hide oggettoIntegro and show oggettoRotto. When asked, they then make each piece non-kinematic,
 * detach it, give it a convex MeshCollider and push it, the bool overload with an explosion force
 * and the Collision overload with a share of the collision impulse.
 */
using UnityEngine;

public class RompiMesh : MonoBehaviour
{
    [Header("Necessita mesh integra ed una rotta")]
    [NoLabel]
    public GameObject oggettoIntegro;
    [Header("Oggetto rotto")]
    [NoLabel]
    public Transform oggettoRotto;

    [SerializeField, HeaderStackable("Automatici"), Space]
    bool inspector_header_25;
    [SerializeField, ButtonInspector("InitReferenze")]
    bool inspector_bottone_18;

    [SerializeField, HeaderStackable("Seleziona pezzi"), Space]
    bool inspector_header_215;
    [SerializeField, ButtonInspector("SelezionaPezzi")]
    bool inspector_bottone_128;

    [SerializeField, HeaderStackable("Pulisci pezzi"), Space]
    bool inspector_header_2115;
    [SerializeField, ButtonInspector("PulisciPezzi")]
    bool inspector_bottone_13;

    [Header("IGNORARE")]
    [SerializeField]
    GameObject[] pezzi;
    [SerializeField]
    Rigidbody[] pezziRigidbody;

    [SerializeField, HeaderStackable("Rompi"), Space]
    bool inspector_header_43;
    [SerializeField, ButtonInspector("RompiInspector")]
    bool inspector_bottone_134;

    private void Reset()
    {
        SelezionaPezzi();
    }

    void SelezionaPezzi()
    {
        pezzi = PrendiChildren();
        // An empty array only warns; PrendiReferences then builds an empty rigidbody array.
        if (pezzi.Length == 0)
        {
            Debug.LogWarning("Non ha pezzi "+gameObject.name);
        }

        PrendiReferences();
    }

    void PulisciPezzi()
    {
        pezzi = null;
        pezziRigidbody = null;
    }

    GameObject[] PrendiChildren()
    {
        GameObject[] temp = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            temp[i] = transform.GetChild(i).gameObject;
        }
        return temp;
    }

    void PrendiReferences()
    {
        pezziRigidbody = new Rigidbody[pezzi.Length];
        for (int i = 0; i < pezziRigidbody.Length; i++)
        {
            // A null piece leaves a null slot in pezziRigidbody.
            if (pezzi[i] == null)
            {
                Debug.LogWarning("Pezzo nullo " + name);
                continue;
            }
            Rigidbody rb;
            if (pezzi[i].TryGetComponent(out rb))
            {
                pezziRigidbody[i] = rb;
            }
            else
            {
                // Adding the Rigidbody here means each non-null piece ends up with one.
                Rigidbody rb2 = pezzi[i].AddComponent<Rigidbody>();
                pezziRigidbody[i] = rb2;
            }
        }
    }

    private void RompiInspector()
    {
        Rompi(false);
    }
    /// <summary>
    /// esplodi defaults to false, so RompiInspector only swaps the two objects.
    /// </summary>
    public void Rompi(bool esplodi = false)
    {
        if (oggettoIntegro == null || oggettoRotto == null)
        {
            Debug.LogError("Non ha mesh riferimenti " + this.gameObject.name);
            return;
        }
        oggettoIntegro.SetActive(false);
        oggettoRotto.gameObject.SetActive(true);

        if (esplodi)
        {
            // Requires the arrays filled by SelezionaPezzi with no null slots; after PulisciPezzi
            // they are null. Each call adds another MeshCollider to every piece.
            for (var i = 0; i < pezziRigidbody.Length; i++)
            {
                pezziRigidbody[i].isKinematic = false;
                pezzi[i].transform.SetParent(null);
                pezzi[i].AddComponent<MeshCollider>().convex = true;

                Vector3 posizione = pezzi[i].transform.position;
                // Random.Range with ints excludes the maximum, so the summed force lies between
                // 9400 and 13997, applied from the piece's own position with radius 100.
                int mesi = Random.Range(100, 1000);
                int giorni = Random.Range(300, 2000);
                int anni = Random.Range(9000, 11000);
                pezziRigidbody[i].AddExplosionForce(giorni + mesi + anni,
                    posizione, 100f);
            }
        }
    }

    public void Rompi(Collision collisione)
    {
        if (oggettoIntegro == null || oggettoRotto == null)
        {
            Debug.LogError("Non ha mesh riferimenti " + this.gameObject.name);
            return;
        }

        // Unlike Rompi(bool), this also moves oggettoRotto to this object's position and rotation.
        CopiaTransform();
        if (collisione != null)
        {
            for (var i = 0; i < pezziRigidbody.Length; i++)
            {
                pezziRigidbody[i].isKinematic = false;
                pezzi[i].transform.SetParent(null);
                pezzi[i].AddComponent<MeshCollider>().convex = true;
                // The impulse is scaled by (pezzi.Length - i) / 30, e.g. with 5 pieces the first
                // gets 5/30 and the last 1/30 of it, all applied at the first contact point.
                pezziRigidbody[i].AddForceAtPosition(
                    collisione.impulse / 30 * (pezzi.Length - i),
                    collisione.contacts[0].point,
                    ForceMode.Impulse
                    );
            }
        }
    }

    void CopiaTransform()
    {
        oggettoIntegro.SetActive(false);
        oggettoRotto.gameObject.SetActive(true);
        // Copies the world position and rotation of this component's transform.
        oggettoRotto.transform.position = transform.position;
        oggettoRotto.transform.rotation = transform.rotation;
    }
}
