// Stand-in for UnityEngine.MonoBehaviour: script base with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public void Invoke(string methodName, float time) => Invoker.Add(this, methodName, time);
        public void CancelInvoke(string methodName) => Invoker.Cancel(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
