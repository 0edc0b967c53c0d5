// Stand-in for UnityEngine.Collision2D: a contact the host reports (OnCollision*2D).
namespace UnityEngine
{
    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }
    }
}
