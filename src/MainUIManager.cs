/*
 * Runs the main menu screen. On Awake it forces portrait orientation, restores language and mute
 * from PlayerPrefs, fills localized texts and starts the menu music; on Start it plays a DOTween
 * intro that fades and scales in the header and buttons and then slides in the options panel. Each
 * animated transition, and GoToMinigames, first calls DisableUI, which turns off the CanvasGroup's
 * interactable flag so input is blocked. All of them except GoToMinigames end by calling EnableUI.
 * ClosePanelMenu plays the buttons out and swaps the menu for a target panel, while settings and
 * credits slide in and out along x. The toggles write mute and language to PlayerPrefs, and a
 * language change broadcasts "reload text" so listeners re-localize.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainUIManager : MonoBehaviour
{
	public AudioClip musicClip;
	public CanvasGroup canvasGroup;
	public Image overlay, img_header;
	public RectTransform panel_menu, panel_options, panel_settings, panel_credits;
	public Button btn_tournament, btn_match, btn_juggling, btn_unlocks, btn_achievements;
	public Text txt_tournament, txt_match, txt_juggling;
	public Button btn_credits;
	public Button btn_settings;
	public Toggle muteToggle, languageToggle;
	public Text lbl_title_art, lbl_title_programming, lbl_title_uiProgramming, lbl_title_music, lbl_title_sounds;

	/// <summary>
	/// Set to false when settings or credits finish opening and to true when they finish closing.
	/// </summary>
	private bool panelHidden = true;
	/// <summary>
	/// Mirrors canvasGroup.interactable through EnableUI and DisableUI.
	/// </summary>
	private bool uiEnabled = true;

	// Initialization
	void Awake()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		LoadSettings();
		SetText();
		SetMusic();

		AddMessengerListeners();
	}

	void LoadSettings()
	{
		// When LanguageManager reports -1, the saved preference (English if none) is applied and
		// written back, so the "language" key exists afterwards.
		if(LanguageManager.Instance.GetLanguage() == -1)
		{
			LanguageManager.Instance.SetLanguage(PlayerPrefs.GetInt("language", (int)LanguageManager.Languages.ENGLISH));
			PlayerPrefs.SetInt("language", LanguageManager.Instance.GetLanguage());
			PlayerPrefs.Save();
		}

		muteToggle.isOn = PlayerPrefs.GetInt("muted", 0) == 1 ? true : false;
		// The toggle is on only for English; any other saved language leaves it off.
		languageToggle.isOn = PlayerPrefs.GetInt("language", (int)LanguageManager.Languages.ENGLISH) == (int)LanguageManager.Languages.ENGLISH ? true : false;
	}

	void SetText()
	{
		LanguageManager.Instance.SetText(btn_tournament, 14);
		LanguageManager.Instance.SetText(btn_match, 15);
		LanguageManager.Instance.SetText(btn_juggling, 16);
		LanguageManager.Instance.SetText(lbl_title_art, 86);
		LanguageManager.Instance.SetText(lbl_title_programming, 87);
		LanguageManager.Instance.SetText(lbl_title_uiProgramming, 88);
		LanguageManager.Instance.SetText(lbl_title_music, 89);
		LanguageManager.Instance.SetText(lbl_title_sounds, 90);
	}

	void AddMessengerListeners()
	{
		Messenger.AddListener("reload text", SetText);
	}

	void SetMusic()
	{
		// The clip is restarted only when a different clip is loaded, so music already playing
		// from an earlier visit continues uninterrupted; the saved mute state is applied only in
		// this branch.
		if(AudioManager.Instance.AudioSource.clip != musicClip)
		{
			AudioManager.Instance.AudioSource.clip = musicClip;
			AudioManager.Instance.AudioSource.time = 0f;
			AudioManager.Instance.AudioSource.Play();

			AudioListener.pause = PlayerPrefs.GetInt("muted", 0) == 1 ? true : false;
		}
	}

	void Start()
	{
		ShowIntroAnimation();
	}

	// Animations
	void ResetIntroAnimation()
	{
		// Puts every intro element at its starting state (transparent header at 0.05 scale,
		// buttons at zero scale) so the intro can replay from scratch.
		panel_menu.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		panel_menu.transform.position = new Vector2(0f, 0f);

		img_header.color = new Color(1f, 1f, 1f, 0f);
		img_header.rectTransform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		HideButtonImage(btn_tournament);
		HideButtonText(txt_tournament);
		HideButtonImage(btn_match);
		HideButtonText(txt_match);
		HideButtonImage(btn_juggling);
		HideButtonText(txt_juggling);
		HideButtonImage(btn_unlocks);
		HideButtonImage(btn_achievements);
	}

	void HideButtonImage(Button button)
	{
		button.image.color = new Color(1f, 1f, 1f, 0f);
		button.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Labels are left opaque at normal scale; only the buttons behind them start hidden.
	/// </summary>
	void HideButtonText(Text text)
	{
		text.color = new Color(1f, 1f, 1f, 1f);
		text.rectTransform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Timeline: overlay moves first, header fades and scales together over 0.4 s, the menu
	/// activates, the five buttons pop in one after another at 0.2 s each, options slide to x 170
	/// over 0.5 s, then input returns, about 1.9 s in all. The banner calls run at once, not at the
	/// end.
	/// </summary>
	public void ShowIntroAnimation()
	{
		ResetIntroAnimation();
		DisableUI();

		Sequence animation = DOTween.Sequence();
		animation.AppendCallback(() => { overlay.transform.position = new Vector2(-9.9f, 0f); });
		animation.Append(img_header.DOColor(Color.white, 0.4f).SetEase(Ease.InQuad));
		animation.Join(img_header.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.InOutBack));
		animation.AppendCallback(() => { panel_menu.gameObject.SetActive(true); });
		animation.Append(ShowButtonImage(btn_tournament));
		animation.Append(ShowButtonImage(btn_match));
		animation.Append(ShowButtonImage(btn_juggling));
		animation.Append(ShowButtonImage(btn_achievements));
		animation.Append(ShowButtonImage(btn_unlocks));
		animation.Append(panel_options.DOAnchorPosX(170f, 0.5f).SetEase(Ease.OutQuint));
		animation.AppendCallback(EnableUI);
		
		AdManager.Instance.ShowBanner("bottom");
		AdManager.Instance.HideBanner("top");
	}

	/// <summary>
	/// Returns an unstarted-by-caller sub-sequence so ShowIntroAnimation can chain buttons back to
	/// back.
	/// </summary>
	public Sequence ShowButtonImage(Button button)
	{
		Sequence animation = DOTween.Sequence();
		animation.Append(button.image.DOColor(Color.white, 0.2f).SetEase(Ease.InQuad));
		animation.Join(button.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.InOutBack));

		return animation;
	}

	public void ClosePanelMenu(RectTransform panel)
	{
		DisableUI();

		Sequence animation = DOTween.Sequence();
		animation.Append(CloseAnimationButton(btn_tournament, txt_tournament));
		// Inserting at Duration() minus 0.2 starts each button during the previous one's second
		// half. Example: tournament runs 0–0.4 s, match 0.2–0.6 s, juggling 0.4–0.8 s,
		// achievements 0.6–1.0 s and unlocks 0.8–1.2 s, before the options panel slides out.
		animation.Insert(animation.Duration() - 0.2f, CloseAnimationButton(btn_match, txt_match));
		animation.Insert(animation.Duration() - 0.2f, CloseAnimationButton(btn_juggling, txt_juggling));
		animation.Insert(animation.Duration() - 0.2f, CloseAnimationButton(btn_achievements, null));
		animation.Insert(animation.Duration() - 0.2f, CloseAnimationButton(btn_unlocks, null));
		animation.Append(panel_options.DOAnchorPosX(370f, 0.25f).SetEase(Ease.InQuint));
		// These callbacks run in order once the tweens finish: hide the menu, reset the header,
		// return the overlay, open the target panel, then restore input.
		animation.AppendCallback(() => { ClosePanelGeneric(panel_menu); });
		animation.AppendCallback(() => { img_header.color = new Color(1f, 1f, 1f, 0f); });
		animation.AppendCallback(() => { img_header.rectTransform.localScale = new Vector3(0f, 0f, 0f); });
		animation.AppendCallback(() => { overlay.transform.position = new Vector2(0f, 0f); });
		animation.AppendCallback(() => { OpenPanelGeneric(panel); });
		animation.AppendCallback(EnableUI);
		
		// The banner swap happens immediately and is skipped for the panel named "panel_unlocked".
		if(panel.gameObject.name != "panel_unlocked")
		{
			AdManager.Instance.HideBanner("bottom");
			AdManager.Instance.ShowBanner("top");
		}
	}

	public void OpenPanelGeneric(RectTransform panel)
	{
		panel.gameObject.SetActive(true);
		panel.transform.position = new Vector2(0f, 0f);
		// "panel_unlocked" is additionally nudged to anchored y -10 after being placed at the
		// origin.
		if(panel.gameObject.name == "panel_unlocked")
			panel.anchoredPosition = new Vector2(0f, -10f);
	}

	public void ClosePanelGeneric(RectTransform panel)
	{
		// Moved off to x 8 before deactivation so a later open starts from a known place.
		panel.transform.position = new Vector2(8f, 0f);
		panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// First 0.2 s grows the button to 1.5 (label held at scale 1), then the next 0.2 s fades
	/// button and label while scaling the button back to 1 by 1 by 0 and the label to zero. A null
	/// text skips all label tweens.
	/// </summary>
	public Sequence CloseAnimationButton(Button button, Text text)
	{
		Sequence animation = DOTween.Sequence();
		animation.Append(button.GetComponent<RectTransform>().DOScale(new Vector3(1.5f, 1.5f, 1f), 0.2f).SetEase(Ease.InOutBack));
		if(text != null)
			animation.Join(text.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.InOutBack));
		animation.Append(button.image.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetEase(Ease.InQuad));
		animation.Join(button.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 0f), 0.2f).SetEase(Ease.InOutBack));
		if(text != null)
		{
			animation.Join(text.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetEase(Ease.InQuad));
			animation.Join(text.GetComponent<RectTransform>().DOScale(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.InOutBack));
		}

		return animation;
	}

	public void OpenSettings()
	{
		Sequence showSettingsAnimation = DOTween.Sequence();
		showSettingsAnimation.AppendCallback(() =>{ DisableUI(); });
		// The slide lasts 0.3 s, but the EnableUI callback at 1 s stretches the sequence to 1 s.
		// Input therefore stays blocked for a full second, and panelHidden and the two button
		// changes land at 1 s.
		showSettingsAnimation.Insert(0f, panel_settings.DOMoveX(0f, 0.3f, false).SetEase(Ease.OutSine));
		showSettingsAnimation.InsertCallback(1f,  EnableUI);
		showSettingsAnimation.InsertCallback(showSettingsAnimation.Duration(), () => {panelHidden = false;});
		showSettingsAnimation.AppendCallback(() =>{ btn_credits.enabled = false; });
		showSettingsAnimation.AppendCallback(() =>{ btn_settings.enabled = false; });
	}

	public void CloseSettings()
	{
		Sequence showSettingsAnimation = DOTween.Sequence();
		showSettingsAnimation.AppendCallback(() =>{ DisableUI(); });
		// x 70 is the off-screen resting position used to hide the panel.
		showSettingsAnimation.Insert(0f, panel_settings.DOMoveX(70f, 0.3f, false).SetEase(Ease.InSine));
		showSettingsAnimation.InsertCallback(1f,  EnableUI);
		showSettingsAnimation.InsertCallback(showSettingsAnimation.Duration(), () => {panelHidden = true;});
		showSettingsAnimation.AppendCallback(() =>{ btn_credits.enabled = true; });
		showSettingsAnimation.AppendCallback(() =>{ btn_settings.enabled = true; });
	}

	public void ToggleMute()
	{
		if(muteToggle.isOn)
		{
			PlayerPrefs.SetInt("muted", 1);
			AudioListener.pause = true;
		}
		else
		{
			PlayerPrefs.SetInt("muted", 0);
			AudioListener.pause = false;
		}
		
		PlayerPrefs.Save();
	}

	public void ChangeLanguage()
	{
		// Toggle on selects English and off selects Spanish. The choice is saved before being
		// applied, then broadcast so SetText here and other listeners refresh.
		if(languageToggle.isOn)
			PlayerPrefs.SetInt("language", (int)LanguageManager.Languages.ENGLISH);
		else
			PlayerPrefs.SetInt("language", (int)LanguageManager.Languages.SPANISH);
		
		PlayerPrefs.Save();

		LanguageManager.Instance.SetLanguage(PlayerPrefs.GetInt("language", (int)LanguageManager.Languages.ENGLISH));
		Messenger.Broadcast("reload text");
	}

	public void OpenCredits()
	{
		// Same one-second timeline as OpenSettings, applied to the credits panel, with the credits
		// and settings buttons disabled while it is open.
		Sequence showSettingsAnimation = DOTween.Sequence();
		showSettingsAnimation.AppendCallback(() =>{ DisableUI(); });
		showSettingsAnimation.Insert(0f, panel_credits.DOMoveX(0f, 0.3f, false).SetEase(Ease.OutSine));
		showSettingsAnimation.InsertCallback(1f,  EnableUI);
		showSettingsAnimation.InsertCallback(showSettingsAnimation.Duration(), () => {panelHidden = false;});
		showSettingsAnimation.AppendCallback(() =>{ btn_credits.enabled = false; });
		showSettingsAnimation.AppendCallback(() =>{ btn_settings.enabled = false; });
	}

	public void CloseCredits()
	{
		Sequence showSettingsAnimation = DOTween.Sequence();
		showSettingsAnimation.AppendCallback(() =>{ DisableUI(); });
		showSettingsAnimation.Insert(0f, panel_credits.DOMoveX(70f, 0.3f, false).SetEase(Ease.InSine));
		showSettingsAnimation.InsertCallback(1f,  EnableUI);
		showSettingsAnimation.InsertCallback(showSettingsAnimation.Duration(), () => {panelHidden = true;});
		showSettingsAnimation.AppendCallback(() =>{ btn_credits.enabled = true; });
		showSettingsAnimation.AppendCallback(() =>{ btn_settings.enabled = true; });
	}

	public void GoToCredits()
	{
		DisableUI();
	}

	/// <summary>
	/// Input stays disabled while ScreenFader fades out and loads the Minigames scene.
	/// </summary>
	public void GoToMinigames()
	{
		DisableUI();
		ScreenFader.LoadLevel("Minigames", 0.25f, 0.25f, Color.black);
	}

	public void ShowAchievements()
	{
		SocialManager.Instance.ShowAchievements();
	}

	// Auxiliar Methods
	void EnableUI()
	{
		canvasGroup.interactable = true;
		uiEnabled = true;
	}

	void DisableUI()
	{
		canvasGroup.interactable = false;
		uiEnabled = false;
	}
}
