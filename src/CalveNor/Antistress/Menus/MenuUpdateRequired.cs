/*
 * Shows an update prompt through the Animator's "Open" flag; the store button opens the product
 * URL from Data, then clears the flag.
 */
using CalveNor.Antistress;
using UnityEngine;
using UnityEngine.UI;

namespace CalveNor.Antistress.Menus
{
    public class MenuUpdateRequired : MonoBehaviour
    {
        internal void Open()
        {
            GetComponent<Animator>().SetBool("Open", true);
        }

        public void StorePressed()
        {
            Application.OpenURL(Data.GetProductUrl());
            GetComponent<Animator>().SetBool("Open", false);
        }
    }
}
