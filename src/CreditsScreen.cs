/*
 * Lists the credits as constant strings passed to the TextPanelScreen base, with no behaviour of
 * its own.
 */
namespace RevengeoftheBall
{
    /// <summary>
    /// Credits, from the main menu.
    /// </summary>
    class CreditsScreen : TextPanelScreen
    {
        public CreditsScreen()
            : base("Credits", "Back",
                   "A DORSANEX game",
                   "",
                   "Music",
                   "happy",
                   "dynofog",
                   "Titel5",
                   "rennt")
        {
        }
    }
}
