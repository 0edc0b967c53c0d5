// Stand-in for UnityEngine.Rigidbody2D: body state (position is the object's, velocity, kinematic); no simulation.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private float m_Mass = 1f;

        public Vector2 velocity { get; set; }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>A force over one physics step changes the velocity by force / mass * step.</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force / m_Mass * Time.fixedDeltaTime;
        }

        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }
    }
}
