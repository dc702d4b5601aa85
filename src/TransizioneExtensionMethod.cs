using UnityEngine;
using System;

/*
 * Il metodo di ingresso viene inglobato all'interno della funzione di Start.
 * Il metodo di uscita viene inserito nella funzione di OnEnter o OnDisable.
 * 
 * I metodi di uscita, tramite il parametro di tipo Action, permettono di richiamare una funzione alla fine della coroutine, 
 * cosi' da poter eseguire azioni conclusive (es disattivazione) una volta terminata l'uscita dello schermo.
 * 
*/
public static class TransizioneExtensionMethod
{
    /// <summary>
    /// Only Transizione components on this same object are reached, not those on children. With
    /// none, the call does nothing. Every component gets the same callback.
    /// </summary>
    public static void Appari(this GameObject proprietario, Action callbackAppari = null)
    {
        foreach (Transizione t in proprietario.GetComponents<Transizione>())
        {
            t.Appari(callbackAppari);
        }
    }
    public static void Appari(this Transform proprietario, Action callbackAppari = null)
    {
        foreach (Transizione t in proprietario.GetComponents<Transizione>())
        {
            t.Appari(callbackAppari);
        }
    }

    public static void Scompari(this GameObject proprietario, bool disattiva = true, Action callbackScompari = null)
    {
        foreach (Transizione t in proprietario.GetComponents<Transizione>())
        {
            t.Scompari(disattiva, callbackScompari);
        }
    }

    /// <summary>
    /// With only a callback, this overload passes false for disattiva. The Transform overload below
    /// passes true.
    /// </summary>
    public static void Scompari(this GameObject proprietario, Action callbackScompari)
    {
        foreach (Transizione t in proprietario.GetComponents<Transizione>())
        {
            t.Scompari(false, callbackScompari);
        }
    }

    public static void Scompari(this Transform proprietario, bool disattiva = true, Action callbackScompari = null)
    {
        foreach (Transizione t in proprietario.GetComponents<Transizione>())
        {
            t.Scompari(disattiva, callbackScompari);
        }
    }

    public static void Scompari(this Transform proprietario, Action callbackScompari = null)
    {
        foreach (Transizione t in proprietario.GetComponents<Transizione>())
        {
            t.Scompari(true, callbackScompari);
        }
    }
}
