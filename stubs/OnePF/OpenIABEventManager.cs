// Stand-in for OnePF.OpenIABEventManager, the OpenIAB plugin's events, with those that
// src/OpenIABTest.cs subscribes. OpenIAB raises them; the store here never refuses billing, an
// inventory query or a consumption, so those handlers are only subscribed.
using System;

namespace OnePF
{
    public class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }
}
