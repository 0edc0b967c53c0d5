// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult: whether the game has taken a purchase.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
