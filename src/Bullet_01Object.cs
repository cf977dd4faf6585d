/*
 * Left-moving projectile with fixed damage 10, a hit vibration vector and its own shot and hit
 * sound instances. Its move forces a velocity of 5 pixels left per call, so any velocity set from
 * outside is replaced.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class Bullet_01Object : GameObject
    {
        public int damage_power = 10;
        public Vector2 vibrationHit = new Vector2(1.0f, 0.0f);
        public SFXInstance sfxinstance_bulletshoot;
        public SFXInstance sfxinstance_bullethit;

        public Bullet_01Object(Texture2D loadedTexture, Rectangle viewportRect,
            Rectangle boundaryRect, SoundEffect bullet_sound, SoundEffect bullet_hitsound)
            : base(loadedTexture, viewportRect, boundaryRect)
        {
            sfxinstance_bulletshoot = new SFXInstance(bullet_sound, 20);
            sfxinstance_bullethit = new SFXInstance(bullet_hitsound, 20);
            spriteWidth = 64;
            spriteHeight = 64;
            frameCount = 1;
        }

        public void move()
        {
            // The off-screen test runs before the step, so the call that clears alive still moves
            // the bullet; with boundRect.X at 0 that happens once X is below -32.
            if (position.X < boundRect.X-32)
            {
                alive = false;
            }
            velocity.X = -5;
            velocity.Y = 0;

            position += velocity;
        }
    }
}
