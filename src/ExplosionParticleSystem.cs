using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// The bright, fast burst where a bullet hits the paddle.
    /// </summary>
    public class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(RevengeoftheBallGame game, int howManyEffects)
            : base(game, howManyEffects)
        { }

        protected override void InitializeConstants()
        {
            textureFilename = @"Sprites\explosion";

            minInitialSpeed = 40;
            maxInitialSpeed = 500;

            // The burst slows down as it spreads.
            minAcceleration = -100;
            maxAcceleration = -200;

            minLifetime = .5f;
            maxLifetime = 1.0f;

            minScale = .3f;
            maxScale = 1.0f;

            minNumParticles = 20;
            maxNumParticles = 25;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            // Additive blending makes overlapping particles glow.
            spriteBlendMode = SpriteBlendMode.Additive;

            DrawOrder = 100;
        }
    }
}
