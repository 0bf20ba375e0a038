namespace MiniGames.HeadControl
{
    /// <summary>
    /// Text IDs of the language files for the minigames' titles and precision words.
    /// </summary>
    public static class LanguageString
    {
        public const int Excellent = 3;
        public const int WellDone = 4;
        public const int Score = 5;
        public const int Best = 6;
        public const int Perfect = 7;
        public const int Awesome = 8;
        public const int Good = 9;
    }
}
