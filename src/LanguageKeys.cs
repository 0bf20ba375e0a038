/// <summary>
/// Text IDs of the language files for the match and the tournament.
/// </summary>
public static class LanguageKeys {
    public const int HalfTime = 92;
    public const int TimeOver = 93;
    public const int ScoreTied = 94;
    public const int AllocateRemainingGoals = 95;
    public const int Goal = 96;
    public const int Wins = 97;
    public const int Draw = 104;
    public const int Continue = 105;
    public const int Resume = 125;
    public const int Quit = 126;
    public const int GoldenGoal = 127;
    public const int QuarterFinals = 128;
    public const int SemiFinals = 129;
    public const int Final = 130;
    public const int Eliminated = 131;
}
