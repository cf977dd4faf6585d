/*
 * Checks the menu flow on the shared game: the splash handing over to the title, menu wrapping,
 * sign-in before play, buying in trial mode, exit, closing the info screens, and how screens cover
 * those below. Keys are pressed by calling HandleInput directly, and frames are stepped so
 * transitions can finish.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace RevengeoftheBall.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
            game.Reset();
        }

        MainMenuScreen ShowMainMenu()
        {
            game.Manager.AddScreen(new BackgroundScreen(), null);
            game.Manager.AddScreen(new MainMenuScreen(), null);
            // 40 frames let both screens transition on before any key is pressed.
            game.Step(40);
            return game.Screen<MainMenuScreen>();
        }

        [Fact]
        public void TheGameOpensOnTheSplashWhichHandsOverOnceToTitleMenuAndUpsellAfterTenSeconds()
        {
            // StartScreens was taken after the game's first frame, before any Reset emptied the
            // stack.
            Assert.Equal(new List<Type> { typeof(QUARIZASplashScreen) }, game.StartScreens);
            Assert.Equal(1280, game.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, game.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);

            game.Manager.AddScreen(new QUARIZASplashScreen(), null);
            game.Step(9);
            // 9 frames of 1/60 s are 0.15 s; 9.5 s more make 9.65 s, and the splash still stands
            // alone.
            game.Step(1, 9.5);
            Assert.Equal(new List<Type> { typeof(QUARIZASplashScreen) }, game.ScreenTypes());

            // 0.4 s more makes 10.05 s, past ten seconds; the upsell follows because Reset left
            // trial mode on.
            game.Step(1, 0.4);
            game.Step(40);

            Assert.Equal(new List<Type> { typeof(BackgroundScreen), typeof(MainMenuScreen), typeof(UpsellScreen) }, game.ScreenTypes());
        }

        [Fact]
        public void MenuWrapsBothWaysAndSelectsTheHighlightedEntry()
        {
            MainMenuScreen menu = ShowMainMenu();

            // Up from Play Game wraps to Buy This Game, Down wraps back; two more reach How to Play.
            GameFixture.Press(menu, Keys.Up, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);

            Assert.IsType<ControlsScreen>(game.Manager.GetScreens()[^1]);
        }

        [Fact]
        public void PlayAsksForSignInAndStartsOnlyForASignedInPlayer()
        {
            MainMenuScreen menu = ShowMainMenu();

            // With nobody signed in, Play asks for sign-in; Escape declines and leaves the stack
            // as it was.
            GameFixture.Press(menu, Keys.Enter);
            MessageBoxScreen signIn = game.Screen<MessageBoxScreen>();
            game.Step();
            GameFixture.Press(signIn, Keys.Escape);
            game.Step(20);
            Assert.Empty(SignedInGamer.SignedInGamers);
            Assert.Equal(new List<Type> { typeof(BackgroundScreen), typeof(MainMenuScreen) }, game.ScreenTypes());

            GameFixture.Press(menu, Keys.Enter);
            signIn = game.Screen<MessageBoxScreen>();
            game.Step();
            // Accepting still starts no game; Play must be chosen again.
            GameFixture.Press(signIn, Keys.Enter);
            game.Step(20);
            Assert.DoesNotContain(typeof(GameplayScreen), game.ScreenTypes());

            GameFixture.Press(menu, Keys.Enter);
            // Now that a player is signed in, Play replaces every screen with the gameplay screen
            // for pad one.
            game.Step(60);

            Assert.Equal(new List<Type> { typeof(GameplayScreen) }, game.ScreenTypes());
            Assert.Equal(PlayerIndex.One, game.Screen<GameplayScreen>().ControllingPlayer);
        }

        [Fact]
        public void BuyOpensTheMarketplaceMutedButLeavesTheTrialAndPlaysTheSplashAgain()
        {
            Guide.ShowSignIn(1, false);
            MainMenuScreen menu = ShowMainMenu();

            // Up wraps from Play Game to Buy This Game, and the music is muted at once.
            GameFixture.Press(menu, Keys.Up, Keys.Enter);
            Assert.Equal(0.0f, MediaPlayer.Volume);
            game.Step(40);

            // ShowMarketplace sells nothing, so the trial stays and the menu gives way to the
            // splash.
            Assert.True(Guide.IsTrialMode);
            Assert.Contains(typeof(QUARIZASplashScreen), game.ScreenTypes());
            Assert.DoesNotContain(typeof(MainMenuScreen), game.ScreenTypes());
        }

        [Fact]
        public void BuyWithoutASignedInPlayerDoesNothing()
        {
            MainMenuScreen menu = ShowMainMenu();

            GameFixture.Press(menu, Keys.Up, Keys.Enter);
            game.Step(40);

            Assert.Equal(new List<Type> { typeof(BackgroundScreen), typeof(MainMenuScreen) }, game.ScreenTypes());
        }

        [Fact]
        public void ExitAsksAndAcceptingEndsTheGame()
        {
            MainMenuScreen menu = ShowMainMenu();

            GameFixture.Press(menu, Keys.Escape);
            MessageBoxScreen confirm = game.Screen<MessageBoxScreen>();
            Assert.False(GameFixture.Get<bool>(game.Game, "_shouldExit"));
            game.Step();
            GameFixture.Press(confirm, Keys.Enter);

            // Exit sets MonoGame's private _shouldExit flag; it is cleared again so the shared
            // game keeps serving later tests.
            Assert.True(GameFixture.Get<bool>(game.Game, "_shouldExit"));
            GameFixture.Set(game.Game, "_shouldExit", false);
        }

        [Fact]
        public void HowToPlayCreditsAndUpsellCloseOnBack()
        {
            // Each screen goes alone onto the empty stack, and Back must take it off after its
            // 40-frame transition.
            foreach (GameScreen screen in new GameScreen[] { new ControlsScreen(), new CreditsScreen(), new UpsellScreen() })
            {
                game.Manager.AddScreen(screen, null);
                game.Step(40);
                GameFixture.Press(screen, Keys.Escape);
                game.Step(40);
                Assert.Empty(game.Manager.GetScreens());
            }
        }

        [Fact]
        public void APopupLeavesTheScreenBelowUncoveredWhileAFullScreenHidesIt()
        {
            MainMenuScreen menu = ShowMainMenu();

            // A popup leaves the menu in its Active state but takes its input focus.
            game.Manager.AddScreen(new MessageBoxScreen("?"), null);
            game.Step(40);
            Assert.Equal(ScreenState.Active, menu.ScreenState);
            Assert.False(menu.IsActive);

            // A full screen on top covers the menu, which ends up Hidden.
            game.Manager.AddScreen(new HighScoreScreen(), PlayerIndex.One);
            game.Step(40);
            Assert.Equal(ScreenState.Hidden, menu.ScreenState);
        }
    }
}
