// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        Vector3 ext;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; ext = size * 0.5f; }

        public Vector3 size => ext * 2f;
    }
}
