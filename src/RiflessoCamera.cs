/*
 * Renders the reflection camera into a reduced-size render texture and feeds it to the material's
 * main texture.
 */
using UnityEngine;

public class RiflessoCamera : MonoBehaviour
{

    public int parametroRiduzione = 2;
    public Material materiale;

    public Camera telecameraRiflesso;
    public Texture2D riflessoEditor;
    private RenderTexture renderTextureCamera;

    public RenderTextureFormat formatoRenderTexture = RenderTextureFormat.ARGBHalf;
    public FilterMode modalitaFiltro;

    //Crea un render texture con le dimensioni dello schermo + inizializza il riflesso della camera
    #region MONOBEHAVIOUR
    private void Start()
    {
        // Integer division: a 1920x1080 screen with parametroRiduzione 2 gives 960x540.
        int risoluzioneX = Screen.width / parametroRiduzione;
        int risoluzioneY = Screen.height / parametroRiduzione;

        renderTextureCamera = new RenderTexture(risoluzioneX, risoluzioneY, 24, formatoRenderTexture);
        renderTextureCamera.filterMode = modalitaFiltro;
        telecameraRiflesso.targetTexture = renderTextureCamera;
        // Asks the reflection camera to also render a depth texture.
        telecameraRiflesso.depthTextureMode = DepthTextureMode.Depth;

        Texture texturaRiflesso = renderTextureCamera;
        // Uses the editor texture instead only if no render texture is available.
        if (texturaRiflesso == null) texturaRiflesso = riflessoEditor;

        // Only materials that have a _MainTex property receive the texture.
        if (materiale.HasProperty("_MainTex")) materiale.SetTexture("_MainTex", texturaRiflesso);
    }
    #endregion
}
