using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RevengeoftheBall
{
    /// <summary>
    /// Base of every sprite in play: its texture, place and motion, the animation frame and the
    /// rectangles and pixel data used for collision.
    /// </summary>
    class GameObject
    {
        public Texture2D sprite;
        public Vector2 position;
        public Vector2 velocity;
        public float rotation;
        /// <summary>
        /// Origin for drawing and rotation, relative to the frame's top-left corner.
        /// </summary>
        public Vector2 center;
        public bool alive;
        public int spriteWidth;
        public int spriteHeight;
        public int frameCount = 1;
        public int currentFrame;
        /// <summary>
        /// Animation clock in milliseconds; a frame step is due once timer passes interval.
        /// </summary>
        public float timer;
        public float interval = 50;
        public Rectangle boundRect;
        public Rectangle viewRect;
        public int point_value;
        public Rectangle texturesourceRect;
        public Rectangle destinationRect;
        public Rectangle collisionRect;
        public Color[] TextureData;
        /// <summary>
        /// Horizontal draw scale; the health bar shrinks it from 1 towards 0.
        /// </summary>
        public float width_scale = 1;

        public GameObject(Texture2D loadedTexture, Rectangle viewportRect, Rectangle boundaryRect)
        {
            sprite = loadedTexture;
            viewRect = viewportRect;
            boundRect = boundaryRect;
            spriteWidth = sprite.Width;
            spriteHeight = sprite.Height;
            texturesourceRect = new Rectangle(0, 0, spriteWidth, spriteHeight);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(sprite, position, texturesourceRect, Color.White,
                rotation, center, 1.0f, SpriteEffects.None, 0);
        }
    }
}
