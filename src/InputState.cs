/*
 * Samples the keyboard and all four gamepads in Update and answers menu and pause questions by
 * comparing each device's current state with its state one Update earlier. Update must run exactly
 * once per frame before any query, because a second call in the same frame copies current into
 * last and hides every press. The menu helpers chain IsNewKeyPress and IsNewButtonPress, and their
 * out playerIndex holds what the last evaluated check wrote.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    /// <summary>
    /// Reads the keyboard and the four gamepads once a frame and keeps the last frame's states, so
    /// that a press counts once. The keyboard counts for the controlling player, or for player one
    /// where any player may answer.
    /// </summary>
    class InputState
    {
        /// <summary>
        /// Indexes both pad arrays; PlayerIndex One to Four cast to 0 to 3.
        /// </summary>
        public const int MaxInputs = 4;

        public KeyboardState CurrentKeyboardState;
        public KeyboardState LastKeyboardState;
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];
        /// <summary>
        /// Whether each pad was ever plugged in, so that only unplugging a pad pauses the game.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        public void Update()
        {
            // Before the first Update both keyboard states are defaults with no key down, so a key
            // already held at start counts once as a new press.
            LastKeyboardState = CurrentKeyboardState;
            CurrentKeyboardState = Keyboard.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Set but never cleared here, so it still remembers a pad after it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // The keyboard belongs to no pad, so it reports the controlling player, or player one
            // when there is none.
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return CurrentKeyboardState.IsKeyDown(key) && LastKeyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// A button newly down on the controlling player's pad, or with no controlling player on
        /// any pad; playerIndex tells whose.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;
                // True only on the frame the button goes from up to down.
                return CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button);
            }

            // With no controlling player, each pad is tried by recursing with its own index, so
            // when several pads press in the same frame the lowest index wins.
            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewButtonPress(button, (PlayerIndex)i, out playerIndex))
                    return true;
            }
            // No pad pressed, but the out parameter must still be assigned.
            playerIndex = PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Stops at the first true check, so playerIndex comes from that check; when all are
            // false it is the value the Start check wrote.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            // The player is discarded, because callers of up and down only need to know that a
            // press happened.
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }
    }
}
