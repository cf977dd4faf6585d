using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    /// <summary>
    /// Custom particle system for creating the dark smoke that lingers for
    /// a while after an explosion.
    /// </summary>
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        /// <summary>
        /// howManyEffects is passed to the base class unchanged.
        /// </summary>
        public ExplosionSmokeParticleSystem(RevengeoftheBallGame game, int howManyEffects)
            : base(game, howManyEffects)
        { }

        /// <summary>
        /// Each min/max pair below is a range for per-particle random values.
        /// </summary>
        protected override void InitializeConstants()
        {
            textureFilename = @"Sprites\smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 200;

            minAcceleration = -10;
            maxAcceleration = -20;

            // Lifetimes of 0.3–0.5 keep the smoke brief.
            minLifetime = 0.3f;
            maxLifetime = 0.5f;

            minScale = 0.05f;
            maxScale = 0.3f;

            // Each effect emits between 10 and 20 particles.
            minNumParticles = 10;
            maxNumParticles = 20;

            // Particles spin both ways, up to a quarter turn.
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            // Smoke is drawn with alpha blending.
            spriteBlendMode = SpriteBlendMode.AlphaBlend;

            // Set the DrawOrder so the smoke will appear over
            // the top of the regular sprites.
            DrawOrder = 100;
        }
    }
}
