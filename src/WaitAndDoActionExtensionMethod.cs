using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a delay, on a coroutine of the first MonoBehaviour of the receiver's object.
/// </summary>
public static class WaitAndDoActionExtensionMethod
{
    public static Coroutine WaitAndDoAction(this Component proprietario, float attesa, Action azione)
    {
        MonoBehaviour esecutore = proprietario as MonoBehaviour ?? proprietario.GetComponent<MonoBehaviour>();
        return esecutore.StartCoroutine(Attendi(attesa, azione));
    }

    static IEnumerator Attendi(float attesa, Action azione)
    {
        yield return new WaitForSeconds(attesa);
        azione?.Invoke();
    }
}
