using System.Threading.Tasks;
using CalveNor.Shared.Views;
using UnityEngine;

namespace CalveNor.Antistress.Menus
{
    /// <summary>
    /// The shop: unlocks single toys, paid by a rewarded ad or a purchase; the quiet pack is not
    /// sold here.
    /// </summary>
    public class MenuShop : SingletonBaseView<MenuShop>
    {
        private const string UNLOCKED_PREF = "unlocked:";

        /// <summary>
        /// Saves the toy as unlocked; info is the ad's or the purchase's proof.
        /// </summary>
        internal Task Unlock(bool unlocked, string info, string toyId)
        {
            CellarDoor.SetBool(UNLOCKED_PREF + toyId, unlocked);
            Debug.Log("Toy " + toyId + " unlocked: " + unlocked + " " + info);
            return Task.CompletedTask;
        }
    }
}
