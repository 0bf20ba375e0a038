// The Gameplay scene, as its scene file would hold it: the Ball and both Players under one
// 0.01-scaled parent (their local numbers are 1/100 of a world unit), goals, walls and corners,
// the pause area, GameManager, the countdown and the match screen.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the Gameplay scene. Data and sounds come first because the ball, the GameManager
        /// and the screen all take them.
        /// </summary>
        public static void Gameplay()
        {
            Camera();
            GameplayData data = Obj("GameplayData").AddComponent<GameplayData>();
            GameObject soundsObject = Obj("GameplaySounds");
            GameplaySounds sounds = soundsObject.AddComponent<GameplaySounds>();
            sounds.ballKick1 = Audio(soundsObject);
            sounds.ballKick2 = Audio(soundsObject);
            sounds.ballKick3 = Audio(soundsObject);
            sounds.ballKick4 = Audio(soundsObject);
            sounds.goal = Audio(soundsObject);
            sounds.whistleStart = Audio(soundsObject);
            sounds.whistleFinish = Audio(soundsObject);
            GameObject fieldContainer = Obj("FieldContainer");

            Transform pitch = Obj("Pitch").transform;
            // Children of the pitch are scaled by 0.01. Player y 275 is 2.75 world units, the ball
            // radius 20 is 0.2, and a player radius 35 is 0.35.
            pitch.localScale = new Vector3(0.01f, 0.01f, 1f);
            // The players start at y ±2.75, inside the goal lines at ±4.15.
            data.TopPlayer = Puck("TopPlayer", pitch, FieldAreas.Top, 275);
            data.BottomPlayer = Puck("BottomPlayer", pitch, FieldAreas.Bottom, -275);
            GameObject ballObject = Obj("Ball", pitch).Tagged("Ball");
            Rigidbody2D ballBody = Body(ballObject);
            ballObject.AddComponent<CircleCollider2D>().radius = 20;
            Ball ball = ballObject.AddComponent<Ball>().Set("sounds", sounds).Set("gameplayData", data);
            GameObject ball3D = Obj("Ball3D", ballObject.transform);
            ball3D.AddComponent<MeshRenderer>();
            ball3D.AddComponent<Ball3DController>().Set("ballRigidBody", ballBody);

            // Goals, walls and corners are not under the pitch, so their numbers are world units.
            // The goal width 1.4 matches the gap between the end walls. Each end wall at x ±1.5
            // with width 1.6 spans 0.7 to 2.3, leaving -0.7 to 0.7 open.
            Collider("GoalTop", 0, 4.15f, 1.4f, 0.2f, "Goal").isTrigger = true;
            Collider("GoalBottom", 0, -4.15f, 1.4f, 0.2f, "Goal").isTrigger = true;
            // The side walls span y -4.25 to 4.25, reaching into the end walls at ±4.2, which are
            // 0.2 thick.
            Collider("WallLeft", -2.3f, 0, 0.2f, 8.5f, "Wall");
            Collider("WallRight", 2.3f, 0, 0.2f, 8.5f, "Wall");
            Collider("WallTopLeft", -1.5f, 4.2f, 1.6f, 0.2f, "Wall");
            Collider("WallTopRight", 1.5f, 4.2f, 1.6f, 0.2f, "Wall");
            Collider("WallBottomLeft", -1.5f, -4.2f, 1.6f, 0.2f, "Wall");
            Collider("WallBottomRight", 1.5f, -4.2f, 1.6f, 0.2f, "Wall");
            // Each 0.4 square at (±2.1, ±4) spans 1.9 to 2.3 and 3.8 to 4.2, filling the corner
            // where a side wall meets an end wall.
            Collider("CornerTopLeft", -2.1f, 4f, 0.4f, 0.4f, "Corner");
            Collider("CornerTopRight", 2.1f, 4f, 0.4f, 0.4f, "Corner");
            Collider("CornerBottomLeft", -2.1f, -4f, 0.4f, 0.4f, "Corner");
            Collider("CornerBottomRight", 2.1f, -4f, 0.4f, 0.4f, "Corner");
            // The pause area spans x 1.6 to 2.4 and y 3.5 to 4.3, overlapping the top right
            // corner. It is handed to the GameManager as its pauseCollider.
            BoxCollider2D pauseArea = Collider("PauseArea", 2f, 3.9f, 0.8f, 0.8f, "Untagged");

            // The players are read from the data here, so Puck must have filled them above.
            GameManager manager = Obj("GameManager").AddComponent<GameManager>().Set("gameplayData", data).Set("sounds", sounds)
                .Set("topPlayer", data.TopPlayer).Set("bottomPlayer", data.BottomPlayer).Set("ball", ball)
                .Set("fieldContainer", fieldContainer).Set("pauseCollider", pauseArea);

            GameObject canvas = Canvas();
            Text("lbl_countdown", canvas.transform).gameObject.AddComponent<Countdown>();
            GameplayUIManager ui = Obj("GameplayUIManager").AddComponent<GameplayUIManager>();
            ui.canvas = canvas.AddComponent<CanvasGroup>();
            ui.gameplayData = data;
            ui.topTeam = Text("lbl_top_team", canvas.transform);
            ui.topFlag = Image("img_top_flag", canvas.transform);
            ui.topScore = Text("lbl_top_score", canvas.transform);
            ui.bottomTeam = Text("lbl_bottom_team", canvas.transform);
            ui.bottomFlag = Image("img_bottom_flag", canvas.transform);
            ui.bottomScore = Text("lbl_bottom_score", canvas.transform);
            ui.clock = Text("lbl_clock", canvas.transform);
            ui.topPenalization = Text("lbl_penalization_top", canvas.transform);
            ui.bottomPenalization = Text("lbl_penalization_bottom", canvas.transform);
            ui.overlay = Image("overlay", canvas.transform);
            ui.message = Text("lbl_message", canvas.transform);
            ui.goal = Text("lbl_goal", canvas.transform);
            ui.pauseButton = Button("btn_pause", canvas.transform, ui.Pause);
            ui.pausePanel = UI("panel_pause", canvas.transform);
            ui.resumeLabel = Button("btn_resume", ui.pausePanel.transform, ui.Resume, "lbl_resume").GetComponentInChildren<Text>();
            ui.quitLabel = Button("btn_quit", ui.pausePanel.transform, ui.Quit, "lbl_quit").GetComponentInChildren<Text>();
            ui.goldenGoalPanel = UI("panel_golden_goal", canvas.transform);
            // The golden-goal button calls the GameManager directly, so the manager is built
            // before the screen.
            ui.goldenGoalLabel = Button("btn_golden_goal", ui.goldenGoalPanel.transform, manager.StartGoldGoal, "lbl_golden_goal").GetComponentInChildren<Text>();
            ui.gameOverPanel = UI("panel_game_over", canvas.transform);
            ui.gameOverScore = Text("lbl_game_over_score", ui.gameOverPanel.transform);
            ui.gameOverWinner = Text("lbl_game_over_winner", ui.gameOverPanel.transform);
            ui.continueLabel = Button("btn_continue", ui.gameOverPanel.transform, ui.Continue, "lbl_continue").GetComponentInChildren<Text>();
            // The screen's script wakes after the elements its Awake hides.
            WakeLast(ui.gameObject);
            Done();
        }

        private static Rigidbody2D Body(GameObject go)
        {
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            // Zero gravity keeps bodies on the flat field.
            body.gravityScale = 0f;
            return body;
        }

        /// <summary>
        /// Makes a player under the pitch at local (0, y), with a body, a 35-radius collider, a
        /// logo child and its controlled area.
        /// </summary>
        private static Player Puck(string name, Transform pitch, FieldAreas area, float y)
        {
            GameObject go = Obj(name, pitch).At(0, y).Tagged("Player");
            Body(go);
            go.AddComponent<CircleCollider2D>().radius = 35;
            Obj(name + "Logo", go.transform).AddComponent<SpriteRenderer>();
            return go.AddComponent<Player>().Set("controlledArea", area);
        }

        private static BoxCollider2D Collider(string name, float x, float y, float width, float height, string tag)
        {
            // These colliders have no Rigidbody2D of their own.
            BoxCollider2D box = Obj(name).At(x, y).Tagged(tag).AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            return box;
        }
    }
}
