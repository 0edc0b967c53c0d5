// Stand-in for UnityEngine.Purchasing.Product: a store product with its definition and price.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }
    }
}
