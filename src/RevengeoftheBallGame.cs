using System;
using Microsoft.Xna.Framework;

namespace RevengeoftheBall
{
    /// <summary>
    /// The game: a 1280x720 window, the screen manager that runs every screen, the pad vibration
    /// and the particle systems that the gameplay screen feeds. It starts on the splash screen.
    /// </summary>
    public class RevengeoftheBallGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public static VibrationComponent vibratepad;
        public static ParticleSystem explosion;
        public static ParticleSystem smoke;
        public static ParticleSystem missileTrail;

        static Random random = new Random();

        public RevengeoftheBallGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            vibratepad = new VibrationComponent(this);
            Components.Add(vibratepad);

            // Up to ten hits a frame can each start an explosion with its smoke, and up to 80
            // bullets leave a trail every frame.
            explosion = new ExplosionParticleSystem(this, 10);
            Components.Add(explosion);
            smoke = new ExplosionSmokeParticleSystem(this, 10);
            Components.Add(smoke);
            missileTrail = new MissileTrailParticleSystem(this, 2000);
            Components.Add(missileTrail);

            screenManager.AddScreen(new QUARIZASplashScreen(), null);
        }

        public static float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
