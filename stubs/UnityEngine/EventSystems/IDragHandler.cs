// Stand-in for UnityEngine.EventSystems.IDragHandler: receives OnDrag from the input module.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
