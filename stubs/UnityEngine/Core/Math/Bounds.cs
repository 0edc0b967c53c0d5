// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        Vector3 ext;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; ext = size * 0.5f; }

        public Vector3 size { get => ext * 2f; set => ext = value * 0.5f; }
        public Vector3 min { get => center - ext; set => SetMinMax(value, max); }
        public Vector3 max { get => center + ext; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 mn, Vector3 mx) { ext = (mx - mn) * 0.5f; center = mn + ext; }
        public override string ToString() => string.Format("Center: {0}, Extents: {1}", center, ext);
    }
}
