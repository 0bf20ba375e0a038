/*
 * Three precision grades, Good, Awesome and Perfect, numbered 0 to 2.
 */
namespace MiniGames.HeadControl
{
    public enum HeadControlBallPrecision
    {
        Good,
        Awesome,
        Perfect
    }
}
