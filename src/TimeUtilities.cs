using System;
using DG.Tweening;

public static class TimeUtilities {

    /// <summary>
    /// Runs the action once, after that many seconds of game time.
    /// </summary>
    public static void RunAfter(float seconds, Action action) {
        DOTween.Sequence().AppendInterval(seconds).AppendCallback(() => action());
    }
}
