/*
 * Game-over panel that stays hidden until "hc show gover" supplies the score and best, then
 * animates in through one DOTween sequence. "hc hide gover" calls Reset, which deactivates the
 * object and makes the images, titles and outlines transparent, so the sequence's colour tweens
 * fade them back in. The steps play one after another: a delay, the background scaling up, both
 * titles scaling down into place, then the two bars sliding in from opposite sides. A final
 * callback switches on the score and best texts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames.HeadControl
{
    public class HeadControlGameOver : MonoBehaviour
    {
        [SerializeField]
        private float showdelay;

        [SerializeField]
        private Image background;

        [SerializeField]
        private Text bestlabel;

        [SerializeField]
        private Text bestValue;

        [SerializeField]
        private Image pinkBar;

        [SerializeField]
        private Text scoreLabel;

        [SerializeField]
        private Text scoreValue;

        [SerializeField]
        private Image blueBar;

        [SerializeField]
        private Image replayButtonImage;

        [SerializeField]
        private Image leaderboardsButtonImage;

        [SerializeField]
        private Image exitButtonImage;

        [SerializeField]
        private Text upperTitle;

        [SerializeField]
        private Outline upperTitleOutline;

        [SerializeField]
        private Text lowerTitle;

        [SerializeField]
        private Outline lowerTitleOutline;

        private void Awake()
        {
            SetText();
            AddMessengerListeners();
            // Reset leaves the panel inactive and faded, and Show reactivates it later.
            Reset();
        }

        private void SetText()
        {
            LanguageManager.Instance.SetText(upperTitle, LanguageString.Excellent);
            LanguageManager.Instance.SetText(lowerTitle, LanguageString.WellDone);
            LanguageManager.Instance.SetText(scoreLabel, LanguageString.Score);
            LanguageManager.Instance.SetText(bestlabel, LanguageString.Best);
        }

        private void AddMessengerListeners()
        {
            Messenger.AddListener("hc hide gover", Reset);
            Messenger.AddListener<int, int>("hc show gover", Show);
        }

        private void Show(int score, int best)
        {
            gameObject.SetActive(true);
            // Values are written while their texts are still inactive, so they appear only at the
            // final callback.
            SetScoreValues(score, best);

            Sequence sequence = DOTween.Sequence();

            // Each helper Appends its main tween, so the five steps run in series (0.1 s each, 0.5
            // s after showdelay). Their colour tweens are Joined and run alongside their own step.
            sequence.AppendInterval(showdelay);
            ScaleIn(sequence, 0.1f, background, 0.2f, 1f, Ease.OutQuint);
            ScaleIn(sequence, 0.1f, upperTitle, upperTitleOutline, 1.5f, 1f, Ease.OutCirc);
            ScaleIn(sequence, 0.1f, lowerTitle, lowerTitleOutline, 1.5f, 1f, Ease.OutCirc);
            SlideIn(sequence, 0.1f, pinkBar, -800f, 0f, Ease.OutCubic);
            SlideIn(sequence, 0.1f, blueBar, 800f, 0f, Ease.OutCubic);
            // These texts are never faded by Reset, only deactivated, so they are switched on here
            // rather than tweened.
            sequence.AppendCallback(() =>
            {
                bestlabel.gameObject.SetActive(true);
                bestValue.gameObject.SetActive(true);
                scoreLabel.gameObject.SetActive(true);
                scoreValue.gameObject.SetActive(true);
            });
        }

        private void SetScoreValues(int score, int best)
        {
            scoreValue.text = score.ToString();
            bestValue.text = best.ToString();
        }

        private void ScaleIn(Sequence sequence, float duration, Image image, float from, float to, Ease ease)
        {
            ScaleIn(sequence, duration, image.rectTransform, from, to, ease);
            // Joined so the fade to white runs during the scale step rather than after it.
            sequence.Join(image.DOColor(Color.white, duration));
        }

        private void ScaleIn(Sequence sequence, float duration, Text text, float from, float to, Ease ease)
        {
            ScaleIn(sequence, duration, text.rectTransform, from, to, ease);
            // The target is the opaque form of the text's colour as read now, which is after Reset
            // made it transparent.
            sequence.Join(text.DOColor(text.color.ToOpaque(), duration));
        }

        private void ScaleIn(Sequence sequence, float duration, Text text, Outline outline, float from, float to, Ease ease)
        {
            ScaleIn(sequence, duration, text, from, to, ease);
            // Joined onto the text's step so the outline fades in together with its text.
            sequence.Join(outline.DOColor(outline.effectColor.ToOpaque(), duration));
        }

        private void ScaleIn(Sequence sequence, float duration, RectTransform rectTransform, float from, float to, Ease ease)
        {
            // The start scale is applied immediately, not when the step begins, so the element
            // already sits at 'from' during the preceding delay.
            rectTransform.localScale = new Vector3(from, from, from);
            sequence.Append(rectTransform.DOScale(to, duration).SetEase(ease));
        }

        private void SlideIn(Sequence sequence, float duration, Image image, float fromX, float toX, Ease ease)
        {
            // Only x is animated, and y and z keep their current values; pinkBar goes from -800 to
            // 0 and blueBar from 800 to 0.
            Vector3 from = new Vector3(fromX, image.rectTransform.localPosition.y, image.rectTransform.localPosition.z);
            Vector3 to = new Vector3(toX, from.y, from.z);

            image.rectTransform.localPosition = from;
            sequence.Append(image.rectTransform.DOLocalMove(to, duration).SetEase(ease));
            sequence.Join(image.DOColor(Color.white, duration));
        }

        private void FadeIn(Sequence sequence, float duration, Text text)
        {
            // Appended rather than joined, so it would play as its own step after whatever
            // precedes it.
            sequence.Append(text.DOColor(text.color.ToOpaque(), duration));
        }

        private void Reset()
        {
            // Deactivating the root hides everything at once. The child toggles below stay off
            // until Show's final callback.
            gameObject.SetActive(false);
            bestlabel.gameObject.SetActive(false);
            bestValue.gameObject.SetActive(false);
            scoreLabel.gameObject.SetActive(false);
            scoreValue.gameObject.SetActive(false);

            // Fading these ensures the next Show starts them from transparent.
            Hide(background);
            Hide(pinkBar);
            Hide(blueBar);
            Hide(upperTitle);
            Hide(upperTitleOutline);
            Hide(lowerTitle);
            Hide(lowerTitleOutline);
        }

        private void Hide(Image image)
        {
            image.color = ColorUtilities.TransparentWhite;
        }

        private void Hide(Text text)
        {
            text.color = text.color.ToTransparent();
        }

        private void Hide(Outline outline)
        {
            outline.effectColor = outline.effectColor.ToTransparent();
        }
    }
}
