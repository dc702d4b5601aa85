using UnityEngine;

namespace CalveNor.Antistress.Models
{
    internal class RemoteConfigModel : CalveNor.Shared.Models.RemoteConfigBase
    {
        /// <summary>
        /// Created on first access and shared through the base class's _instance field, which this
        /// property hides.
        /// </summary>
        internal static new RemoteConfigModel instance => (RemoteConfigModel)(_instance ?? (_instance = new RemoteConfigModel()));

        /// <summary>
        /// Remote Config key of the rate-app settings.
        /// </summary>
        internal const string RateAppConfigModel = "rateAppConfig";
    }
}
