// Stand-in for UnityEngine.EventSystems.BaseEventData: an event raised through an EventSystem.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
