/// <summary>
/// Describes a match format. A goal target of zero marks a timed mode and a half-time duration of
/// zero marks a goals mode, so a type with both zero would report both.
/// </summary>
public class GameType
{

    public int TargetGoals { get; private set; }
    public int HalfTimeDuration { get; private set; }
    public bool IsTimeMode { get { return TargetGoals == 0; } }
    public bool IsGoalsMode { get { return HalfTimeDuration == 0; } }
    public string Description { get { return LanguageManager.Instance.GetText(descriptionID); } }

    private int descriptionID;

    public GameType(int descriptionID, int targetGoals, int halfTimeDuration)
    {
        this.descriptionID = descriptionID;

        TargetGoals = targetGoals;
        HalfTimeDuration = halfTimeDuration;
    }

}
