// Stand-in for UnityEngine.U2D.SpriteAtlas: sprites packed under a tag, looked up by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        private Sprite[] m_Sprites = new Sprite[0];

        /// <summary>Host helper: an atlas with the given tag and sprites.</summary>
        public static SpriteAtlas Create(string tag, IEnumerable<Sprite> sprites)
        {
            SpriteAtlas atlas = new SpriteAtlas();
            atlas.name = tag;
            atlas.m_Sprites = sprites.ToArray();
            return atlas;
        }
    }
}
