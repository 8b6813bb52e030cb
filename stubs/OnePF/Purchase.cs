// Stand-in for OnePF.Purchase, the OpenIAB plugin's record of one bought product.

namespace OnePF
{
    public class Purchase
    {
        public string Sku { get; private set; }
        public string DeveloperPayload { get; private set; }

        internal Purchase(string sku, string developerPayload)
        {
            Sku = sku;
            DeveloperPayload = developerPayload;
        }

        public override string ToString()
        {
            return "Purchase{sku: " + Sku + ", payload: " + DeveloperPayload + "}";
        }
    }
}
