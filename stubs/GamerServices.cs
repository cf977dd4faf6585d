// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, trial mode and
// marketplace), which can't be had outside an Xbox. It has only the members the game calls.
// The game is always a trial: only a test's own call to SimulateTrialMode may say otherwise.
// The marketplace never sells, and the Guide shows no panes that stay open. ShowSignIn signs in
// a local profile; nobody is signed in at start.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int i = 0; i < paneCount; i++)
            {
                PlayerIndex player = (PlayerIndex)i;
                if (!SignedInGamer.SignedInGamers.Exists(gamer => gamer.PlayerIndex == player))
                    SignedInGamer.SignedInGamers.Add(new SignedInGamer(player, "Player" + (i + 1)));
            }
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    public class SignedInGamer
    {
        public static readonly List<SignedInGamer> SignedInGamers = new List<SignedInGamer>();

        public SignedInGamer(PlayerIndex playerIndex, string gamertag)
        {
            PlayerIndex = playerIndex;
            Gamertag = gamertag;
            Privileges = new GamerPrivileges();
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public string Gamertag { get; private set; }
        public GamerPrivileges Privileges { get; private set; }
    }
}
