using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    /// <summary>
    /// This game component provides an interface to applying vibration to the player gamepad.
    /// To use, simply:
    /// Components.Add(new VibrationComponent(this));
    /// and then call AddForce as necessary.
    /// </summary>
    public class VibrationComponent : GameComponent
    {
        /// <summary>
        /// The rate at which vibration is absorbed each game tick.
        /// </summary>
        private const float ABSORBTION_RATE = .25f;
        /// <summary>
        /// Accumulated motor forces. AddForce sums into them and Update decays them, so rapid hits
        /// stack before fading.
        /// </summary>
        private float large;
        private float small;
        /// <summary>
        /// Only one pad vibrates at a time: each AddForce call stops the previous pad and retargets
        /// this to the most recent caller's player.
        /// </summary>
        private PlayerIndex currentPlayerIndex;
        /// <summary>
        /// Constructs a new instance of the VibrationComponent.
        /// </summary>
        /// <param name="game">Expects the Game this will be added to.</param>
        public VibrationComponent(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Adds vibration which will be processed on the next game tick.
        /// </summary>
        /// <param name="large">Large motor force.</param>
        /// <param name="small">Small motor force.</param>
        public void AddForce(float large, float small, PlayerIndex currentplayer)
        {
            if (currentplayer != currentPlayerIndex)
                GamePad.SetVibration(currentPlayerIndex, 0, 0);
            currentPlayerIndex = currentplayer;
            // Forces add up rather than replace, and the sum is not capped here.
            this.large += large;
            this.small += small;
        }

        /// <summary>
        /// Adds vibration which will be processed on the next game tick.
        /// </summary>
        /// <param name="vibrationForce">The force to apply to the vibrator motors, X being the high freq
        /// motor, and Y being the low freq motor. This is provided to allow easy pass-through from
        /// other systems returning a Vector2 as a force (such as impulse).</param>
        public void AddForce(Vector2 vibrationForce, PlayerIndex currentplayer)
        {
            if (currentplayer != currentPlayerIndex)
                GamePad.SetVibration(currentPlayerIndex, 0, 0);
            currentPlayerIndex = currentplayer;
            large += vibrationForce.X;
            small += vibrationForce.Y;
        }

        /// <summary>
        /// On each Update, any force will be applied, and decay, until the vibration ceases.
        /// </summary>
        /// <param name="gt">The GameTime for this frame.</param>
        public override void Update(GameTime gt)
        {
            // Sent every tick, even once the forces have decayed to tiny values.
            GamePad.SetVibration(currentPlayerIndex,
                large,
                small);

            // Each tick keeps 75% of the force, e.g. 1.0 -> 0.75 -> 0.5625 -> 0.42. It approaches
            // zero but never reaches exactly zero.
            large *= (1f - ABSORBTION_RATE);
            small *= (1f - ABSORBTION_RATE);
        }
    }
}
