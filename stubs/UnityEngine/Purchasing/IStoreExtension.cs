// Stand-in for UnityEngine.Purchasing.IStoreExtension: the base of store-specific extensions.
namespace UnityEngine.Purchasing
{
    public interface IStoreExtension
    {
    }
}
