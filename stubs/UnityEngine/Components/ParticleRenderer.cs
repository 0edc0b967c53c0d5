// Stand-in for UnityEngine.ParticleRenderer (legacy particles): draws a ParticleEmitter's particles.
namespace UnityEngine
{
    public sealed class ParticleRenderer : Renderer
    {
    }
}
