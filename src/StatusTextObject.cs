/*
 * Text message that can be shown or hidden. show sets the text, moves the current position back to
 * the start point given at construction, and sets alive; hide only clears alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class StatusTextObject
    {
        public string status;
        
        public Vector2 currentPosition;
        public Vector2 startPosition;
        public bool alive;

        public StatusTextObject(Vector2 c_position)
        {
            startPosition = c_position;
        }

        public void hide()
        {
            alive = false;
        }

        public void show(string c_status)
        {
            status = c_status;
            // Each show puts the text back at its start point, discarding any movement the current
            // position had.
            currentPosition = startPosition;
            alive = true;
        }
    }
}
