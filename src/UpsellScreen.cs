namespace RevengeoftheBall
{
    /// <summary>
    /// Shown over the main menu after the splash in trial mode: what the full game adds. Buying
    /// stays with the main menu's Buy This Game entry.
    /// </summary>
    class UpsellScreen : TextPanelScreen
    {
        public UpsellScreen()
            : base("TRIAL MODE", "Continue",
                   "You are playing the first 5 levels.",
                   "",
                   "Buy The Full Game",
                   "To Play All The Levels",
                   "And Enter Your Scores In The High Scores.",
                   "",
                   "Choose Buy This Game in the Main Menu.")
        {
            IsPopup = true;
        }
    }
}
