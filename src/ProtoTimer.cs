using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers on the game loop, one an owner: Loop.Start calls back after the given seconds unless
/// Loop.Stop, or a new Start, comes first.
/// </summary>
public static class ProtoTimer
{
    public static readonly Timer Loop = new Timer();

    public class Timer
    {
        readonly Dictionary<MonoBehaviour, Coroutine> attivi = new Dictionary<MonoBehaviour, Coroutine>();

        public void Start<T>(T proprietario, float secondi, Action<T> azione) where T : MonoBehaviour
        {
            Stop(proprietario);
            attivi[proprietario] = proprietario.StartCoroutine(Attendi(proprietario, secondi, azione));
        }

        public void Stop(MonoBehaviour proprietario)
        {
            if (attivi.TryGetValue(proprietario, out Coroutine coroutine))
            {
                attivi.Remove(proprietario);
                if (proprietario != null && coroutine != null) proprietario.StopCoroutine(coroutine);
            }
        }

        IEnumerator Attendi<T>(T proprietario, float secondi, Action<T> azione) where T : MonoBehaviour
        {
            yield return new WaitForSeconds(secondi);
            attivi.Remove(proprietario);
            azione(proprietario);
        }
    }
}
