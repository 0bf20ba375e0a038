/*
 * Groups teams under one translated name and winner text. Its folder prefixes every member team's
 * flag and puck paths.
 */
using System.Collections.Generic;

public class League
{
    public string Name { get { return LanguageManager.Instance.GetText(textID); } }
    public string WinnerText { get { return LanguageManager.Instance.GetText(winnerID); } }
    public string Folder { get; set; } 

    public int TeamCount { get { return teams.Count; } }

    private int textID;
    private int winnerID;
    private List<Team> teams = new List<Team>();

    public League(int textID, int winnerID, string folder)
    {
        this.textID = textID;
        this.winnerID = winnerID;
        Folder = folder;
    }

    public void AddTeam(Team team)
    {
        // Setting the back-reference before storing lets Team build its paths from this league's
        // Folder.
        team.League = this;
        teams.Add(team);
    }

    public Team GetTeam(int i)
    {
        // Throws for indices outside 0 to TeamCount - 1.
        return teams[i];
    }

}
