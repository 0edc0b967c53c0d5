// Stand-in for UnityEngine.Animator: speed and controller; no state machine runs here, the host fires what a played state would.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void Play(string stateName)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }
}
