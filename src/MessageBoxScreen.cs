/*
 * Shows a popup question over the current screens and reports the player's answer through the
 * Accepted event. The constructor appends the control hints to the message, HandleInput closes the
 * box on select or cancel, and Draw dims what lies beneath before centring the text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// A popup that asks a question. Select raises Accepted and closes it; cancel only closes it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        string message;

        public event EventHandler<PlayerIndexEventArgs> Accepted;

        public MessageBoxScreen(string message)
        {
            this.message = message + "\n\nA button, Space, Enter = ok" +
                                     "\nB button, Esc = cancel";
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Accepted fires before ExitScreen, so its handlers run while the box is still on
                // the stack; with no handler, select only closes the box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darken the screens beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Centres the whole multi-line message, since MeasureString covers every line; half
            // the leftover width and height goes on each side.
            Vector2 textPosition = (new Vector2(viewport.Width, viewport.Height) - font.MeasureString(message)) / 2;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(font, message, textPosition, new Color(255, 255, 255, TransitionAlpha));
            spriteBatch.End();
        }
    }
}
