/*
 * These tests play whole matches through the host's text commands. StartMatch goes from the main
 * menu through team, field and mode choice into Gameplay. Each test then waits, clicks, presses or
 * touches, and reports ball contacts by hand. It checks printed labels, positions, saved data, ads
 * and achievements. Waits are in seconds of game time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests : HostTest
    {
        /// <summary>Match setup from the main menu: field, ball and mode arrows clicked so often.</summary>
        private void StartMatch(int players, int fieldClicks = 0, int modeClicks = 0)
        {
            ToMainMenu();
            Do("click btn_match", "wait 2", "click btn_player_" + players, "click btn_team_ok");
            for (int i = 0; i < fieldClicks; i++) Do("click btn_field_after");
            for (int i = 0; i < modeClicks; i++) Do("click btn_mode_after");
            Do("click btn_ok", "wait 0.6");
            Assert.Equal("Gameplay", Scene);
        }

        private static Vector3 Local(string name)
        {
            // These are local coordinates under the parent. The ball checks use them, while the
            // puck checks use world positions.
            return Find<Transform>(name).localPosition;
        }

        [Fact]
        public void OnePlayerTimeMatchRunsBothHalvesAndCountsTheMatch()
        {
            // The data is saved to the file, because Start replaces Instance. With both cups won,
            // three field clicks are expected to reach the field counted by
            // Field20XXMatchesPlayed.
            GeneralGameData.Instance = new GeneralGameData { WonWorldCup = true, WonMexicanCup = true };
            GeneralGameData.Instance.Save();
            StartMatch(1, fieldClicks: 3);
            Assert.Contains("lbl_countdown: 3", Do("wait 1.2"));
            Vector3 cpuStart = Find<Transform>("TopPlayer").position;
            Assert.Contains("lbl_clock: 0:44", Screen(Do("wait 3.2")));
            Assert.NotEqual(cpuStart, Find<Transform>("TopPlayer").position);
            Do("press 240 200", "wait 1");
            Assert.InRange(Find<Transform>("BottomPlayer").position.y, -2.4f, -2.1f);

            // A ball reaching GoalTop scores for the bottom side, Mexico.
            string screen = Screen(Do("release", "contact Ball GoalTop"));
            Assert.Contains("lbl_goal: ¡Gol de México!", screen);
            Assert.Contains("lbl_bottom_score: 1", screen);
            Do("wait 1.6");
            Assert.Equal(new Vector3(0, 95, 0), Local("Ball"));

            Assert.Contains("ads: banner banner-top shown", Do("wait 42"));
            Assert.Contains("lbl_message: Medio tiempo", Screen(Do("wait 1")));
            string output = Do("wait 5");
            Assert.Contains("ads: banner banner-top hidden", output);
            Assert.Contains("lbl_clock: 0:44", Screen(output));
            Assert.Contains("lbl_message: Tiempo cumplido", Screen(Do("wait 45.4")));
            screen = Screen(Do("wait 1.5"));
            Assert.Contains("lbl_game_over_score: USA 0 - 1 MEX", screen);
            Assert.Contains("lbl_game_over_winner: ¡Gana México!", screen);

            // A new instance loaded from the file shows that the counts were written to disk, not
            // only held in memory.
            GeneralGameData.Instance = new GeneralGameData();
            GeneralGameData.Instance.Load();
            Assert.Equal(new[] { 1, 1, 1 }, new[] { GeneralGameData.Instance.TotalMatchesPlayed, GeneralGameData.Instance.MaxGoalsScored,
                GeneralGameData.Instance.Field20XXMatchesPlayed });
            Assert.Contains("ads: interstitial interstitial-main shown", Do("click btn_continue", "wait 0.6"));
            Assert.Equal("MainScreen", Scene);
        }

        [Fact]
        public void StallingInOneHalfCountsDownThenPutsTheBallBackInTheCentre()
        {
            StartMatch(1);
            Do("wait 4.2", "push Ball 0 -0.5");
            // The ball sits in the bottom half. At 1.8 s no countdown shows, by 2.1 s it shows 3,
            // and then it counts down once a second. While 1 shows, the ball is below -100 in
            // local y. One second later the countdown is gone and the ball is back at the centre.
            Assert.DoesNotContain("lbl_penalization", Do("wait 1.8"));
            Assert.Contains("lbl_penalization_bottom: 3", Screen(Do("wait 0.3")));
            Assert.Contains("lbl_penalization_bottom: 2", Screen(Do("wait 1")));
            Assert.Contains("lbl_penalization_bottom: 1", Screen(Do("wait 1")));
            Assert.True(Local("Ball").y < -100);
            Assert.DoesNotContain("lbl_penalization", Screen(Do("wait 1")));
            Assert.Equal(Vector3.zero, Local("Ball"));
        }

        [Fact]
        public void ATieAtTimeOverGoesToTheGoldenGoalPanelAndTheNextGoalEndsIt()
        {
            GeneralGameData.Instance = new GeneralGameData { GoldenMatchesFinished = 19 };
            GeneralGameData.Instance.Save();
            StartMatch(1);
            Do("wait 99.8");
            // With no goals, the 100.1 s of waiting run past time over with a tie, which leads to
            // the golden goal. MatchState stays Finished until the button is clicked.
            Assert.Contains("lbl_message: Gol de oro: el siguiente gol gana", Screen(Do("wait 0.3")));
            Assert.Contains("btn_golden_goal", Screen(Do("wait 1.5")));
            Assert.Equal(MatchState.Finished, Find<GameplayData>("GameplayData").MatchState);
            Do("click btn_golden_goal", "wait 3.6");
            Assert.Equal(MatchState.GoldGoal, Find<GameplayData>("GameplayData").MatchState);
            string screen = Screen(Do("contact Ball GoalBottom", "wait 2"));
            Assert.Contains("lbl_game_over_winner: ¡Gana Estados Unidos!", screen);
            // The count was saved at 19, and this golden match brings it to 20, with golden_goal
            // reported as 100.
            Assert.Equal(20, GeneralGameData.Instance.GoldenMatchesFinished);
            Assert.Equal(100.0, Social.Achievements["golden_goal"]);
        }

        [Fact]
        public void GoalsModeEndsAtOnceWhenASideReachesTheTarget()
        {
            StartMatch(1, modeClicks: 3);
            Assert.Contains("lbl_clock: 3", Screen(Do("wait 4.5")));
            // These goals leave USA 1 and Mexico 2, one short of the target of 3 shown on the
            // clock, so no game-over label shows yet.
            Do("contact Ball GoalBottom", "wait 2", "contact Ball GoalTop", "wait 2", "contact Ball GoalTop", "wait 2");
            Assert.DoesNotContain("lbl_game_over", Do("show"));
            string screen = Screen(Do("contact Ball GoalTop", "wait 2"));
            Assert.Contains("lbl_game_over_score: USA 1 - 3 MEX", screen);
            Assert.Equal(3, GeneralGameData.Instance.MaxGoalsScored);
        }

        [Fact]
        public void TwoPlayersMoveTheTopPuckByTouchAndTheBottomByMouse()
        {
            StartMatch(2, modeClicks: 3);
            // A touch at x 340 brings the top puck near x 1, and the mouse at x 140 brings the
            // bottom one near x -1.
            Do("wait 4.5", "touch 1 340 700", "wait 1", "press 140 200", "wait 1");
            Assert.InRange(Find<Transform>("TopPlayer").position.x, 0.9f, 1.1f);
            Assert.InRange(Find<Transform>("TopPlayer").position.y, 2.2f, 2.45f);
            Assert.InRange(Find<Transform>("BottomPlayer").position.x, -1.1f, -0.9f);
            Do("lift 1", "release");
            for (int i = 0; i < 3; i++) Do("contact Ball GoalTop", "wait 2");
            Assert.Equal(1, GeneralGameData.Instance.TwoPlayerMatchesPlayed);
        }

        [Fact]
        public void PauseStopsTheClockAndPenaltyUntilResumedAndQuitGoesToTheMenu()
        {
            StartMatch(1);
            Do("wait 4.2", "push Ball 0 -0.3", "wait 2.2", "click btn_pause");
            string screen = Screen(Do("wait 3"));
            // The countdown showed 3 at the pause. Three paused seconds leave it and the clock
            // unchanged, and one second after resuming it steps to 2.
            Assert.Contains("lbl_clock: 0:42", screen);
            Assert.Contains("lbl_penalization_bottom: 3", screen);
            Assert.Contains("lbl_penalization_bottom: 2", Screen(Do("click btn_resume", "wait 1")));
            Do("click btn_pause", "click btn_quit", "wait 0.6");
            Assert.Equal("MainScreen", Scene);
            Assert.Equal(1f, Time.timeScale);
        }
    
        [Fact]
        public void TheComputerAimsBesideABallInACornerBehindIt()
        {
            StartMatch(1);
            Do("wait 4.2");
            // The ball is placed by hand in the top-left corner behind the computer's puck before
            // the contact is reported.
            Find<Transform>("Ball").position = new Vector3(-2f, 3.9f, 0f);
            Do("contact Ball CornerTopLeft");
            Player cpu = Find<Player>("TopPlayer");
            Assert.IsType<ThreeStarController>(cpu.Controller);
            // The target is checked to three decimal places at (-1.5, 3.7), beside the ball at
            // (-2, 3.9) rather than on it.
            Assert.Equal(-1.5f, cpu.TargetPosition.x, 3);
            Assert.Equal(3.7f, cpu.TargetPosition.y, 3);
        }
    }
}
