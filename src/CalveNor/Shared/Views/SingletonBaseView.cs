/*
 * Gives each subclass T a static instance that points to the latest object to run Awake and is
 * cleared when any instance is destroyed.
 */
using UnityEngine;

namespace CalveNor.Shared.Views
{
    public abstract class SingletonBaseView<T> : MonoBehaviour where T : SingletonBaseView<T>
    {
        internal static T instance { get; private set; }

        internal virtual void Awake()
        {
            // An override must call base.Awake for the object to register.
            instance = this as T;
        }

        internal virtual void OnDestroy()
        {
            instance = null;
        }
    }
}
