using UnityEngine;

namespace Gallelin.Common
{
    /// <summary>
    /// One object kept across scenes that runs coroutines for classes that are not behaviours.
    /// </summary>
    internal static class ApplicationController
    {
        private static Runner instance;

        internal static MonoBehaviour GetOrCreateInstance()
        {
            if (instance == null)
            {
                instance = new GameObject(nameof(ApplicationController)).AddComponent<Runner>();
                Object.DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }

        private class Runner : MonoBehaviour { }
    }
}
