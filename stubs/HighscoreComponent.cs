// Stand-in for the HighscoreComponent library, whose global table is shared with other consoles
// over the network. No such peers exist here, so the one table in memory holds the scores made
// on this machine, each under the gamertag signed in on the player that made it, marked local.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace HighscoreComponent
{
    public class Highscore
    {
        public string Gamer;
        public int Score;
        public bool IsLocal;
    }

    public static class Global
    {
        static readonly List<Highscore> table = new List<Highscore>();

        public static void SetNewScore(PlayerIndex player, int score, string data)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers.Find(g => g.PlayerIndex == player);
            Highscore entry = new Highscore { Gamer = gamer == null ? "" : gamer.Gamertag, Score = score, IsLocal = true };

            // Best first; an equal score goes below the ones already there.
            int index = table.FindIndex(h => h.Score < score);
            table.Insert(index < 0 ? table.Count : index, entry);
        }

        public static int GetHighscores(Highscore[] buffer)
        {
            int count = System.Math.Min(buffer.Length, table.Count);
            table.CopyTo(0, buffer, 0, count);
            return count;
        }
    }
}
