// Stand-in helper for the outside SDKs: their answers arrive on a later frame, as a device's would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StubsCommon
{
    internal static class SdkAnswers
    {
        static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        static SdkAnswers()
        {
            EngineHost.TweenUpdate += Run;
            EngineHost.OnReset += pending.Clear;
        }

        /// <summary>Runs the answer on the next frame.</summary>
        public static void Later(Action answer)
        {
            pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
        }

        static void Run()
        {
            List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < Time.frameCount);
            pending.RemoveAll(p => p.Key < Time.frameCount);
            foreach (KeyValuePair<int, Action> p in due)
            {
                p.Value();
            }
        }
    }
}
