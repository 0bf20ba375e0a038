using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tournament between matches: each round's matches, with results once played, a play button
/// while the player's team is still in, and the champion text or the team's elimination at the end.
/// </summary>
public class TournamentScreenUIManager : MonoBehaviour {

	public CanvasGroup canvas;
	public Text lbl_title;
	public Text[] lbl_rounds;
	public Text[] lbl_matches;
	public Text lbl_result;
	public Button btn_play;
	public Text txt_play;
	public Text txt_back;

	void Awake(){
		LanguageManager.Instance.SetText(txt_play, 1);
		LanguageManager.Instance.SetText(txt_back, 2);
	}

	void Start(){
		TournamentManager tournament = TournamentManager.Instance;
		lbl_title.text = tournament.League.Name;

		// Rounds fill the match texts in order: four quarter-finals, two semi-finals, the final.
		int slot = 0;
		for(int r = 0; r < lbl_rounds.Length; r++) {
			bool shown = r < tournament.Rounds.Count;
			lbl_rounds[r].enabled = shown;
			if(shown) {
				Round round = tournament.Rounds[r];
				bool played = r < tournament.Rounds.Count - 1 || !tournament.PlayerIn;
				lbl_rounds[r].text = LanguageManager.Instance.GetText(GetRoundTitle(round));
				foreach(Match match in round.matches) {
					lbl_matches[slot].text = played ?
						string.Format("{0} {1} - {2} {3}", match.TeamOne.Shortening, match.GoalsOne, match.GoalsTwo, match.TeamTwo.Shortening) :
						string.Format("{0} - {1}", match.TeamOne.Shortening, match.TeamTwo.Shortening);
					lbl_matches[slot].enabled = true;
					slot++;
				}
			}
		}
		for(; slot < lbl_matches.Length; slot++) {
			lbl_matches[slot].enabled = false;
		}

		if(tournament.Won) {
			lbl_result.text = tournament.League.WinnerText;
		}
		else if(tournament.PlayerEliminated) {
			lbl_result.text = string.Format(LanguageManager.Instance.GetText(LanguageKeys.Eliminated), tournament.PlayerTeam.Name);
		}
		else {
			lbl_result.text = string.Empty;
		}
		btn_play.gameObject.SetActive(tournament.PlayerIn);
	}

	int GetRoundTitle(Round round) {
		if(round.matches.Count == 1) {
			return LanguageKeys.Final;
		}
		return round.matches.Count == 2 ? LanguageKeys.SemiFinals : LanguageKeys.QuarterFinals;
	}

	public void Play () {
		canvas.interactable = false;
		ScreenFader.LoadLevel("Gameplay", 0.25f, 0.25f, Color.black);
	}

	public void ReturnToMain () {
		canvas.interactable = false;
		ScreenFader.LoadLevel("MainScreen", 0.25f, 0.25f, Color.black);
	}
}
