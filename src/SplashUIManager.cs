/*
 * Splash screen that sets up global state on wake, in order: frame rate and portrait lock, saved
 * game data and minigame scores, language, the start label text, the mute state and the popup
 * sprite. Start loads both banners, requests an interstitial, starts social sign-in and sets the
 * start label blinking. Taps are ignored until ClosePopup sets tapEnabled, and the tapped flag
 * then lets Update fire the main-screen load only once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SplashUIManager : MonoBehaviour {
	[SerializeField] Text startLabel;
	[SerializeField] AudioSource clickSound;
	[SerializeField] GameObject popup;
	[SerializeField] Image	popupImage;
	[SerializeField] Sprite	englishPopup;
	bool tapped;
	bool tapEnabled;

	void Awake() {
		Application.targetFrameRate = 60;
		Screen.orientation = ScreenOrientation.Portrait;
		LoadGeneralGameData();
		LoadLanguage();
		SetText();
		SetMusic();
		SetPopupImage();
	}

	void LoadGeneralGameData() {
		GeneralGameData.Instance.Load();
		MiniGames.HeadControl.HeadControlScores.Load();
		BounceControlScores.Load();
	}

	void LoadLanguage() {
		int language = PlayerPrefs.GetInt("language", -1);
        // On first launch, Spanish is stored and saved so later launches skip this branch.
        if(language == -1) {
            language = (int)LanguageManager.Languages.SPANISH;
			PlayerPrefs.SetInt("language", language);
			PlayerPrefs.Save();
        }

        LanguageManager.Instance.SetLanguage(language);
	}

	void SetText () {
		LanguageManager.Instance.SetText(startLabel, 91);
	}

	void SetMusic() {
		AudioListener.pause = PlayerPrefs.GetInt("muted", 0) == 1;
	}

	void SetPopupImage() {
		// Only English swaps in the English popup sprite; Spanish keeps the default.
		if(LanguageManager.Instance.GetLanguage() == (int)LanguageManager.Languages.ENGLISH) {
			popupImage.sprite = englishPopup;
		}
	}

	void Start () {
		AdManager.Instance.LoadBanner("bottom");
        AdManager.Instance.LoadBanner("top");
        AdManager.Instance.RequestInterstitial("main");
        SocialManager.Instance.Initialize();
        SocialManager.Instance.AuthenticateStartup();
		StartLabelAnimation();
	}

	void StartLabelAnimation() {
		// Fades the label to 25% alpha and back, 0.35 s each way; a loop count of -1 repeats it
		// endlessly.
		Sequence blinkAnim = DOTween.Sequence();
		blinkAnim.Append(startLabel.DOColor(new Color(1, 1, 1, 0.25f), 0.35f).SetEase(Ease.InOutSine));
		blinkAnim.Append(startLabel.DOColor(new Color(1, 1, 1, 1), 0.35f).SetEase(Ease.InOutSine));
		blinkAnim.SetLoops(-1, LoopType.Yoyo);
	}

	public void ClosePopup() {
		popup.SetActive(false);
		tapEnabled = true;
	}

	public void OpenPopupLink() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.popupgame");
	}

	void Update() {
		// OnTap alone would start a new load on every tap during the fade; tapped blocks every tap
		// after the first.
		if(TouchUtilities.OnTap && tapEnabled && !tapped) {
			ScreenFader.LoadLevel("MainScreen", 0.25f, 0.25f, Color.black);
			tapped = true;
			clickSound.Play();
		}
	}
}
