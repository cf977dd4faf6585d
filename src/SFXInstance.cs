using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    /// <summary>
    /// Contains the sound effect file, as well as a set of instances that are associated with it.
    /// </summary>
    class SFXInstance
    {
        // Instance of the sound effect file
        public SoundEffect SFX = null;

        // A set of instances assoiciated with the sound effect
        public SoundEffectInstance[] instance = null;

        // number of instances available
        private int numSounds = 0;

        /// <summary>
        /// SFXInstance constructor
        /// </summary>
        /// <param name="sfx">sound effects file</param>
        /// <param name="size">number of instances</param>
        public SFXInstance(SoundEffect sfx, int size)
        {
            // Slots start null and are filled only when first needed, so size caps how many copies
            // of this sound can play at once.
            instance = new SoundEffectInstance[size];
            SFX = sfx;
            numSounds = size;
        }


        /// <summary>
        /// Play a sound effect
        /// </summary>
        /// <returns>true is successful, false otherwise</returns>
        public bool Play()
        {
            // The first free slot wins: either an empty one or one whose sound has stopped.
            for (int i = 0; i < numSounds; ++i)
            {
                if (instance[i] == null)
                {
                    // Lazily creates the instance from the first Play on an empty slot.
                    instance[i] = SFX.CreateInstance();
                    instance[i].Play();
                    return true;
                }
                else if (instance[i].State == SoundState.Stopped)
                {
                    instance[i].Play();
                    return true;
                }
            }
            // Every slot is busy, so this request is dropped. A size of 0 always returns false.
            return false;
        }
    }
}
