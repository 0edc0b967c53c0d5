// Stand-in for UnityEngine.BoxCollider2D: a box shape.
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
    }
}
