// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        Vector3 ext;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; ext = size * 0.5f; }

        public Vector3 size { get => ext * 2f; set => ext = value * 0.5f; }
        public Vector3 extents { get => ext; set => ext = value; }
        public Vector3 min { get => center - ext; set => SetMinMax(value, max); }
        public Vector3 max { get => center + ext; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 mn, Vector3 mx) { ext = (mx - mn) * 0.5f; center = mn + ext; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public bool Contains(Vector3 p) =>
            p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public override string ToString() => string.Format("Center: {0}, Extents: {1}", center, ext);
    }
}
