using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whether the foreground menu screens are active or inactive,
    /// and helps to distinguish the menu system from the game itself.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        ContentManager content;
        Texture2D backgroundTexture;

        /// <summary>
        /// Half-second fades in both directions.
        /// </summary>
        public BackgroundScreen()
        {
            // Exlpicitly set the transitions
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            backgroundTexture = content.Load<Texture2D>("rotb_titlescreen_v2");
        }


        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Background is always active and does not transitions
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Stretched to the current viewport, whatever its size.
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // If the game is trasnitioning on or off, fade it out to black.
            int fade = TransitionAlpha;
            // With blending off, the texture's own alpha is ignored and the image is drawn opaque.
            // The fade therefore comes from darkening the colour, not from transparency.
            spriteBatch.Begin(SpriteBlendMode.None);
            // The tint multiplies the texture. 255 shows it at full brightness and 0 turns it
            // black.
            spriteBatch.Draw(backgroundTexture, fullscreen, new Color(fade, fade, fade));
            spriteBatch.End();
        }
    }
}
