using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One game per test: the engine and the game's static state start afresh, the example's
    /// scenes are registered and the first scene opens on a data folder of the test's own.
    /// </summary>
    public sealed class World : IDisposable
    {
        public readonly string DataPath;
        readonly StringWriter output = new StringWriter();

        public World(string dataPath = null)
        {
            DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Boot();
        }

        /// <summary>
        /// Starts the game again on the same data folder, as a second run of the app does.
        /// </summary>
        public void Restart()
        {
            Boot();
        }

        void Boot()
        {
            EngineHost.Reset();
            ResetStatics(typeof(LoadingScreen).Assembly);
            Console.SetOut(output);
            Player.Boot(DataPath);
        }

        /// <summary>
        /// Carries out input lines as the example does and returns what they printed.
        /// </summary>
        public string Do(params string[] lines)
        {
            var sb = new StringWriter();
            Console.SetOut(sb);
            foreach (string line in lines) Assert.True(Player.Do(line, sb), sb.ToString());
            Console.SetOut(output);
            return sb.ToString();
        }

        public string Log => output.ToString();

        /// <summary>
        /// The main menu after the first load, on the owned default dog.
        /// </summary>
        public void ToMainMenu()
        {
            Do("wait 8");
            while (DogsChoiser.Instance.CurrentDog == null || !DogsChoiser.Instance.CurrentDog.defaultAnim)
                Do("tap DogsChoiser DogsChoiser.ClickNextButton True False", "wait 1");
        }

        /// <summary>
        /// Enters the saved location from the main menu.
        /// </summary>
        public void ToLocation()
        {
            ToMainMenu();
            Do("click StartButton", "wait 12");
        }

        public void Dispose()
        {
            EngineHost.Reset();
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }

        /// <summary>
        /// Every static field of the game with the value it had before any game ran.
        /// </summary>
        static readonly (FieldInfo field, object value)[] firstValues = typeof(LoadingScreen).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters).SelectMany(Chain).Distinct()
            .Select(t => { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t; })
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null))).ToArray();

        /// <summary>
        /// Puts every static field of the game back to its first value, as a new process has it;
        /// collections are copied so that no game shares one with another.
        /// </summary>
        static void ResetStatics(Assembly game)
        {
            foreach (var (field, value) in firstValues)
            {
                object copy = value;
                if (value is Array array) copy = array.Clone();
                else if (value is System.Collections.ICollection) copy = Activator.CreateInstance(value.GetType(), value);
                field.SetValue(null, copy);
            }
        }

        static System.Collections.Generic.IEnumerable<Type> Chain(Type t)
        {
            for (; t != null && t.Assembly == typeof(LoadingScreen).Assembly; t = t.BaseType) yield return t;
        }
    }
}
