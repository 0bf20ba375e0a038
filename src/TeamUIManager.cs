/*
 * Two-player team selection panel: the player picks a league, then each side steps through that
 * league's teams, with flag, name and a five-image star rating redrawn on every change.
 * selectedLeague and the two team indices carry the selection between calls. DisplaySelectedLeague
 * must set actualLeague before any team display, since the team and flag lookups read it. Save
 * copies the indices into GameSettings, and the "reload text" listeners redraw labels, league and
 * both teams when the language changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TeamUIManager : MonoBehaviour {
	public Text lbl_league_selection;
    public Button btn_league_before;
    public Button btn_league_after;
	
	public Text lbl_team_player1;
	public Image img_team_player1;
	public Button btn_team_player1_before;
    public Button btn_team_player1_after;
	public Text lbl_team1_name;
	public Image img_player1_start1;
	public Image img_player1_start2;
	public Image img_player1_start3;
	public Image img_player1_start4;
	public Image img_player1_start5;
	
	public Text lbl_team_player2;
	public Image img_team_player2;
	public Button btn_team_player2_before;
    public Button btn_team_player2_after;
	public Text lbl_team2_name;
	public Image img_player2_start1;
	public Image img_player2_start2;
	public Image img_player2_start3;
	public Image img_player2_start4;
	public Image img_player2_start5;

	RectTransform panel_team;
	int selectedLeague;
	League actualLeague;
	int selectedTeamPlayerOne;
	Team actualTeamPlayerOne;

	int selectedTeamPlayerTwo;
	Team actualTeamPlayerTwo;
	float countStars;
	public MainScreenSprites sprites;
	public Sprite[] logos;

	void Awake(){
		panel_team = GetComponent<RectTransform> ();
		gameObject.SetActive (false);
		transform.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		SetText();
		AddMessengerListeners();
	}

	void SetText () {
		LanguageManager.Instance.SetText(lbl_team_player1, 20);
		LanguageManager.Instance.SetText(lbl_team_player2, 21);
		SetTeamsText();
	}

	public void SetTeamsText () {
		// The localized text is used as a format string: the two arguments wrap part of it in a
		// blue rich-text color tag for player two.
		lbl_team_player2.text = string.Format(LanguageManager.Instance.GetText(21), "<color=#0E9BFFFF>", "</color>");

		// In single-player mode "(CPU)" is appended to the localized text before formatting, and
		// player one's color tag is red in both branches.
		if(GameSettings.Instance.NumberPlayers == 1) {
			lbl_team_player1.text = string.Format(LanguageManager.Instance.GetText(20) + "  (CPU)", "<color=red>", "</color>");
		}
		else {
			lbl_team_player1.text = string.Format(LanguageManager.Instance.GetText(20), "<color=red>", "</color>");
		}
	}
	
	void AddMessengerListeners () {
		Messenger.AddListener("reload text", SetText);
		Messenger.AddListener("reload text", DisplaySelectedLeague);
		// The lambdas read the selection fields when the message fires, not when they are
		// registered, so a language change redraws whichever teams are chosen at that moment.
		Messenger.AddListener("reload text", () => DisplaySelectedTeam(1, actualTeamPlayerOne, selectedTeamPlayerOne, img_team_player1, lbl_team1_name));
		Messenger.AddListener("reload text", () => DisplaySelectedTeam(2, actualTeamPlayerTwo, selectedTeamPlayerTwo, img_team_player2, lbl_team2_name));
	}
	
	void Start () {
		// DisplaySelectedLeague runs first so actualLeague exists before the team lookups; player
		// one starts on team 1 and player two on team 0.
		selectedLeague = 0;
		DisplaySelectedLeague();

		selectedTeamPlayerOne = 1;
		selectedTeamPlayerTwo = 0;
		DisplaySelectedTeam(1, actualTeamPlayerOne, selectedTeamPlayerOne, img_team_player1, lbl_team1_name);
		DisplaySelectedTeam(2, actualTeamPlayerTwo, selectedTeamPlayerTwo, img_team_player2, lbl_team2_name);
	}

	public void Save () {
		GameSettings.Instance.SelectedLeague = selectedLeague;
		GameSettings.Instance.PlayerOneTeam = selectedTeamPlayerTwo;
		GameSettings.Instance.PlayerTwoTeam = selectedTeamPlayerOne;
	}

	public void DisplaySelectedLeague () {
		actualLeague = GameData.Instance.Leagues[selectedLeague];
		lbl_league_selection.text = GameData.Instance.Leagues[selectedLeague].Name.ToString();
	}
	
	public void SelectPreviousLeague () {
		// Wraps around: with three leagues, stepping back from index 0 lands on 2, and
		// SelectNextLeague goes from 2 back to 0.
		if(selectedLeague > 0) {
			selectedLeague--;
		}
		else {
			selectedLeague = GameData.Instance.Leagues.Count - 1;
		}

		DisplaySelectedLeague();
		// A league change resets player one to team 0 and player two to team 1, since the old
		// indices might not exist in the new league.
		selectedTeamPlayerOne = 0;
		selectedTeamPlayerTwo = 1;
		DisplaySelectedTeam(1, actualTeamPlayerOne, selectedTeamPlayerOne, img_team_player1, lbl_team1_name);
		DisplaySelectedTeam(2, actualTeamPlayerTwo, selectedTeamPlayerTwo, img_team_player2, lbl_team2_name);
	}

	public void SelectNextLeague () {
		if(selectedLeague < GameData.Instance.Leagues.Count - 1) {
			selectedLeague++;
		}
		else {
			selectedLeague = 0;
		}

		DisplaySelectedLeague();
		selectedTeamPlayerOne = 0;
		selectedTeamPlayerTwo = 1;
		DisplaySelectedTeam(1, actualTeamPlayerOne, selectedTeamPlayerOne, img_team_player1, lbl_team1_name);
		DisplaySelectedTeam(2, actualTeamPlayerTwo, selectedTeamPlayerTwo, img_team_player2, lbl_team2_name);
	}
	/// <summary>
	/// Looks up the team at selectedTeam in actualLeague, then sets the flag image at its native
	/// size, the team name and the star images for the given player side.
	/// </summary>
	public void DisplaySelectedTeam (int player, Team actualTeam, int selectedTeam, Image img_team, Text lbl_name_team) {
        actualTeam = actualLeague.GetTeam(selectedTeam);
		img_team.sprite = GetFlagSprite(actualTeam);
        img_team.SetNativeSize();
        lbl_name_team.text = actualTeam.Name.ToString();
		DisplayTeamStarts(player, actualTeam);
	}

	public Sprite GetFlagSprite(Team actualTeam) {
		// League 0 draws from the Countries sprites and every other league from the MexicanTeams
		// sprites; the team's FlagFile is matched against sprite names, and null comes back when
		// nothing matches.
		if(selectedLeague == 0) {
			logos = sprites.Countries;
		}
		else {
			logos = sprites.MexicanTeams;
		}
		
		for(int a = 0; a < actualLeague.TeamCount; a++)
		{
			if(actualTeam.FlagFile == logos[a].name) {
				return logos[a];
			}
		}
		return null;
	}

	public void SelectPreviousTeam(int player) {
		if(player == 1) {
			MoveBackWards(player, actualTeamPlayerOne, ref selectedTeamPlayerOne, img_team_player1, lbl_team1_name);
		}
		else {
			MoveBackWards(player, actualTeamPlayerTwo, ref selectedTeamPlayerTwo, img_team_player2, lbl_team2_name);
		}
	}

	/// <summary>
	/// selectedTeam is passed by ref so the wrapped index is written back to that player's field;
	/// stepping back from 0 goes to the last team, and MoveFrontWards goes from the last back to 0.
	/// </summary>
	public void MoveBackWards(int player, Team actualTeam, ref int selectedTeam, Image img_team, Text lbl_team_name) {
		if(selectedTeam > 0) {
			selectedTeam--;
		}
		else {
			selectedTeam = actualLeague.TeamCount - 1;
		}
		DisplaySelectedTeam(player, actualTeam, selectedTeam, img_team, lbl_team_name);
	}

	public void SelectNextTeam(int player) {
		if(player == 1) {
			MoveFrontWards(player, actualTeamPlayerOne, ref selectedTeamPlayerOne, img_team_player1, lbl_team1_name);
		}
		else {
			MoveFrontWards(player, actualTeamPlayerTwo, ref selectedTeamPlayerTwo, img_team_player2, lbl_team2_name);
		}
	}

	public void MoveFrontWards(int player, Team actualTeam, ref int selectedTeam, Image img_team, Text lbl_team_name) {
		if(selectedTeam < actualLeague.TeamCount - 1) {
			selectedTeam++;
		}
		else {
			selectedTeam = 0;
		}
		DisplaySelectedTeam(player, actualTeam, selectedTeam, img_team, lbl_team_name);
	}
	
	public void DisplayTeamStarts (int player,  Team actualTeam) {
		if(player == 1) {
			DisplayTeamStarts(actualTeam, img_player1_start1, img_player1_start2, img_player1_start3, img_player1_start4, img_player1_start5);
		}
		else {
			DisplayTeamStarts(actualTeam, img_player2_start1, img_player2_start2, img_player2_start3, img_player2_start4, img_player2_start5);
		}
	}

	/// <summary>
	/// Each GetStartSprite call consumes part of the shared star total, so the five images fill in
	/// order. With 3.5 stars: full (2.5 left), full (1.5), full (0.5), half (0), then empty, empty.
	/// </summary>
	public void DisplayTeamStarts(Team actualTeam, Image img_team_start1,Image img_team_start2,Image img_team_start3,Image img_team_start4,Image img_team_start5) {
		countStars = actualTeam.Stars;
		img_team_start1.sprite = GetStartSprite(ref countStars);
        img_team_start2.sprite = GetStartSprite(ref countStars);
        img_team_start3.sprite = GetStartSprite(ref countStars);
        img_team_start4.sprite = GetStartSprite(ref countStars);
        img_team_start5.sprite = GetStartSprite(ref countStars);
	}

	/// <summary>
	/// Returns sprite 0 and takes one star when more than half remains, sprite 1 and takes a half
	/// when exactly 0.5 remains, and otherwise sprite 2 without changing the total.
	/// </summary>
	public Sprite GetStartSprite(ref float countStarts)
    {
        if (countStarts > 0.5f)
        {
            countStarts -= 1;
            return sprites.Starts[0];
        }
        if (countStarts == 0.5f)
        {
            countStarts -= 0.5f;
            return sprites.Starts[1];
        }
        return sprites.Starts[2];
    }
}
