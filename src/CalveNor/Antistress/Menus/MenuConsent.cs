using System;
using CalveNor.Antistress.Models;
using UnityEngine;

namespace CalveNor.Antistress.Menus
{
    /// <summary>
    /// Start consent, opened by the loader until the player accepts; the answer is saved with the
    /// user.
    /// </summary>
    public class MenuConsent : MonoBehaviour
    {
        internal void Open()
        {
            GetComponent<Animator>().SetBool("Open", true);
        }

        public void AcceptPressed()
        {
            AntistressUser.instance.startConsentGivenAt = DateTime.UtcNow;
            AntistressUser.instance.Save();
            GetComponent<Animator>().SetBool("Open", false);
        }
    }
}
