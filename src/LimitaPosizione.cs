/*
 * Keeps the object's world position inside a box whose six faces can each be switched on or off,
 * and draws the X and Y limits as editor gizmos. All three Unity update callbacks lead to Limita,
 * but tipoUpdate lets only one of them act, so the clamp runs once per frame or per physics step.
 * Limita reads the cached transform, which Start fills. Limita fetches the transform itself when
 * it is still null, as happens in edit mode or when Reset runs on a freshly added component.
 * Inside Limita each axis is checked max first, then min.
 */
using UnityEngine;


/// <summary>
/// Runs Update in the editor too; FixedUpdate and LateUpdate are not called in edit mode, so only
/// TipoUpdate.Update clamps there.
/// </summary>
[ExecuteInEditMode]
public class LimitaPosizione : MonoBehaviour
{
    [Tooltip("Spostando l'oggetto al di fuori dei vincoli tipo standalone, tile map editor, ecc, questo determina se vincolare o meno la posizione dell'oggetto")]
    public bool isAttivo = true;

    [Tooltip("Vincola la posizione dell'oggetto anche quando siamo in edit mode, quindi tile map editor, ecc")]
    [ToggleBottone]
    public bool ancheEditMode = true;

    /// <summary>
    /// Chooses which of Update, FixedUpdate or LateUpdate calls Limita; the other two return
    /// without doing anything. Limita is public, so other code can also clamp on demand whatever
    /// this is set to.
    /// </summary>
    [Header("Tipi update")]
    public TipoUpdate tipoUpdate = TipoUpdate.FixedUpdate;


    [Tooltip("Se true, limitiamo la posizione massima della x")]
    [Space]
    [ToggleSinistra]
    public bool limitaMassimaX = true;

    /// <summary>
    /// Compared against the world position, not against an offset from where the object started.
    /// </summary>
    [Tooltip("Vincolo massimo sulla x")]
    [EnableIf("limitaMassimaX", true)]
    [Indent]
    public float limiteMassimoX = 7.0f;


    [Tooltip("Se true, limitiamo la posizione minima della x")]
    [ToggleSinistra]
    public bool limitaMinimaX = true;

    [Tooltip("Vincolo minimo sulla x")]
    [EnableIf("limitaMinimaX", true)]
    [Indent]
    public float limiteMinimoX = -7.0f;


    // Se true, limitiamo la posizione massima della y
    [Tooltip("Se true, limitiamo la posizione massima della y")]
    [Space]
    [ToggleSinistra]
    public bool limitaMassimaY = true;

    [Tooltip("Vincolo massimo sulla y")]
    [EnableIf("limitaMassimaY", true)]
    [Indent]
    public float limiteMassimoY = 4.2f;


    [Tooltip("Se true, limitiamo la posizione minima della y")]
    [ToggleSinistra]
    public bool limitaMinimaY = true;

    [Tooltip("Vincolo minimo sulla y")]
    [EnableIf("limitaMinimaY", true)]
    [Indent]
    public float limiteMinimoY = -4.2f;


    [Tooltip("Se true, limitiamo la posizione massima della z")]
    [Space]
    [ToggleSinistra]
    public bool limitaMassimaZ = true;

    [Tooltip("Vincolo massimo sulla z")]
    [EnableIf("limitaMassimaZ", true)]
    [Indent]
    public float limiteMassimoZ = 4.2f;


    [Tooltip("Se true, limitiamo la posizione minima della z")]
    [ToggleSinistra]
    public bool limitaMinimaZ = true;

    [Tooltip("Vincolo minimo sulla z")]
    [EnableIf("limitaMinimaZ", true)]
    [Indent]
    public float limiteMinimoZ = -4.2f;

    
    private Transform myTransform;

    
    //==================================================================================================================================
    // METODI
    private void Start()
    {
	    myTransform = GetComponent<Transform>();
    }

    private void Update()
    {
	    if (tipoUpdate == TipoUpdate.Update)
	    {
		    Limita();
	    }
    }

    private void FixedUpdate()
    {
	    if (tipoUpdate == TipoUpdate.FixedUpdate)
	    {
		    Limita();
	    }
    }

    private void LateUpdate()
    {
	    if (tipoUpdate == TipoUpdate.LateUpdate)
	    {
		    Limita();
        }
    }

