// Stand-in for UnityEngine.Graphics: blits; nothing is rendered here.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            // No GPU: the destination stays blank.
        }

        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets)
        {
            // No GPU: the destination stays blank.
        }
    }
}
