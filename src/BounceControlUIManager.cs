/*
 * Drives the Bounce Control screen. It sets landscape orientation, the start label text and the
 * music, shows a banner ad and begins the first game. Broadcast messages make it show or hide the
 * start and score labels, update the score text and play the lose sound. Its public methods
 * restart, replay, show the leaderboard, share and leave for the minigames menu. Restart and leave
 * give way to an interstitial when one is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BounceControlUIManager : MonoBehaviour {

	const int InterstitialCount = 4;

	public CanvasGroup canvas;
	public BounceControlGameplayData gameplayData;
	public AudioClip musicClip;
	public AudioSource loseSound;
	public Text startLabel;
	public Text scoreLabel;

	InterstitialCountController interstitialController;

	void Awake(){
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		SetElementsText();
		AddMessengerListeners();
		SetMusic();
		StartMusic();
		interstitialController = new InterstitialCountController("main", true, InterstitialCount);
		interstitialController.Reset(false);
	}

	void SetElementsText(){
		startLabel.text = LanguageManager.Instance.GetText(10);
	}

	void AddMessengerListeners(){
		Messenger.AddListener("bc show scr", ShowScoreLabel);
		Messenger.AddListener("bc hide scr", HideScoreLabel);
		Messenger.AddListener("bc show start", ShowStartLabel);
		Messenger.AddListener("bc hide start", HideStartLabel);
		Messenger.AddListener("bc dspl score", DisplayScore);
		Messenger.AddListener("bc play lose snd", PlayLoseSound);
	}

	void SetMusic(){
		AudioManager.Instance.AudioSource.clip = musicClip;
		// The audio listener is paused only when the saved muted flag equals 1; any other value,
		// or no saved value, leaves audio playing.
		AudioListener.pause = PlayerPrefs.GetInt("muted", 0) == 1;
	}

	public void StartMusic(){
		// Rewinds to zero so that playback starts from the beginning even after PauseMusic.
		AudioManager.Instance.AudioSource.time = 0f;
		AudioManager.Instance.AudioSource.Play();
	}

	void PauseMusic(){
		AudioManager.Instance.AudioSource.Pause();
	}

	void PlayLoseSound(){
		PauseMusic();
		loseSound.Play();
	}

	void Start(){
		StartNewGame();
		AdManager.Instance.LoadBanner("bottom horizontal");
		AdManager.Instance.ShowBanner("bottom horizontal");
	}

	void StartNewGame(){
		startLabel.enabled = true;
		scoreLabel.enabled = false;
		scoreLabel.text = "0";
		Messenger.Broadcast("hc hide gover");
		// The labels are reset before bc new game, so the start label shows and the score reads 0
		// until the first tap.
		Messenger.Broadcast("bc new game");
	}

	public void RestartNewGame(){
		// When Show returns true, the new game is not started here.
		if(!interstitialController.Show()){
			StartNewGame();
		}
	}

	public void ShowLeaderboards(){
		SocialManager.Instance.ShowLeaderboard("bounce_ball");
	}

	public void ShareToFacebook(){
		FacebookManager.Instance.Share("http://games.example/", string.Format(LanguageManager.Instance.GetText(177), gameplayData.Score), LanguageManager.Instance.GetText(175), LanguageManager.Instance.GetText(174), Global.Facebook.Image);
	}

	public void ReturnToMinigamesMenu(){
		if(!interstitialController.Show()){
			canvas.interactable = false;
			AdManager.Instance.HideBanner("bottom horizontal");
			ScreenFader.LoadLevel("Minigames", 0.25f, 0.25f, Color.black);
		}
	}

	public void Replay(){
		Messenger.Broadcast("hc hide gover");
		// The new game is broadcast half a second after the game over screen is hidden.
		TimeUtilities.RunAfter(0.5f, () => {
			Messenger.Broadcast("bc new game");
		});
	}

	void DisplayScore(){
		// Reads Score when the message arrives, so bc incr score must be broadcast before bc dspl
		// score.
		scoreLabel.text = gameplayData.Score.ToString();
	}

	void ShowScoreLabel(){
		scoreLabel.enabled = true;
	}

	void HideScoreLabel(){
		scoreLabel.enabled = false;
	}

	void ShowStartLabel(){
		startLabel.enabled = true;
	}

	void HideStartLabel(){
		startLabel.enabled = false;
	}
}
