// Stand-in for UnityEngine.EventSystems.IBeginDragHandler: receives OnBeginDrag from the input module.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
