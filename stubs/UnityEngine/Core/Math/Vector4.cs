// Stand-in for UnityEngine.Vector4: a 4D vector.
namespace UnityEngine
{
    public struct Vector4
    {
    }
}
