// The TournamentScreen, HeadControl and BounceControl scenes, as their scene files would hold them.
using MiniGames.HeadControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the tournament screen: a camera, one canvas, and a TournamentScreenUIManager
        /// whose labels and buttons are all children of that canvas, with Play and ReturnToMain
        /// wired to the two buttons.
        /// </summary>
        public static void TournamentScreen()
        {
            Camera();
            GameObject canvas = Canvas();
            TournamentScreenUIManager ui = Obj("TournamentScreenUIManager").AddComponent<TournamentScreenUIManager>();
            ui.canvas = canvas.AddComponent<CanvasGroup>();
            ui.lbl_title = Text("lbl_title", canvas.transform);
            // There are three round labels and seven match labels, so the loop below must fill
            // exactly 3 + 4 + 2 + 1 slots.
            ui.lbl_rounds = new Text[3];
            ui.lbl_matches = new Text[7];
            // The slot counter runs across all rounds and is not reset inside the outer loop, so
            // each match label gets a distinct index.
            for (int r = 0, slot = 0; r < 3; r++)
            {
                ui.lbl_rounds[r] = Text("lbl_round_" + (r + 1), canvas.transform);
                // Round r gets 4 >> r matches: 4, 2 and 1. Round 1 fills lbl_match_1 to 4 (slots 0
                // to 3), round 2 fills lbl_match_5 and 6, and round 3 fills lbl_match_7 (slot 6).
                for (int m = 0; m < 4 >> r; m++, slot++) ui.lbl_matches[slot] = Text("lbl_match_" + (slot + 1), canvas.transform);
            }
            ui.lbl_result = Text("lbl_result", canvas.transform);
            ui.btn_play = Button("btn_play", canvas.transform, ui.Play, "txt_play");
            // The play label is read back from the button's child Text so the manager can change
            // the button's caption.
            ui.txt_play = ui.btn_play.GetComponentInChildren<Text>();
            ui.txt_back = Button("btn_back", canvas.transform, ui.ReturnToMain, "txt_back").GetComponentInChildren<Text>();
            Done();
        }

        /// <summary>
        /// Builds the HeadControl minigame. One HeadControlGameplayData instance is handed to the
        /// manager, music, ball, bun, UI manager and both indicators, so they all read and write
        /// the same state.
        /// </summary>
        public static void HeadControl()
        {
            Camera();
            HeadControlGameplayData data = Obj("HeadControlGameplayData").AddComponent<HeadControlGameplayData>();
            GameObject soundsObject = Obj("HeadControlSounds");
            // All seven sound sources sit on the same object and go to one HeadControlSounds,
            // which the manager and the ball both receive.
            HeadControlSounds sounds = soundsObject.AddComponent<HeadControlSounds>();
            sounds.ballKick1 = Audio(soundsObject);
            sounds.ballKick2 = Audio(soundsObject);
            sounds.ballKick3 = Audio(soundsObject);
            sounds.ballKick4 = Audio(soundsObject);
            sounds.perfectProgression = Audio(soundsObject);
            sounds.whistleStart = Audio(soundsObject);
            sounds.gameOver = Audio(soundsObject);
            // The game rules are set here: 5 for perfectsForChain and 5 seconds for
            // bonusTimeDuration.
            Obj("HeadControlGameManager").AddComponent<HeadControlGameManager>().Set("gameplayData", data).Set("sounds", sounds)
                .Set("perfectsForChain", 5).Set("bonusTimeDuration", 5f);
            Obj("HeadControlMusic").AddComponent<HeadControlMusic>().Set("musicClip", Assets.HeadControlMusic).Set("gameplayData", data);

            Transform container = Obj("BallContainer").transform;
            // The container's 0.01 scale shrinks its children to world units. The ball's local (0,
            // 250) becomes world (0, 2.5), and its collider radius of 30 becomes about 0.3.
            container.localScale = new Vector3(0.01f, 0.01f, 1f);
            GameObject ballObject = Obj("Ball", container).At(0, 250).Tagged("Ball");
            Rigidbody2D ballBody = ballObject.AddComponent<Rigidbody2D>();
            ballObject.AddComponent<CircleCollider2D>().radius = 30;
            // The ball receives velocity limits of 7 to 9 and gravity scale 1, plus the same data
            // and sounds as the manager.
            ballObject.AddComponent<HeadControlBall>().Set("gameplayData", data).Set("sounds", sounds)
                .Set("minVelocity", 7f).Set("maxVelocity", 9f).Set("gravityScale", 1f);
            // Ball3D is a child of the 2D ball, so it moves with it. It gets the ball's body and
            // both materials, and it starts out with the default one.
            GameObject ball3D = Obj("Ball3D", ballObject.transform);
            ball3D.AddComponent<MeshRenderer>().material = Assets.DefaultBall;
            ball3D.AddComponent<HeadControlBall3D>().Set("ballRigidBody", ballBody)
                .Set("defaultBallMaterial", Assets.DefaultBall).Set("goldBallMaterial", Assets.GoldenBall);

            GameObject bun = Obj("Bun").At(0, -3.4f).Tagged("Bun");
            // Zero gravity keeps the bun from falling from its place at y = -3.4.
            bun.AddComponent<Rigidbody2D>().gravityScale = 0f;
            bun.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
            Obj("BunSkeleton", bun.transform).AddComponent<SkeletonAnimation>().AnimationName = "idle";
            bun.AddComponent<HeadControlBun>().Set("gameplayData", data);
            // This trigger sits at y = -5, below the bun at -3.4.
            Obj("GameOverDetector").At(0, -5f).Tagged("GameOverDetector").AddComponent<BoxCollider2D>().isTrigger = true;
            BoxCollider2D precisionArea = Obj("PrecisionArea").At(0, 1f).AddComponent<BoxCollider2D>();
            // The precision area is centred at y = 1 with a size of 3 by 2, so it spans x -1.5 to
            // 1.5 and y 0 to 2. The precision indicator receives it as displayArea.
            precisionArea.size = new Vector2(3f, 2f);
            // This world-space sprite is passed to the bonus time indicator as its overlay.
            SpriteRenderer bonusOverlay = Obj("BonusOverlay").AddComponent<SpriteRenderer>();

            GameObject canvas = Canvas();
            // Countdown subscribes to "start countdown" in its Awake, so this label only shows
            // digits once that message is broadcast.
            Text("lbl_countdown", canvas.transform).gameObject.AddComponent<Countdown>();
            HeadControlUIManager ui = Obj("HeadControlUIManager").AddComponent<HeadControlUIManager>();
            ui.Set("canvas", canvas.AddComponent<CanvasGroup>()).Set("gameplayData", data).Set("score", Text("lbl_score", canvas.transform));
            GameObject start = UI("panel_start", canvas.transform);
            start.AddComponent<HeadControlStart>().Set("title", Text("lbl_title", start.transform))
                .Set("playButton", Button("btn_play", start.transform, ui.StartNewGame, "lbl_play"))
                .Set("backButton", Button("btn_back", start.transform, ui.ReturnToMinigamesMenu, "lbl_back"));
            // The shared game-over panel, with HeadControl's replay, leaderboard, exit and share
            // handlers.
            GameOverPanel(canvas.transform, "btn_replay", ui.Replay, ui.ShowLeaderboards, ui.ReturnToMinigamesMenu, ui.ShareToFacebook);

            Text precision = Text("lbl_precision", canvas.transform);
            // The precision label is fully transparent when it starts.
            precision.color = Color.clear;
            precision.gameObject.AddComponent<Outline>();
            precision.gameObject.AddComponent<HeadControlPrecisionIndicator>().Set("gameplayData", data).Set("displayArea", precisionArea);
            GameObject bonus = UI("BonusTimeIndicator", canvas.transform);
            bonus.AddComponent<HeadControlBonusTimeIndicator>().Set("gameplayData", data).Set("overlay", bonusOverlay);
            Text("BonusTimeChainCount", bonus.transform);
            // The bar mask is nested inside the bar background, which sits under the bonus
            // indicator. Only the mask gets an explicit size, 200 by 20.
            UI("BonusTimeBarMask", UI("BonusTimeBarBackground", bonus.transform).transform).GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 20f);
            Done();
        }

        /// <summary>
        /// Builds the BounceControl minigame: a speed manager with default speed 3, a cone-group
        /// template spawned from a point on the right, a ball above a wall, three detectors, and a
        /// manager and UI that share one gameplay data object.
        /// </summary>
        public static void BounceControl()
        {
            Camera();
            BounceControlGameplayData data = Obj("BounceControlGameplayData").AddComponent<BounceControlGameplayData>();
            BounceControlSpeedManager speed = Obj("BounceControlSpeedManager").AddComponent<BounceControlSpeedManager>();
            speed.defaultSpeed = 3f;

            // The cone group is a template that the PrefabGenerator below spawns copies of.
            // Gravity is 0 so spawned copies do not fall.
            GameObject group = World.CreateTemplate("BounceControlConeGroup");
            group.AddComponent<Rigidbody2D>().gravityScale = 0f;
            group.AddComponent<BounceControlConeGroup>();
            for (int i = 1; i <= 3; i++)
            {
                // Cones are placed 0.5 apart at x 0, 0.5 and 1.
                GameObject cone = Obj("Cone" + i, group.transform).At((i - 1) * 0.5f, 0).Tagged("Cone");
                PolygonCollider2D shape = cone.AddComponent<PolygonCollider2D>();
                // Each cone is a trigger triangle with a base 0.5 wide and a height of 0.5. With
                // 0.5 spacing, the bases touch edge to edge from x -0.25 to 1.25.
                shape.points = new[] { new Vector2(-0.25f, 0f), new Vector2(0.25f, 0f), new Vector2(0f, 0.5f) };
                shape.isTrigger = true;
                // Only Cone3 is flagged as the last cone of its group.
                cone.AddComponent<BounceControlCone>().IsLast = i == 3;
            }
            GameObject spawner = Obj("ConeSpawner").At(5.5f, -1.5f);
            // There is a single distance band, 150 to 250, with chance 1, so every spawn uses that
            // band.
            DistanceSpawnController distance = spawner.AddComponent<DistanceSpawnController>()
                .Set("distances", new[] { new DistanceSpawnController.Distance { min = 150f, max = 250f, chance = 1f } });
            // The generator registers itself with the SpawnController on this same spawner object
            // in its Awake.
            PrefabGenerator generator = spawner.AddComponent<PrefabGenerator>().Set("prefab", group);

            // The ball starts at (-2, 0), directly above the wall at (-2, -2), which is 2 wide.
            GameObject ballObject = Obj("Ball").At(-2f, 0f).Tagged("Ball");
            Rigidbody2D ballBody = ballObject.AddComponent<Rigidbody2D>();
            ballObject.AddComponent<CircleCollider2D>().radius = 0.3f;
            // The ball's sound source sits on the ball itself. It gets maxVelocity 6, gravity
            // scale 1 normally and 3 while bouncing.
            BounceControlBall ball = ballObject.AddComponent<BounceControlBall>().Set("ballBounceSound", Audio(ballObject)).Set("gameplayData", data)
                .Set("maxVelocity", 6f).Set("normalGravityScale", 1f).Set("bounceGravityScale", 3f);
            Obj("Ball3D", ballObject.transform).AddComponent<BounceControlBall3D>().Set("ballRigidBody", ballBody).Set("ball", ball);
            Obj("Wall").At(-2f, -2f).Tagged("Wall").AddComponent<BoxCollider2D>().size = new Vector2(2f, 0.2f);
            // The score detector is at x -2.5, just left of the ball's x. The despawn detector is
            // far to the left at -8. Both are at the spawner's height of -1.5.
            Obj("ScoreDetector").At(-2.5f, -1.5f).AddComponent<BoxCollider2D>().isTrigger = true;
            Obj("DespawnDetector").At(-8f, -1.5f).AddComponent<BoxCollider2D>().isTrigger = true;

            BounceControlGameManager manager = Obj("BounceControlGameManager").AddComponent<BounceControlGameManager>();
            // The manager gets the same generator, data, speed manager and spawn controller
            // created above.
            manager.coneGenerator = generator;
            manager.gameplayData = data;
            manager.speedManager = speed;
            manager.distanceSpawnController = distance;

            GameObject canvas = Canvas();
            BounceControlUIManager ui = Obj("BounceControlUIManager").AddComponent<BounceControlUIManager>();
            ui.canvas = canvas.AddComponent<CanvasGroup>();
            ui.gameplayData = data;
            ui.musicClip = Assets.BounceControlMusic;
            ui.loseSound = Audio(ui.gameObject);
            ui.startLabel = Text("lbl_start", canvas.transform);
            ui.scoreLabel = Text("lbl_score", canvas.transform);
            // The same game-over panel as HeadControl, but the restart button is named btn_restart
            // and wired to RestartNewGame.
            GameOverPanel(canvas.transform, "btn_restart", ui.RestartNewGame, ui.ShowLeaderboards, ui.ReturnToMinigamesMenu, ui.ShareToFacebook);
            Done();
        }

        /// <summary>The minigames' game-over panel (HeadControlGameOver), with its four buttons.</summary>
        private static void GameOverPanel(Transform canvas, string restartName, UnityAction restart, UnityAction leaderboards, UnityAction exit, UnityAction share)
        {
            // The panel carries a HeadControlGameOver component even in BounceControl, because
            // both minigames use this builder.
            GameObject panel = UI("panel_game_over", canvas);
            HeadControlGameOver gameOver = panel.AddComponent<HeadControlGameOver>();
            Text upper = Text("lbl_upper_title", panel.transform);
            Text lower = Text("lbl_lower_title", panel.transform);
            // The component receives a 0.2 show delay, the background, both titles with their
            // outlines, the best and score rows, and the images of three buttons.
            gameOver.Set("showdelay", 0.2f).Set("background", Image("img_background", panel.transform))
                .Set("upperTitle", upper).Set("upperTitleOutline", upper.gameObject.AddComponent<Outline>())
                .Set("lowerTitle", lower).Set("lowerTitleOutline", lower.gameObject.AddComponent<Outline>())
                .Set("pinkBar", Image("img_pink_bar", panel.transform)).Set("bestlabel", Text("lbl_best", panel.transform))
                .Set("bestValue", Text("lbl_best_value", panel.transform))
                .Set("blueBar", Image("img_blue_bar", panel.transform)).Set("scoreLabel", Text("lbl_score_title", panel.transform))
                .Set("scoreValue", Text("lbl_score_value", panel.transform))
                .Set("replayButtonImage", Button(restartName, panel.transform, restart).image)
                .Set("leaderboardsButtonImage", Button("btn_leaderboards", panel.transform, leaderboards).image)
                .Set("exitButtonImage", Button("btn_exit", panel.transform, exit).image);
            // The share button is wired to its handler only. It is not passed to
            // HeadControlGameOver, unlike the other three.
            Button("btn_share", panel.transform, share);
        }
    }
}
