/*
 * Shows the instructions for play as constant strings handed to the TextPanelScreen base; the
 * screen adds no behaviour of its own.
 */
namespace RevengeoftheBall
{
    /// <summary>
    /// How to Play, from the main menu.
    /// </summary>
    class ControlsScreen : TextPanelScreen
    {
        /// <summary>
        /// The pause keys named here (Start, Back, Escape) are the ones InputState.IsPauseGame
        /// checks, so a change to either should be matched in the other.
        /// </summary>
        public ControlsScreen()
            : base("How to Play", "Back",
                   "Move the paddle with the D-pad or either thumbstick.",
                   "Bounce the balls back to score points:",
                   "every bounce raises the multiplier.",
                   "A ball that reaches your wall costs health and",
                   "points, and resets the multiplier.",
                   "Enemy shots cost health too.",
                   "A level ends when all its enemies are destroyed.",
                   "Start or Back (Esc) pauses the game.")
        {
        }
    }
}
