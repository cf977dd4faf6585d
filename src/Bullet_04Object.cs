/*
 * Projectile that deals 20 damage and moves along a caller-set velocity scaled by 6 each move
 * call. Both sound effects are stored directly and also wrapped in shot and hit sound instances.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class Bullet_04Object : GameObject
    {
        public SoundEffect bulletSound;
        public SoundEffect bulletHitSound;
        public int damage_power = 20;
        public Vector2 vibrationHit = new Vector2(1.0f, 0.0f);
        public SFXInstance sfxinstance_bulletshoot;
        public SFXInstance sfxinstance_bullethit;

        public Bullet_04Object(Texture2D loadedTexture, Rectangle viewportRect,
            Rectangle boundaryRect, SoundEffect bullet_sound, SoundEffect bullet_hitsound)
            : base(loadedTexture, viewportRect, boundaryRect)
        {
            spriteWidth = 64;
            spriteHeight = 64;
            frameCount = 1;
            bulletSound = bullet_sound;
            bulletHitSound = bullet_hitsound;
            sfxinstance_bulletshoot = new SFXInstance(bullet_sound, 20);
            sfxinstance_bullethit = new SFXInstance(bullet_hitsound, 20);
        }

        public void move()
        {
            // Only leaving past the left bound by more than 32 pixels clears alive; other
            // directions are not checked.
            if (position.X < boundRect.X - 32)
            {
                alive = false;
            }

            // A velocity of (0, 1) gives 6 pixels down per call; no speed is imposed here, so the
            // caller must set velocity before moving.
            position += velocity * 6;
        }
    }
}
