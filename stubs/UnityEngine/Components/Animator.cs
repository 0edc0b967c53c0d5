// Stand-in for UnityEngine.Animator: speed, controller and the state last played; no state machine runs here.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;
        private string m_State;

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
            Play(stateName, -1, float.NegativeInfinity);
        }

        /// <summary>Records the state; its motion is not rebuilt and the host fires what the state would.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
        }

        public void SetTrigger(string name)
        {
            // No transitions run here: the host fires what a triggered state would.
        }
    }
}
