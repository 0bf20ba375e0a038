using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Scene changes behind a full-screen overlay that is kept across scenes: it fades to a colour,
/// loads the scene, then fades back in.
/// </summary>
public class ScreenFader : MonoBehaviour {

	static ScreenFader instance;

	Image overlay;

	public static void LoadLevel(string scene, float fadeOut, float fadeIn, Color color){
		if(instance == null){
			instance = new GameObject("ScreenFader", typeof(RectTransform)).AddComponent<ScreenFader>();
			instance.overlay = instance.gameObject.AddComponent<Image>();
			DontDestroyOnLoad(instance.gameObject);
		}
		instance.overlay.color = color.ToTransparent();

		Sequence fade = DOTween.Sequence();
		fade.Append(instance.overlay.DOColor(color, fadeOut));
		fade.AppendCallback(() => SceneManager.LoadScene(scene));
		fade.Append(instance.overlay.DOColor(color.ToTransparent(), fadeIn));
	}
}
