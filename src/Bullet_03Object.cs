/*
 * Fast, weak projectile: 1 damage, a vibration of (0.4, 0.5), and a forced speed of 30 pixels left
 * per move call. Unlike the other bullets it has its own draw, which renders the sprite's source
 * rectangle tinted white at full scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class Bullet_03Object : GameObject
    {
        public SoundEffect bulletSound;
        public int damage_power = 1;
        public Vector2 vibrationHit = new Vector2(0.4f, 0.5f);
        public SFXInstance sfxinstance_bulletshoot;
        public SFXInstance sfxinstance_bullethit;

        public Bullet_03Object(Texture2D loadedTexture, Rectangle viewportRect,
            Rectangle boundaryRect, SoundEffect bullet_sound, SoundEffect bullet_hitsound)
            : base(loadedTexture, viewportRect, boundaryRect)
        {
            spriteWidth = 64;
            spriteHeight = 64;
            frameCount = 1;
            bulletSound = bullet_sound;
            sfxinstance_bulletshoot = new SFXInstance(bullet_sound, 20);
            sfxinstance_bullethit = new SFXInstance(bullet_hitsound, 20);
        }

        public void move()
        {
            // The bullet is flagged dead once it is 32 pixels past the left bound, but the same
            // call still advances it.
            if (position.X < boundRect.X - 32)
            {
                alive = false;
            }
            velocity.X = -30;
            velocity.Y = 0;

            position += velocity;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Uses rotation and center as the pivot, so turning happens about that point instead
            // of the top-left corner; layer depth 0 and no flipping.
            spriteBatch.Draw(sprite, position, texturesourceRect, Color.White,
                rotation, center, 1.0f, SpriteEffects.None, 0);
        }
    }
}
