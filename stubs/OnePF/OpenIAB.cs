// Stand-in for OnePF.OpenIAB, the OpenIAB in-app billing plugin, on a device whose store is
// Google Play. The user's purchases are the SKUs in ownedSkus, which starts EMPTY: the game
// answers unpaid. Nothing here or in the game adds to it; only test code may, to stand for a user
// who has bought the product. The events are raised at once, inside each call.
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class OpenIAB
    {
        // Google Play's result code for a purchase the user did not complete.
        private const int PurchaseNotCompleted = 1;

        /// <summary>
        /// The SKUs the user owns. Starts empty; only tests add to it.
        /// </summary>
        public static readonly ISet<string> ownedSkus = new HashSet<string>();

        public static void init(Options options)
        {
            Debug.Log("OpenIAB: billing supported by " + OpenIAB_Android.STORE_GOOGLE);
            if (OpenIABEventManager.billingSupportedEvent != null)
            {
                OpenIABEventManager.billingSupportedEvent();
            }
        }

        /// <summary>
        /// Answers with an Inventory of the asked SKUs that the user owns.
        /// </summary>
        public static void queryInventory(string[] skus)
        {
            List<Purchase> owned = new List<Purchase>();
            foreach (string sku in skus)
            {
                if (ownedSkus.Contains(sku))
                {
                    owned.Add(new Purchase(sku, ""));
                }
            }
            if (OpenIABEventManager.queryInventorySucceededEvent != null)
            {
                OpenIABEventManager.queryInventorySucceededEvent(new Inventory(owned));
            }
        }

        /// <summary>
        /// The user buys sku: it succeeds only when the user owns it; otherwise the purchase fails.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!ownedSkus.Contains(sku))
            {
                string message = "purchase of " + sku + " was not completed";
                Engine.Print("store: " + message);
                if (OpenIABEventManager.purchaseFailedEvent != null)
                {
                    OpenIABEventManager.purchaseFailedEvent(PurchaseNotCompleted, message);
                }
                return;
            }
            Engine.Print("store: purchased " + sku);
            if (OpenIABEventManager.purchaseSucceededEvent != null)
            {
                OpenIABEventManager.purchaseSucceededEvent(new Purchase(sku, developerPayload));
            }
        }

        /// <summary>
        /// Nothing to do: the inventory query already reports what the user owns.
        /// </summary>
        public static void restoreTransactions()
        {
        }
    }
}
