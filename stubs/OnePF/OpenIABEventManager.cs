// Stand-in for OnePF.OpenIABEventManager, the OpenIAB plugin's events, with those that
// src/OpenIABTest.cs subscribes. OpenIAB raises them.
using System;

namespace OnePF
{
    public class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;

        // The game never consumes a purchase, so these two are subscribed but never raised.
#pragma warning disable CS0067
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

        internal static void RaiseBillingSupported()
        {
            Action handler = billingSupportedEvent;
            if (handler != null)
            {
                handler();
            }
        }

        internal static void RaiseBillingNotSupported(string error)
        {
            Action<string> handler = billingNotSupportedEvent;
            if (handler != null)
            {
                handler(error);
            }
        }

        internal static void RaiseQueryInventorySucceeded(Inventory inventory)
        {
            Action<Inventory> handler = queryInventorySucceededEvent;
            if (handler != null)
            {
                handler(inventory);
            }
        }

        internal static void RaiseQueryInventoryFailed(string error)
        {
            Action<string> handler = queryInventoryFailedEvent;
            if (handler != null)
            {
                handler(error);
            }
        }

        internal static void RaisePurchaseSucceeded(Purchase purchase)
        {
            Action<Purchase> handler = purchaseSucceededEvent;
            if (handler != null)
            {
                handler(purchase);
            }
        }

        internal static void RaisePurchaseFailed(int errorCode, string errorMessage)
        {
            Action<int, string> handler = purchaseFailedEvent;
            if (handler != null)
            {
                handler(errorCode, errorMessage);
            }
        }
    }
}
