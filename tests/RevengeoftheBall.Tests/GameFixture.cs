using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HighscoreComponent;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RevengeoftheBall.Tests
{
    /// <summary>
    /// One game for every test: MonoGame runs its GL calls only on the thread that made it.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        internal readonly RevengeoftheBallGame Game;
        internal readonly ScreenManager Manager;
        internal readonly List<Type> StartScreens;
        TimeSpan total;

        public GameFixture()
        {
            Game = new RevengeoftheBallGame();
            Game.RunOneFrame();
            Manager = Game.Components.OfType<ScreenManager>().Single();
            StartScreens = ScreenTypes();
        }

        /// <summary>
        /// An empty screen stack, a trial with nobody signed in and no high scores.
        /// </summary>
        internal void Reset()
        {
            // Stopped before the screens unload their songs: MonoGame may leave the sound source
            // of a song that is disposed while playing busy for the next song.
            MediaPlayer.Stop();
            foreach (GameScreen screen in Manager.GetScreens())
                Manager.RemoveScreen(screen);
            Guide.SimulateTrialMode = true;
            SignedInGamer.SignedInGamers.Clear();
            ((List<Highscore>)typeof(Global).GetField("table", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        /// <summary>
        /// Runs the screen manager for some frames of the given length, as the game loop does.
        /// </summary>
        internal void Step(int frames = 1, double seconds = 1 / 60.0)
        {
            TimeSpan elapsed = TimeSpan.FromSeconds(seconds);
            for (int i = 0; i < frames; i++)
            {
                total += elapsed;
                GameTime gameTime = new GameTime(total, elapsed);
                Manager.Update(gameTime);
                Manager.Draw(gameTime);
            }
        }

        internal List<Type> ScreenTypes()
        {
            return Manager.GetScreens().Select(s => s.GetType()).ToList();
        }

        internal T Screen<T>() where T : GameScreen
        {
            return Manager.GetScreens().OfType<T>().Last();
        }

        /// <summary>
        /// Input with the given keys newly pressed.
        /// </summary>
        internal static InputState Keys(params Keys[] keys)
        {
            return new InputState { CurrentKeyboardState = new KeyboardState(keys) };
        }

        internal static void Press(GameScreen screen, params Keys[] keys)
        {
            foreach (Keys key in keys)
                screen.HandleInput(Keys(key));
        }

        internal static T Get<T>(object target, string name)
        {
            return (T)Field(target, name).GetValue(target);
        }

        internal static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        static FieldInfo Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
