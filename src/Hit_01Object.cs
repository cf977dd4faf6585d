using Microsoft.Xna.Framework;

/*A small mess object when a brick is hit*/
namespace RevengeoftheBall
{
    /// <summary>
    /// State only: alive marks whether the effect is still playing, and position is where it is
    /// drawn.
    /// </summary>
    class Hit_01Object
    {
        /*alive keeps track of if the forground is still playing*/
        public bool alive;
        /*position of the effect*/
        public Vector2 position;
    }
}
