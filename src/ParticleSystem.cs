using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// A game component that sends out particles from a point and updates and draws them until
    /// their lifetime ends. Subclasses set the texture, the blend mode and the ranges that each
    /// particle's random values are drawn from in InitializeConstants.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        protected string textureFilename;

        protected int minNumParticles;
        protected int maxNumParticles;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;

        /// <summary>
        /// Acceleration along the direction of travel; a negative value slows the particle.
        /// </summary>
        protected float minAcceleration;
        protected float maxAcceleration;

        /// <summary>
        /// Spin in radians per second.
        /// </summary>
        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        /// <summary>
        /// Lifetime in seconds.
        /// </summary>
        protected float minLifetime;
        protected float maxLifetime;

        protected float minScale;
        protected float maxScale;

        protected SpriteBlendMode spriteBlendMode = SpriteBlendMode.AlphaBlend;

        Particle[] particles;
        Queue<Particle> freeParticles;
        Texture2D texture;
        Vector2 origin;
        SpriteBatch spriteBatch;

        /// <summary>
        /// howManyEffects is how many effects may be on screen at once; the pool holds enough
        /// particles for that many at the most particles each.
        /// </summary>
        protected ParticleSystem(RevengeoftheBallGame game, int howManyEffects)
            : base(game)
        {
            InitializeConstants();

            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }
        }

        protected abstract void InitializeConstants();

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            texture = Game.Content.Load<Texture2D>(textureFilename);
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
        }

        /// <summary>
        /// Sends out a random number of particles from where; when the pool is used up the rest
        /// are left out.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            int numParticles = (int)RevengeoftheBallGame.RandomBetween(minNumParticles, maxNumParticles + 1);

            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();

                float angle = RevengeoftheBallGame.RandomBetween(0, MathHelper.TwoPi);
                Vector2 direction = new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle));

                p.Position = where;
                p.Velocity = direction * RevengeoftheBallGame.RandomBetween(minInitialSpeed, maxInitialSpeed);
                p.Acceleration = direction * RevengeoftheBallGame.RandomBetween(minAcceleration, maxAcceleration);
                p.Lifetime = RevengeoftheBallGame.RandomBetween(minLifetime, maxLifetime);
                p.Scale = RevengeoftheBallGame.RandomBetween(minScale, maxScale);
                p.RotationSpeed = RevengeoftheBallGame.RandomBetween(minRotationSpeed, maxRotationSpeed);
                p.Rotation = RevengeoftheBallGame.RandomBetween(0, MathHelper.TwoPi);
                p.TimeSinceStart = 0;
            }
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(dt);
                    if (!p.Active)
                        freeParticles.Enqueue(p);
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Each particle fades in and out over its life and grows from three quarters to its full size.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(spriteBlendMode);

            foreach (Particle p in particles)
            {
                if (!p.Active)
                    continue;

                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;
                float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                float scale = p.Scale * (.75f + .25f * normalizedLifetime);
                Color color = new Color(255, 255, 255, (int)(alpha * 255));

                spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// One particle; it is active while its time since start is below its lifetime.
        /// </summary>
        class Particle
        {
            public Vector2 Position;
            public Vector2 Velocity;
            public Vector2 Acceleration;
            public float Lifetime;
            public float TimeSinceStart = 1;
            public float Scale;
            public float Rotation;
            public float RotationSpeed;

            public bool Active
            {
                get { return TimeSinceStart < Lifetime; }
            }

            public void Update(float dt)
            {
                Velocity += Acceleration * dt;
                Position += Velocity * dt;
                Rotation += RotationSpeed * dt;
                TimeSinceStart += dt;
            }
        }
    }
}
