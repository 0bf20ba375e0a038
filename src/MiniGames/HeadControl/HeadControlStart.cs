/*
 * Sets localized text on a start screen's title, play and back buttons when it awakes, and
 * deactivates the screen's GameObject whenever Messenger broadcasts "hc hide start".
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames.HeadControl {
    public class HeadControlStart : MonoBehaviour {
        [SerializeField] private Text title;
        [SerializeField] private Button playButton;
        [SerializeField] private Button backButton;

        private void Awake() {
            SetElementsText();
            AddMessengerListeners();
        }

        private void SetElementsText() {
            LanguageManager.Instance.SetText(title, 0);
            LanguageManager.Instance.SetText(playButton, 1);
            LanguageManager.Instance.SetText(backButton, 2);
        }

        private void AddMessengerListeners() {
            // The listener is registered in Awake, so Hide runs on each broadcast of this key.
            Messenger.AddListener("hc hide start", Hide);
        }

        private void Hide() {
            gameObject.SetActive(false);
        }
    }
}
