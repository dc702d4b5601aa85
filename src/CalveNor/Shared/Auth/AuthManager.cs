namespace CalveNor.Shared.Auth
{
    /// <summary>
    /// The player's account; this game has no sign-in, so the player is anonymous with no points
    /// or subscription.
    /// </summary>
    internal class AuthManager
    {
        internal const string POINTS_PREF = "points", IS_PAYING_PLAYER_PREF = "isPayingPlayer",
            SUBSCRIPTION_CODE_PREF = "subscriptionCode", IS_ANONYMOUS_PREF = "isAnonymous";

        internal static AuthManager instance { get; } = new AuthManager();

        internal readonly AuthUser user = new AuthUser();

        internal class AuthUser
        {
            internal int points;
            internal bool isPayingPlayer;
            internal Subscription subscription = new Subscription();
            internal string identityType = "Anonymous";
        }

        internal class Subscription
        {
            internal string code = "";
        }
    }
}
