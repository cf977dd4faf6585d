/*
 * Draws a page of centred text on a panel, with a single menu entry below it. The constructor
 * stores the title and lines and wires the one entry to OnCancel, so choosing it acts as cancel.
 * LoadContent creates its ContentManager the first time and loads the panel texture through it;
 * UnloadContent releases it. Draw fades the panel and text with the screen's transition, then
 * draws the entry through the menu's own overload.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// A page of text on the high score panel: a title, centred shadowed lines and one entry that
    /// closes the page, as cancel does.
    /// </summary>
    abstract class TextPanelScreen : MenuScreen
    {
        ContentManager content;
        Texture2D panelTexture;
        string title;
        string[] lines;

        /// <summary>
        /// The base gets an empty title because Draw renders the title on the panel itself.
        /// </summary>
        protected TextPanelScreen(string title, string entryText, params string[] lines)
            : base("")
        {
            this.title = title;
            this.lines = lines;

            MenuEntry closeEntry = new MenuEntry(entryText);
            closeEntry.Selected += OnCancel;
            MenuEntries.Add(closeEntry);
        }

        public override void LoadContent()
        {
            // Created only once, so a later LoadContent after UnloadContent reuses the same
            // manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            panelTexture = content.Load<Texture2D>("panel");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Rectangle panelArea = new Rectangle(viewport.Width / 2 - panelTexture.Width / 2, 100, panelTexture.Width, panelTexture.Height);
            Color textColor = new Color(192, 192, 192, TransitionAlpha);
            Color shadowColor = new Color(0, 0, 0, TransitionAlpha);
            // Squaring eases the slide: at TransitionPosition 0.5 the offset is 0.25, so the text
            // starts 25 px higher, at y 125; fully off, it starts at y 50.
            float transitionOffset = TransitionPosition * TransitionPosition;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(panelTexture, panelArea, new Color(255, 255, 255, TransitionAlpha));

            // The title, then each line, centred, with a black shadow 2 px up and left.
            Vector2 position = new Vector2(viewport.Width / 2, 150 - transitionOffset * 100);
            float scale = 1.25f;
            // The empty string leaves a blank line after the title. Scale drops to 1 after the
            // first pass, so only the title is drawn larger.
            foreach (string line in new[] { title, "" }.Concat(lines))
            {
                Vector2 origin = new Vector2(font.MeasureString(line).X / 2, 0);
                spriteBatch.DrawString(font, line, position - new Vector2(2, 2), shadowColor, 0, origin, scale, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, line, position, textColor, 0, origin, scale, SpriteEffects.None, 0);
                position.Y += font.LineSpacing;
                scale = 1;
            }
            spriteBatch.End();

            // This overload begins its own batch, so it comes after End.
            Draw(gameTime, new Vector2(viewport.Width / 2, 600));
        }
    }
}
