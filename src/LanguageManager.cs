/*
 * Loads one XML text file per language from Resources and returns strings by position. A text ID
 * is the index of an element among all descendants of the root, in document order. Instance finds
 * or creates a persistent object. GetText loads Spanish on first use if no language was set, and
 * SetLanguage swaps the loaded file.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
	public enum Languages
	{
		SPANISH = 1,
		ENGLISH = 2
	}

	private const string SPANISH_FILE = "Language/es";
	private const string ENGLISH_FILE = "Language/en";

    private IEnumerable<XElement> elements;

    /// <summary>
    /// -1 means no file has been loaded yet; GetText checks it to load Spanish lazily.
    /// </summary>
    private int language = -1;

    private static LanguageManager instance = null;

    public static LanguageManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<LanguageManager>();
                if(instance == null)
                {
                    var go = new GameObject ("Language Manager");
                    instance = go.AddComponent<LanguageManager>();
                }

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}

	public int GetLanguage()
	{
		return language;
	}

	public void SetLanguage(int languageID)
	{
		language = languageID;

		string filePath;
		switch (languageID) 
		{
			case (int)Languages.SPANISH:
				filePath = SPANISH_FILE;
				break;
			case (int)Languages.ENGLISH:
				filePath = ENGLISH_FILE;
				break;
			// Unknown IDs fall back to Spanish and record it, so GetLanguage gives Spanish or
			// English once any language is set.
			default:
				filePath = SPANISH_FILE;
				language = (int)Languages.SPANISH;
				break;
		}

		TextAsset textAsset = (TextAsset)Resources.Load (filePath);
		XDocument doc = XDocument.Parse(textAsset.text);
		// Descendants includes nested elements, so each one takes its own index.
		elements = doc.Root.Descendants();
    }

	public void SetText(Text textComponent, int id)
	{
		textComponent.text = GetText(id);
	}

	public void SetText(Button button, int id)
	{
		button.GetComponentInChildren<Text>().text = GetText (id);
	}

	public string GetText(int id)
	{
        if (language == -1)
        {
            // Loads through the static instance field rather than this object.
            instance.SetLanguage((int)Languages.SPANISH);
        }

		// Count and ElementAt walk the element sequence on every call. An ID past the end, e.g.
		// 500 with 400 elements, returns an empty string, while a negative one throws.
		return (id < elements.Count() ? elements.ElementAt (id).Value : string.Empty);
	}
}
