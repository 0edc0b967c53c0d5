// Stand-in for UnityEngine.Renderer: draw state (enabled, sorting); visible while enabled on an active object.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private int m_SortingOrder;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>Nothing is culled here: anything enabled on an active object counts as seen.</summary>
        public bool isVisible
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>World bounds: a point at the object's position unless a subclass knows its size.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
