/*
 * Tweens a Button's image and its child Text to the same color together. The shorter overloads
 * default to linear ease and no delay.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public static class DotTweenExtensions
{
    public static Tween DOColorFull(this Button button, Color endValue, float duration)
    {
        return button.DOColorFull(endValue, duration, Ease.Linear);
    }

    public static Tween DOColorFull(this Button button, Color endValue, float duration, Ease ease)
    {
        return button.DOColorFull(endValue, duration, ease, 0);
    }

    public static Tween DOColorFull(this Button button, Color endValue, float duration, Ease ease, float delay)
    {
        // Only the image tween is returned, so killing or chaining the result leaves the text
        // tween running.
        button.GetComponentInChildren<Text>().DOColor(endValue, duration).SetDelay(delay).SetEase(ease);
        return button.image.DOColor(endValue, duration).SetDelay(delay).SetEase(ease);
    }
}
