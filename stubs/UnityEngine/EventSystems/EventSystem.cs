// Stand-in for UnityEngine.EventSystems.EventSystem: the scene's UI input hub; the host says what the pointer is over.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem()
        {
            EngineHost.OnReset += () => current = null;
        }

        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
