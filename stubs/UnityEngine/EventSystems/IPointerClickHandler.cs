// Stand-in for UnityEngine.EventSystems.IPointerClickHandler: receives OnPointerClick from the input module.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
