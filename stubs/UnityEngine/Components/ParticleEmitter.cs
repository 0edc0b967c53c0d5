// Stand-in for UnityEngine.ParticleEmitter (legacy particles): whether it emits.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        [SerializeField] private bool m_Emit = true;

        public bool emit
        {
            get { return m_Emit; }
            set { m_Emit = value; }
        }
    }
}
