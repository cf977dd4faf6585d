/*
 * Shows a popup over the finished game that draws a title, the final score read from the shared
 * GameInfo, four extra lines when Guide.IsTrialMode is true, and a prompt to return. The
 * constructor silences the music and wires a single "Main Menu" entry; selecting it goes through
 * LoadingScreen.Load to bring up a background and a fresh MainMenuScreen. Draw replaces the base
 * menu drawing entirely and stacks each text line below the previous one, starting from the screen
 * centre and sliding the whole stack with the screen transition.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RevengeoftheBall
{
    /// <summary>
    /// The game over screen comes up over the top of the game,
    /// showing the score and giving the player the option to return to the main menu.
    /// </summary>
    class GameOverScreen : MenuScreen
    {
        #region Fields
        /// <summary>
        /// Game state handed in by the caller; Draw reads the score from it on every frame, so it
        /// must be set before the screen is first drawn.
        /// </summary>
        GameInfo current_game;

        
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        string menuTitle = "GAME OVER";
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameOverScreen(GameInfo c_current_game)
            : base("Game Over")
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;
            
            current_game = c_current_game;

            MenuEntry returnMainEntry = new MenuEntry("Main Menu");
            // Music is muted while this screen is up; MainMenuScreen.LoadContent sets the volume
            // back to 1 when the main menu is loaded again.
            MediaPlayer.Volume = 0.0f;
            // Selecting the entry goes straight back to the main menu; no confirmation box is
            // shown first.
            returnMainEntry.Selected += ConfirmQuitMessageBoxAccepted;
            MenuEntries.Add(returnMainEntry);

        }

        #endregion

        #region Handle Input

        // Respond to the Main Menu entry being selected by returning to the main menu.
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Loads a background screen and a new main menu with no controlling player (null), so
            // the menu is not tied to the pad that finished the game.
            LoadingScreen.Load(this.ScreenManager, false,
                                null,
                                new BackgroundScreen(),
                                new MainMenuScreen());
            
            
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {

            // Draw the label for the current user
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            SpriteFont font = this.ScreenManager.Font;
            {

                // This override never calls the base Draw, so the menu entry itself is not drawn;
                // this prompt text is the only visible cue for it.
                string continueString = "Press [A] to Return to Main Menu";
                string trialString = "YAY! You've Reached";
                string trialString2 = "The End Of Trial Mode";
                string trialString3 = "Buy The Full Game";
                string trialString4 = "To Play All 32 Levels";

                // Draw the menu title centered on the screen
                Vector2 titlePosition = new Vector2(this.ScreenManager.GraphicsDevice.Viewport.Width / 2,
                                    this.ScreenManager.GraphicsDevice.Viewport.Height / 2);

                Vector2 adaptivePosition = new Vector2(this.ScreenManager.GraphicsDevice.Viewport.Width / 2,
                                    this.ScreenManager.GraphicsDevice.Viewport.Height / 2);
                Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
                // Alpha follows TransitionAlpha, so every line fades in and out together; all
                // lines share this colour and the 1.25 scale.
                Color titleColor = new Color(192, 192, 192, TransitionAlpha);
                float titleScale = 1.25f;

                // Squaring the transition position eases the motion, so the stack moves slowly
                // near its resting place and faster further from it.
                float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

                if (ScreenState == ScreenState.TransitionOn)
                    titlePosition.X -= transitionOffset * 256;
                else
                    titlePosition.X += transitionOffset * 512;

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

                // Lifts the whole stack as the screen transitions; at TransitionPosition 0.5 the
                // offset is 0.25, so the title sits 25 pixels above the centre.
                adaptivePosition.Y -= transitionOffset * 100;


                // adaptive position = middle of screen
                // we want to work out the top position for the score

                titleOrigin = font.MeasureString(menuTitle) / 2;
                // Each line uses half its measured size as its origin, so the text is centred on
                // adaptivePosition both horizontally and vertically.
                spriteBatch.DrawString(font, menuTitle, adaptivePosition, titleColor, 0,
                    titleOrigin, titleScale, SpriteEffects.None, 0);

                // Two line spacings leave a blank line between the title and the score.
                adaptivePosition.Y += font.LineSpacing * 2;

                // now we draw the label of Score.
                titleOrigin = font.MeasureString("Score: " + current_game.get_current_score()) / 2;
                spriteBatch.DrawString(font, "Score: " + current_game.get_current_score(), 
                    adaptivePosition, titleColor, 0,
                                    titleOrigin, titleScale, SpriteEffects.None, 0);
                // In trial mode four lines follow the score, each one line spacing below the last,
                // which pushes the prompt down by four line spacings.
                if (Guide.IsTrialMode)
                {

                    adaptivePosition.Y += font.LineSpacing * 1;
                    titleOrigin = font.MeasureString(trialString) / 2;
                    spriteBatch.DrawString(font, trialString, adaptivePosition, titleColor, 0,
                                        titleOrigin, titleScale, SpriteEffects.None, 0);
                    adaptivePosition.Y += font.LineSpacing;
                    titleOrigin = font.MeasureString(trialString2) / 2;
                    spriteBatch.DrawString(font, trialString2, adaptivePosition, titleColor, 0,
                                        titleOrigin, titleScale, SpriteEffects.None, 0);
                    adaptivePosition.Y += font.LineSpacing;
                    titleOrigin = font.MeasureString(trialString3) / 2;
                    spriteBatch.DrawString(font, trialString3, adaptivePosition, titleColor, 0,
                                        titleOrigin, titleScale, SpriteEffects.None, 0);
                    adaptivePosition.Y += font.LineSpacing;
                    titleOrigin = font.MeasureString(trialString4) / 2;
                    spriteBatch.DrawString(font, trialString4, adaptivePosition, titleColor, 0,
                                        titleOrigin, titleScale, SpriteEffects.None, 0);
                }
                // The prompt always sits two line spacings below the last drawn line, whether or
                // not the trial lines were shown.
                adaptivePosition.Y += font.LineSpacing * 2;
                titleOrigin = font.MeasureString(continueString) / 2;
                spriteBatch.DrawString(font, continueString, adaptivePosition, titleColor, 0,
                                        titleOrigin, titleScale, SpriteEffects.None, 0);
                spriteBatch.End();
            }
                
        }


        #endregion
    }
}
