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

    public void Share() { }
}
