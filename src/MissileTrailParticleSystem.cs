/*
 * Sets up a ParticleSystem for a faint, slow smoke: one or two small, short-lived particles per
 * call, drifting at up to 15 per second with no acceleration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// The faint smoke that the first and fourth kinds of bullet leave behind them each frame.
    /// </summary>
    public class MissileTrailParticleSystem : ParticleSystem
    {
        public MissileTrailParticleSystem(RevengeoftheBallGame game, int howManyEffects)
            : base(game, howManyEffects)
        { }

        protected override void InitializeConstants()
        {
            textureFilename = @"Sprites\smoke";

            minInitialSpeed = 0;
            maxInitialSpeed = 15;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = .3f;
            maxLifetime = .6f;

            minScale = .2f;
            maxScale = .4f;

            // The pool holds howManyEffects times maxNumParticles particles, so this 2 keeps it
            // small; for example, 100 effects give 200 particles.
            minNumParticles = 1;
            maxNumParticles = 2;

            minRotationSpeed = -MathHelper.Pi;
            maxRotationSpeed = MathHelper.Pi;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;

            DrawOrder = 100;
        }
    }
}