    public void Limita()
    {
	    if (isAttivo == false) return;
	    // In play mode the clamp always runs; outside play mode it runs only when ancheEditMode is
	    // set.
	    if (Application.isPlaying == false && ancheEditMode == false) return;

	    if (myTransform == null) myTransform = GetComponent<Transform>();


        // Each limit writes a new Vector3 that keeps the other two coordinates, so one call can
        // move the object up to six times. Max is checked before min: with limiteMassimoX 7 and x
        // at 9 the object goes to 7. If the limits were crossed, say max -1 and min 1, an x of 0
        // is first set to -1 and then to 1, so the minimum wins.
        if (limitaMassimaX == true && myTransform.position.x > limiteMassimoX)
	    {
		    myTransform.position = new Vector3(limiteMassimoX, myTransform.position.y, myTransform.position.z);
	    }
	    if (limitaMinimaX == true && myTransform.position.x < limiteMinimoX)
	    {
		    myTransform.position = new Vector3(limiteMinimoX, myTransform.position.y, myTransform.position.z);
        }

        if (limitaMassimaY == true && myTransform.position.y > limiteMassimoY)
	    {
		    myTransform.position = new Vector3(myTransform.position.x, limiteMassimoY, myTransform.position.z);
	    }
	    if (limitaMinimaY == true && myTransform.position.y < limiteMinimoY)
	    {
		    myTransform.position = new Vector3(myTransform.position.x, limiteMinimoY, myTransform.position.z);
	    }

        // Z is clamped the same way as X and Y, but OnDrawGizmosSelected draws nothing for it.
        if (limitaMassimaZ == true && myTransform.position.z > limiteMassimoZ)
	    {
		    myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, limiteMassimoZ); ;
	    }
	    if (limitaMinimaZ == true && myTransform.position.z < limiteMinimoZ)
	    {
		    myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, limiteMinimoZ); ;
	    }
    }
    private void OnDrawGizmosSelected()
    {
	    // Gizmos follow the same switches as Limita, so nothing is drawn when the clamp is off, or
	    // outside play mode when edit-mode clamping is disabled.
	    if (!isAttivo || (Application.isPlaying == false && ancheEditMode == false)) return;

	    // aree

	     // massima x
	    if (limitaMassimaX == true)
	    {
		    // Each enabled limit draws three 40-unit cubes: a transparent one at the origin, then
		    // two at the object's position shifted by plus and minus the limit. Color.clear is set
		    // at the start of each block, so a cube stays transparent unless its check, or an
		    // earlier one in the same block, switched the colour to cyan.
		    Gizmos.color = Color.clear;
		    Gizmos.DrawCube(Vector3.zero, new Vector3(40.0f, 40.0f, 40.0f));

		    // +
		    if (transform.position.x + limiteMassimoX < 40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(limiteMassimoX, 0.0f, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));

		    // -
		    if (transform.position.x + limiteMassimoX > -40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(-limiteMassimoX, 0.0f, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));

	    }

	    // minima x
	    if (limitaMinimaX == true)
	    {
		    Gizmos.color = Color.clear;
		    Gizmos.DrawCube(Vector3.zero, new Vector3(40.0f, 40.0f, 40.0f));

		    // +
		    if (transform.position.x + limiteMinimoX < 40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(limiteMinimoX, 0.0f, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));

		    // -
		    if (transform.position.x + limiteMinimoX > -40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(-limiteMinimoX, 0.0f, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));
	    }


		// massima y
		if (limitaMassimaY == true)
	    {
		    Gizmos.color = Color.clear;
		    Gizmos.DrawCube(Vector3.zero, new Vector3(40.0f, 40.0f, 40.0f));

		    // +
		    if (transform.position.y + limiteMassimoY < 40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(0.0f, limiteMassimoY, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));

		    // -
		    if (transform.position.y + limiteMassimoY > -40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(0.0f, -limiteMassimoY, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));
	    }

	    // minima y
	    if (limitaMinimaY == true)
	    {
		    Gizmos.color = Color.clear;
		    Gizmos.DrawCube(Vector3.zero, new Vector3(40.0f, 40.0f, 40.0f));

		    // +
		    if (transform.position.y + limiteMinimoY < 40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(0.0f, limiteMinimoY, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));

		    // -
		    if (transform.position.y + limiteMinimoY > -40) Gizmos.color = Color.cyan;
		    Gizmos.DrawCube(transform.position + new Vector3(0.0f, -limiteMinimoY, 0.0f), new Vector3(40.0f, 40.0f, 40.0f));
	    }

        //linee
        Gizmos.color = Color.yellow;

	    // Yellow lines, 80 units long, mark each enabled X and Y limit at the object's current
	    // position plus the limit, so they move with the object.
	    if (limitaMassimaX == true)
	    {
		    Gizmos.DrawLine(transform.position + new Vector3(limiteMassimoX, -40.0f, 0.0f), this.transform.position + new Vector3(limiteMassimoX, 40.0f, 0.0f));
	    }
	    if (limitaMinimaX == true)
	    {
		    Gizmos.DrawLine(transform.position + new Vector3(limiteMinimoX, -40.0f, 0.0f), this.transform.position + new Vector3(limiteMinimoX, 40.0f, 0.0f));
	    }
	    if (limitaMassimaY == true)
	    {
		    Gizmos.DrawLine(transform.position + new Vector3(-40.0f, limiteMassimoY, 0.0f), this.transform.position + new Vector3(40.0f, limiteMassimoY, 0.0f));
        }
        if (limitaMinimaY == true)
	    {
		    Gizmos.DrawLine(transform.position + new Vector3(-40.0f, limiteMinimoY, 0.0f), this.transform.position + new Vector3(40.0f, limiteMinimoY, 0.0f));
	    }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the Inspector, so the object is
    /// clamped at once; myTransform may still be null here, and Limita handles that.
    /// </summary>
    private void Reset()
    {
	    Limita();
    }
}
