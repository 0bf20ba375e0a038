/*
 * Holds the current match's shared state: teams, scores, game type, phase and clock. Derived
 * properties turn that state into the checks GameManager makes each frame, such as whether a half
 * is in play, whether a half has run out, whether the score is tied, and whether a goal target is
 * reached.
 */
using UnityEngine;

public class GameplayData : MonoBehaviour {
    
    public Player TopPlayer;
    public Player BottomPlayer;

    public Team TopPlayerTeam { get; set; }
    public Team BottomPlayerTeam { get; set; }
    

    public int TopPlayerScore { get; set; }
    public int BottomPlayerScore { get; set; }
    

    public GameType GameType { get; set; }


    public MatchState MatchState { get; set; }
    public bool OnGoldenGoal { get; set; }


    public int HalfTimeDuration { get; set; }
    public float RemainingTime { get; set; }
    

    public bool TopPlayerIsHuman {
        get {
            // Either human controller type gives true. The star AI controllers and a null
            // controller give false.
            return (TopPlayer.Controller is TouchController ||
                    TopPlayer.Controller is MouseController);
        }
    }

    public bool OnActiveMatch {
        get {
            // Only the two halves count as active, so countdowns, half time, golden goal and the
            // finished state leave the clock stopped.
            return MatchState == MatchState.FirstHalf ||
                    MatchState == MatchState.SecondHalf;
        }
    }


    public int RemainingMinutes {
        get {
            // 125.7 seconds left gives 2 minutes.
            return Mathf.FloorToInt(RemainingTime / 60);
        }
    }

    public int RemainingSeconds {
        get {
            // For example, 125.7 seconds minus 120 gives 5.7, which floors to 5, displayed as
            // 2:05.
            return Mathf.FloorToInt(RemainingTime - (RemainingMinutes * 60));
        }
    }


    public bool IsTiedMatch {
        get {
            return TopPlayerScore == BottomPlayerScore;
        }
    }

    public bool FinishedFirstHalfTime {
        get {
            // The exact comparison with 0 works because GameManager clamps the clock at 0.
            return (MatchState == MatchState.FirstHalf) &&
            RemainingTime == 0;
        }
    }
   
    public bool FinishedSecondHalfTime {
        get {
            return (MatchState == MatchState.SecondHalf) && 
            RemainingTime == 0;
        }
    }

    public bool ScoredTotalGoals {
        get {
            // A TargetGoals of 0 or less disables the target. With a target of 5, a score of 5 to
            // 3 returns true.
            return ((GameType.TargetGoals > 0) &&
                    ((BottomPlayerScore >= GameType.TargetGoals) ||
                    (TopPlayerScore >= GameType.TargetGoals)));
        }
    }

}
