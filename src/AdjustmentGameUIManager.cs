/*
 * Drives a selection panel where the player cycles through fields, balls and game modes from
 * GameData, shows each choice's logo, name and lock state, and stores the result in GameSettings.
 * The three selected indices are the shared state. Advance moves one index with wrap-around,
 * redraws that row, refreshes the lock message and calls Validate to enable or dim the OK button.
 * Save copies the indices into GameSettings and clears the tournament and final flags, and
 * GoToGameplayScreen requests an interstitial and fades to the Gameplay scene. A "reload text"
 * broadcast redraws the titles, names, lock message and mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AdjustmentGameUIManager : MonoBehaviour
{
	private RectTransform panel_adjustment_game;
	public Image img_message;
	public Text lbl_message;

	public Text lbl_field_title;
	public Image img_field, img_lock_field;
	public Button btn_field_before, btn_field_after;
	public Text lbl_field_name;

	public Text lbl_ball_title;
	public Image img_ball, img_lock_ball;
	public Button btn_ball_before, btn_ball_after;
	public Text lbl_ball_name;
	
	public Text lbl_mode_title;
	public Text lbl_mode_name;
	public Button btn_mode_before, btn_mode_after;
	public Button btn_ok;

	/// <summary>
	/// Indices into GameData.Instance.Fields, Balls and GameTypes; they start at 0 and change only
	/// through LoopAdvance, with the list's last index as the upper bound.
	/// </summary>
	private int selectedField, selectedBall, selectedType;
	/// <summary>
	/// Holds whichever element DisplaySelectedElement drew last, field or ball.
	/// </summary>
	private MatchElement actualElement;
	/// <summary>
	/// Replaced on every GetSprite call with either the field or the ball sprite array.
	/// </summary>
	public Sprite[] logos;

	public MainScreenSprites sprites;

	void Awake()
	{
		panel_adjustment_game = GetComponent<RectTransform>();

		// The panel starts inactive with its own background image fully transparent, but the
		// current selection is still drawn so the panel is ready when shown.
		gameObject.SetActive(false);
		transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

		// At start the field is treated as the changed element, so a locked field's description
		// wins over a locked ball's.
		GetAccesElement(GameData.Instance.Fields, selectedField, GameData.Instance.Balls, selectedBall);
		DisplaySelectedElement(1, GameData.Instance.Fields, selectedField, img_field, lbl_field_name, img_lock_field);
		DisplaySelectedElement(2, GameData.Instance.Balls, selectedBall, img_ball, lbl_ball_name, img_lock_ball);
		DisplaySelectedMode();

		SetText();

		AddMessengerListeners();
	}

	void SetText()
	{
		LanguageManager.Instance.SetText(lbl_field_title, 22);
		LanguageManager.Instance.SetText(lbl_ball_title, 23);
		LanguageManager.Instance.SetText(lbl_mode_title, 24);
	}

	void AddMessengerListeners()
	{
		Messenger.AddListener("reload text", SetText);
		Messenger.AddListener("reload text", () => {DisplaySelectedElement(1, GameData.Instance.Fields, selectedField, img_field, lbl_field_name, img_lock_field);});
		Messenger.AddListener("reload text", () => {DisplaySelectedElement(2, GameData.Instance.Balls, selectedBall, img_ball, lbl_ball_name, img_lock_ball);});
		Messenger.AddListener("reload text", () => {GetAccesElement(GameData.Instance.Fields, selectedField, GameData.Instance.Balls, selectedBall);});
		Messenger.AddListener("reload text", DisplaySelectedMode);
	}

	/// <summary>
	/// The list and the image, label and lock widgets passed in must belong to the same row,
	/// because index alone picks the sprite array in GetSprite.
	/// </summary>
	public void DisplaySelectedElement(int index, System.Collections.Generic.List<MatchElement> List, int selectedElement, Image img, Text lbl_name, Image img_lock) // index: 1 => Fields List / 2 => Balls List
	{
		actualElement = List[selectedElement];
		img.sprite = GetSprite(index, selectedElement, actualElement, List.Count); // Select the logo image corresponding to the selected element
		img.SetNativeSize();

		// Locked elements are darkened to 0.22 grey with an opaque padlock; unlocked ones show
		// full color with the padlock at alpha 0.
		if(!List[selectedElement].Unlocked)
		{
			img.color = new Color(0.22f, 0.22f, 0.22f, 1f);
			img_lock.color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			img.color = new Color(1f, 1f, 1f, 1f);
			img_lock.color = new Color(1f, 1f, 1f, 0f);
		}
		lbl_name.text = actualElement.Name;
	}

	/// <summary>
	/// Finds the sprite whose asset name equals the element's File by scanning the first count
	/// entries; index 1 uses field sprites, any other value ball sprites; returns null when nothing
	/// matches.
	/// </summary>
	public Sprite GetSprite(int index, int selectedElement, MatchElement actualElement, int count)
	{
		if(index == 1)
			logos = sprites.Fields;
		else
			logos = sprites.Balls;

		for(int i = 0; i < count; i++)
		{
			if(actualElement.File == logos[i].name)
		   	{
		   		return logos[i];
		   	}
		}

		return null;
	}

	public void Advance(int index, int step)// To select the next/previous element: index => 1 => field / 2 => ball / other => mode; Step => +1/-1; 
	{
		if(index == 1)
		{
			selectedField = MathUtilities.LoopAdvance(selectedField, 0, GameData.Instance.Fields.Count-1, step);
			DisplaySelectedElement(index, GameData.Instance.Fields, selectedField, img_field, lbl_field_name, img_lock_field);
			// The changed list goes first to GetAccesElement so that, when both choices are
			// locked, the message describes the one just changed.
			GetAccesElement(GameData.Instance.Fields, selectedField, GameData.Instance.Balls, selectedBall);
		}
		else if(index == 2)
		{
			selectedBall = MathUtilities.LoopAdvance(selectedBall, 0, GameData.Instance.Balls.Count-1, step);
			DisplaySelectedElement(index, GameData.Instance.Balls, selectedBall, img_ball, lbl_ball_name, img_lock_ball);
			GetAccesElement(GameData.Instance.Balls, selectedBall, GameData.Instance.Fields, selectedField);
		}
		else
		{
			selectedType = MathUtilities.LoopAdvance(selectedType, 0, GameData.Instance.GameTypes.Count-1, step);
			DisplaySelectedMode();
		}

		Validate();
	}

	public void SelectPrevious(int index)
	{
		Advance(index, -1);
	}

	public void SelectNext(int index)
	{
		Advance(index, 1);
	}

	public void DisplaySelectedMode()
	{
		lbl_mode_name.text = GameData.Instance.GameTypes[selectedType].Description;
	}

	public void Validate()
	{
		// Only the field and ball lock states gate the OK button; the mode never does.
		if(GameData.Instance.Fields[selectedField].Unlocked && GameData.Instance.Balls[selectedBall].Unlocked) // If the element are unlocked
		{
			btn_ok.enabled = true;
			btn_ok.image.color = new Color(1f, 1f, 1f, 1f); // Active
		}
		else
		{
			// Disabling the Button component blocks clicks, and half alpha marks it as
			// unavailable.
			btn_ok.enabled = false;
			btn_ok.image.color = new Color(1f, 1f, 1f, 0.5f); // Desactive
		}
	}

	/// <summary>
	/// GoToGameplayScreen does not call this, so GameSettings holds whatever was last saved.
	/// </summary>
	public void Save()
	{
		GameSettings.Instance.OnTournament = false;
		GameSettings.Instance.OnFinal = false;
		GameSettings.Instance.Field = selectedField;
		GameSettings.Instance.Ball = selectedBall;
		GameSettings.Instance.Mode = selectedType;
	}

	public void GoToGameplayScreen()
	{
		AdManager.Instance.RequestInterstitial("main");

		ScreenFader.LoadLevel("Gameplay", 0.25f, 0.25f, Color.black);
	}

	/// <summary>
	/// If the changed element is locked, its description is shown. If only the other one is locked,
	/// the other's description is shown. If both are unlocked, the message image and label are
	/// hidden by setting their alpha to 0.
	/// </summary>
	private void GetAccesElement(System.Collections.Generic.List<MatchElement> modifiedList, int modifiedSelectedElement, System.Collections.Generic.List<MatchElement> otherList, int otherSelectedElement)
	{
			if(modifiedList[modifiedSelectedElement].Unlocked)
			{
				if(otherList[otherSelectedElement].Unlocked)
				{
					img_message.color = new Color(1f, 1f, 1f, 0f);
					lbl_message.color = new Color(1f, 1f, 1f, 0f);
				}
				else
				{
					img_message.color = new Color(1f, 1f, 1f, 1f);
					lbl_message.color = new Color(1f, 1f, 1f, 1f);
					lbl_message.text = otherList[otherSelectedElement].Description.ToString();
				}
			}
			else
			{
				img_message.color = new Color(1f, 1f, 1f, 1f);
				lbl_message.color = new Color(1f, 1f, 1f, 1f);
				lbl_message.text = modifiedList[modifiedSelectedElement].Description.ToString();
			}
	}
}
