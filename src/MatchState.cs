/// <summary>
/// Match phases, numbered 0 for Countdown through 5 for GoldGoal.
/// </summary>
public enum MatchState {
    Countdown,
    FirstHalf,
    HalfTime,
    SecondHalf,
    Finished,
    GoldGoal
}
