/*
 * Player sprite type: it only forwards texture, viewport and boundary to the base class and adds
 * no state or behavior of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class PlayerObject : GameObject
    {
        
        public PlayerObject(Texture2D loadedTexture,
            Rectangle viewportRect, Rectangle boundaryRect)
            : base(loadedTexture, viewportRect, boundaryRect)
        {
        }
    }
}
