/*
 * Two ball kinds, Default and Golden, numbered 0 and 1.
 */
namespace MiniGames.HeadControl
{
    public enum HeadControlBallType
    {
        Default,
        Golden
    }
}
