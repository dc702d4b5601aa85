/*
 * Contract pairing setters and getters for AdColony app options: GDPR consent string, GDPR
 * requirement, user id and test mode.
 */
namespace GoogleMobileAds.Common.Mediation.AdColony
{
	public interface IAdColonyAppOptionsClient
	{
		void SetGDPRConsentString(string consentString);

		void SetGDPRRequired(bool gdprRequired);

		void SetUserId(string userId);

		void SetTestMode(bool isTestMode);

		string GetGDPRConsentString();

		bool IsGDPRRequired();

		string GetUserId();

		bool IsTestMode();
	}
}
