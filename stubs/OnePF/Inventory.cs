// Stand-in for OnePF.Inventory, the OpenIAB plugin's answer to an inventory query: the purchases
// the user owns among the asked SKUs.
using System.Collections.Generic;

namespace OnePF
{
    public class Inventory
    {
        private readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

        internal Inventory(IEnumerable<Purchase> owned)
        {
            foreach (Purchase purchase in owned)
            {
                purchases[purchase.Sku] = purchase;
            }
        }

        public bool HasPurchase(string sku)
        {
            return sku != null && purchases.ContainsKey(sku);
        }

        public override string ToString()
        {
            return "Inventory{purchases: [" + string.Join(", ", purchases.Keys) + "]}";
        }
    }
}
