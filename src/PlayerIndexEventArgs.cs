using System;
using Microsoft.Xna.Framework;

namespace RevengeoftheBall
{
    /// <summary>
    /// RevengeoftheBall variant of EventArgs which exposes the new player index.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only, so handlers cannot change which
        /// player an event names.
        /// </summary>
        PlayerIndex playerIndex;


        /// <summary>
        /// Constructor.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }


        /// <summary>
        /// Gets the player index associated with this event.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
