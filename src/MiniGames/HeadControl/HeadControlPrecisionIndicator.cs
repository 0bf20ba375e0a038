/*
 * Shows a floating word for each hit's precision when "hc show prec indicator" fires. It applies
 * localized text, per-precision colours and outline, a random spot inside a collider area and a
 * small random tilt. It then runs a DOTween sequence: an elastic pop from 0.7 to full scale, a
 * short pause and a fade out. Only one animation runs at a time; a new hit kills the running
 * sequence, and the OnKill callback clears the stored reference. Perfect hits also show the
 * running perfect count from gameplay data and flash white during the pop.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames.HeadControl
{
    public class HeadControlPrecisionIndicator : MonoBehaviour
    {
        /// <summary>
        /// Rich text appended after the localized word: a count of 3 shows the word followed by a
        /// small "x" and a larger "3".
        /// </summary>
        private const string ChainedPerfectsFormat = "<size=20>x</size><size=35>{0}</size>";

        [SerializeField]
        private HeadControlGameplayData gameplayData;

        [SerializeField]
        private BoxCollider2D displayArea;

        private Text indicator;
        private Outline outline;

        private string perfectWord;
        private string awesomeWord;
        private string goodWord;

        private Sequence animationSequence;
        /// <summary>
        /// Holds exactly one entry per precision; the indexer lookup in
        /// ShowPrecisionIndicatorAnimation throws for any precision not added here.
        /// </summary>
        private Dictionary<HeadControlBallPrecision, TextStyle> textStyles;
        
        private bool IsPrecisionIndicatorAnimationActive
        {
            get { return animationSequence != null && animationSequence.IsActive(); }
        }
        
        private void Awake()
        {
            indicator = GetComponent<Text>();
            outline = GetComponent<Outline>();

            GetLocalizedWords();
            InitializeTextStyles();
            AddMessengerListeners();
        }
        
        private void GetLocalizedWords()
        {
            perfectWord = LanguageManager.Instance.GetText(LanguageString.Perfect);
            awesomeWord = LanguageManager.Instance.GetText(LanguageString.Awesome);
            goodWord = LanguageManager.Instance.GetText(LanguageString.Good);
        }

        private void InitializeTextStyles()
        {
            textStyles = new Dictionary<HeadControlBallPrecision, TextStyle>(3);
            // The third argument is the outline thickness; Perfect gets 3 and the others 2.
            textStyles.Add(HeadControlBallPrecision.Good,
                new TextStyle(ColorUtilities.HexToColor("76FF54FF"), ColorUtilities.HexToColor("016342FF"), 2));
            textStyles.Add(HeadControlBallPrecision.Awesome,
                new TextStyle(ColorUtilities.HexToColor("026EFBFF"), ColorUtilities.HexToColor("C3FF00FF"), 2));
            textStyles.Add(HeadControlBallPrecision.Perfect,
                new TextStyle(ColorUtilities.HexToColor("FBC102FF"), ColorUtilities.HexToColor("FF0000FF"), 3));
        }

        private void AddMessengerListeners()
        {
            Messenger.AddListener<HeadControlBallPrecision>("hc show prec indicator", ShowPrecisionIndicatorAnimation);
        }

        private void ShowPrecisionIndicatorAnimation(HeadControlBallPrecision precision)
        {
            SetText(precision);
            SetStyle(textStyles[precision]);

            // A random point inside the collider's world bounds, multiplied by 100 to become the
            // text's local position.
            indicator.rectTransform.localPosition = GetRandomPosition(displayArea.bounds);
            indicator.transform.localRotation = GetRandomRotation();
            indicator.rectTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            if (IsPrecisionIndicatorAnimationActive)
            {
                // Killing without completing leaves the old tweens where they stopped; OnKill then
                // nulls the field before it is reassigned.
                animationSequence.Kill(false);
            }

            animationSequence = DOTween.Sequence();
            // DOTween auto-kills sequences on completion by default, so this also clears the field
            // after a normal finish.
            animationSequence.OnKill(KillSequenceReference);
            animationSequence.Append(indicator.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutElastic));
            animationSequence.AppendInterval(0.2f);

            if (precision == HeadControlBallPrecision.Perfect)
            {
                // Inserted at absolute times over the 0.5 s pop: the text goes white from 0.1 to
                // 0.25 and back by 0.4, and the outline goes white from 0.1 to 0.2 and back by
                // 0.3.
                animationSequence.Insert(0.1f, indicator.DOColor(UnityEngine.Color.white, 0.15f));
                animationSequence.Insert(0.25f, indicator.DOColor(textStyles[precision].BaseColor, 0.15f));
                animationSequence.Insert(0.1f, outline.DOColor(UnityEngine.Color.white, 0.1f));
                animationSequence.Insert(0.2f, outline.DOColor(textStyles[precision].OutlineColor, 0.1f));
            }

            // Starts at 0.7 s (0.5 pop + 0.2 pause) and lasts 0.17 s. The transparent targets come
            // from the style colours set above.
            animationSequence.Append(indicator.DOColor(indicator.color.ToTransparent(), 0.17f));
            animationSequence.Join(outline.DOColor(outline.effectColor.ToTransparent(), 0.17f));
        }

        private void SetText(HeadControlBallPrecision precision)
        {
            switch (precision)
            {
                case HeadControlBallPrecision.Good:
                    indicator.text = goodWord;
                    break;
                case HeadControlBallPrecision.Awesome:
                    indicator.text = awesomeWord;
                    break;
                case HeadControlBallPrecision.Perfect:
                    // A count of 0 or 1 shows the bare word, and only longer runs get the count
                    // suffix.
                    if (gameplayData.PerfectCount <= 1)
                    {
                        indicator.text = perfectWord;
                    }
                    else
                    {
                        indicator.text = string.Format(perfectWord + ChainedPerfectsFormat, gameplayData.PerfectCount);
                    }
                    break;
            }
        }

        private void SetStyle(TextStyle style)
        {
            indicator.color = style.BaseColor;
            outline.effectColor = style.OutlineColor;
            outline.effectDistance = style.OutlineDistance;
        }

        private void KillSequenceReference()
        {
            animationSequence = null;
        }

        private Vector3 GetRandomPosition(Bounds bounds)
        {
            // The float Random.Range includes both ends, so the indicator can land anywhere up to
            // the area's edges.
            return new Vector3(Random.Range(bounds.min.x, bounds.max.x) * 100, Random.Range(bounds.min.y, bounds.max.y) * 100, 0f);
        }

        private Quaternion GetRandomRotation()
        {
            // The int Random.Range excludes its max, so this is 1 or 2, a 50/50 pick. Tilts are
            // 3..9 degrees or -9..-3.
            if (Random.Range(1, 3) == 1)
            {
                return Quaternion.Euler(new Vector3(0, 0, Random.Range(3, 10)));
            }
            else
            {
                return Quaternion.Euler(new Vector3(0, 0, Random.Range(-9, -2)));
            }
        }

        internal struct TextStyle
        {
            internal TextStyle(Color baseColor, Color outlineColor, int outlineThickness) : this()
            {
                BaseColor = baseColor;
                OutlineColor = outlineColor;
                OutlineThickness = outlineThickness;
            }

            internal Color BaseColor { get; set; }
            internal Color OutlineColor { get; set; }
            internal int OutlineThickness { get; set; }
            /// <summary>
            /// The thickness is used as an offset right and down, so 3 gives (3, -3).
            /// </summary>
            internal Vector2 OutlineDistance
            {
                get { return new Vector2(OutlineThickness, -OutlineThickness); }
            }
        }
    }
}
