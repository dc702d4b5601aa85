using System;
using CalveNor.Shared.Models;
using Firebase.RemoteConfig;

namespace CalveNor.Shared.Core
{
    /// <summary>
    /// Holds the app's Firebase wrapper; Remote Config is handed out once Firebase has started.
    /// </summary>
    internal class FirebaseManager
    {
        internal static FirebaseManager instance { get; } = new FirebaseManager();

        internal readonly FirebaseWrapper firebaseWrapper = new FirebaseWrapper();

        internal FirebaseRemoteConfig remoteConfig => firebaseWrapper.app != null ? FirebaseRemoteConfig.DefaultInstance : null;

        /// <summary>
        /// Starts Firebase for the build's flavour (this game ships one app for every flavour) and
        /// calls back with its result.
        /// </summary>
        internal void RequestFlavorForApp(TipoBuild flavor, Action<bool> callback) => firebaseWrapper.Initialize(callback);
    }
}
