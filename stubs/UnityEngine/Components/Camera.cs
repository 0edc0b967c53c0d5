// Stand-in for UnityEngine.Camera: an unrotated orthographic view over the screen; nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_Depth;
        [SerializeField] private float m_OrthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        /// <summary>(0,0) is the view's bottom left, (1,1) its top right; z is the distance in front.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float height = 2f * m_OrthographicSize;
            float width = height * Screen.width / Screen.height;
            return new Vector3(d.x / width + 0.5f, d.y / height + 0.5f, d.z);
        }
    }
}
