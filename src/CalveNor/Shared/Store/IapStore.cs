using System.Collections.Generic;
using CalveNor.Shared.Analytics;
using CalveNor.Shared.State;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CalveNor.Shared.Store {
    internal class IapStore {
        /// <summary>
        /// Both the controller and the extension provider must be set; either being null means
        /// purchases cannot go through yet.
        /// </summary>
        internal bool initialized => storeController != null && extensionProvider != null;

        /// <summary>
        /// Setup stages in the order the store moves through them; Error is separate from the
        /// normal sequence.
        /// </summary>
        internal enum State {
            None,
            InitializeUnityServices,
            PreInitialize,
            Initialize,
            PostInitialize,
            Finished,
            Error
        }

        /// <summary>
        /// Tracks which setup stage the store is currently in.
        /// </summary>
        internal StateMachine<State> stateMachine;

        /// <summary>
        /// Products are looked up by their store id.
        /// </summary>
        private Dictionary<string, IapProduct> iapProductsById;

        private IStoreController storeController = null;
        private StoreListener storeListener;

        private string reason;
        private IExtensionProvider extensionProvider;

        /// <summary>
        /// Reason is passed through from the purchase request to listeners.
        /// </summary>
        internal delegate void OnPurchaseEvent(IapProduct iapProduct, string reason);

        /// <summary>
        /// Raised for each reported purchase, together with the product it matched.
        /// </summary>
        internal event OnPurchaseEvent OnPurchase;

        internal delegate void OnPurchaseFailedEvent(IapProduct iapProduct, IapFailure iapFailure);

        /// <summary>
        /// Raised with the failure so listeners can react to a purchase that did not complete.
        /// </summary>
        internal event OnPurchaseFailedEvent OnPurchaseFailed;

        internal static IapStore _instance = null;
        internal static IapStore instance => null;

        internal void Initialize(IEnumerable<IapProduct> iapProducts) {
        }

        private async void InitializeUnityServices(IEnumerable<IapProduct> iapProducts) {
        }

        private void InitializeUnityPurchasing(IEnumerable<IapProduct> iapProducts) {
        }

        private void HandleInitialized(IExtensionProvider extensionProvider) {
        }

        private IapProduct GetIapProduct(string id) {
            return null;
        }

        private void OnDeferred(Product product) {
        }

        private void HandlePurchase(Product product) {
        }

        private void FirePurchase(IapProduct iapProduct, string reason) {
        }

        private void FirePurchaseFailed(IapProduct iapProduct, IapFailure iapFailure) {
        }

        private void TrackPurchase(Product product, IapProduct iapProduct, string reason, string transactionId) {
        }

        private void HandlePurchaseFailed(Product product,
            PurchaseFailureReason purchaseFailureReason) {
        }

        internal void Purchase(string id, string reason) {
        }

        /// <summary>
        /// Adapts Unity IAP callbacks back onto the owning store.
        /// </summary>
        private class StoreListener : IStoreListener {
            private IapStore iapStore;

            public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider) {
            }

            public void OnInitializeFailed(InitializationFailureReason error) {
            }

            public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason) {
            }

            /// <summary>
            /// Unity IAP calls this for each purchase to process; the returned result tells it what
            /// to do with the transaction.
            /// </summary>
            public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEventArgs) {
                return default(PurchaseProcessingResult);
            }
        }
    }
}
