/*
 * Contract for AppLovin setup: initialization plus consent, age-restriction and do-not-sell flags.
 */
namespace GoogleMobileAds.Common.Mediation.AppLovin
{
	public interface IAppLovinClient
	{
		void Initialize();

		void SetHasUserConsent(bool hasUserConsent);

		void SetIsAgeRestrictedUser(bool isAgeRestrictedUser);

		void SetDoNotSell(bool doNotSell);
	}
}
