// Stand-in for UnityEngine.EventSystems.IEventSystemHandler: the base of the pointer-event interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
