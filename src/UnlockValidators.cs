/// <summary>
/// Holds the unlock rules that GameData's fields and balls refer to. Each returns true when
/// GeneralGameData.DebugUnlockAll is set. Otherwise it compares saved statistics or minigame best
/// scores read at call time, so unlocks follow progress without being stored themselves.
/// </summary>
public class UnlockValidators  {

    public static bool UnlockedFromStartValidator()
    {
        return true;
    }

    public static bool Field20XXValidator()
    {
        // Needs both league cups won.
        return (GeneralGameData.DebugUnlockAll)
        || (GeneralGameData.Instance.WonWorldCup && GeneralGameData.Instance.WonMexicanCup);
    }

    public static bool FieldToonValidator()
    {
        // Unlocks at 50 or more minigames played; 49 stays locked.
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.MinigamesPlayed >= 50;
    }

    public static bool FieldIndoorValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.TwoPlayerMatchesPlayed >= 15;
    }

    public static bool FieldBeachValidator()
    {
        // Beach needs 25 total matches and school desk needs 10, so school desk always unlocks
        // first.
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.TotalMatchesPlayed >= 25;
    }

    public static bool FieldSchoolDeskValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.TotalMatchesPlayed >= 10;
    }

    public static bool BallMagnusValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.WonMexicanCup;
    }

    public static bool BallTournamentValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.WonWorldCup;
    }

    public static bool BallSportValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.MaxGoalsScored >= 8;
    }

    public static bool BallPremiumValidator()
    {
        // Reads best scores kept by the minigame score classes rather than by GeneralGameData.
        return (GeneralGameData.DebugUnlockAll)
        || MiniGames.HeadControl.HeadControlScores.Data.bestScore >= 100;
    }

    public static bool BallAntarticValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || BounceControlScores.Data.bestScore >= 50;
    }


    public static bool BallTopPlayerValidator()
    {
        // Uses the same condition as Field20XXValidator.
        return (GeneralGameData.DebugUnlockAll)
        || (GeneralGameData.Instance.WonMexicanCup && GeneralGameData.Instance.WonWorldCup);
    }

    public static bool BallCometValidator()
    {
        return (GeneralGameData.DebugUnlockAll)
        || GeneralGameData.Instance.Field20XXMatchesPlayed >= 15;
    }

    public static bool BallGoldenValidator()
    {
        // Requires every other validator except UnlockedFromStartValidator to pass. They are
        // checked left to right and evaluation stops at the first false.
        return (GeneralGameData.DebugUnlockAll)
        || (Field20XXValidator() && FieldToonValidator() && FieldIndoorValidator() && FieldBeachValidator() && FieldSchoolDeskValidator()
        && BallMagnusValidator() && BallTournamentValidator() && BallSportValidator() && BallPremiumValidator() && BallAntarticValidator()
        && BallTopPlayerValidator() && BallCometValidator());
    }

}
