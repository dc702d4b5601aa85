using UnityEngine;
using FD.Dev;

[AddComponentMenu("Tools/Applica forza costante")]
public class ApplicaForzaCostante : MonoBehaviour
{
    [Header("Grounded:"), Space(2), Tooltip("Applica solo se grounded")]
    public bool soloSeGrounded = false;
    [EnableIf("soloSeGrounded", true)]
    public float distanzaRaycastGrounded = 0.05f;
    [ReadOnly]
    public bool isGrounded = false;
    [Header("Forza da applicare:"), Space(2), Tooltip("Forza che applica, inserire un vettore che indica forze lungo X, Y e Z. Dopo fine partita viene messo automaticamente a 0.")]
    public Vector3 forzaDaAggiungere = new Vector3(0f, 50f, 0f);

    #region ButtonInspector
    [Header("Modifica gravita:")]
    [ButtonInspector("GravitaNormale"), ButtonInspector("GravitaDoppia")]
    [SerializeField] bool inspector_bottone_11;

    [ButtonInspector("GravitaTripla")]
    [SerializeField] bool inspector_bottone_12;
    #endregion

    Rigidbody myRigid;

    private void Start()
    {
        myRigid = GetComponent<Rigidbody>();
    }

    #region Gravita Modifier
    /// <summary> Modifica la gravita: x1 gravita (default), x2 gravita, x3 gravita </summary>
    public void GravitaNormale()
    {
#if UNITY_EDITOR
        if (Application.isPlaying == false) GetComponent<Rigidbody>().WakeUp();
#endif

        SetGravita(new Vector3(0f, 50f, 0f));
    }

    /// <summary> Modifica la gravita: x1 gravita (default), x2 gravita, x3 gravita </summary>
    public void GravitaDoppia()
    {
#if UNITY_EDITOR
        if (Application.isPlaying == false) GetComponent<Rigidbody>().WakeUp();
#endif

        SetGravita(new Vector3(0f, 100f, 0f));
    }

    /// <summary> Modifica la gravita: x1 gravita (default), x2 gravita, x3 gravita </summary>
    public void GravitaTripla()
    {
#if UNITY_EDITOR
        if (Application.isPlaying == false) GetComponent<Rigidbody>().WakeUp();
#endif

        SetGravita(new Vector3(0f, 150f, 0f));
    }

    /// <summary> Imposta la forza da applicare al rigidbody </summary>
    public void SetGravita(Vector3 forzaDaAggiungere)
    {
        this.forzaDaAggiungere = forzaDaAggiungere;
    }
    #endregion

    private void FixedUpdate()
    {
#if UNITY_EDITOR
        if(Application.isPlaying == false)
        {
            return;
        }
#endif

        if (myRigid == null)
        {
            return;
        }

        bool applica = false;

        if (soloSeGrounded == false)
        {
            applica = true;
        }
        else
        {
            if(Physics.Raycast(transform.position, Vector3.down, distanzaRaycastGrounded))
            {
                isGrounded = true;
                applica = true;
            }
            else
            {
                isGrounded = false;
            }
        }

        if (applica)
        {
            myRigid.AddForce(forzaDaAggiungere);
        }
    }

    void OnDrawGizmos()
    {
        if (soloSeGrounded)
        {
            if (isGrounded)
            {
                Gizmos.color = Color.green;
            }
            else
            {
                Gizmos.color = Color.red;
            }

            Gizmos.DrawLine(transform.position, transform.position - new Vector3(0f, distanzaRaycastGrounded, 0f));
        }
    }

    private void Reset()
    {
        myRigid = GetComponent<Rigidbody>();
    }
}
