/// <summary>
/// Holds a team's translated name and short name, its star rating, and a flag file name used for
/// both the flag and puck resources.
/// </summary>
public class Team
{
    public string Name { get { return LanguageManager.Instance.GetText(textID); } }
    public string Shortening { get { return LanguageManager.Instance.GetText(shorteningID); } }
    public float Stars { get; private set; }
    public string FlagFile { get; private set; }
    public League League { get; set; }

    /// <summary>
    /// Needs League, which League.AddTeam sets; a null League throws here. For example, Chile in
    /// the Mundial league gives Pucks/Mundial/Chile.
    /// </summary>
    public string PuckPath { get { return "Pucks/" +  League.Folder + "/" + FlagFile; } }
    public string FlagPath { get { return "Flags/" + League.Folder + "/" + FlagFile; } }

    private int textID;
    private int shorteningID;

    public Team(int textID, int shorteningID, float starts, string flagfile)
    {
        this.textID = textID;
        this.shorteningID = shorteningID;
        Stars = starts;
        FlagFile = flagfile;
    }
}
