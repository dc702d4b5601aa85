using System;
using UnityEngine;

/// <summary>
/// The contact form: composes an email in the device's mail app.
/// </summary>
public class Contattaci : MonoBehaviour
{
    public void InviaEmail(string mail, string oggetto, string messaggio)
    {
        Application.OpenURL("mailto:" + mail + "?subject=" + Uri.EscapeDataString(oggetto) + "&body=" + Uri.EscapeDataString(messaggio));
    }
}
