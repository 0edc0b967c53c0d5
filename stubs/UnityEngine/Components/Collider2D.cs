// Stand-in for UnityEngine.Collider2D: a trigger or solid shape; the host reports its contacts.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
