/*
 * Builds the opening menu, plays looping title music, and routes each entry to a new screen or
 * dialog. Play Game starts gameplay only when the pad that made the selection belongs to a
 * signed-in gamer; otherwise it shows a box offering sign-in. Buy This Game, listed only in trial
 * mode, opens the Marketplace for a signed-in gamer allowed to purchase and sets boughtGame;
 * Update then waits until the Guide has closed before adding another screen and exiting this one.
 * Exit and cancel share OnCancel, which asks for confirmation before quitting.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RevengeoftheBall
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    
    class MainMenuScreen : MenuScreen
    {
        
        /// <summary>
        /// Created on the first LoadContent call and reused if content is loaded again.
        /// </summary>
        ContentManager content;
        Song titleMusic;
        /// <summary>
        /// Set when the Marketplace is opened and cleared by Update once it has reacted after the
        /// Guide closes.
        /// </summary>
        bool boughtGame = false;
        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("Main Menu")
        {
            MenuEntry playGameMenuEntry = new MenuEntry("Play Game");
            MenuEntry howtoPlayGameMenuEntry = new MenuEntry("How to Play");
            MenuEntry highscoreGameMenuEntry = new MenuEntry("High Scores");
            MenuEntry exitGameMenuEntry = new MenuEntry("Exit");
            // This entry is always created but only added to the menu in trial mode.
            MenuEntry buyGameEntry = new MenuEntry("Buy This Game");
            MenuEntry creditsGameEntry = new MenuEntry("Credits");
            
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            highscoreGameMenuEntry.Selected += HighScoreEntrySelected;
            howtoPlayGameMenuEntry.Selected += howtoPlaySelected;
            // Exit goes through OnCancel, the same path as cancelling the menu, so both show the
            // same exit confirmation.
            exitGameMenuEntry.Selected += OnCancel;
            buyGameEntry.Selected += buyGameSelected;
            creditsGameEntry.Selected += creditsSelected;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(highscoreGameMenuEntry);
            MenuEntries.Add(howtoPlayGameMenuEntry);
            MenuEntries.Add(creditsGameEntry);
            MenuEntries.Add(exitGameMenuEntry);
            if(Guide.IsTrialMode)
                MenuEntries.Add(buyGameEntry);
        }

        
        #endregion

        #region LoadContent
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Setup background music.
            titleMusic = content.Load<Song>(@"Music\happy");
            // The song loops, and the volume is restored to 1 after the game over screen or the
            // Marketplace muted it.
            MediaPlayer.IsRepeating = true; // Keep playing in a loop.
            MediaPlayer.Play(titleMusic);  // Play the song...
            MediaPlayer.Volume = 1.0f;

        }
        #endregion

        #region Handle Input


        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            
            // go becomes true when any signed-in gamer's PlayerIndex matches the selecting pad;
            // with nobody signed in the loop is skipped and go stays false.
            bool go = false;
            if (SignedInGamer.SignedInGamers.Count > 0)
            {
                foreach (SignedInGamer player in SignedInGamer.SignedInGamers)
                {
                    if (player.PlayerIndex.Equals(e.PlayerIndex))
                    {
                        go = true;
                    }
                }

            }
            
            if (go.Equals(false))
            {
                // Accepting this box only opens the sign-in guide; gameplay is not started, so the
                // player must pick Play Game again after signing in.
                MessageBoxScreen confirmPlayer = new MessageBoxScreen("Please sign in your player?");
                confirmPlayer.Accepted += new EventHandler<PlayerIndexEventArgs>(ConfirmSignInMessageBoxAccepted);
                ScreenManager.AddScreen(confirmPlayer, e.PlayerIndex);
                return;
            }
            

            // The title music is stopped before the gameplay screen is loaded with the selecting
            // pad as its controller.
            MediaPlayer.Stop();
                // Otherwise, move forward and create a new instance of 
                // the gameplay screen.
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                           new GameplayScreen());
            

        }

        void HighScoreEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HighScoreScreen(), e.PlayerIndex);
        }

        void buyGameSelected(object sender, PlayerIndexEventArgs e)
        {
            
            //checks there is a signed in player!
            bool go = false;
            if (SignedInGamer.SignedInGamers.Count > 0)
            {
                foreach (SignedInGamer player in SignedInGamer.SignedInGamers)
                {
                    // Unlike Play Game, the matching gamer must also hold the AllowPurchaseContent
                    // privilege.
                    if (player.PlayerIndex.Equals(e.PlayerIndex) && (player.Privileges.AllowPurchaseContent))
                    {
                        go = true;
                    }
                }

            }
            // Nothing happens if the Guide is already showing, the game is not in trial mode, or
            // no matching gamer may purchase.
            if (!Guide.IsVisible && Guide.IsTrialMode)
            {
                if (go)
                {
                    Guide.ShowMarketplace(e.PlayerIndex);
                    // Music is muted while the Marketplace is showing; boughtGame lets Update
                    // react once the Guide closes, whether or not a purchase was made.
                    MediaPlayer.Volume = 0.0f;
                    boughtGame = true;
                }
            }
           
        }
        
        void howtoPlaySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen(), e.PlayerIndex);
        }
        void creditsSelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(), e.PlayerIndex);
        }


        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the sample.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Exit game and return to the Dashboard?");
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
        void ConfirmSignInMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            if (!Guide.IsVisible)
            {
                // Opens the sign-in guide with one pane; false is the onlineOnly flag, so offline
                // profiles are accepted too.
                Guide.ShowSignIn(1, false);
            }
        }

        #endregion
        #region Initialisation
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Falls back to PlayerIndex.One when no player controls the menu, so the screen added
            // below always gets a pad.
            PlayerIndex playerIndex;
            if (ControllingPlayer.HasValue)
            {
                playerIndex = ControllingPlayer.Value;
            }
            else
            {
                playerIndex = PlayerIndex.One;
            }
            // Runs on the first Update after the Marketplace closes: it adds a new screen, exits
            // this menu, and clears the flag so this happens only once.
            if ((!Guide.IsVisible) && (boughtGame))
            {
                this.ScreenManager.AddScreen(new QUARIZASplashScreen(), playerIndex);
                ExitScreen();

                boughtGame = false;
            }
             

            // Update each nested MenuEntry object.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion
    }

}
