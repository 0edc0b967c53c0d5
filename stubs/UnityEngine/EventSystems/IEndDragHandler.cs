// Stand-in for UnityEngine.EventSystems.IEndDragHandler: receives OnEndDrag from the input module.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
