using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The asset bundles' manager, reached for its scene manager, which fits a video's image to the
/// screen.
/// </summary>
public class assetBundleManager
{
    public static assetBundleManager instance { get; } = new assetBundleManager();

    public GestoreScena sceneManager = new GestoreScena();

    public class GestoreScena
    {
        /// <summary>
        /// Scales the image to cover the screen, keeping its texture's proportions.
        /// </summary>
        public void aggiornaResolution(RawImage immagine)
        {
            var texture = immagine.texture;
            float scala = Mathf.Max((float)Screen.width / texture.width, (float)Screen.height / texture.height);
            immagine.rectTransform.sizeDelta = new Vector2(texture.width * scala, texture.height * scala);
        }
    }
}
