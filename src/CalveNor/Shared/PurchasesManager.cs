using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CalveNor.Shared
{
    /// <summary>
    /// Buys single products through the game's store, IAPManager; null while the scene has none.
    /// </summary>
    internal class PurchasesManager
    {
        private static PurchasesManager _instance;

        internal static PurchasesManager instance => IAPManager.Instance == null ? null : _instance ?? (_instance = new PurchasesManager());

        /// <summary>
        /// onSuccess gets the store's product once the store has taken the payment.
        /// </summary>
        internal void BuyProduct(string productId, Action<Product> onSuccess)
        {
            IAPManager.Instance.Acquista(productId, () => onSuccess(IAPManager.Instance.GetProduct(productId)));
        }
    }
}
