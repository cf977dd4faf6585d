/*
 * Popup pause menu with Resume and Quit entries. Opening it drops music to 0.1 volume if music is
 * playing. Resume is wired to the same OnCancel that the cancel input uses, so both routes raise
 * the volume to full and close the popup. Quit first opens a confirmation box; only its accept
 * handler stops the music and loads the background and main menu screens through the loading
 * screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace RevengeoftheBall
{
    class PauseMenuScreen :MenuScreen
    {
        #region Initialization
        public PauseMenuScreen()
         : base("Paused")
        {
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameMenuEntry = new MenuEntry(" Quit Game");
            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // Marks the screen as a popup so the screens beneath it stay visible.
            IsPopup = true;

            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Volume = 0.1f;
            }
        }
        #endregion

        private void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            const string message = "Quit and Return to the Main Menu?";

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        #region Handle Input
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Volume goes to 1.0 whatever it was before the pause, including when music was not
            // playing and so was never lowered.
            if(MediaPlayer.Volume < 1.0f)
            {
                MediaPlayer.Volume = 1.0f;
            }
            
            ExitScreen();
        }

        #endregion

        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            if (MediaPlayer.State == MediaState.Playing)
                MediaPlayer.Stop();

            // Music is stopped before the reload so the main menu does not start with the game's
            // track still playing.
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            // Center the text in the viewport.
            Vector2 titlePosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2,
                ScreenManager.GraphicsDevice.Viewport.Height / 3);

            Draw(gameTime, titlePosition);
        }
        #endregion

        
    }
}
