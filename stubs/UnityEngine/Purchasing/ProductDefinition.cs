// Stand-in for UnityEngine.Purchasing.ProductDefinition: a product's ids.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }

        public string storeSpecificId { get; private set; }
    }
}
