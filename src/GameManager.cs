/*
 * Runs a single match. Awake wires the ball, message listeners, field, teams and timers, and Start
 * picks controllers and the game mode before a countdown opens the first half. While a half is in
 * play in a time mode, Update counts the clock down, checks for half time and full time, and feeds
 * two penalization timers. Most coordination goes through named Messenger broadcasts, so listener
 * strings here must match the strings other components send. Every end of half passes through
 * InterruptMatch, whose callback chooses the next phase: second half, golden goal, goal allocation
 * or game over.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    [SerializeField]
    private GameplayData gameplayData;
    [SerializeField]
    private GameplaySounds sounds;
    [SerializeField]
    private Player topPlayer;
    [SerializeField]
    private Player bottomPlayer;
    [SerializeField]
    private Ball ball;
    [SerializeField]
    private GameObject fieldContainer;
    [SerializeField]
    private BoxCollider2D pauseCollider;

    /// <summary>
    /// One controller of each kind is created in Awake and then reused. SetPlayerControllers only
    /// assigns these existing objects to the players.
    /// </summary>
    private MouseController mouseController;
    private TouchController topPlayerTouchController;
    private TouchController bottomPlayerTouchController;
    
    private FiveStarController fiveStarController;
    private FourStarController fourStarController;
    private ThreeStarController threeStarController;
    private TwoStarController twoStarController;


    /// <summary>
    /// While true, CheckTimeEvents does nothing, so the clock can sit at zero without ending the
    /// half until an unlock message arrives.
    /// </summary>
    private bool timeEventsLocked = false;

    /// <summary>
    /// When the ball enters a non-center area, a 2-second wait starts. A countdown of 3 one-second
    /// ticks follows, after which the ball is sent to the center. Entering another non-center area
    /// restarts the wait.
    /// </summary>
    private const float BeforePenalizationTime = 2f;
    private const int PenalizationTime = 3;
    private Timer beforePenalizationTimer;
    private Timer penalizationSecondTimer;
    private int penalizationRemainingSeconds = 0;



    // Unity functions
    private void Awake() {
        // Player
        ball.OnAreaEnter += this.OnBallAreaEnter;

        mouseController = new MouseController(ball, pauseCollider);
        topPlayerTouchController = new TouchController(ball, pauseCollider);
        bottomPlayerTouchController = new TouchController(ball, pauseCollider);

        fiveStarController = new FiveStarController(ball);
        fourStarController = new FourStarController(ball);
        threeStarController = new ThreeStarController(ball);
        twoStarController = new TwoStarController(ball);

        AddMessageListeners();

        SetField();
        // Teams are set in Awake so that TopPlayerTeam is ready when Start chooses the top
        // player's difficulty controller.
        SetTeams();

        InitializeTimers();
    }

    private void AddMessageListeners() {
        Messenger.AddListener<FieldAreas>("update score", this.UpdateScore);

        Messenger.AddListener("lock time events", this.LockTimeEvents);
        Messenger.AddListener("unlock time events", this.UnlockTimeEvents);

        Messenger.AddListener("pause", this.Pause);
        Messenger.AddListener("unpause", this.Unpause);

        Messenger.AddListener("cancel penz", this.CancelPenalization);
        Messenger.AddListener("reset penz", this.ResetPenalizationTime);

        Messenger.AddListener("save gen data", this.SaveGeneralData);
    }

    private void SetField() {
        // The loaded field object is parented under fieldContainer, and its local scale and
        // position are reset so it sits at the container's origin.
        GameObject fieldPrefab = GameData.Instance.LoadFieldPrefab(GameSettings.Instance.Field);

        fieldPrefab.transform.SetParent(fieldContainer.transform);
        fieldPrefab.transform.localScale = Vector3.one;
        fieldPrefab.transform.localPosition = Vector3.zero;
    }


    private void SetTeams() {
        // Player two's team goes on top and player one's on the bottom.
        gameplayData.TopPlayerTeam = GameData.Instance.Leagues[GameSettings.Instance.SelectedLeague].GetTeam(GameSettings.Instance.PlayerTwoTeam);
        gameplayData.BottomPlayerTeam = GameData.Instance.Leagues[GameSettings.Instance.SelectedLeague].GetTeam(GameSettings.Instance.PlayerOneTeam);

        topPlayer.SetLogo(gameplayData.TopPlayerTeam);
        bottomPlayer.SetLogo(gameplayData.BottomPlayerTeam);

        if (GameSettings.Instance.NumberPlayers == 2) {
            topPlayer.Flip();
        }
    }


    private void InitializeTimers() {
        // These timers advance only through the Update calls below, so they stand still outside an
        // active time-mode half.
        beforePenalizationTimer = new Timer(BeforePenalizationTime);
        beforePenalizationTimer.OnTrigger += BeforePenalizationTimer_OnTrigger;
        
        penalizationSecondTimer = new Timer(1f);
        penalizationSecondTimer.OnTrigger += PenalizationSecondTimer_OnTrigger;
    }


    private void SetVisibility(SpriteRenderer[] renderers, bool visible) {
        foreach (SpriteRenderer renderer in renderers) {
            // Null entries in the array are skipped.
            if (renderer != null) {
                renderer.enabled = visible;
            }
        }
    }

    private void Start() {
        StartNewMatch();
    }


    private void StartNewMatch() {
        // Order matters here. SetGameMode copies HalfTimeDuration into gameplayData, and ResetTime
        // reads that copy to fill the clock.
        SetPlayerControllers();
        SetGameMode();

        ResetTime();
        gameplayData.MatchState = MatchState.Countdown;
        gameplayData.OnGoldenGoal = false;

        // The countdown listener receives StartFirstHalf as the action to invoke when it finishes.
        Messenger.Broadcast("start countdown", (System.Action)StartFirstHalf, 1f);
    }


    private void SetPlayerControllers() {
        SetTopPlayerController();
        SetBottomPlayerController();
    }


    private void SetTopPlayerController() {
        // A tournament final always gets the five-star AI, ahead of the player-count checks.
        if (GameSettings.Instance.OnTournament && GameSettings.Instance.OnFinal) {
            topPlayer.Controller = fiveStarController;
        }
        else if (GameSettings.Instance.NumberPlayers == 1) {
            topPlayer.Controller = GetDificultyController(gameplayData.TopPlayerTeam);
        }
        else if (GameSettings.Instance.NumberPlayers == 2) {
            topPlayer.Controller = topPlayerTouchController;
        }
    }


    private void SetBottomPlayerController() {
        // The bottom player is always human: touch on mobile, mouse elsewhere.
        if (Application.isMobilePlatform) {
            bottomPlayer.Controller = bottomPlayerTouchController;
        }
        else {
            bottomPlayer.Controller = mouseController;
        }
    }


    private PlayerController GetDificultyController(Team team) {
        // Only star counts 2 to 5 map to a controller. Any other value returns null, and the top
        // player is then left without one.
        switch ((int)team.Stars) {
            case 2: return twoStarController;
            case 3: return threeStarController;
            case 4: return fourStarController;
            case 5: return fiveStarController;
            default: return null;
        }
    }


    
    private void SetGameMode() {
        GameType selectedMode = GameData.Instance.GameTypes[GameSettings.Instance.Mode];

        gameplayData.GameType = selectedMode;
        gameplayData.HalfTimeDuration = selectedMode.HalfTimeDuration;
    }


    
    private void StartFirstHalf() {
        // FirstHalf makes OnActiveMatch true, so Update starts running the clock from this point.
        gameplayData.MatchState = MatchState.FirstHalf;

         // Player
        Messenger.Broadcast("enab play");

		// UI
       	Messenger.Broadcast("enable pause");
    }

    private void StartSecondHalf() {
        gameplayData.MatchState = MatchState.SecondHalf;

        // Player
        Messenger.Broadcast("enab play");

        // UI
        Messenger.Broadcast("enable pause");
    }

    /// <summary>
    /// The countdown callback sets GoldGoal, which OnActiveMatch does not include. Update therefore
    /// runs neither the clock nor the penalization timers during golden goal. OnGoldenGoal is later
    /// counted by SaveGeneralData.
    /// </summary>
    public void StartGoldGoal() {
        Messenger.Broadcast("hide gld");

        // UI
        Messenger.Broadcast("overlay fade out", 0.5f);

        // Broadcast
        Messenger.Broadcast("start countdown", (System.Action)(() => {
            gameplayData.MatchState = MatchState.GoldGoal;
            gameplayData.OnGoldenGoal = true;

            // Player
            Messenger.Broadcast("enab play");

            // UI
            Messenger.Broadcast("enable pause");
        }), 0.5f);
    }


    private void ResetTime() {
        // The clock counts down from the full half.
        gameplayData.RemainingTime = gameplayData.HalfTimeDuration;
    }

    

    private void Update() {
        // Update match time
        if (gameplayData.OnActiveMatch && gameplayData.GameType.IsTimeMode) {
            // The clock is updated before the checks, so the frame that reaches zero also fires
            // the event.
            UpdateMatchTime();
            CheckTimeEvents();

            beforePenalizationTimer.Update(Time.deltaTime);
            penalizationSecondTimer.Update(Time.deltaTime);
        }
    }


    private void UpdateMatchTime() {
        // Clamping lands the clock on exactly 0, which the equality tests in GameplayData need.
        // For example, 0.01 left minus a 0.016 frame gives -0.006, which is clamped to 0.
        gameplayData.RemainingTime = Mathf.Clamp(gameplayData.RemainingTime - Time.deltaTime, 0, gameplayData.HalfTimeDuration);
    }

    private void CheckTimeEvents() {
        if (!timeEventsLocked) {
            if (gameplayData.FinishedFirstHalfTime) {
                // Changing MatchState first makes OnActiveMatch false, so Update stops calling
                // this method and the event fires only once.
                gameplayData.MatchState = MatchState.HalfTime;
                sounds.whistleStart.Play();
                InterruptMatch(LanguageManager.Instance.GetText(LanguageKeys.HalfTime), true,
                    () => {
                        ResetTime();
                        // The clock refills before the countdown starts, so the second half gets a
                        // full HalfTimeDuration.
                        Messenger.Broadcast("start countdown", (System.Action)StartSecondHalf, 0.5f);
                        HideBanner();
                    }
                );
            }
            else if (gameplayData.FinishedSecondHalfTime) {
                sounds.whistleFinish.Play();
                gameplayData.MatchState = MatchState.Finished;
                // A tied match in a tournament goes to a golden goal after two messages. Outside a
                // tournament it shows the goal-allocation screen. An untied match shows game over.
                if (gameplayData.IsTiedMatch) {
                    if (GameSettings.Instance.OnTournament) {
                        InterruptMatch(LanguageManager.Instance.GetText(LanguageKeys.TimeOver), false,
                            () => {
                                Messenger.Broadcast("show match message", LanguageManager.Instance.GetText(LanguageKeys.ScoreTied), (System.Action)(
                                    () => {
                                        Messenger.Broadcast("overlay fade out", 0.5f);
                                        StartGoldGoal();
                                        HideBanner();
                                    }
                                ));
                            }
                        );
                    }
                    else {
                        InterruptMatch(LanguageManager.Instance.GetText(LanguageKeys.AllocateRemainingGoals), false, () => Messenger.Broadcast("show gld"));
                    }
                }
                else {
                    InterruptMatch(LanguageManager.Instance.GetText(LanguageKeys.TimeOver), false, () => Messenger.Broadcast("show gover"));
                }
            }
        }
    }

    /// <summary>
    /// The sequence is: stop play, fade the overlay in, disable pause, cancel penalization, and
    /// show the banner. After 0.5 seconds the message appears, and its completion calls
    /// onInterruptionFinish. fadeOut only adds an overlay fade-out before that callback.
    /// </summary>
    private void InterruptMatch(string message, bool fadeOut, System.Action onInterruptionFinish) {
        StopPlayersAndBall();
        Messenger.Broadcast("overlay fade in", 1f);
        Messenger.Broadcast("disable pause");
        // This class listens for this message itself, so the broadcast reaches CancelPenalization.
        Messenger.Broadcast("cancel penz");
        ShowBanner();

        // Run after
        TimeUtilities.RunAfter(0.5f, () => {
            Messenger.Broadcast("show match message", message, (System.Action)(() => {
                if (fadeOut) {
                    Messenger.Broadcast("overlay fade out", 0.5f);
                }
                onInterruptionFinish();
            }));
        });
    }

    private void StopPlayersAndBall() {
        Messenger.Broadcast("stop ball");
        Messenger.Broadcast("disbl play");
    }


    private void OnBallAreaEnter(FieldAreas newArea) {
        // Only non-center entries restart the wait. Entering Center leaves any running timer
        // untouched.
        if (newArea != FieldAreas.Center) {
            ResetPenalizationTime();
        }
    }

    private void ResetPenalizationTime() {
        if (gameplayData.GameType.IsTimeMode) {
            CancelPenalization();
            beforePenalizationTimer.Start();
        }
    }
    
    private void BeforePenalizationTimer_OnTrigger( ) {
        EnterPenalizationTime();
    }

    private void EnterPenalizationTime() {
        if (gameplayData.GameType.IsTimeMode) {
            // For example, the count starts at 3 and the ticks show 2, 1 and 0, with Penalize at
            // 0. That comes to five seconds after the last non-center entry.
            penalizationRemainingSeconds = PenalizationTime;
            penalizationSecondTimer.Start();
            Messenger.Broadcast("show penz", ball.CurrentArea);
            Messenger.Broadcast("update penz", penalizationRemainingSeconds);
        }
    }

    private void PenalizationSecondTimer_OnTrigger() {
        penalizationRemainingSeconds--;

        Messenger.Broadcast("update penz", penalizationRemainingSeconds);

        if (penalizationRemainingSeconds <= 0) {
            Penalize();
        }
        else {
            // The timer is restarted after each tick until the count reaches zero.
            penalizationSecondTimer.Start();
        }
    }

    private void Penalize() {
        if (gameplayData.GameType.IsTimeMode) {
            Messenger.Broadcast("ball center");
            Messenger.Broadcast("hide penz");
            sounds.whistleStart.Play();
        }
    }
    
    private void CancelPenalization() {
        if (gameplayData.GameType.IsTimeMode) {
            beforePenalizationTimer.Stop();
            penalizationSecondTimer.Stop();
            Messenger.Broadcast("hide penz");
        }
    }
    
    private void UpdateScore(FieldAreas goalArea) {
        // A ball entering the Top goal scores for the bottom player and the reverse. Other areas
        // change nothing.
        if (goalArea == FieldAreas.Top) {
            gameplayData.BottomPlayerScore++;
        }
        else if (goalArea == FieldAreas.Bottom) {
            gameplayData.TopPlayerScore++;
        }
    }

    private void LockTimeEvents() {
        timeEventsLocked = true;
    }

    private void UnlockTimeEvents() {
        timeEventsLocked = false;
    }
    
    private void Pause() {
        // A time scale of 0 also makes Time.deltaTime zero, which freezes the clock and timers in
        // Update.
        Time.timeScale = 0f;
    }

    private void Unpause() {
        Time.timeScale = 1f;
    }

    private void ShowBanner() {
        // Banners are shown and hidden only in single-player matches.
        if ( GameSettings.Instance.NumberPlayers == 1 ) {
            AdManager.Instance.ShowBanner("top");
        }
    }

    private void HideBanner() {
        if (GameSettings.Instance.NumberPlayers == 1) {
            AdManager.Instance.HideBanner("top");
        }
    }

    private void SaveGeneralData() {
        if( GameSettings.Instance.NumberPlayers == 1 ) {
            // In single player, only the bottom (human) score is kept as a best.
            GeneralGameData.Instance.MaxGoalsScored = Mathf.Max(gameplayData.BottomPlayerScore, GeneralGameData.Instance.MaxGoalsScored);
        }
        else if( GameSettings.Instance.NumberPlayers == 2 ) {
            GeneralGameData.Instance.TwoPlayerMatchesPlayed++;
        }

        GeneralGameData.Instance.TotalMatchesPlayed++;

        if (string.Compare(GameData.Instance.Fields[GameSettings.Instance.Field].File, "cancha_espacio") == 0) {
            GeneralGameData.Instance.Field20XXMatchesPlayed++;
        }

        if (gameplayData.OnGoldenGoal) {
            GeneralGameData.Instance.GoldenMatchesFinished++;
        }

        // The data is saved before the achievement check. Once 20 golden matches are reached, the
        // unlock is requested again after every later save.
        GeneralGameData.Instance.Save();

        // Achievements
        if ( GeneralGameData.Instance.GoldenMatchesFinished >= 20 ) {
            SocialManager.Instance.UnlockAchievement("golden_goal", false);
        }
    }

}
