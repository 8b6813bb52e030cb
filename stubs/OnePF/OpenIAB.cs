// Stand-in for OnePF.OpenIAB, the OpenIAB in-app billing plugin, on a device whose only store is
// Google Play. The user's purchases are the SKUs in ownedSkus, which starts EMPTY: the game
// answers unpaid. Nothing here or in the game adds to it; only test code may, to stand for a user
// who has bought the product.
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

        private static bool billingReady;

        /// <summary>
        /// Connects to the store: billing is supported when the options allow Google Play (or name
        /// no stores).
        /// </summary>
        public static void init(Options options)
        {
            bool googleAllowed = options == null || options.availableStoreNames == null
                || options.availableStoreNames.Length == 0
                || System.Array.IndexOf(options.availableStoreNames, OpenIAB_Android.STORE_GOOGLE) >= 0;
            billingReady = googleAllowed;
            if (googleAllowed)
            {
                Debug.Log("OpenIAB: billing supported by " + OpenIAB_Android.STORE_GOOGLE);
                OpenIABEventManager.RaiseBillingSupported();
            }
            else
            {
                OpenIABEventManager.RaiseBillingNotSupported("no available store");
            }
        }

        /// <summary>
        /// Answers with an Inventory of the asked SKUs that the user owns.
        /// </summary>
        public static void queryInventory(string[] skus)
        {
            if (!billingReady)
            {
                OpenIABEventManager.RaiseQueryInventoryFailed("billing is not set up");
                return;
            }
            List<Purchase> owned = new List<Purchase>();
            if (skus != null)
            {
                foreach (string sku in skus)
                {
                    if (IsOwned(sku))
                    {
                        owned.Add(new Purchase(sku, ""));
                    }
                }
            }
            OpenIABEventManager.RaiseQueryInventorySucceeded(new Inventory(owned));
        }

        /// <summary>
        /// The user buys sku: it succeeds only when the user owns it; otherwise the purchase fails.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!billingReady)
            {
                Engine.Print("store: purchase of " + sku + " failed: billing is not set up");
                OpenIABEventManager.RaisePurchaseFailed(PurchaseNotCompleted, "billing is not set up");
                return;
            }
            if (!IsOwned(sku))
            {
                string message = "purchase of " + sku + " was not completed";
                Engine.Print("store: " + message);
                OpenIABEventManager.RaisePurchaseFailed(PurchaseNotCompleted, message);
                return;
            }
            Engine.Print("store: purchased " + sku);
            OpenIABEventManager.RaisePurchaseSucceeded(new Purchase(sku, developerPayload));
        }

        /// <summary>
        /// Nothing to do: the inventory query already reports what the user owns.
        /// </summary>
        public static void restoreTransactions()
        {
        }

        private static bool IsOwned(string sku)
        {
            if (sku == null)
            {
                return false;
            }
            lock (ownedSkus)
            {
                return ownedSkus.Contains(sku);
            }
        }
    }
}
