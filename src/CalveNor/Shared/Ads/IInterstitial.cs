/*
 * Contract for interstitial ads: initialize, check readiness per placement, then show with a
 * bool-and-string callback.
 */
using System;

namespace CalveNor.Shared.Ads
{
  internal interface IInterstitial
  {
    bool loading { get; }
    bool showing { get; }
    void Initialize();
    void Show(string placement, Action<bool, string> callback);
    bool IsReady(string placement);
  }
}
