/*
 * Plays the Head Control and Bounce Control minigames through HostTest commands. push and contact
 * simulate hits and collisions, and press at a screen point moves the player. The Head Control
 * tests follow the precision label, score, bonus-time chain multiplier and the best score saved in
 * kickups.data. The Bounce Control tests follow cone-group spawning and reuse, scroll speed, the
 * four-byte best score in bouncecontrol.data and the reports sent to Social. Timed states such as
 * bonus time depend on the waits between steps.
 */
using System.IO;
using System.Linq;
using MiniGames.HeadControl;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MinigameTests : HostTest
    {
        /// <summary>
        /// Goes from the main menu to the minigame menu and opens the game behind the given button,
        /// waiting one second after each click.
        /// </summary>
        private void OpenMinigame(string button)
        {
            ToMainMenu();
            Do("click btn_juggling", "wait 1", "click " + button, "wait 1");
        }

        /// <summary>
        /// Pushes the ball upward and reports its contact with Bun, which counts as one head hit.
        /// It returns the screen text so callers can read the precision and score labels.
        /// </summary>
        private string Hit()
        {
            return Screen(Do("push Ball 0 5", "contact Ball Bun"));
        }

        /// <summary>
        /// Looked up again on every read instead of being cached.
        /// </summary>
        private static HeadControlGameplayData HeadControlData { get { return Find<HeadControlGameplayData>("HeadControlGameplayData"); } }

        [Fact]
        public void HeadControlIsPlayedFromStartToGameOverAndBack()
        {
            OpenMinigame("btn_headcontrol");
            string screen = Do("show");
            Assert.Contains("lbl_title: Control de cabeza", screen);
            Assert.Contains("lbl_play: Jugar", screen);
            Assert.Contains("lbl_back: Volver", screen);

            Do("click btn_play", "wait 3.3");
            // After 3.3 s the ball's local y lies between 240 and 250. Pressing at x 290 puts Bun
            // at world x 0.5, and the ball starts to fall.
            Assert.InRange(Find<Transform>("Ball").localPosition.y, 240f, 250f);
            Do("press 290 427", "wait 0.5");
            Assert.True(Find<Transform>("Ball").localPosition.y < 250f);
            Assert.Equal(0.5f, Find<Transform>("Bun").position.x, 2);
            // A hit from that position is rated Genial and scores 1. It plays one of the four kick
            // sounds and the hit animation, which goes back to a looping idle within 0.4 s.
            screen = Hit();
            Assert.Contains("lbl_precision: Genial", screen);
            Assert.Contains("lbl_score: 1", screen);
            HeadControlSounds sounds = Find<HeadControlSounds>("HeadControlSounds");
            Assert.Contains(new[] { sounds.ballKick1, sounds.ballKick2, sounds.ballKick3, sounds.ballKick4 }, s => s.isPlaying);
            SkeletonAnimation bun = Find<SkeletonAnimation>("BunSkeleton");
            Assert.Equal("hit", bun.AnimationName);
            Do("wait 0.4");
            Assert.Equal("idle", bun.AnimationName);
            Assert.True(bun.loop);

            // Pressing at x 240 instead makes the next hit Perfecto.
            Do("press 240 427", "wait 0.5");
            Assert.Contains("lbl_precision: Perfecto", Hit());
            // Five Perfecto hits in a row, counting the one above, start bonus time. The ball
            // turns golden, the audio pitch becomes 1.1 and the chain shows x2, so the next hit
            // adds 2 and raises the score from 6 to 8.
            for (int i = 0; i < 3; i++) Hit();
            screen = Hit();
            Assert.Contains("BonusTimeChainCount: <color=#000000><size=17>x</size></color>2", screen);
            Assert.Equal("golden ball", Find<MeshRenderer>("Ball3D").material.name);
            Assert.Equal(1.1f, AudioManager.Instance.AudioSource.pitch, 3);
            Assert.Contains("lbl_score: 8", Hit());
            // Bonus time ends within 5.1 s. The plain ball material returns and the chain counter
            // disappears.
            Do("wait 5.1");
            Assert.Equal("ball", Find<MeshRenderer>("Ball3D").material.name);
            Assert.DoesNotContain("BonusTimeChainCount", Do("show"));

            // Touching GameOverDetector ends the run. With no saved best, 8 becomes the best: it
            // is written to kickups.data and reported to the kickups leaderboard.
            screen = Screen(Do("contact Ball GameOverDetector", "wait 1.5"));
            Assert.Contains("lbl_score_value: 8", screen);
            Assert.Contains("lbl_best_value: 8", screen);
            Assert.Equal("8", File.ReadAllText(Path.Combine(DataPath, "kickups.data")));
            Assert.Equal(8, Social.Scores["kickups"]);
            Assert.Contains("social: leaderboards [kickups 8]", Do("click btn_leaderboards"));
            Assert.Contains("\"name\":\"¡Di 8 toques en Control de cabeza!\"", Do("click btn_share"));

            // The first replay click shows the interstitial and leaves the results on screen. Only
            // the second click restarts play with the score at 0.
            Assert.Contains("interstitial-main shown", Do("click btn_replay", "wait 0.5"));
            Assert.Contains("lbl_score_value", Do("show"));
            Do("click btn_replay", "wait 0.5");
            Assert.Equal(HeadControlGameState.Playing, HeadControlData.GameState);
            Assert.Equal(0, HeadControlData.Score);
            Do("contact Ball GameOverDetector", "wait 1.5", "click btn_exit", "wait 0.6");
            Assert.Equal("Minigames", Scene);
        }

        [Fact]
        public void HeadControlScoresByBonusChainsAndANonPerfectHitOnlyBreaksTheChain()
        {
            // The saved best of 200 is above this run's 22, so the file must still read 200 at the
            // end.
            File.WriteAllText(Path.Combine(DataPath, "kickups.data"), "200");
            OpenMinigame("btn_headcontrol");
            Do("click btn_play", "wait 3.3", "press 240 427", "wait 0.5");
            // Five Perfecto hits score 1 each, reaching 5, and switch on bonus time. The sixth hit
            // adds 2 at x2 for 7 and starts a new perfect count at 1.
            for (int i = 0; i < 5; i++) Hit();
            Assert.Equal(5, HeadControlData.Score);
            Assert.True(HeadControlData.OnBonusTime);
            Hit();
            Assert.Equal(7, HeadControlData.Score);
            Assert.Equal(1, HeadControlData.PerfectCount);

            // A Genial hit during bonus time resets the perfect count to 0. It keeps bonus time
            // and x2, so it still adds 2, giving 9.
            Do("press 290 427", "wait 0.5");
            Assert.Contains("lbl_precision: Genial", Hit());
            Assert.Equal(0, HeadControlData.PerfectCount);
            Assert.True(HeadControlData.OnBonusTime);
            Assert.Equal(9, HeadControlData.Score);

            Do("press 240 427", "wait 0.5");
            // Five more Perfecto hits at x2 add 10 for 19 and raise the chain count to 2. The next
            // hit shows x3 and adds 3, giving 22.
            for (int i = 0; i < 5; i++) Hit();
            Assert.Equal(2, HeadControlData.ChainCount);
            Assert.Equal(19, HeadControlData.Score);
            Assert.Contains("BonusTimeChainCount: <color=#000000><size=17>x</size></color>3", Hit());
            Assert.Equal(22, HeadControlData.Score);

            // Ending the run keeps the saved 200 and reports the master achievement at 100.
            Do("contact Ball GameOverDetector", "wait 1");
            Assert.Equal("200", File.ReadAllText(Path.Combine(DataPath, "kickups.data")));
            Assert.Equal(100.0, Social.Achievements["master"]);
        }

        private static GameObject[] ConeGroups
        {
            // Picks spawned cone groups out of all world objects by their clone name.
            get { return World.AllObjects.Where(o => o.name == "BounceControlConeGroup(Clone)").ToArray(); }
        }

        [Fact]
        public void BounceControlIsPlayedFromTheFirstTapToGameOverAndBack()
        {
            OpenMinigame("btn_bouncecontrol");
            // Nothing spawns before the first tap: the start label is shown and no cone group
            // exists.
            Assert.Contains("lbl_start: Toca para empezar", Do("wait 2"));
            Assert.Empty(ConeGroups);

            string screen = Screen(Do("tap", "wait 2"));
            Assert.Contains("lbl_score: 0", screen);
            Assert.DoesNotContain("lbl_start", screen);
            // Groups move left about 3 units per second, so one second later the first group's x
            // has dropped by 3.
            GameObject first = ConeGroups.First();
            float x = first.transform.position.x;
            Do("wait 1");
            Assert.Equal(x - 3f, first.transform.position.x, 1);
            Do("wait 2");
            GameObject[] groups = ConeGroups;
            Assert.True(groups.Length >= 2);
            // The gap between the first two groups lies between 4.5 and 6.6 units.
            Assert.InRange(groups[1].transform.position.x - groups[0].transform.position.x, 4.5f, 6.6f);

            Rigidbody2D ball = Find<Rigidbody2D>("Ball");
            // Touching the wall sends the ball upward faster than 5, and after a tap its gravity
            // scale is 3.
            Do("contact Ball Wall");
            Assert.True(ball.velocity.y > 5f);
            Do("tap");
            Assert.Equal(3f, ball.gravityScale);

            // Passing ScoreDetector scores one cone, and DespawnDetector deactivates the first
            // group.
            Assert.Contains("lbl_score: 1", Screen(Do("contact Cone3 ScoreDetector")));
            Do("contact Cone1 DespawnDetector");
            Assert.False(first.activeSelf);
            int made = ConeGroups.Length;
            // Polls for up to 30 steps of 0.1 s, three seconds in all, until that same group is
            // active again. The unchanged group count shows it was reused instead of a new one
            // being made.
            for (int i = 0; i < 30 && !first.activeSelf; i++) Do("wait 0.1");
            Assert.True(first.activeSelf);
            Assert.Equal(made, ConeGroups.Length);

            // Hitting a cone loses the run: speed drops to 0, the lose sound plays, and no groups
            // are added during the 3 s before the results.
            Do("contact Ball Cone2", "wait 1.5");
            made = ConeGroups.Length;
            Assert.Equal(0f, Find<BounceControlSpeedManager>("BounceControlSpeedManager").CurrentSpeed);
            Assert.True(Find<BounceControlUIManager>("BounceControlUIManager").loseSound.isPlaying);
            screen = Screen(Do("wait 3"));
            Assert.Equal(made, ConeGroups.Length);
            Assert.Contains("lbl_score_value: 1", screen);
            Assert.Contains("lbl_best_value: 1", screen);
            // The best score is stored as four bytes, here 1 0 0 0 for a score of 1, and reported
            // to bounce_ball.
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, File.ReadAllBytes(Path.Combine(DataPath, "bouncecontrol.data")));
            Assert.Equal(1, Social.Scores["bounce_ball"]);
            Assert.Contains("social: leaderboards [bounce_ball 1]", Do("click btn_leaderboards"));
            Assert.Contains("\"name\":\"¡Salté 1 conos en Control de rebote!\"", Do("click btn_share"));

            // As in Head Control, the first restart click shows the interstitial. Only the second
            // returns to tap-to-start, with no cone group active.
            Assert.Contains("interstitial-main shown", Do("click btn_restart"));
            Assert.Contains("lbl_start: Toca para empezar", Screen(Do("click btn_restart")));
            Assert.DoesNotContain(ConeGroups, g => g.activeSelf);
            Do("tap", "wait 3", "contact Ball Cone1", "wait 1.5");
            // Replay is called directly on the UI manager. After it, speed is back to defaultSpeed
            // and every group is inactive.
            Find<BounceControlUIManager>("BounceControlUIManager").Replay();
            Do("wait 0.6");
            BounceControlSpeedManager speed = Find<BounceControlSpeedManager>("BounceControlSpeedManager");
            Assert.Equal(speed.defaultSpeed, speed.CurrentSpeed);
            Assert.DoesNotContain(ConeGroups, g => g.activeSelf);
            Do("tap", "wait 3", "contact Ball Cone1", "wait 1.5", "click btn_exit", "wait 0.6");
            Assert.Equal("Minigames", Scene);
        }

        [Fact]
        public void BounceControlBestOfSixtyUnlocksThePro()
        {
            // A best of 60 is saved before opening. A short losing run then reports the_pro at 100
            // and counts one minigame played.
            File.WriteAllBytes(Path.Combine(DataPath, "bouncecontrol.data"), new byte[] { 60, 0, 0, 0 });
            OpenMinigame("btn_bouncecontrol");
            Do("tap", "wait 3", "contact Ball Cone1");
            Assert.Equal(100.0, Social.Achievements["the_pro"]);
            Assert.Equal(1, GeneralGameData.Instance.MinigamesPlayed);
        }
    }
}
