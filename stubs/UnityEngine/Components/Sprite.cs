// Stand-in for UnityEngine.Sprite: a named rectangle of a texture, with its world bounds (blank: 100 px square).
namespace UnityEngine
{
    /// <summary>
    /// A blank sprite is 100 px square with a centred pivot at 100 px per unit, so its bounds are a
    /// one-unit square around the origin.
    /// </summary>
    public class Sprite : Object
    {
        private Vector2 m_Pivot = new Vector2(50f, 50f);
        private float m_PixelsPerUnit = 100f;

        public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);

        public Rect textureRect
        {
            get { return rect; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / m_PixelsPerUnit, rect.height / m_PixelsPerUnit, 0f);
                Vector3 center = new Vector3((rect.width / 2f - m_Pivot.x) / m_PixelsPerUnit, (rect.height / 2f - m_Pivot.y) / m_PixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.m_PixelsPerUnit = pixelsPerUnit;
            sprite.name = texture.name;
            return sprite;
        }
    }
}
