// Stand-in for UnityEngine.Networking.UnityWebRequest: the namespace the game imports; it makes no requests.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
