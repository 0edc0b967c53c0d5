// Stand-in for the engine's message dispatch: finds lifecycle and message methods by name, whatever their visibility.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(Flags).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }

        internal static bool Has(Component c, string name) => Find(c.GetType(), name) != null;

        internal static object Call(Component c, string name, object arg = null)
        {
            var m = Find(c.GetType(), name);
            return m == null ? null : Invoke(c, m, arg);
        }

        internal static object CallByName(Component c, string name, object arg)
        {
            var m = Find(c.GetType(), name);
            if (m != null) return Invoke(c, m, arg);
            Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + name + " couldn't be called.");
            return null;
        }

        static object Invoke(Component c, MethodInfo m, object arg)
        {
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, c); return null; }
        }
    }
}
