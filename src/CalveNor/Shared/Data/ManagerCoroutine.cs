using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Data
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on one object a name, made the first time
    /// the name is asked for and kept across scene loads.
    /// </summary>
    internal class ManagerCoroutine : MonoBehaviour
    {
        static readonly Dictionary<string, ManagerCoroutine> managers = new Dictionary<string, ManagerCoroutine>();

        internal static Coroutine StartCoroutine(string nome, IEnumerator coroutine)
        {
            if (!managers.TryGetValue(nome, out ManagerCoroutine manager) || manager == null)
            {
                manager = new GameObject(nome).AddComponent<ManagerCoroutine>();
                DontDestroyOnLoad(manager.gameObject);
                managers[nome] = manager;
            }
            return manager.StartCoroutine(coroutine);
        }
    }
}
