// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs: a finished purchase.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
    }
}
