/*
 * Three game states, Start, Playing and GameOver, numbered 0 to 2.
 */
namespace MiniGames.HeadControl
{
    public enum HeadControlGameState
    {
        Start,
        Playing,
        GameOver
    }
}
