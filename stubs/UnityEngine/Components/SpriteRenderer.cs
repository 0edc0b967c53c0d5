// Stand-in for UnityEngine.SpriteRenderer: the sprite and tint an object is drawn with.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>The sprite's bounds scaled and moved to the object (rotation ignored).</summary>
        public override Bounds bounds
        {
            get
            {
                if (m_Sprite == null)
                {
                    return base.bounds;
                }
                Bounds local = m_Sprite.bounds;
                Vector3 scale = transform.lossyScale;
                Vector3 size = new Vector3(Mathf.Abs(local.size.x * scale.x), Mathf.Abs(local.size.y * scale.y), 0f);
                Vector3 center = transform.position + new Vector3(local.center.x * scale.x, local.center.y * scale.y, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
