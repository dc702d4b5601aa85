// Stand-in for the unity-webview plug-in's WebViewObject: no page is shown; it records and logs each address loaded and keeps its visibility.
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string message);

    internal static readonly List<string> loadedUrls = new List<string>();
    static WebViewObject() { StandIn.Host.Resetting += () => loadedUrls.Clear(); }

    bool visible;

    Callback loaded;

    // The page-loaded callback (ld) is called as each address is loaded.
    public void Init(Callback cb = null, Callback err = null, Callback started = null, Callback hooked = null, Callback ld = null, bool transparent = false) => loaded = ld;

    public void LoadURL(string url)
    {
        loadedUrls.Add(url);
        Debug.Log("WebViewObject.LoadURL: " + url);
        loaded?.Invoke(url);
    }

    public void EvaluateJS(string js) { }
    public void SetMargins(int left, int top, int right, int bottom) { }
    public void SetVisibility(bool v) => visible = v;
    public bool GetVisibility() => visible;
    public void SetCameraAccess(bool allowed) { }
    public void SetInteractionEnabled(bool enabled) { }
}
