// Stand-in for UnityEngine.RectTransform: a UI transform with anchors, pivot and size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal Vector2 anchored, size = new Vector2(100f, 100f);
        /// <summary>
        /// The pivot stays fixed at the center in this stub, while Unity has a settable pivot
        /// property.
        /// </summary>
        internal Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f);

        RectTransform() { }

        public Vector2 anchoredPosition { get => anchored; set => anchored = value; }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 anchorMin { get => aMin; set => aMin = value; }
        public Vector2 anchorMax { get => aMax; set => aMax = value; }

        internal override Vector3 LocalPos
        {
            get { var r = AnchorRef(); return new Vector3(r.x + anchored.x, r.y + anchored.y, localPos.z); }
            set { var r = AnchorRef(); anchored = new Vector2(value.x - r.x, value.y - r.y); localPos.z = value.z; }
        }

        Vector2 ParentSize => parentT is RectTransform p ? p.rect.size : Vector2.zero;

        Vector2 AnchorRef()
        {
            if (!(parentT is RectTransform p)) return Vector2.zero;
            var r = p.rect;
            return new Vector2(
                r.x + r.width * Mathf.LerpUnclamped(aMin.x, aMax.x, piv.x),
                r.y + r.height * Mathf.LerpUnclamped(aMin.y, aMax.y, piv.y));
        }

        public Rect rect
        {
            get
            {
                var s = size + Vector2.Scale(ParentSize, aMax - aMin);
                return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
            }
        }
    }
}
