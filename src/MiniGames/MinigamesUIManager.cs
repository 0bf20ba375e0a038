/*
 * Drives the minigame menu scene: on wake it locks portrait, localizes two button labels and sets
 * this scene's music, and on start it shows the bottom banner, hides the top one and requests an
 * interstitial. Every navigation handler locks the canvas and then starts a quarter-second black
 * fade to its scene, and only the minigame entries hide both banners first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames
{
	public class MinigamesUIManager : MonoBehaviour
	{
		[SerializeField] AudioClip musicClip;
		[SerializeField] CanvasGroup canvas;
		[SerializeField] Button headControlButton;
		[SerializeField] Button bounceControlButton;
		
		void Awake()
		{
			Screen.orientation = ScreenOrientation.Portrait;
			
			SetText();
			SetMusic();
		}

		void Start()
		{
			AdManager.Instance.ShowBanner("bottom");
			AdManager.Instance.HideBanner("top");
			AdManager.Instance.RequestInterstitial("main");
		}
		
		void SetText ()
		{
			LanguageManager.Instance.SetText(headControlButton, 11);
			LanguageManager.Instance.SetText(bounceControlButton, 12);
		}

		void SetMusic()
		{
			// The clip is restarted only when it differs, so arriving with the same clip already
			// playing leaves it undisturbed; the mute preference is reapplied only on that switch.
			if(AudioManager.Instance.AudioSource.clip != musicClip)
			{
				AudioManager.Instance.AudioSource.clip = musicClip;
				AudioManager.Instance.AudioSource.time = 0;                                  
				AudioManager.Instance.AudioSource.Play();

				AudioListener.pause = PlayerPrefs.GetInt("muted", 0) == 1;
			}
		}

		public void GoToHeadControl() {
			GoToMinigameScreen("HeadControl");
		}

		public void GoToBounceControl() {
			GoToMinigameScreen("BounceControl");
		}

		public void GoToZombimbazo() {
			GoToMinigameScreen("Zombimbazo");
		}

		void GoToMinigameScreen(string name)
		{
			HideBanners();
			DisableUI();
			ScreenFader.LoadLevel(name, 0.25f, 0.25f, Color.black);
		}

		public void ReturnToMain () {
			DisableUI();
			ScreenFader.LoadLevel("MainScreen", 0.25f, 0.25f, Color.black);
		}

		void DisableUI()
		{
			canvas.interactable = false;
		}

		void HideBanners() {
			AdManager.Instance.HideBanner("bottom");
			AdManager.Instance.HideBanner("top");
		}
	}
}
