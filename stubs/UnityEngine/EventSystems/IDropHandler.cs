// Stand-in for UnityEngine.EventSystems.IDropHandler: receives OnDrop from the input module.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
