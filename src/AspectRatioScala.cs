using UnityEngine;
using FD.Dev;

[AddComponentMenu("Tools/AspectRatioScala")]
public class AspectRatioScala : MonoBehaviour
{
    [Header("Attiva/Disattiva:"), Tooltip("Attiva o disattiva lo script"), Space(2)]
    public bool attivo = true;

    [Header("Rapporto di aspetto quadrato:"), Tooltip("Se attivo il rapporto è sempre 9x9 (quadrato)"), Space(2)]
    public bool rapportoQuadrato = false;

    [Tooltip("Indica a che distanza dal near clip plane sarà situato il box")]
    public float distanzaDaNearClipPlane = 1f;

    public Camera telecamera;

    private float scalaIniziale;
    private float oldAspectRatio; // Utilizzato per salvarsi il vecchio aspectRatio e controllare se viene cambiato in dalla partita
    private float aspectRatio = 0f; // Salva il nuovo aspect ratio
    private float fov = 0f; // Salva il fov
    private float oldFov = 0f;
    private float oldDistanzaDaNearClipPlane = 0f;
    private float nearPlane = 0f;
    private float altezza = 0f;
    private float larghezza = 0f;
    private Plane[] pianiTelecamera = new Plane[6];

    private void Start()
    {
        if (telecamera == null)
        {
            telecamera = Camera.main;
        }
    }

    #region Modifica la scala
    public void Scala()
    {
        if(telecamera == null)
        {
            Debug.Log("Telecamera non assegnata!");
            return;
        }

        if(rapportoQuadrato)
        {
            aspectRatio = 1f;
        }
        else
        {
            aspectRatio = ((float)Screen.width / (float)Screen.height);
        }

        fov = telecamera.fieldOfView;

        altezza = Mathf.Tan(Mathf.Deg2Rad * fov / 2.0f) * (nearPlane + distanzaDaNearClipPlane) * 8; // calcolo posizione distanza altezza
        larghezza = ((altezza) / 6) * aspectRatio * 6;

        transform.localScale = new Vector3(larghezza, altezza, 3); // scala x="assex";y = "altezza"
    }
    #endregion

    private void LateUpdate()
    {
        if(attivo)
        {
            Aggiorna();
        }
    }

    /// <summary>
    /// Aggiorna la scala in base alle proporzioni schermo
    /// </summary>
    private void Aggiorna()
    {
        if (telecamera != null)
        {
            if (rapportoQuadrato)
            {
                aspectRatio = 1f;
            }
            else
            {
                aspectRatio = ((float)Screen.width / (float)Screen.height);
            }

            fov = telecamera.fieldOfView;
            nearPlane = telecamera.nearClipPlane;

            if (Application.isEditor == false)
            {
                if (aspectRatio != oldAspectRatio || fov != oldFov || nearPlane != oldDistanzaDaNearClipPlane)
                {
                    Scala();
                }

                oldAspectRatio = aspectRatio;
                oldFov = fov;
                oldDistanzaDaNearClipPlane = nearPlane;
            }
            else
            {
#if UNITY_EDITOR
                Scala();
#endif
            }
        }
    }

    private void Reset()
    {
        telecamera = Camera.main;
    }
}
