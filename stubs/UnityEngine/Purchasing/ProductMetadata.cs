// Stand-in for UnityEngine.Purchasing.ProductMetadata: a product's localized price.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public ProductMetadata(string priceString, decimal price)
        {
            localizedPriceString = priceString;
            localizedPrice = price;
        }

        public string localizedPriceString { get; private set; }

        public decimal localizedPrice { get; private set; }
    }
}
