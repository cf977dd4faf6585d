/*
 * Shows a scrollable table of high scores on a textured panel, and lets the user switch between
 * local entries and all entries through two menu entries, with a third that closes the screen.
 * Each Draw re-reads the table from HighscoreComponent.Global into the fixed array, filters it
 * into display strings and renders a ten-row window starting at score_start. HandleInput moves
 * that window with the right thumbstick, gated by a timer that Update advances. The Local and
 * Global handlers share localScoreSwitch, menuTitle and score_start with Draw, and the inherited
 * menu logic drives the entries drawn below the panel.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HighscoreComponent;
using Microsoft.Xna.Framework.Content;

namespace RevengeoftheBall
{
    /// <summary>
    /// The high score screen shows the local or global high score table
    /// on a panel and lets the user scroll through it.
    /// </summary>
    internal class HighScoreScreen : MenuScreen
    {

        int selectedEntry = 0;
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Fixed buffer handed to GetHighscores on every call and reused each time, so fifty slots
        /// are all it has to fill.
        /// </summary>
        Highscore[] scores = new Highscore[50];
        /// <summary>
        /// Index into the filtered list of the first row shown; HandleInput keeps it within 0 and
        /// the filtered count, and both list handlers reset it to 0.
        /// </summary>
        int score_start = 0;
        int score_end = 0;
        /// <summary>
        /// Holds the count returned by GetHighscores only briefly; getHighscores then overwrites it
        /// with the filtered list's length, which is the scroll limit HandleInput uses.
        /// </summary>
        int num_scores = 0;
        bool localScoreSwitch = true;
        string menuTitle = "Local High Scores";

        private ContentManager content;
        private Texture2D panelTexture;
        /// <summary>
        /// Milliseconds accumulated by Update since the last scroll check; HandleInput acts only
        /// once this reaches 100, so scrolling is limited to about ten rows per second while the
        /// stick is held.
        /// </summary>
        float elapsedmenutime = 0;

        /// <summary>
        /// Builds strings of the form "name - score": entries whose name is empty are dropped,
        /// local entries go into both lists and the rest only into the global one. Example: with 30
        /// filled slots of which 12 are local, asking for local returns 12 strings and num_scores
        /// becomes 12.
        /// </summary>
        protected List<string> getHighscores(bool showlocal)
        {
            List<string> globalscore = new List<string>();
            List<string> localscore = new List<string>();
            List<string> returnscore = new List<string>();
            List<string> namescore = new List<string>();

            if (scores != null)
                num_scores = HighscoreComponent.Global.GetHighscores(scores);

            for (int i = 0; i < num_scores; i++)
            {
                
                if (scores[i].Gamer != "")
                {
                    if (scores[i].IsLocal == true)
                    {
                        localscore.Add(scores[i].Gamer + " - " + scores[i].Score);
                    }
                    globalscore.Add(scores[i].Gamer + " - " + scores[i].Score);
                }
                namescore.Add(scores[i].Gamer);
            }


            if (showlocal)
                returnscore = localscore;
            else
                returnscore = globalscore;

            if (scores != null)
                num_scores = returnscore.Count;


            // score_end is one past the last visible row, capped at the list length; a start of 5
            // with 12 entries gives 15, capped to 12.
            score_end = score_start + 10;
            if (score_end > num_scores)
                score_end = num_scores;
            return returnscore;

        }

        /// <summary>
        /// The base title is empty; the visible heading comes from this class's own menuTitle field
        /// in Draw.
        /// </summary>
        public HighScoreScreen() :
            base("")
        {

            SetMenuEntryText();

            // Create our menu entries.
            MenuEntry back_entry = new MenuEntry("Back");
            MenuEntry setlocal_entry = new MenuEntry("Local Scores");
            MenuEntry setnetwork_entry = new MenuEntry("Global Scores");

            // Each entry's Selected event runs its handler when the inherited HandleInput selects
            // it; Back goes to the base OnCancel, which exits the screen.
            back_entry.Selected += OnCancel;
            setlocal_entry.Selected += ShowLocalScores;
            setnetwork_entry.Selected += ShowNetworkScores;

            // Add entries to the menu.
            MenuEntries.Add(setlocal_entry);
            // Insertion order sets the selection index: Local is entry 0, Global 1 and Back 2.
            MenuEntries.Add(setnetwork_entry);
            MenuEntries.Add(back_entry);
        }

        void ShowLocalScores(object sender, PlayerIndexEventArgs e)
        {
            // Resetting score_start shows the newly chosen list from its top, so an offset from a
            // longer list is not carried over.
            localScoreSwitch = true;
            menuTitle = "Local High Scores";
            score_start = 0;
        }

        void ShowNetworkScores(object sender, PlayerIndexEventArgs e)
        {
            localScoreSwitch = false;
            menuTitle = "Global High Scores";
            score_start = 0;            
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created once and reused if LoadContent runs again;
            // UnloadContent releases everything loaded through it, including the panel.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            panelTexture
                = content.Load<Texture2D>("panel");
        }
        /// <summary>
        /// ControllingPlayer must be set, because reading Value on a null nullable throws; its
        /// index selects that pad's state.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for selection.
            int playerIndex = (int)ControllingPlayer.Value;

            GamePadState gamepad_input = input.CurrentGamePadStates[playerIndex];
            bool gamepad_connected = gamepad_input.IsConnected;
            bool gamepad_was_connected = input.GamePadWasConnected[playerIndex];


            Vector2 thumbstick = gamepad_input.ThumbSticks.Right;
            // A negative Y scrolls down one row only while a full ten rows still fit, a positive Y
            // scrolls up, and the clamps keep score_start within 0..num_scores. Example: with 12
            // entries the start stops at 2, showing rows 3 to 12.
            if (elapsedmenutime >= 100)
            {
                elapsedmenutime = 0;
                if (thumbstick.Y < 0)
                    if (score_start + 10 < num_scores)
                        score_start += 1;
                if (thumbstick.Y > 0)
                    score_start -= 1;
                if (score_start > num_scores)
                    score_start = num_scores;
                if (score_start < 0)
                    score_start = 0;
            }
            // The base call runs after scrolling, so menu navigation and Back keep working on this
            // screen.
            base.HandleInput(input);
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Adds the millisecond component of this frame's elapsed time to the scroll timer.
            elapsedmenutime += gameTime.ElapsedGameTime.Milliseconds;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }
        void SetMenuEntryText()
        {

        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            List<string> highscoreList = new List<string>();
            Vector2 position = new Vector2(326f, 330f);
            Vector2 tempposition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, 550);
            Vector2 titlePosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, 150);
            // The panel is stretched to a fixed 1000 by 600 rectangle at y 100, offset left from
            // the screen centre by half the texture's own width.
            Rectangle scores_area = new Rectangle((ScreenManager.GraphicsDevice.Viewport.Width / 2) - (panelTexture.Width/2), 100, 1000, 600);

            var transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(panelTexture, scores_area, Color.White);
            // The table is re-read and filtered every frame, so new scores appear without
            // reopening the screen.
            highscoreList = getHighscores(localScoreSwitch);
            // Rows start from the title position; displayHighScore steps down one line before each
            // row, so the first row sits one line below y 150.
            displayHighScore(highscoreList, score_start, font, titlePosition, spriteBatch);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192, TransitionAlpha);
            float titleScale = 1.25f;
            titlePosition = new Vector2(viewport.Width / 2, 150);
            // The title rises by up to 100 pixels as the screen moves in or out; at
            // TransitionPosition 0.5 the squared offset is 0.25, lifting it 25 pixels.
            titlePosition.Y -= transitionOffset * 100;
            spriteBatch.DrawString(font, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);
            titlePosition.Y = ScreenManager.GraphicsDevice.Viewport.Height - 75;
            // The batch must end here because the Draw overload begins its own, and a SpriteBatch
            // cannot be begun twice without an End.
            spriteBatch.End();
            // Draws the three menu entries stacked downward from the horizontal centre at y 550,
            // below the panel.
            Draw(gameTime, tempposition);

        }

        /// <summary>
        /// Renders up to ten rows from scoreStart, numbering them from 1 and centring each one
        /// horizontally. Example: scoreStart 2 with 12 strings gives scoreEnd 11 and labels [3] to
        /// [12]; an empty list gives scoreEnd -1 and draws nothing. highscorePosition is a struct
        /// copy, so advancing it leaves the caller's vector unchanged.
        /// </summary>
        private void displayHighScore(List<string> highscoreList, int scoreStart, SpriteFont font, Vector2 highscorePosition, SpriteBatch spriteBatch)
        {

            int scoreEnd = scoreStart + 9;
            if (scoreEnd >= (highscoreList.Count - 1))
                scoreEnd = highscoreList.Count - 1;
            string scoreOut = "";
            int printScoreOut = 0;
            for (int i = scoreStart; i <= scoreEnd; i++)
            {
                printScoreOut = i + 1;
                scoreOut = "[" + printScoreOut + "] " + highscoreList[i];
                highscorePosition.X = ScreenManager.GraphicsDevice.Viewport.Width / 2 - font.MeasureString(scoreOut).X / 2;
                highscorePosition.Y += font.LineSpacing;
                spriteBatch.DrawString(font, scoreOut, highscorePosition, Color.White);
            }

        }
    }
}
