// Stand-in for UnityEngine.Purchasing.IStoreController: the initialized store.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
    }
}
