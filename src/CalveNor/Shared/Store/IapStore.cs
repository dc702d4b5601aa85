/*
 * Wraps Unity IAP behind a lazily created singleton that registers products, tracks initialisation
 * through a state machine and reports purchase results through two events. Initialize must run
 * first: it creates the state machine and builds the product configuration. The nested
 * StoreListener then receives the store's callbacks and routes them back here, filling in product
 * metadata on success or entering Error on failure. Purchase records the reason and starts the
 * store purchase. Completed purchases are tracked and raised through OnPurchase with that reason,
 * and failures are raised through OnPurchaseFailed.
 */
using System.Collections.Generic;
using System.Linq;
using CalveNor.Shared.Firebase;
using CalveNor.Shared.Tracking;
using CalveNor.Shared.Analytics;
using CalveNor.Shared.State;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CalveNor.Shared.Store {
    internal class IapStore {
        /// <summary>
        /// True only after OnInitialized has stored the controller and HandleInitialized has stored
        /// the extension provider; Purchase fails at once while this is false.
        /// </summary>
        internal bool initialized => storeController != null && extensionProvider != null;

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
        /// Created anew by each Initialize call and null before that, so the listener's state
        /// changes rely on Initialize having run.
        /// </summary>
        internal StateMachine<State> stateMachine;

        private Dictionary<string, IapProduct> iapProductsById;

        private IStoreController storeController = null;
        private StoreListener storeListener;

        /// <summary>
        /// Set by each Purchase call and read when any purchase completes, so a completion is
        /// reported with whatever reason was set last.
        /// </summary>
        private string reason;
        private IExtensionProvider extensionProvider;

        internal delegate void OnPurchaseEvent(IapProduct iapProduct, string reason);

        internal event OnPurchaseEvent OnPurchase;

        internal delegate void OnPurchaseFailedEvent(IapProduct iapProduct, IapFailure iapFailure);

        internal event OnPurchaseFailedEvent OnPurchaseFailed;

        internal static IapStore _instance = null;
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        internal static IapStore instance => _instance ?? (_instance = new IapStore());

        internal void Initialize(IEnumerable<IapProduct> iapProducts) {
            stateMachine = new StateMachine<State>();
            InitializeUnityServices(iapProducts);
        }

        /// <summary>
        /// No Unity services are used beyond purchasing, so this goes straight on to it.
        /// </summary>
        private async void InitializeUnityServices(IEnumerable<IapProduct> iapProducts) {
            stateMachine.ChangeState(State.InitializeUnityServices);
            InitializeUnityPurchasing(iapProducts);
        }

        private void InitializeUnityPurchasing(IEnumerable<IapProduct> iapProducts) {
            stateMachine.ChangeState(State.PreInitialize);
            // ToDictionary throws if two products share an id.
            iapProductsById = iapProducts.ToDictionary(p => p.id);
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var iapProduct in iapProductsById.Values) {
                // The consumable flag picks the product type; every other product is registered as
                // non-consumable.
                builder.AddProduct(iapProduct.id, iapProduct.isConsumable ? ProductType.Consumable : ProductType.NonConsumable);
            }
            // The listener holds this store so its callbacks can set storeController and change
            // state here.
            storeListener = new StoreListener(this);
            stateMachine.ChangeState(State.Initialize);
            // Initialisation finishes later through the listener's OnInitialized or
            // OnInitializeFailed, and the machine stays in Initialize until then.
            UnityPurchasing.Initialize(storeListener, builder);
        }

        /// <summary>
        /// Takes the store's titles and localised prices into the products.
        /// </summary>
        private void HandleInitialized(IExtensionProvider extensionProvider) {
            this.extensionProvider = extensionProvider;
            stateMachine.ChangeState(State.PostInitialize);
            // Walks the store's products rather than the registered ones, and the null check skips
            // any id the store returns that was not registered.
            foreach (var product in storeController.products.all) {
                var iapProduct = GetIapProduct(product.definition.id);
                if (iapProduct == null) continue;
                iapProduct.title = product.metadata.localizedTitle;
                iapProduct.formattedPrice = product.metadata.localizedPriceString;
                iapProduct.price = product.metadata.localizedPrice;
                iapProduct.currencyCode = product.metadata.isoCurrencyCode;
            }
            stateMachine.ChangeState(State.Finished);
        }

        private IapProduct GetIapProduct(string id) {
            // Returns null when the id is unknown or no products are registered yet, so event
            // handlers can receive a null product.
            return iapProductsById != null && iapProductsById.TryGetValue(id, out var iapProduct) ? iapProduct : null;
        }

        private void OnDeferred(Product product) {
            FirePurchaseFailed(GetIapProduct(product.definition.id), IapFailure.Deferred);
        }

        private void HandlePurchase(Product product) {
            var iapProduct = GetIapProduct(product.definition.id);
            // The purchase is tracked before OnPurchase is raised, so listeners run after Track
            // has been called.
            TrackPurchase(product, iapProduct, reason, product.transactionID);
            FirePurchase(iapProduct, reason);
        }

        private void FirePurchase(IapProduct iapProduct, string reason) {
            OnPurchase?.Invoke(iapProduct, reason);
        }

        private void FirePurchaseFailed(IapProduct iapProduct, IapFailure iapFailure) {
            OnPurchaseFailed?.Invoke(iapProduct, iapFailure);
        }

        private void TrackPurchase(Product product, IapProduct iapProduct, string reason, string transactionId) {
            // The event name joins the product id, reason and transaction id with underscores: id
            // gems, reason shop and transaction 42 give Purchase_gems_shop_42.
            TrackingsManager.instance.Track(new FirebaseTracking("Purchase_" + product.definition.id + "_" + reason + "_" + transactionId));
        }

        private void HandlePurchaseFailed(Product product,
            PurchaseFailureReason purchaseFailureReason) {
            IapFailure iapFailure;
            // Only three store reasons have their own failure value; any other reason, such as a
            // duplicate transaction, becomes Other.
            switch (purchaseFailureReason) {
                case PurchaseFailureReason.PurchasingUnavailable: iapFailure = IapFailure.PurchasingUnavailable; break;
                case PurchaseFailureReason.SignatureInvalid: iapFailure = IapFailure.SignatureInvalid; break;
                case PurchaseFailureReason.UserCancelled: iapFailure = IapFailure.UserCancelled; break;
                default: iapFailure = IapFailure.Other; break;
            }
            FirePurchaseFailed(GetIapProduct(product.definition.id), iapFailure);
        }

        /// <summary>
        /// Asks the store for the product; OnPurchase or OnPurchaseFailed tells the answer.
        /// </summary>
        internal void Purchase(string id, string reason) {
            this.reason = reason;
            // Before initialisation finishes, or after it has failed, the failure is raised at
            // once without contacting the store.
            if (!initialized) {
                FirePurchaseFailed(GetIapProduct(id), IapFailure.PurchasingUnavailable);
                return;
            }
            // The answer arrives later through the listener's ProcessPurchase or OnPurchaseFailed.
            storeController.InitiatePurchase(id);
        }

        private class StoreListener : IStoreListener {
            private IapStore iapStore;

            internal StoreListener(IapStore iapStore) {
                this.iapStore = iapStore;
            }

            public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider) {
                // The controller must be stored before HandleInitialized runs, because that method
                // reads its product list.
                iapStore.storeController = storeController;
                iapStore.HandleInitialized(extensionProvider);
            }

            public void OnInitializeFailed(InitializationFailureReason error) {
                Debug.LogWarning("IapStore initialization failed: " + error);
                // Only the state changes here; storeController stays null, so initialized remains
                // false and later purchases fail at once.
                iapStore.stateMachine.ChangeState(State.Error);
            }

            public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason) {
                iapStore.HandlePurchaseFailed(product, purchaseFailureReason);
            }

            public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEventArgs) {
                iapStore.HandlePurchase(purchaseEventArgs.purchasedProduct);
                // Complete tells Unity IAP the purchase is finished, so it is not delivered again
                // as pending.
                return PurchaseProcessingResult.Complete;
            }
        }
    }
}
