/*
 * Provides shared menu behaviour for screens: a list of entries that subclasses fill through
 * MenuEntries, a selected index moved by up and down input with wrap-around, and dispatch of
 * select and cancel. Update refreshes every entry with whether it is the highlighted one. Each
 * Draw variant stacks the entries vertically and draws the title above them, sliding and fading
 * with the screen transition. Cancel exits the screen by default, and subclasses can override
 * either handler.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    internal abstract class MenuScreen : GameScreen
    {
        /// <summary>
        /// Index of the highlighted entry; HandleInput wraps it within the list, and Update and
        /// both Draw methods compare against it.
        /// </summary>
        private int selectedEntry = 0;
        private string menuTitle;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        List<MenuEntry> menuEntries = new List<MenuEntry>();

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;
            // Both transitions last half a second.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                // Wraps from the first entry to the last; with three entries, moving up from 0
                // gives 2.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            // Select is checked first and cancel only in the else branch, so one frame never
            // triggers both; the out parameter reports which player pressed.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Uses the selectedEntry field rather than entryIndex; HandleInput passes the same
            // value, so the two agree. The list is indexed directly, so selecting needs at least
            // one entry.
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Event-handler form, so an entry's Selected event can be hooked straight to cancel
        /// behaviour; it forwards the event's player index.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // An entry counts as selected only while IsActive is true, so an inactive screen
                // shows no highlight.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Entries start at the horizontal centre, two thirds of the way down the viewport.
            Vector2 position = new Vector2(viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height/1.5f);
            Vector2 tempposition = position;
            var transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // Sliding in moves the entries left by up to 256 pixels and sliding out moves them
            // right by up to 512; at TransitionPosition 0.5 that is 64 or 128 pixels.
            if (ScreenState == ScreenState.TransitionOn)
                tempposition.X -= transitionOffset * 256;
            else
                tempposition.X += transitionOffset * 512;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, tempposition, isSelected, gameTime);
                
                // Each entry moves the cursor down by its own height, so entries of different
                // sizes stack without gaps.
                tempposition.Y += menuEntry.GetHeight(this);
            }

            // The red title sits 1.5 lines above the first entry and is centred on its midpoint
            // through the origin.
            Vector2 titlePosition = new Vector2(position.X, position.Y - font.LineSpacing*1.5f);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(255, 0, 0, TransitionAlpha);
            float titleScale = 1.25f;

            
            titlePosition.Y -= transitionOffset * 100;
            spriteBatch.DrawString(font, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        /// <summary>
        /// Same layout as Draw but starting from a position the caller gives, with a grey title one
        /// line above it. Callers must not have the SpriteBatch open, because this method begins
        /// its own.
        /// </summary>
        public void Draw(GameTime gameTime, Vector2 menu_position)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Vector2 position = menu_position;
            Vector2 tempposition = position;
            var transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                tempposition.X -= transitionOffset * 256;
            else
                tempposition.X += transitionOffset * 512;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, tempposition, isSelected, gameTime);

                tempposition.Y += menuEntry.GetHeight(this);
            }

            Vector2 titlePosition = new Vector2(menu_position.X, menu_position.Y - font.LineSpacing);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192, TransitionAlpha);
            float titleScale = 1.25f;


            titlePosition.Y -= transitionOffset * 100;
            spriteBatch.DrawString(font, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
