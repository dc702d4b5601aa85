// The host's side of the Unity IAP stand-in: the only way a purchase succeeds.
namespace StandIn
{
    public static partial class Host
    {
        /// Makes the next InitiatePurchase of this product (once per call) reach the listener's ProcessPurchase with a receipt, instead of failing as cancelled.
        public static void ApproveNextPurchase(string productId) => PurchasingStandIn.approved.Add(productId);
    }
}
