// Stand-in for UnityEngine.Material: a shader to draw with.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; private set; }
    }
}
