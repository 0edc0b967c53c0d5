using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host: plays the engine's player. It lays out the scenes and bundles, opens the first
    /// scene and runs the frame loop, taking the player's input as lines on stdin.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Player.Boot(args.Length > 0 ? args[0] : "save");
            Player.Run(Console.In, Console.Out);
            return 0;
        }
    }
}
