/*
 * Starts the game against a save folder and then carries out text commands read line by line. Boot
 * points the engine host at the folder, registers the scenes, loads the first one and steps a
 * single frame. Run echoes each line and passes it to Do, which dispatches on the first word. Most
 * commands end with one frame step. Find turns names into objects, and the command helpers build
 * on it: Tap calls a component method by reflection, Swipe and Drag feed touches and drag events
 * over successive frames, and Show prints the active hierarchy as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Starts the game on a data folder and carries out the input lines (README lists them).
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// The length of the frame step that Do, Swipe and Drag advance the host by: one thirtieth
        /// of a second.
        /// </summary>
        public const float Frame = 1f / 30f;

        public static void Boot(string dataPath)
        {
            // GetFullPath resolves a relative argument, such as the default "save", against the
            // current directory. CreateDirectory does nothing if the folder already exists.
            EngineHost.PersistentDataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(EngineHost.PersistentDataPath);
            // Registration has to come before LoadScene asks for Scenes.First.
            Scenes.Register();
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
            // Stepping once after the load gives the first scene a frame before any input line is
            // read.
            EngineHost.Step(Frame);
        }

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            // The quit check runs before the next read, so no further line is consumed once the
            // host reports a quit request.
            while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
            {
                // A blank line, or one whose first non-space character is '#', is skipped with no
                // echo and no frame step.
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                output.WriteLine("> " + line.Trim());
                Do(line, output);
            }
        }

        /// <summary>
        /// Carries out one input line; returns false for an unknown or failed one (it says why).
        /// </summary>
        public static bool Do(string line, TextWriter output)
        {
            // RemoveEmptyEntries folds runs of spaces, so "tap  Dog  PlayerController.Jump" gives
            // exactly three words. A blank line passed to Do directly gives no words, and w[0]
            // then throws, which is reported below as a failed input.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // A missing word throws IndexOutOfRangeException and a malformed number throws
                // FormatException. Both land in the catch below and become "input failed".
                switch (w[0])
                {
                    // wait, show, prefs and quit return here and skip the closing frame step.
                    // Every other case breaks out to it.
                    case "wait": EngineHost.Run(Num(w[1]), Frame); return true;
                    // tap Object Component.Method arg1 arg2 …: every word after the third becomes
                    // a method argument.
                    case "tap": Tap(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
                    case "click": OnScreen(w[1]).GetComponent<Button>().onClick.Invoke(); break;
                    // drag Object fromX fromY toX toY, in screen coordinates.
                    case "drag": Drag(OnScreen(w[1]), new Vector2(Num(w[2]), Num(w[3])), new Vector2(Num(w[4]), Num(w[5]))); break;
                    // Enum.Parse matches the KeyCode name case-sensitively, as in "key Escape".
                    case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                    case "swipe": Swipe(new Vector2(Num(w[1]), Num(w[2])), new Vector2(Num(w[3]), Num(w[4]))); break;
                    case "trigger":
                        // Sends OnTriggerEnter2D to the first object, passing the second object's
                        // Collider2D as the other collider.
                        EngineHost.Send(Find(w[1]), "OnTriggerEnter2D", Find(w[2]).GetComponent<Collider2D>());
                        break;
                    case "pause": EngineHost.SetPaused(true); break;
                    case "resume": EngineHost.SetPaused(false); break;
                    // With no object name, every active root is printed.
                    case "show": Show(output, w.Length > 1 ? Find(w[1]) : null); return true;
                    case "prefs":
                        foreach (var p in EngineHost.Prefs()) output.WriteLine(p.Key + " = " + p.Value);
                        return true;
                    case "quit": Application.Quit(); return true;
                    default: output.WriteLine("unknown input: " + w[0]); return false;
                }
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                // Tap's reflective call wraps the method's own exception in a
                // TargetInvocationException. Reporting the inner exception shows the method's real
                // message.
                output.WriteLine("input failed: " + (e.InnerException ?? e).Message);
                return false;
            }
            // A single step after a successful action lets its effects appear before the next line
            // runs.
            EngineHost.Step(Frame);
            return true;
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same under any system locale.
        /// </summary>
        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// An active object by name or path, else an inactive one under an active root.
        /// </summary>
        public static GameObject Find(string name)
        {
            // GameObject.Find sees only active objects and accepts a slash-separated path.
            GameObject go = GameObject.Find(name);
            if (go != null) return go;
            // The fallback compares only the last path segment. "UI/PausePanel" therefore matches
            // the first object named "PausePanel" in a depth-first walk of the roots, including
            // inactive children.
            string last = name.Split('/').Last();
            go = EngineHost.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
                .Select(t => t.gameObject).FirstOrDefault(g => g.name == last);
            // Throwing here, rather than returning null, turns a bad name into an "input failed"
            // message in Do.
            if (go == null) throw new ArgumentException("no object " + name);
            return go;
        }

        /// <summary>
        /// An object a player can press or drag: one active in the hierarchy.
        /// </summary>
        static GameObject OnScreen(string name)
        {
            GameObject go = Find(name);
            // activeInHierarchy is false whenever any ancestor is inactive, so an object whose own
            // flag is on can still be refused.
            if (!go.activeInHierarchy) throw new ArgumentException(name + " is not on screen");
            return go;
        }

        /// <summary>
        /// The methods through which a store's answer grants a purchase (and the pause panel's debug
        /// unlock of a paid location): a tap refuses them.
        /// </summary>
        static readonly string[] StoreAnswers =
        {
            "payResult", "OnFinishTransaction", "ProcessPurchase", "OnPurchaseFailed", "FinishBuy", "FinishRestore",
            "OnFinish", "OnBuyUnlimEnergy", "FullGameActionBehaviour.OnBuy", "DebugUnlockSecondLocation"
        };

        /// <summary>
        /// Resolves a "Component.Method" target on the object and calls it with arguments parsed
        /// from text. Store and purchase entry points are refused.
        /// </summary>
        static void Tap(GameObject go, string target, string[] args)
        {
            string[] parts = target.Split('.');
            // Components are matched by their short type name only, and the first one with that
            // name wins.
            Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]);
            if (c == null) throw new ArgumentException(go.name + " has no " + parts[0]);
            // Overloads are chosen by argument count alone. GetMethods also returns inherited
            // public methods, so a base-class method can be chosen.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == parts[1] && x.GetParameters().Length == args.Length);
            if (m == null) throw new ArgumentException(parts[0] + " has no public instance method " + parts[1] + "/" + args.Length);
            // A method is blocked if its bare name is listed or its "Type.Method" form is.
            // "FullGameActionBehaviour.OnBuy" therefore blocks OnBuy only on that one type.
            if (StoreAnswers.Contains(m.Name) || StoreAnswers.Contains(c.GetType().Name + "." + m.Name))
                throw new ArgumentException(target + " grants a purchase: only the store's answer calls it");
            // Each text argument is converted to the type of the parameter at the same position.
            object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            m.Invoke(c, values);
        }

        static object Convert(string s, Type t)
        {
            // Enum.Parse also accepts a numeric string. A parameter type that ChangeType cannot
            // reach from a string, such as GameObject, throws and is reported.
            if (t.IsEnum) return Enum.Parse(t, s);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A swipe from (0,0) to (100,0) sends Began at (0,0), steps, sends Moved at (50,0) with
        /// delta (50,0), steps, then sends Ended at (100,0) with delta (50,0). The step after Ended
        /// comes from Do.
        /// </summary>
        static void Swipe(Vector2 from, Vector2 to)
        {
            EngineHost.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
            EngineHost.Step(Frame);
            EngineHost.SetTouches(new Touch { position = Vector2.Lerp(from, to, 0.5f), deltaPosition = (to - from) * 0.5f, phase = TouchPhase.Moved });
            EngineHost.Step(Frame);
            EngineHost.SetTouches(new Touch { position = to, deltaPosition = (to - from) * 0.5f, phase = TouchPhase.Ended });
        }

        /// <summary>
        /// A drag on the object, as the event system gives it: its drag handlers begin at one point,
        /// drag to the other a frame later and end there the next frame.
        /// </summary>
        static void Drag(GameObject go, Vector2 from, Vector2 to)
        {
            // The handlers are called directly rather than through a raycast, so the object
            // receives the drag wherever it sits on screen. Each phase gets fresh pointer data.
            foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(Pointer(from));
            EngineHost.Step(Frame);
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(Pointer(to));
            EngineHost.Step(Frame);
            foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(Pointer(to));
        }

        static PointerEventData Pointer(Vector2 at) => new PointerEventData(EventSystem.current) { position = at };

        /// <summary>
        /// Prints the active objects with their texts and sprite names: what is on screen.
        /// </summary>
        public static void Show(TextWriter output, GameObject under)
        {
            // A given object that is inactive prints nothing, because the recursive Show returns
            // at its first check.
            IEnumerable<GameObject> roots = under != null ? new[] { under } : EngineHost.Roots().Where(r => r.activeInHierarchy);
            foreach (GameObject root in roots) Show(output, root.transform, 0);
        }

        static void Show(TextWriter output, Transform t, int depth)
        {
            // Returning on an inactive object prunes its whole subtree.
            if (!t.gameObject.activeInHierarchy) return;
            // Each depth level adds two spaces of indent.
            string line = new string(' ', depth * 2) + t.name;
            Text text = t.GetComponent<Text>();
            // Text goes in quotes and sprite names in brackets. A node with both an Image and a
            // SpriteRenderer gets two bracketed names, e.g. Slot0 ["Icon"] [Icon] style lines.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) line += " \"" + text.text + "\"";
            Image image = t.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null) line += " [" + image.sprite.name + "]";
            SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
            if (sr != null && sr.enabled && sr.sprite != null) line += " [" + sr.sprite.name + "]";
            output.WriteLine(line);
            // Children print in sibling order, one level deeper.
            for (int i = 0; i < t.childCount; i++) Show(output, t.GetChild(i), depth + 1);
        }
    }
}
