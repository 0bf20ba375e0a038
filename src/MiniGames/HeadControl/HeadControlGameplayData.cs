/*
 * Shared round state, read and written by the manager, bun, music and precision indicator. Bonus
 * status comes from the bonus timer's Active flag.
 */
using UnityEngine;

namespace MiniGames.HeadControl
{
    public class HeadControlGameplayData : MonoBehaviour
    {
        public HeadControlGameState GameState
        {
            get;
            set;
        }

        public int Score
        {
            get;
            set;
        }

        public int PerfectCount
        {
            get;
            set;
        }

        public int ChainCount
        {
            get;
            set;
        }

        public Timer BonusTimer
        {
            get;
            set;
        }

        public bool OnBonusTime
        {
            get { return BonusTimer.Active; }
        }

        public int PointsPerHit
        {
            // For example, bonus time with ChainCount 2 gives 3 points per hit.
            get { return OnBonusTime ? ChainCount + 1 : 1; }
        }
    }
}
