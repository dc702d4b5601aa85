/*
 * Opens a web address with Application.OpenURL when ApriLink is called: the single url by default,
 * or a per-platform address when diversificaUrl is on.
 */
using UnityEngine;
using FD.Dev;

[AddComponentMenu("Tools/Apri link url")]
public class ApriLinkUrl : MonoBehaviour
{
    [EnableIf("diversificaUrl", false)]
    public string url = "http://www.google.it";

    [Header("Diversifica Url:"), Space(2)]
    public bool diversificaUrl = false;
    [EnableIf("diversificaUrl", true)]
    public string urlAndroid = "http://www.google.it";
    [EnableIf("diversificaUrl", true)]
    public string urlIOS;

    /// <summary>
    /// Apre l'url definito, o relativo al sistema operativo
    /// </summary>
    public void ApriLink()
    {
        if(diversificaUrl)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                OpenUrl(urlAndroid);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                OpenUrl(urlIOS);
            }
            else
            {
                OpenUrl(urlIOS);
            }
        }
        else
        {
            OpenUrl(url);
        }
    }

    private void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }
}
