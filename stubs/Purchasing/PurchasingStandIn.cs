// The Unity IAP stand-in's own state: the purchases a test approved; HostPurchasing.cs is the host's side of it.
using System;
using System.Collections.Generic;

namespace StandIn
{
    internal static class PurchasingStandIn
    {
        internal static readonly List<string> approved = new List<string>();
        static int transactions;

        static PurchasingStandIn() { Host.Resetting += () => { approved.Clear(); transactions = 0; }; }

        /// Takes the approval a test gave for this product, if any; no other path approves a purchase.
        internal static bool TakeApproval(string productId, out string transactionId)
        {
            transactionId = null;
            if (!approved.Remove(productId)) return false;
            transactionId = "standin-transaction-" + (++transactions);
            return true;
        }

        internal static void NextFrame(Action action) => FramePump.NextFrame(action);
    }
}
