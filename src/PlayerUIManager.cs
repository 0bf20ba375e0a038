/*
 * Player-count panel: it starts hidden and fully transparent, localizes both player labels and
 * refreshes them on the "reload text" message, and Save writes the chosen count into the shared
 * game settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIManager : MonoBehaviour {
	public Button btn_player_1;
	public Button btn_player_2;
	public Text txt_player_1;
	public Text txt_player_2;
	RectTransform panel_player;

	void Awake(){
		panel_player = GetComponent<RectTransform> ();
		gameObject.SetActive (false);
		transform.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		SetText();
		AddMessengerListeners();
	}

	void SetText () {
		LanguageManager.Instance.SetText(txt_player_1, 18);
		LanguageManager.Instance.SetText(txt_player_2, 19);
	}
	
	void AddMessengerListeners () {
		Messenger.AddListener("reload text", SetText);
	}
	public void Save(int numberplayers){
		GameSettings.Instance.NumberPlayers = numberplayers;
	}
}
