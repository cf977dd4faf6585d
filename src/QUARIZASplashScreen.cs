/*
 * Shows a timed splash: a black full-screen backdrop with a randomly picked slogan and a "LOADING"
 * label, plus a logo that fades in from six seconds on. A sound plays on the first Update. Once
 * ten seconds of game time have passed, it queues the background and main menu screens, adds an
 * upsell screen in trial mode, and exits itself. LoadContent must run before Update and Draw,
 * because both use the sound, textures and slogan index it sets up. Input moves a selection index
 * and passes it to OnSelectEntry on select, cancel, X or Y.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class QUARIZASplashScreen : MenuScreen
    {
        /// <summary>
        /// Created lazily in LoadContent, and owns all three loaded assets until UnloadContent.
        /// </summary>
        ContentManager content;
        Texture2D splashTexture;
        Texture2D dorsanexLogoTexture;
        SoundEffect splashSound;

        /// <summary>
        /// Stays 0 while the logo is fading in and becomes 1 once alphaValue reaches 255, which
        /// turns off the fade branch in Update.
        /// </summary>
        int fadecount;
        /// <summary>
        /// Seconds of game time since the first Update; it starts the fade at 6 and the exit at 10.
        /// </summary>
        double timecount;

        /// <summary>
        /// Rises by 3 per step, going 1, 4, 7 and so on, and reaches 256 after 85 steps.
        /// </summary>
        int alphaValue = 1;
        int fadeIncrement = 3;
        /// <summary>
        /// Countdown in seconds to the next fade step; it is reset to this value after each step.
        /// </summary>
        double fadeDelay = .025;
        bool playSound = true;
        
        List<string> slogans = new List<string>();
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;

        MenuEntry continueMenuEntry = new MenuEntry("Continue");

        /// <summary>
        /// Picked once in LoadContent, so the same slogan is drawn on every frame.
        /// </summary>
        int sloganIndex;

        /// <summary>
        /// Passes an empty title to the base menu screen.
        /// </summary>
        public QUARIZASplashScreen() : base("")
        {
            SetMenuEntryText();

            continueMenuEntry.Selected += SplashExit;
            MenuEntries.Add(continueMenuEntry);
        }


        public override void LoadContent()
        {
            // The manager is created only once, so a second LoadContent call reuses it.
            if(content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            splashTexture = content.Load<Texture2D>("BlackScreen");
            dorsanexLogoTexture = content.Load<Texture2D>("ixmeMexLogo2");
            splashSound = content.Load<SoundEffect>("Sounds\\DORSANEX_sound");

            //slogans
            slogans.Clear();
            slogans.Add("Old School, New Technology");
            slogans.Add("Creating Videogames since 1923");
            slogans.Add("High scores equal happiness");
            slogans.Add("Moving dots for your entertainent");
            slogans.Add("More Pixels, More Problems");
            slogans.Add("Because making spreadsheets is boring");
            slogans.Add("In 100 years, your score will still be here");
            slogans.Add("Why work, when you can play");
            slogans.Add("The #1 cause of Carpal Tunnel since 1923");
            slogans.Add("Taking Pride in Pixels");
            slogans.Add("Building an Empire, one Pixel at a time");
            slogans.Add("E.N.I.A.C. can't do this");
            slogans.Add("So many Pixels, so little Time");
            slogans.Add("240 Billion calculations per second");
            slogans.Add("1 Player. 1 Billion Pixels");
            slogans.Add("Because productive work is overrated");
            slogans.Add("1 Pixel is not functioning correctly");
            slogans.Add("You've made the right choice");
            slogans.Add("Gamers are people, too");
            slogans.Add("We make games so you don't have to");
            slogans.Add("There's a spider on your shoulder");
            slogans.Add("Press Play On Tape");
            slogans.Add("Load '*',8,1 ; Run");
            slogans.Add("Dead Pixel [ ]Live [ ]News [x]Arcade");
            slogans.Add("This is why electricity was invented");
            slogans.Add("Thumbs were made to be broken");
            slogans.Add("Peace through superior firepower");
            slogans.Add("Viva la Revolucion");
            slogans.Add("Cognito Ergo Game");
            slogans.Add("We are Huge Popular");
            slogans.Add("We can do a lot of stuff, dude");
            slogans.Add("Pix-el :noun: the smallest element of an image");
            slogans.Add("2600 + 5200 + 7800 = 360");
            slogans.Add("a long time ago, in a console far far away...");
            slogans.Add("All the cool kids are doing it");
            slogans.Add("This is my favorite part");
            slogans.Add("Wait for it...wait for it...and...now!");
            slogans.Add("A Pixel is a Terrible Thing to Waste");
            slogans.Add("...");

            // The list is cleared first, so a reload does not duplicate entries. The upper bound
            // is exclusive, so with 39 slogans the index falls in 0 to 38.
            sloganIndex = RandomNumber(0, slogans.Count);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        void SetMenuEntryText() { }

        public void SplashExit(Object sender, PlayerIndexEventArgs e)
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            timecount += gameTime.ElapsedGameTime.TotalSeconds;
            
            // Checking IsExiting stops the follow-up screens from being queued again on later
            // frames after ExitScreen.
            if (timecount > 10 && !IsExiting)
            {
                ScreenManager.AddScreen(new BackgroundScreen(), null);
                ScreenManager.AddScreen(new MainMenuScreen(), null);

                // Trial mode comes from XNA gamer services; full versions go straight to the main
                // menu.
                if (Guide.IsTrialMode)
                    ScreenManager.AddScreen(new UpsellScreen(), null);

                ExitScreen();
            }


            // Play sound (just once)
            if (playSound)
            {
                // The flag is cleared before Play so the sound starts only on the first Update.
                playSound = false;
                splashSound.Play();
            }

            // At 6 seconds and counting, fade black screen, revealing logo
            if (timecount > 6 && fadecount < 1)
            {
                // At most one step happens per frame, and the reset drops any overshoot. At 60 fps
                // (16.7 ms frames) a step therefore takes two frames, about 33 ms. The 85 steps
                // then take about 2.8 s, so the logo is fully opaque near 8.8 s, before the exit
                // at 10 s.
                fadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;

                if (fadeDelay <= 0)
                {
                    fadeDelay = .025;
                    alphaValue += fadeIncrement;
                    // The last step lands on 256, not 255, so the test uses >=.
                    if (alphaValue >= 255)
                        fadecount++;
                }
            }

            // The base class advances the transition state that Draw reads.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Random.Next excludes the upper bound, so this returns min through max - 1. Each call
        /// makes a new Random, which .NET seeds at random.
        /// </summary>
        int RandomNumber(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max);
        }



        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;            
            SpriteFont font = ScreenManager.Font;

            // sloganIndex is only valid after LoadContent has filled the list.
            string slogan = slogans[sloganIndex];
            string loading = "LOADING";


            // Center logo horizontally and vertically
            Vector2 logoPosition = new Vector2(
                ScreenManager.GraphicsDevice.Viewport.Width / 2 - dorsanexLogoTexture.Width / 2,
                ScreenManager.GraphicsDevice.Viewport.Height / 2 - dorsanexLogoTexture.Height / 2);
            // The slogan is centred horizontally, with its top edge on the vertical centre, so the
            // centred logo overlaps it.
            Vector2 sloganPosition = new Vector2(
                ScreenManager.GraphicsDevice.Viewport.Width / 2 - font.MeasureString(slogan).X / 2,
                ScreenManager.GraphicsDevice.Viewport.Height / 2);
            // The label sits 200 pixels below the vertical centre.
            Vector2 loadingPosition = new Vector2(
                ScreenManager.GraphicsDevice.Viewport.Width / 2 - font.MeasureString(loading).X / 2,
                ScreenManager.GraphicsDevice.Viewport.Height / 2 + 200);
            // The backdrop is stretched to a fixed 1280x720 area rather than to the viewport size.
            Rectangle fullscreen = new Rectangle(0,0,1280,720);

            Vector2 transitionOffset = new Vector2(0, 0);

            // Transition
            float transitionOffsetMag = (float)Math.Pow(TransitionPosition, 2);
            if (ScreenState == ScreenState.TransitionOn)
                transitionOffset.X -= transitionOffsetMag * 256;
            else
                transitionOffset.X += transitionOffsetMag * 512;


            // Start drawing
            spriteBatch.Begin();
            // Drawn in order of backdrop, text, then logo, so the logo covers the slogan more and
            // more as its alpha rises.
            spriteBatch.Draw(splashTexture, fullscreen, Color.White);
            spriteBatch.DrawString(font, slogan, sloganPosition, Color.White);
            spriteBatch.DrawString(font, loading, loadingPosition, Color.White);
            // The alpha may reach 256, so it is clamped to 0-255. Sprites blend with premultiplied
            // alpha, so the whole tint is scaled by it.
            spriteBatch.Draw(dorsanexLogoTexture, logoPosition, Color.White * (MathHelper.Clamp(alphaValue, 0, 255) / 255f));

            spriteBatch.End();
        }

        public override void HandleInput(InputState input)
        {
            // Moving up from index 0 wraps to the last index of menuEntries.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Moving down past the last index wraps back to 0.
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            // Because this is an else-if chain, only the first matching input acts in a frame. All
            // four pass the same selectedEntry on to OnSelectEntry.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
        }
    }
}
