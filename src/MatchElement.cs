/// <summary>
/// Describes a selectable field or ball: a translated name, an optional description, a resource
/// file name and a delegate that decides whether it is unlocked.
/// </summary>
public class MatchElement
{
    public delegate bool MatchUnlockDelegate();

    public string Name { get { return LanguageManager.Instance.GetText(textID); } }
    public string Description { get { 
        // -1 marks no description and returns an empty string without a lookup.
        return descriptionID == -1 ? string.Empty : LanguageManager.Instance.GetText(descriptionID); } }

    public string File { get; private set; }
    /// <summary>
    /// Runs the validator on each read, so the result follows current saved progress.
    /// </summary>
    public bool Unlocked { get { return unlockValidator(); } }

    private readonly int textID;
    private readonly int descriptionID;
    private MatchUnlockDelegate unlockValidator;

    public MatchElement(int textID, int descriptionID, string file, MatchUnlockDelegate unlockValidator)
    {
        this.textID = textID;
        this.descriptionID = descriptionID;       
        this.unlockValidator = unlockValidator;
        File = file;
    }
}
