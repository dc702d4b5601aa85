using System;
using CalveNor.Antistress.Models;
using CalveNor.Shared.Views;

namespace CalveNor.Antistress.Menus
{
    /// <summary>
    /// Start consent popup, opened by the loader through the PopupManager until the player accepts;
    /// the answer is saved with the user.
    /// </summary>
    internal class MenuConsent : PopupView
    {
        public void AcceptPressed()
        {
            AntistressUser.instance.startConsentGivenAt = DateTime.UtcNow;
            AntistressUser.instance.Save();
            PopupManager.instance.ClosePopup(this);
        }
    }
}
