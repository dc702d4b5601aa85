/*
 * Contract for per-placement banners: Show reports through a callback taking a bool and a float.
 */
using System;

namespace CalveNor.Shared.Ads
{
    internal interface IBanner
    {
        bool loading { get; }
        void Show (string placement, Action<bool, float> callback);
        void Destroy (string placement);
        bool IsActive (string placement);
    }
}
