using UnityEngine;

public class CentroSpinner : MonoBehaviour
{
    [SerializeField]
    public Spinner spinner;
    private int numTocchi;
    private bool inputOn = false;
    private Vector3 inputPosition;
    private Camera teleCamera;
    [SerializeField]
    public LayerMask layerMask;
    private float velocita = 0.3f;
    private float timer;
    [SerializeField]
    public float sogliaTimer;

    // Start is called before the first frame update
    void Start()
    {
        // The timer restarts from zero whenever the object starts, independent of sogliaTimer.
        timer = 0;

    }

    // Update is called once per frame
    void Update()
    {

    }





}//chiudo classe
