// Stand-in for UnityEngine.Shader: a named shader; the player here supports none.
namespace UnityEngine
{
    public class Shader : Object
    {
        public bool isSupported
        {
            get { return false; }
        }
    }
}
