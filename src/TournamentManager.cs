using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A knock-out tournament of eight teams of the selected league: quarter-finals, semi-finals and a
/// final. The player's matches are played in the Gameplay scene; the round's other matches are
/// played out from the teams' stars, and a played-out match never ends level.
/// </summary>
public class TournamentManager
{
    public static TournamentManager Instance { get { return tournamentmanager; } }
    private static TournamentManager tournamentmanager = new TournamentManager();

    private const int TournamentTeams = 8;

    public League League { get; private set; }
    public Team PlayerTeam { get; private set; }
    public List<Round> Rounds { get; private set; }
    public bool PlayerEliminated { get; private set; }
    public bool Won { get; private set; }

    /// <summary>
    /// While the player is in, the last round is the one still to play; once out or champion,
    /// every round has its results.
    /// </summary>
    public bool PlayerIn { get { return !PlayerEliminated && !Won; } }

    public Round CurrentRound { get { return Rounds[Rounds.Count - 1]; } }

    private TournamentManager()
    {
        Rounds = new List<Round>();
    }

    public void StartNewTournament()
    {
        League = GameData.Instance.Leagues[GameSettings.Instance.SelectedLeague];
        PlayerTeam = League.GetTeam(GameSettings.Instance.PlayerOneTeam);
        PlayerEliminated = false;
        Won = false;

        List<Team> others = new List<Team>();
        for (int i = 0; i < League.TeamCount; i++)
        {
            if (League.GetTeam(i) != PlayerTeam) others.Add(League.GetTeam(i));
        }
        others.Shuffle();
        List<Team> teams = others.GetRange(0, TournamentTeams - 1);
        teams.Add(PlayerTeam);
        teams.Shuffle();

        Round first = new Round();
        for (int i = 0; i < teams.Count; i += 2)
        {
            first.matches.Add(new Match(teams[i], teams[i + 1], 0, 0));
        }
        Rounds = new List<Round> { first };
        PrepareNextMatch();
    }

    /// <summary>
    /// Records the player's match, plays out the rest of the round, and either sends the winners
    /// to the next round or ends the tournament.
    /// </summary>
    public void SetPlayerMatchResult(int playerGoals, int opponentGoals)
    {
        foreach (Match match in CurrentRound.matches)
        {
            if (match.TeamOne == PlayerTeam)
            {
                match.GoalsOne = playerGoals;
                match.GoalsTwo = opponentGoals;
            }
            else if (match.TeamTwo == PlayerTeam)
            {
                match.GoalsOne = opponentGoals;
                match.GoalsTwo = playerGoals;
            }
            else
            {
                PlayOut(match);
            }
        }

        if (playerGoals <= opponentGoals)
        {
            PlayerEliminated = true;
        }
        else if (CurrentRound.matches.Count == 1)
        {
            Won = true;
            if (GameSettings.Instance.SelectedLeague == 0)
            {
                GeneralGameData.Instance.WonWorldCup = true;
            }
            else
            {
                GeneralGameData.Instance.WonMexicanCup = true;
            }
            GeneralGameData.Instance.Save();
        }
        else
        {
            Round next = new Round();
            for (int i = 0; i < CurrentRound.matches.Count; i += 2)
            {
                next.matches.Add(new Match(Winner(CurrentRound.matches[i]), Winner(CurrentRound.matches[i + 1]), 0, 0));
            }
            Rounds.Add(next);
            PrepareNextMatch();
        }
    }

    public static Team Winner(Match match)
    {
        return match.GoalsOne > match.GoalsTwo ? match.TeamOne : match.TeamTwo;
    }

    /// <summary>
    /// Each side scores up to its stars, rounded up; a level score goes to the team with more
    /// stars, or to either side at random when the stars are equal.
    /// </summary>
    private void PlayOut(Match match)
    {
        match.GoalsOne = Random.Range(0, Mathf.CeilToInt(match.TeamOne.Stars) + 1);
        match.GoalsTwo = Random.Range(0, Mathf.CeilToInt(match.TeamTwo.Stars) + 1);
        if (match.GoalsOne == match.GoalsTwo)
        {
            if (match.TeamOne.Stars > match.TeamTwo.Stars || (match.TeamOne.Stars == match.TeamTwo.Stars && Random.Range(0, 2) == 0))
            {
                match.GoalsOne++;
            }
            else
            {
                match.GoalsTwo++;
            }
        }
    }

    private void PrepareNextMatch()
    {
        foreach (Match match in CurrentRound.matches)
        {
            if (match.TeamOne == PlayerTeam || match.TeamTwo == PlayerTeam)
            {
                Team opponent = match.TeamOne == PlayerTeam ? match.TeamTwo : match.TeamOne;
                for (int i = 0; i < League.TeamCount; i++)
                {
                    if (League.GetTeam(i) == opponent) GameSettings.Instance.PlayerTwoTeam = i;
                }
            }
        }
        GameSettings.Instance.OnFinal = CurrentRound.matches.Count == 1;
        GameSettings.Instance.OnTournament = true;
    }
}
