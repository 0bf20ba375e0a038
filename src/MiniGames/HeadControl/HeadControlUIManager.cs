/*
 * Handles the buttons and score label of a portrait mini-game screen, reaching the rest of the
 * game only through Messenger broadcasts and singleton managers. Awake fixes the orientation,
 * registers the score show/hide listeners and creates an interstitial counter. Start broadcasts
 * one message and shows a top banner. StartNewGame hides the start view and hands the new-game
 * broadcast to a countdown. Replay and ReturnToMinigamesMenu first call the interstitial
 * controller and act only when it returns false.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace MiniGames.HeadControl {
    public class HeadControlUIManager : MonoBehaviour {

        /// <summary>
        /// Count passed to InterstitialCountController at construction.
        /// </summary>
        private const int InterstitialCount = 4;

        [SerializeField]
        private CanvasGroup canvas;

        [SerializeField]
        private HeadControlGameplayData gameplayData;

        [SerializeField]
        private Text score;

        private InterstitialCountController interstitialController;

        private void Awake() {
            Screen.orientation = ScreenOrientation.Portrait;
            FacebookTools.Initialize();
            AddMessengerListeners();
            interstitialController = new InterstitialCountController("main", true, InterstitialCount);
            interstitialController.Reset(false);
        }

        private void AddMessengerListeners() {
            Messenger.AddListener("hc show scr", ShowScore);
            Messenger.AddListener("hc hide scr", HideScore);
        }

        private void Start() {
            Messenger.Broadcast("hc play nrm msc");
            AdManager.Instance.ShowBanner("top");
        }

        public void StartNewGame() {
            Messenger.Broadcast("hc hide start");
            // The countdown receives the action to run when it finishes, so the new-game broadcast
            // comes from the countdown and not from this method.
            Messenger.Broadcast<Action, float>("start countdown", () => {
                Messenger.Broadcast("hc new game");
            }, 0.25f);
        }

        public void Replay() {
            // When Show returns true nothing else happens here. Otherwise the game-over view is
            // hidden and a new game starts 0.4 s later.
            if (!interstitialController.Show()) {
                Messenger.Broadcast("hc hide gover");
                TimeUtilities.RunAfter(0.4f, () => {
                    Messenger.Broadcast("hc new game");
                });
            }
        }

        public void ShowLeaderboards() {
            SocialManager.Instance.ShowLeaderboard("kickups");
        }

        public void ShareToFacebook() {
            // Only the name text is formatted with the current score; the caption and description
            // are fixed texts looked up by numeric id.
            FacebookManager.Instance.Share(
                "http://games.example/",
                string.Format(LanguageManager.Instance.GetText(176), gameplayData.Score), //Name
                LanguageManager.Instance.GetText(175), //Caption
                LanguageManager.Instance.GetText(174), //Description
                Global.Facebook.Image); //Image
        }

        public void ReturnToMinigamesMenu() {
            if (!interstitialController.Show()) {
                // Canvas input is turned off so buttons cannot fire again during the 0.25 s fade
                // before the scene load.
                canvas.interactable = false;
                ScreenFader.LoadLevel("Minigames", 0.25f, 0.25f, Color.black);
            }
        }

        private void ShowScore() {
            score.gameObject.SetActive(true);
            // The score is read when the message arrives and is not refreshed afterward.
            score.text = gameplayData.Score.ToString();
        }

        private void HideScore() {
            score.gameObject.SetActive(false);
        }

    }
}
