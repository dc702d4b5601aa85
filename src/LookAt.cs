using UnityEngine;

[ExecuteInEditMode]
public partial class LookAt : MonoBehaviour
{
    // Se nel caso l'oggetto a cui vogliamo far guardare qualcosa, sia il camera in quel caso vogliamo ignorare eventuali oggetti target
    public bool guardaCamera = false;

    [Tooltip("Oggetto che voglio guardare")]
    [EnableIf("guardaCamera", false)]
    public Transform target = null;


    [Space]
    [HeaderStackable("Opzioni di rotazione:")]
    [SerializeField]
    private bool inspector_header_19;

    [Tooltip("Se true, ruota l'oggetto in modo tale da sembrare la sua normale, tipo Transform.up, ma al posto di Transform.forward")]
    public bool allineaAsseTarget = false;

    [Tooltip("Specifica la normale da cui vogliamo farci ruotare")]
    public Asse asseLocalUp = Asse.Z;


    [Tooltip("Guarda il target soltanto se è il primo frame")]
    public bool soloOnStart = false;

    [Tooltip("Inverte in modo tale da allontanarci dal target")]
    public bool invertiAsse = false;

    [Header("Lock rotations:")]
    public bool x = false;

    public bool y = false;

    public bool z = false;


    [Header("Edit Mode:")]
    public bool eseguiInEditMode = false;
    
    
    private Transform myTrans;
    

    //=====================================================================================
    // METODI

    private void Start()
    {
	    PrendiReferences();
    }

    private void LateUpdate()
    {
	    // Se non siamo in modalità play e non ci siamo tolti la spunta per eseguire in edit mode
	    if (Application.isPlaying == false && eseguiInEditMode == false) return;
		
	    // Uso caso: ho trigger non inizializzato al primo frame e lo uso tramite ref
	    if (myTrans == null)
	    {
		    PrendiReferences();
	    }

        Look();
	    
		if (soloOnStart)
		{
			// With soloOnStart, the component disables itself after the first LateUpdate that
			// actually runs Look.
			enabled = false;
		}
    }

    
    public void Look()
    {  
	    // guardaCamera overrides target every call. If there is no camera tagged MainCamera,
	    // Camera.main is null and this throws.
	    if(guardaCamera == true) target = Camera.main.transform;

	    // A missing target falls back to the main camera and is kept, so later calls keep facing
	    // the camera.
	    if (target == null) target = Camera.main.transform;


	    Vector3 targetPosition;
	    if (invertiAsse == false)
	    {
		    targetPosition = target.position;
	    }
	    else // inverto, cioè ci allontaniamo
	    {
		    // Mirrors the target through this object, for example self at 0 and target at 3 gives
		    // 0 - 3 = -3, so the object faces away.
		    targetPosition = myTrans.position - (target.position - myTrans.position);
	    }

	    if (allineaAsseTarget == false) myTrans.LookAt(targetPosition);
	    else myTrans.rotation = Quaternion.FromToRotation(GetVectorByAsse(asseLocalUp), targetPosition - myTrans.position);

	    // Zeroing the Euler angles one after another re-reads them each time, so with several
	    // locks Unity may give a different but equal Euler set between steps.
	    if (x == true) myTrans.eulerAngles = new Vector3(0.0f, myTrans.eulerAngles.y, myTrans.eulerAngles.z);
	    if (y == true) myTrans.eulerAngles = new Vector3(myTrans.eulerAngles.x, 0.0f, myTrans.eulerAngles.z);
	    if (z == true) myTrans.eulerAngles = new Vector3(myTrans.eulerAngles.x, myTrans.eulerAngles.y, 0.0f);
    }

    private void Reset()
    {
	    // Reset can run in the editor before Start, so the reference is fetched here first.
	    if (myTrans == null) PrendiReferences();
	    Look();
    }

    
    private void PrendiReferences()
    {
	    myTrans = GetComponent<Transform>();
    }

    /// <summary>
    /// The unit vector of the axis: X right, Y up, Z forward; nessuno gives zero.
    /// </summary>
    private Vector3 GetVectorByAsse(Asse asse)
    {
	    switch (asse)
	    {
		    case Asse.X: return Vector3.right;
		    case Asse.Y: return Vector3.up;
		    case Asse.Z: return Vector3.forward;
		    default: return Vector3.zero;
	    }
    }
}
