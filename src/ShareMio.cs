using System.Collections;
using System.IO;
using UnityEngine;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class ShareMio : MonoBehaviour
{
    public GameObject barraOpzioni;
    public string subject;
    public string text;
    public StringaTradotta cannotWriteScreenshotError;

    /// <summary>
    /// Shares a screenshot of the toy, taken without the options bar, with subject and text
    /// through the device's share sheet.
    /// </summary>
    public void Share()
    {
        StartCoroutine(CondividiCo());
    }

    private IEnumerator CondividiCo()
    {
        barraOpzioni.SetActive(false);
        yield return new WaitForEndOfFrame();
        var screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply();
        barraOpzioni.SetActive(true);

        string percorso = Path.Combine(Application.temporaryCachePath, "screenshot.png");
        try
        {
            Directory.CreateDirectory(Application.temporaryCachePath);
            File.WriteAllBytes(percorso, screenshot.EncodeToPNG());
        }
        catch (IOException)
        {
            Debug.LogWarning(cannotWriteScreenshotError.Valore());
            yield break;
        }

        using (var intent = new AndroidJavaObject("android.content.Intent"))
        using (var uri = new AndroidJavaClass("android.net.Uri"))
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
            intent.Call<AndroidJavaObject>("setType", "image/png");
            intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.SUBJECT", subject);
            intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);
            intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", uri.CallStatic<AndroidJavaObject>("parse", "file://" + percorso));
            var chooser = intent.CallStatic<AndroidJavaObject>("createChooser", intent, subject);
            unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call("startActivity", chooser);
        }
    }
}
