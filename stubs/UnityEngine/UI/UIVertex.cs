// Stand-in for UnityEngine.UIVertex: one vertex of a UI mesh, named by the mesh hook's signature.
namespace UnityEngine
{
    public struct UIVertex
    {
    }
}
