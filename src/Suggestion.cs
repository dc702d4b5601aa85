/*
 * Logs the app version, platform and language in a coroutine started by SendCoroutine, and appends
 * a space to the text field on each enable whose language reads it or it-IT.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Suggestion : MonoBehaviour
{
    public InputField textField;
    public GameObject pulsanteInvia;
    public GameObject container;

    public void SendCoroutine()
    {
        StartCoroutine("Send");
    }

    public IEnumerator Send()
    {
        Debug.Log("il gioco ha " + Application.version);
        Debug.Log("Sei su " + Application.platform);
        Debug.Log("Sei nella lingua " + SetLanguage.Language());
        yield break;
    }

    void OnEnable()
    {
        if (SetLanguage.Language() == "it" || SetLanguage.Language() == "it-IT")
            textField.text += " ";
    }
}
