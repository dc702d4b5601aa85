/*
 * Holds a camera and two corner markers for sizing petals. GeneraPetali, run from the context
 * menu, swaps the container for a fresh empty child of tocco. It then only logs screen and world
 * measurements and returns without spawning anything.
 */
using UnityEngine;

public class ControllerPeli : MonoBehaviour
{
    // informazioni per l'ortho size
    public Camera telecamera;
    public float offset;

    // prefab generazioneDinamica: responsability ini forms: sul trigger
    public Transform altoSx;
    public Transform bassoDx;
    public Transform container;
    public GameObject petaloPrefab;
    public Transform tocco;

    // variabili per i petali singoli
    public Color colore;

    private void Start()
    {

    }

    [ContextMenu("PROCEDURA")]
    public void GeneraPetali()
    {
        // Destroy is deferred to the end of the frame, so the field can be replaced within the
        // same call.
        Transform.Destroy(container.gameObject); // distruggi il container
        // Clones a new empty object under tocco with worldPositionStays false, so the clone takes
        // tocco's frame.
        container = Transform.Instantiate(new GameObject(), tocco, false).transform; // crea un nuovo container
        container.transform.localPosition = Vector3.zero;
        Vector2 puntatoreTocco = tocco.localPosition; // fai una copia del tocco

        Debug.Log(UnityEngine.ScreenOrientation.LandscapeLeft);
        Vector2 px = telecamera.ScreenToWorldPoint(new Vector2(0, 0));
        Debug.Log(telecamera.ScreenToWorldPoint(new Vector2(Screen.width, 0)));
        Debug.Log(telecamera.WorldToScreenPoint(altoSx.position));
        Debug.Log(telecamera.WorldToScreenPoint(bassoDx.position));
        Debug.LogWarning("DIST " + Vector2.Distance(altoSx.position, bassoDx.position));

        Vector2 screenPixelDimensions = new Vector2(Screen.width, Screen.height);
        // Integer division happens before the float conversion: a width of 1080 gives 10, and 1079
        // also gives 10.
        float percentualePixel = Screen.width / 100;
        Debug.Log("DIST " + screenPixelDimensions.x + " - " + percentualePixel + " - " + Vector2.Distance(altoSx.position, bassoDx.position) / percentualePixel);

        Debug.Log($"1 ---> {altoSx.position.x} | {bassoDx.position.x}");
        Debug.Log($"0 ---> {px} | {telecamera.ScreenToWorldPoint(new Vector2(Screen.width, 0))}");

        return;
    }
}
