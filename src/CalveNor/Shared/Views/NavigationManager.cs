using System;
using UnityEngine;

namespace CalveNor.Shared.Views
{
    /// <summary>
    /// Where the app's views navigate to.
    /// </summary>
    internal enum NavigationDestination
    {
        None
    }

    /// <summary>
    /// Sends the app to a destination; the views that listen open it.
    /// </summary>
    internal static class NavigationManager
    {
        internal static NavigationDestination destination { get; private set; }

        internal static event Action<NavigationDestination> OnGo;

        internal static void Go(NavigationDestination destination)
        {
            NavigationManager.destination = destination;
            Debug.Log("Navigation to " + destination);
            OnGo?.Invoke(destination);
        }
    }
}
