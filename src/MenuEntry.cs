using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// One line of a MenuScreen. The selected entry is drawn yellow and pulses; choosing it raises
    /// Selected.
    /// </summary>
    class MenuEntry
    {
        string text;

        /// <summary>
        /// Fades in while the entry is selected and out when it isn't.
        /// </summary>
        float selectionFade;

        public event EventHandler<PlayerIndexEventArgs> Selected;

        public MenuEntry(string text)
        {
            this.text = text;
        }

        public void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws the text centred on position.X with its top at position.Y, inside a batch that
        /// the screen has begun.
        /// </summary>
        public void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? Color.Yellow : Color.White;
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float scale = 1 + pulsate * 0.05f * selectionFade;

            SpriteFont font = screen.ScreenManager.Font;
            Vector2 origin = new Vector2(font.MeasureString(text).X / 2, 0);

            screen.ScreenManager.SpriteBatch.DrawString(font, text, position, color, 0,
                origin, scale, SpriteEffects.None, 0);
        }

        public int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }
    }
}
