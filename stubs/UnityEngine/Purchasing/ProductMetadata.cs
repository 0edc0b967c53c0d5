// Stand-in for UnityEngine.Purchasing.ProductMetadata: a product's localized price.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public decimal localizedPrice { get; private set; }
    }
}
