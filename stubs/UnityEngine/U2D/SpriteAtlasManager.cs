// Stand-in for UnityEngine.U2D.SpriteAtlasManager: asks the game for late-bound atlases; the host raises the requests.
using System;

namespace UnityEngine.U2D
{
    public static class SpriteAtlasManager
    {
        static SpriteAtlasManager()
        {
            EngineHost.OnReset += () =>
            {
                atlasRequested = null;
                atlasRegistered = null;
            };
        }

        public static event Action<string, Action<SpriteAtlas>> atlasRequested;

        public static event Action<SpriteAtlas> atlasRegistered;

        /// <summary>Host helper: a sprite needs the atlas with this tag; returns whether the game was asked.</summary>
        public static bool RequestAtlas(string tag)
        {
            if (atlasRequested == null)
            {
                return false;
            }
            atlasRequested(tag, Register);
            return true;
        }

        private static void Register(SpriteAtlas spriteAtlas)
        {
            if (atlasRegistered != null)
            {
                atlasRegistered(spriteAtlas);
            }
        }
    }
}
