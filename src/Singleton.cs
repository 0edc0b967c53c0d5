using ExEvent;
using UnityEngine;

/// <summary>
/// An EventBehaviour with one live instance, reached through Singleton&lt;T&gt;.Instance; subclasses
/// may set instance (or Instance) themselves, else Awake does.
/// </summary>
public class Singleton<T> : EventBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get { return instance; }
        set { instance = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        if (instance == null)
        {
            instance = (T)(object)this;
        }
    }
}
