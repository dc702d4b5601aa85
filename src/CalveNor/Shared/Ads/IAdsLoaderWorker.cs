/*
 * Contract with a yes-or-no WillLoadAd check and a LoadAd call returning a string.
 */
namespace CalveNor.Shared.Ads
{
  public interface IAdsLoaderWorker
  {
    bool WillLoadAd();
    string LoadAd();
  }
}
