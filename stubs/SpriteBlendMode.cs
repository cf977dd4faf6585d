// Stand-in for XNA 3.1's SpriteBlendMode and SpriteBatch.Begin(SpriteBlendMode), which MonoGame
// dropped. Each mode is handed on to MonoGame's matching BlendState; XNA 3.1 blended colours
// without premultiplied alpha, so AlphaBlend maps to BlendState.NonPremultiplied.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive,
    }

    public static class SpriteBlendModeExtensions
    {
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            BlendState blendState = BlendState.NonPremultiplied;
            if (blendMode == SpriteBlendMode.None)
                blendState = BlendState.Opaque;
            else if (blendMode == SpriteBlendMode.Additive)
                blendState = BlendState.Additive;

            spriteBatch.Begin(SpriteSortMode.Deferred, blendState);
        }
    }
}
