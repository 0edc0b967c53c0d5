// Stand-in for UnityEngine.ParticleSystem: playing or not, with its child systems; no particles are simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.m_Playing = true;
            }
        }

        public void Clear(bool withChildren = true)
        {
            // No live particles are kept, so there are none to remove.
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
