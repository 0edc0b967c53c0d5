// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value) Engine.Activate(this); else Engine.Deactivate(this, false);
            }
        }

        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }
}
