/*
 * Shows which fields and balls are unlocked in two tabbed panels: the active tab's button gets the
 * on sprite, and its panel is shown while the other is hidden. Each tab refill reads GameData and
 * copies logo, name, description and a lock icon into parallel UI arrays, dimming the logo of each
 * locked item. Start opens the fields tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedUIManager : MonoBehaviour {
	public Sprite sprite_btn_on;
    public Sprite sprite_btn_off;
	public Button btn_fields;
	public Button btn_balls;
	public Text txt_fields;
	public Text txt_balls;
	public RectTransform panel_fields;
	public RectTransform panel_balls;
	public Sprite sprite_unlocked;
	public Sprite sprite_locked;
	public Image[] logoFields;
	public Text[] nameFields;
	public Text[] descriptionFields;
	public Image[] unlockedFields;
	public Image[] logoBalls;
	public Text[] nameBalls;
	public Text[] descriptionBalls;
	public Image[] unlockedBalls;
	RectTransform panel_unlocked;
	public MainScreenSprites sprites;
	Sprite[] logos;

	void Awake(){
		panel_unlocked = GetComponent<RectTransform> ();
		gameObject.SetActive (false);
		panel_fields.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		panel_balls.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		// Both panels sit at the local origin so they overlap, and StatusPanel decides which one
		// is visible.
		panel_fields.localPosition = new Vector2 (0, 0);
		panel_balls.localPosition = new Vector2 (0, 0);
		SetText();
		AddMessengerListeners();
	}
	
	void SetText () {
		LanguageManager.Instance.SetText(txt_fields, 110);
		LanguageManager.Instance.SetText(txt_balls, 111);
	}
	
	void AddMessengerListeners () {
		Messenger.AddListener("reload text", SetText);
	}
	void Start () {
		ActivePanelFields();
	}

	public void ActivePanelFields () {
		StatusButton(btn_fields, btn_balls);
		StatusPanel(panel_fields, panel_balls);
		// UI slot a shows Fields[a + 3], so the first three fields never appear; the loop length
		// comes from nameFields, so the other field arrays must be at least that long.
		for(int a = 0; a < nameFields.Length; a++) {
			logoFields[a].sprite = GetSprite(1, GameData.Instance.Fields[a + 3], 8);
			nameFields[a].text = GameData.Instance.Fields[a + 3].Name;
			descriptionFields[a].text = GameData.Instance.Fields[a + 3].Description;
			unlockedFields[a].sprite = GetUnlockedSprite(GameData.Instance.Fields[a + 3].Unlocked);
			if(GameData.Instance.Fields[a + 3].Unlocked) {
				logoFields[a].color = new Color(1, 1, 1, 1);
			}
			else {
				// Locked items keep their logo but tinted dark grey at 22% brightness.
				logoFields[a].color = new Color(0.22f, 0.22f, 0.22f, 1);
			}
		}
	}

	/// <summary>
	/// Index 1 searches the field sprites and any other value the ball sprites; only the first
	/// count sprites are compared with the element's File name, and null is returned when none
	/// match.
	/// </summary>
	public Sprite GetSprite(int index, MatchElement actualElement, int count) {
		if(index == 1) {
			logos = sprites.Fields;
		}
		else {
			logos = sprites.Balls;
		}
		
		for(int a = 0; a < count; a++)
		{
			if(actualElement.File == logos[a].name) {
				return logos[a];
			}
		}
		return null;
	}

	public void ActivePanelBalls () {
		StatusButton(btn_balls, btn_fields);
		StatusPanel(panel_balls, panel_fields);
		// As with fields, balls start at data index 3: slot b shows Balls[b + 3], with a kept as
		// the separate data index.
		int a = 3;
		for(int b = 0; b < nameBalls.Length; b++) {
			logoBalls[b].sprite = GetSprite(2, GameData.Instance.Balls[a], 11);
			nameBalls[b].text = GameData.Instance.Balls[a].Name;
			descriptionBalls[b].text = GameData.Instance.Balls[a].Description;
			unlockedBalls[b].sprite = GetUnlockedSprite(GameData.Instance.Balls[a].Unlocked);
			if(GameData.Instance.Balls[a].Unlocked) {
				logoBalls[b].color = new Color(1, 1, 1, 1);
			}
			else {
				logoBalls[b].color = new Color(0.22f, 0.22f, 0.22f, 1);
			}
			a++;
		}
	}

	public Sprite GetUnlockedSprite(bool status) {
		if(status == true) {
			return sprite_unlocked;
		}
		return sprite_locked;
	}

	public void StatusButton(Button btn_on, Button btn_off) {
		btn_on.image.sprite = sprite_btn_on;
		btn_off.image.sprite = sprite_btn_off;
	}

	public void StatusPanel(RectTransform panel_on, RectTransform panel_off) {
		panel_on.GetComponent<RectTransform>().gameObject.SetActive(true);
		panel_off.GetComponent<RectTransform>().gameObject.SetActive(false);
	}
}
