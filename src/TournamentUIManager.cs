/*
 * Single-player tournament setup panel: the player picks a league and one team, shown as flag,
 * name and five star images, then Save fixes the tournament settings and GoToTournament starts it.
 * selectedLeague, selectedTeam and actualLeague carry the selection between calls.
 * DisplaySelectedLeague must run before DisplaySelectedTeam, because the team lookup reads
 * actualLeague. The "reload text" listeners redraw the title, league and team after a language
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentUIManager : MonoBehaviour {
	const int TournamentField = 0;
	const int TournamentWorldCupBall = 5;
	const int TournamentMexicanCupBall = 2;
	const int TournamentGameMode = 1;

	public Text lbl_league_selection;
    public Button btn_league_before;
    public Button btn_league_after;
	
	public Text lbl_title_team;
	public Image img_team;
	public Button btn_team_before;
    public Button btn_team_after;
	public Text lbl_name_team;
	public Image img_team_start1;
	public Image img_team_start2;
	public Image img_team_start3;
	public Image img_team_start4;
	public Image img_team_start5;

	RectTransform panel_tournament;
	int selectedLeague;
	League actualLeague;
	int selectedTeam;
	Team actualTeam;
	float countStarts;
	public MainScreenSprites sprites;
	public Sprite[] logos;

	void Awake(){
		panel_tournament = GetComponent<RectTransform> ();
		gameObject.SetActive (false);
		transform.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		SetText();
		AddMessengerListeners();
	}

	void SetText () {
		LanguageManager.Instance.SetText(lbl_title_team, 17);
	}
	
	void AddMessengerListeners () {
		Messenger.AddListener("reload text", SetText);
		Messenger.AddListener("reload text", DisplaySelectedLeague);
		Messenger.AddListener("reload text", DisplaySelectedTeam);
	}
	
	void Start () {
		selectedLeague = 0;
		DisplaySelectedLeague();
		selectedTeam = 0;
		DisplaySelectedTeam();
	}
	/// <summary>
	/// Save forces tournament mode with one player and no final in progress, plus fixed field and
	/// mode values; only the ball varies, with one value for league 0 and another for any other
	/// league.
	/// </summary>
	public void Save () {
		GameSettings.Instance.OnTournament = true;
		GameSettings.Instance.OnFinal = false;
		GameSettings.Instance.NumberPlayers = 1;
		GameSettings.Instance.SelectedLeague = selectedLeague;
		GameSettings.Instance.PlayerOneTeam = selectedTeam;
		GameSettings.Instance.Field = TournamentField;
		GameSettings.Instance.Mode = TournamentGameMode;

		if(selectedLeague == 0) {
			GameSettings.Instance.Ball = TournamentWorldCupBall;
		}
		else {
			GameSettings.Instance.Ball = TournamentMexicanCupBall;
		}
	}

	public void DisplaySelectedLeague () {
		actualLeague = GameData.Instance.Leagues[selectedLeague];
		lbl_league_selection.text = GameData.Instance.Leagues[selectedLeague].Name;
	}
	
	public void SelectPreviousLeague () {
		if(selectedLeague > 0) {
			selectedLeague--;
		}
		else {
			selectedLeague = GameData.Instance.Leagues.Count - 1;
		}

		DisplaySelectedLeague();
		// Changing league always restarts team selection at index 0, since the previous index
		// might not exist in the new league.
		selectedTeam = 0;
		DisplaySelectedTeam();
	}

	public void SelectNextLeague () {
		if(selectedLeague < GameData.Instance.Leagues.Count - 1) {
			selectedLeague++;
		}
		else {
			selectedLeague = 0;
		}

		DisplaySelectedLeague();
		selectedTeam = 0;
		DisplaySelectedTeam();
	}
	
	public void DisplaySelectedTeam () {
		actualTeam = actualLeague.GetTeam(selectedTeam);
		img_team.sprite = GetFlagSprite();
        img_team.SetNativeSize();
        lbl_name_team.text = actualTeam.Name.ToString();
		DisplayTeamStarts();
	}

	/// <summary>
	/// League 0 searches the Countries sprites and other leagues the MexicanTeams sprites, matching
	/// each sprite name against the team's FlagFile; null is returned when none matches.
	/// </summary>
	public Sprite GetFlagSprite() {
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

	public void SelectPreviousTeam() {
		// Wraps: stepping back from team 0 selects the league's last team, and SelectNextTeam goes
		// from the last back to 0.
		if(selectedTeam > 0) {
			selectedTeam--;
		}
		else {
			selectedTeam = actualLeague.TeamCount - 1;
		}
		DisplaySelectedTeam();
	}

	public void SelectNextTeam() {
		if(selectedTeam < actualLeague.TeamCount - 1) {
			selectedTeam++;
		}
		else {
			selectedTeam = 0;
		}
		
		DisplaySelectedTeam();
	}
	
	public void DisplayTeamStarts() {
		countStarts = actualTeam.Stars;
		img_team_start1.sprite = GetStartSprite();
        img_team_start2.sprite = GetStartSprite();
        img_team_start3.sprite = GetStartSprite();
        img_team_start4.sprite = GetStartSprite();
        img_team_start5.sprite = GetStartSprite();
	}
	
	/// <summary>
	/// Draws down the countStarts field, which DisplayTeamStarts resets from the team each time.
	/// With 2 stars the five images become full, full, empty, empty, empty; with 1.5 they become
	/// full, half, then three empty.
	/// </summary>
	public Sprite GetStartSprite() {
        if (countStarts > 0.5f)
        {
            countStarts--;
            return sprites.Starts[0];
        }
        if (countStarts == 0.5f)
        {
            countStarts -= 0.5f;
            return sprites.Starts[1];
        }
        return sprites.Starts[2];
    }

	public void GoToTournament () {
		AdManager.Instance.RequestInterstitial("main");
		TournamentManager.Instance.StartNewTournament();
		ScreenFader.LoadLevel("TournamentScreen", 0.25f, 0.25f, Color.black);
	}
}
