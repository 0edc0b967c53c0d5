// Stand-in for UnityEngine.Events.UnityAction: the listener delegate.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
