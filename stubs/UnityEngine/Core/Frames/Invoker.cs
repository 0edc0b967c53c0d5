// Stand-in for the engine's Invoke timers: calls methods by name on scaled time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Invoker
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string name;
            public float time;
        }

        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float delay) =>
            entries.Add(new Entry { owner = owner, name = name, time = Time.time + delay });

        internal static void Cancel(MonoBehaviour owner, string name) =>
            entries.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));

        internal static void Run()
        {
            foreach (var e in entries.OrderBy(x => x.time).ToArray())
            {
                if (!entries.Contains(e) || e.time > Time.time) continue;
                entries.Remove(e);
                if (e.owner.destroyed) continue;
                Lifecycle.CallByName(e.owner, e.name, null);
            }
        }

        internal static void Clear() => entries.Clear();
    }
}
