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
            public float time, repeat;
        }

        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float delay, float repeat) =>
            entries.Add(new Entry { owner = owner, name = name, time = Time.time + delay, repeat = repeat });

        internal static void Cancel(MonoBehaviour owner, string name) =>
            entries.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));

        internal static void Run()
        {
            foreach (var e in entries.OrderBy(x => x.time).ToArray())
            {
                if (!entries.Contains(e) || e.time > Time.time) continue;
                if (e.owner.destroyed) { entries.Remove(e); continue; }
                if (e.repeat > 0f) e.time += e.repeat; else entries.Remove(e);
                Lifecycle.CallByName(e.owner, e.name, null);
            }
        }

        internal static void Clear() => entries.Clear();
    }
}
