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

    /// <summary>
    /// A finger held on the centre (a hit on layerMask from the camera) brakes the spinner, taking
    /// velocita of its spin away each frame; held past sogliaTimer seconds it stops it. Presses on
    /// the centre are counted.
    /// </summary>
    void Update()
    {
        if (teleCamera == null)
            teleCamera = Camera.main;
        inputOn = false;
        foreach (Touch tocco in CalveNor.Shared.Utils.InputUtil.touches)
        {
            inputPosition = tocco.position;
            if (Physics.Raycast(teleCamera.ScreenPointToRay(inputPosition), out RaycastHit hit, Mathf.Infinity, layerMask) && hit.transform == transform)
            {
                inputOn = true;
                if (tocco.phase == TouchPhase.Began)
                {
                    numTocchi++;
                    timer = 0;
                }
            }
        }
        if (!inputOn)
            return;
        timer += Time.deltaTime;
        spinner.velocitaAngolare = timer >= sogliaTimer ? 0f : spinner.velocitaAngolare * (1f - velocita);
    }





}//chiudo classe
