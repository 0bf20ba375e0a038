/*
 * Runs the match screen. Update redraws scores, teams, flags and the clock from GameplayData every
 * frame. Messenger listeners added in Awake show timed messages and goal texts, each calling its
 * callback after 1.5 seconds. They also fade the overlay, track one penalization label, toggle
 * pause and the golden-goal panel, and show game over once. Game over reports the score to the
 * tournament when one is running, and Continue or Quit fade to the next scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The match screen: scores, teams and clock, the messages and goals between plays, the stalling
/// countdown, pause, the golden-goal panel and game over, all driven by messenger events.
/// </summary>
public class GameplayUIManager : MonoBehaviour {

	/// <summary>
	/// The number of seconds a match message or goal text stays visible before its onFinish
	/// callback runs.
	/// </summary>
	const float MessageTime = 1.5f;
	/// <summary>
	/// The overlay fades in to black at 0.6 alpha.
	/// </summary>
	const float OverlayAlpha = 0.6f;

	public CanvasGroup canvas;
	public GameplayData gameplayData;
	public Text topScore;
	public Text bottomScore;
	public Text topTeam;
	public Text bottomTeam;
	public Image topFlag;
	public Image bottomFlag;
	public Text clock;
	public Image overlay;
	public Text message;
	public Text goal;
	public Text topPenalization;
	public Text bottomPenalization;
	public Button pauseButton;
	public GameObject pausePanel;
	public Text resumeLabel;
	public Text quitLabel;
	public GameObject goldenGoalPanel;
	public Text goldenGoalLabel;
	public GameObject gameOverPanel;
	public Text gameOverScore;
	public Text gameOverWinner;
	public Text continueLabel;

	/// <summary>
	/// The label currently counting down, or null once hidden, in which case UpdatePenalization
	/// ignores incoming seconds.
	/// </summary>
	Text penalization;
	/// <summary>
	/// Ensures that repeated "show gover" broadcasts save data and report the tournament result
	/// only once.
	/// </summary>
	bool gameOverShown;

	/// <summary>
	/// Every public reference must be assigned before Awake, since it hides the overlay and all
	/// panels, and the pause button starts disabled.
	/// </summary>
	void Awake(){
		SetElementsText();
		AddMessengerListeners();
		overlay.color = Color.black.ToTransparent();
		message.enabled = false;
		goal.enabled = false;
		topPenalization.enabled = false;
		bottomPenalization.enabled = false;
		pauseButton.interactable = false;
		pausePanel.SetActive(false);
		goldenGoalPanel.SetActive(false);
		gameOverPanel.SetActive(false);
	}

	void SetElementsText(){
		LanguageManager.Instance.SetText(resumeLabel, LanguageKeys.Resume);
		LanguageManager.Instance.SetText(quitLabel, LanguageKeys.Quit);
		LanguageManager.Instance.SetText(goldenGoalLabel, LanguageKeys.GoldenGoal);
		LanguageManager.Instance.SetText(continueLabel, LanguageKeys.Continue);
	}

	void AddMessengerListeners(){
		Messenger.AddListener<string, Action>("show match message", ShowMatchMessage);
		Messenger.AddListener<FieldAreas, Action>("show goal animation", ShowGoalAnimation);
		Messenger.AddListener<float>("overlay fade in", FadeInOverlay);
		Messenger.AddListener<float>("overlay fade out", FadeOutOverlay);
		Messenger.AddListener<FieldAreas>("show penz", ShowPenalization);
		Messenger.AddListener<int>("update penz", UpdatePenalization);
		Messenger.AddListener("hide penz", HidePenalization);
		Messenger.AddListener("enable pause", EnablePause);
		Messenger.AddListener("disable pause", DisablePause);
		Messenger.AddListener("show gld", ShowGoldenGoal);
		Messenger.AddListener("hide gld", HideGoldenGoal);
		Messenger.AddListener("show gover", ShowGameOver);
	}

	/// <summary>
	/// Resources.Load runs every frame for both flags.
	/// </summary>
	void Update(){
		topScore.text = gameplayData.TopPlayerScore.ToString();
		bottomScore.text = gameplayData.BottomPlayerScore.ToString();
		topTeam.text = gameplayData.TopPlayerTeam.Shortening;
		bottomTeam.text = gameplayData.BottomPlayerTeam.Shortening;
		topFlag.sprite = Resources.Load<Sprite>(gameplayData.TopPlayerTeam.FlagPath);
		bottomFlag.sprite = Resources.Load<Sprite>(gameplayData.BottomPlayerTeam.FlagPath);
		// Time modes show the time left; goal modes show the goals to reach.
		if(gameplayData.GameType.IsTimeMode){
			// Minutes are printed as-is and seconds are padded to two digits: 2 minutes and 5
			// seconds shows "2:05".
			clock.text = string.Format("{0}:{1:00}", gameplayData.RemainingMinutes, gameplayData.RemainingSeconds);
		}
		else{
			clock.text = gameplayData.GameType.TargetGoals.ToString();
		}
	}

	void ShowMatchMessage(string text, Action onFinish){
		message.text = text;
		message.enabled = true;
		TimeUtilities.RunAfter(MessageTime, () => {
			message.enabled = false;
			onFinish();
		});
	}

	void ShowGoalAnimation(FieldAreas goalArea, Action onFinish){
		// No half may end while the goal is shown; Ball unlocks time events when play restarts.
		Messenger.Broadcast("lock time events");
		// A goal in the top area is the bottom player's.
		Team scorer = goalArea == FieldAreas.Top ? gameplayData.BottomPlayerTeam : gameplayData.TopPlayerTeam;
		// The Goal text is a format string that receives the scoring team's name as {0}.
		goal.text = string.Format(LanguageManager.Instance.GetText(LanguageKeys.Goal), scorer.Name);
		goal.enabled = true;
		TimeUtilities.RunAfter(MessageTime, () => {
			goal.enabled = false;
			onFinish();
		});
	}

	void FadeInOverlay(float duration){
		overlay.DOColor(new Color(0f, 0f, 0f, OverlayAlpha), duration);
	}

	void FadeOutOverlay(float duration){
		overlay.DOColor(Color.black.ToTransparent(), duration);
	}

	void ShowPenalization(FieldAreas area){
		// Any area other than Top, Center included, selects the bottom label.
		penalization = area == FieldAreas.Top ? topPenalization : bottomPenalization;
		penalization.enabled = true;
	}

	void UpdatePenalization(int seconds){
		if(penalization != null){
			penalization.text = seconds.ToString();
		}
	}

	void HidePenalization(){
		topPenalization.enabled = false;
		bottomPenalization.enabled = false;
		penalization = null;
	}

	void EnablePause(){
		pauseButton.interactable = true;
	}

	void DisablePause(){
		pauseButton.interactable = false;
	}

	public void Pause(){
		Messenger.Broadcast("pause");
		pauseButton.interactable = false;
		pausePanel.SetActive(true);
	}

	public void Resume(){
		pausePanel.SetActive(false);
		pauseButton.interactable = true;
		Messenger.Broadcast("unpause");
	}

	public void Quit(){
		// Time must run again for the fade to play.
		Messenger.Broadcast("unpause");
		// Blocks further taps on this canvas while the fade runs.
		canvas.interactable = false;
		ScreenFader.LoadLevel("MainScreen", 0.25f, 0.25f, Color.black);
	}

	void ShowGoldenGoal(){
		goldenGoalPanel.SetActive(true);
	}

	void HideGoldenGoal(){
		goldenGoalPanel.SetActive(false);
	}

	void ShowGameOver(){
		if(gameOverShown){
			return;
		}
		gameOverShown = true;
		Messenger.Broadcast("save gen data");

		// The result reads top team first. For example, top 2 and bottom 1 gives "TOP 2 - 1 BOT"
		// with the teams' shortenings.
		gameOverScore.text = string.Format("{0} {1} - {2} {3}", gameplayData.TopPlayerTeam.Shortening, gameplayData.TopPlayerScore,
			gameplayData.BottomPlayerScore, gameplayData.BottomPlayerTeam.Shortening);
		if(gameplayData.IsTiedMatch){
			gameOverWinner.text = LanguageManager.Instance.GetText(LanguageKeys.Draw);
		}
		else{
			// Ties are handled above, so a strict comparison is enough to pick the winner.
			Team winner = gameplayData.TopPlayerScore > gameplayData.BottomPlayerScore ? gameplayData.TopPlayerTeam : gameplayData.BottomPlayerTeam;
			gameOverWinner.text = string.Format(LanguageManager.Instance.GetText(LanguageKeys.Wins), winner.Name);
		}
		gameOverPanel.SetActive(true);

		// The bottom player is the tournament's player.
		if(GameSettings.Instance.OnTournament){
			TournamentManager.Instance.SetPlayerMatchResult(gameplayData.BottomPlayerScore, gameplayData.TopPlayerScore);
		}
	}

	public void Continue(){
		// Shows the interstitial first, then returns to the tournament screen if one is running,
		// or to the main screen otherwise.
		GameSettings.Instance.InterstitialCountController.Show();
		canvas.interactable = false;
		ScreenFader.LoadLevel(GameSettings.Instance.OnTournament ? "TournamentScreen" : "MainScreen", 0.25f, 0.25f, Color.black);
	}
}
