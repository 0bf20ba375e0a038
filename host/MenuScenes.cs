// The Splash, MainScreen and Minigames scenes, as their scene files would hold them.
using System.Collections.Generic;
using GoogleMobileAds.Api;
using MiniGames;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The names must match those passed to LoadScene. The Driver starts with "Splash".
        /// </summary>
        public static void RegisterAll()
        {
            World.RegisterScene("Splash", Splash);
            World.RegisterScene("MainScreen", MainScreen);
            World.RegisterScene("Minigames", Minigames);
            World.RegisterScene("Gameplay", Gameplay);
            World.RegisterScene("TournamentScreen", TournamentScreen);
            World.RegisterScene("HeadControl", HeadControl);
            World.RegisterScene("BounceControl", BounceControl);
        }

        /// <summary>
        /// The ad, audio and PreserveMessenger objects are created only in this scene.
        /// </summary>
        public static void Splash()
        {
            Camera();
            Obj("PreserveMessenger").AddComponent<PreserveMessenger>();
            // Two banners are 320×50, one at the top and one at the bottom. The horizontal one is
            // 468×60. There is one interstitial, named "main".
            Obj("AdManager").AddComponent<AdManager>()
                .Set("androidBanners", new List<BannerUnit> {
                    new BannerUnit { name = "bottom", id = "banner-bottom", width = 320, height = 50, position = AdPosition.Bottom },
                    new BannerUnit { name = "top", id = "banner-top", width = 320, height = 50, position = AdPosition.Top },
                    new BannerUnit { name = "bottom horizontal", id = "banner-bottom-horizontal", width = 468, height = 60, position = AdPosition.Bottom } })
                .Set("androidInterstitials", new List<InterstitialUnit> { new InterstitialUnit { name = "main", id = "interstitial-main" } });
            Obj("AudioManager").AddComponent<AudioManager>();

            Transform canvas = Canvas().transform;
            // The manager is created before the popup buttons, because their actions are its
            // methods. Its fields are filled afterwards by name.
            SplashUIManager splash = Obj("SplashUIManager").AddComponent<SplashUIManager>();
            Text startLabel = Text("lbl_start", canvas);
            Image popup = Image("popup", canvas);
            // Both popup buttons are children of the popup, so while the popup is inactive they
            // are neither listed nor clickable.
            Button("btn_close_popup", popup.transform, splash.ClosePopup);
            Button("btn_popup_link", popup.transform, splash.OpenPopupLink);
            splash.Set("startLabel", startLabel).Set("clickSound", Audio(splash.gameObject)).Set("popup", popup.gameObject)
                .Set("popupImage", popup).Set("englishPopup", Assets.EnglishPopup);
            Done();
        }

        /// <summary>
        /// Builds the main menu and its panels, wiring each panel's buttons to the manager that
        /// owns that panel.
        /// </summary>
        public static void MainScreen()
        {
            Camera();
            MainScreenSprites sprites = Obj("MainScreenSprites").AddComponent<MainScreenSprites>();
            GameObject canvas = Canvas();
            MainUIManager main = Obj("MainUIManager").AddComponent<MainUIManager>();
            main.musicClip = Assets.MenuMusic;
            main.canvasGroup = canvas.AddComponent<CanvasGroup>();
            main.overlay = Image("overlay", canvas.transform);
            main.img_header = Image("img_header", canvas.transform);

            main.panel_menu = (RectTransform)Image("panel_menu", canvas.transform).transform;
            // These panels exist before the menu buttons, because the buttons' actions capture
            // them.
            RectTransform panel_player = Panel("panel_player", canvas);
            RectTransform panel_tournament = Panel("panel_tournament", canvas);
            RectTransform panel_unlocked = Panel("panel_unlocked", canvas);
            // Tournament, match and unlocks close the menu and open their own panel. Juggling and
            // achievements call the main manager directly.
            main.btn_tournament = Button("btn_tournament", main.panel_menu, () => main.ClosePanelMenu(panel_tournament), "txt_tournament");
            main.btn_match = Button("btn_match", main.panel_menu, () => main.ClosePanelMenu(panel_player), "txt_match");
            main.btn_juggling = Button("btn_juggling", main.panel_menu, main.GoToMinigames, "txt_juggling");
            main.btn_unlocks = Button("btn_unlocks", main.panel_menu, () => main.ClosePanelMenu(panel_unlocked));
            main.btn_achievements = Button("btn_achievements", main.panel_menu, main.ShowAchievements);
            // The label fields are the text child each button was created with. Unlocks and
            // achievements have none.
            main.txt_tournament = main.btn_tournament.GetComponentInChildren<Text>();
            main.txt_match = main.btn_match.GetComponentInChildren<Text>();
            main.txt_juggling = main.btn_juggling.GetComponentInChildren<Text>();

            main.panel_options = (RectTransform)UI("panel_options", canvas.transform).transform;
            main.btn_settings = Button("btn_settings", main.panel_options, main.OpenSettings);
            main.btn_credits = Button("btn_credits", main.panel_options, main.OpenCredits);
            main.panel_settings = (RectTransform)UI("panel_settings", canvas.transform).transform;
            // Starting at x = 70 puts the panel outside the camera view. Its texts and buttons
            // stay unlisted and unclickable until it is moved in.
            main.panel_settings.position = new Vector3(70f, 0f, 0f);
            // A click flips the toggle, and the flip calls ToggleMute or ChangeLanguage.
            main.muteToggle = Toggle("muteToggle", main.panel_settings, main.ToggleMute);
            main.languageToggle = Toggle("languageToggle", main.panel_settings, main.ChangeLanguage);
            Button("btn_close_settings", main.panel_settings, main.CloseSettings);
            main.panel_credits = (RectTransform)UI("panel_credits", canvas.transform).transform;
            main.panel_credits.position = new Vector3(70f, 0f, 0f);
            main.lbl_title_art = Text("lbl_title_art", main.panel_credits);
            main.lbl_title_programming = Text("lbl_title_programming", main.panel_credits);
            main.lbl_title_uiProgramming = Text("lbl_title_uiProgramming", main.panel_credits);
            main.lbl_title_music = Text("lbl_title_music", main.panel_credits);
            main.lbl_title_sounds = Text("lbl_title_sounds", main.panel_credits);
            Button("btn_close_credits", main.panel_credits, main.CloseCredits);

            // Player count
            PlayerUIManager players = panel_player.gameObject.AddComponent<PlayerUIManager>();
            // The team panel is declared before the player buttons, because their actions capture
            // it.
            RectTransform panel_team = Panel("panel_team", canvas);
            TeamUIManager team = panel_team.gameObject.AddComponent<TeamUIManager>();
            // The argument is the player count, 1 or 2.
            players.btn_player_1 = Button("btn_player_1", panel_player, () => ChoosePlayers(main, players, team, 1), "txt_player_1");
            players.btn_player_2 = Button("btn_player_2", panel_player, () => ChoosePlayers(main, players, team, 2), "txt_player_2");
            players.txt_player_1 = players.btn_player_1.GetComponentInChildren<Text>();
            players.txt_player_2 = players.btn_player_2.GetComponentInChildren<Text>();
            BackButton("btn_player_back", main, panel_player);

            // Teams
            RectTransform panel_adjustment = Panel("panel_adjustment_game", canvas);
            team.sprites = sprites;
            team.lbl_league_selection = Text("lbl_league_selection", panel_team);
            team.btn_league_before = Button("btn_league_before", panel_team, team.SelectPreviousLeague);
            team.btn_league_after = Button("btn_league_after", panel_team, team.SelectNextLeague);
            team.lbl_team_player1 = Text("lbl_team_player1", panel_team);
            team.img_team_player1 = Image("img_team_player1", panel_team);
            // The argument picks which player's team changes, 1 or 2.
            team.btn_team_player1_before = Button("btn_team_player1_before", panel_team, () => team.SelectPreviousTeam(1));
            team.btn_team_player1_after = Button("btn_team_player1_after", panel_team, () => team.SelectNextTeam(1));
            team.lbl_team1_name = Text("lbl_team1_name", panel_team);
            team.img_player1_start1 = Image("img_player1_start1", panel_team);
            team.img_player1_start2 = Image("img_player1_start2", panel_team);
            team.img_player1_start3 = Image("img_player1_start3", panel_team);
            team.img_player1_start4 = Image("img_player1_start4", panel_team);
            team.img_player1_start5 = Image("img_player1_start5", panel_team);
            team.lbl_team_player2 = Text("lbl_team_player2", panel_team);
            team.img_team_player2 = Image("img_team_player2", panel_team);
            team.btn_team_player2_before = Button("btn_team_player2_before", panel_team, () => team.SelectPreviousTeam(2));
            team.btn_team_player2_after = Button("btn_team_player2_after", panel_team, () => team.SelectNextTeam(2));
            team.lbl_team2_name = Text("lbl_team2_name", panel_team);
            team.img_player2_start1 = Image("img_player2_start1", panel_team);
            team.img_player2_start2 = Image("img_player2_start2", panel_team);
            team.img_player2_start3 = Image("img_player2_start3", panel_team);
            team.img_player2_start4 = Image("img_player2_start4", panel_team);
            team.img_player2_start5 = Image("img_player2_start5", panel_team);
            // The teams are saved before this panel closes, and the adjustment panel opens next.
            Button("btn_team_ok", panel_team, () => { team.Save(); main.ClosePanelGeneric(panel_team); main.OpenPanelGeneric(panel_adjustment); });
            BackButton("btn_team_back", main, panel_team);

            // Field, ball and mode
            AdjustmentGameUIManager adjustment = panel_adjustment.gameObject.AddComponent<AdjustmentGameUIManager>();
            adjustment.sprites = sprites;
            adjustment.img_message = Image("img_message", panel_adjustment);
            adjustment.lbl_message = Text("lbl_message", panel_adjustment);
            adjustment.lbl_field_title = Text("lbl_field_title", panel_adjustment);
            adjustment.img_field = Image("img_field", panel_adjustment);
            adjustment.img_lock_field = Image("img_lock_field", panel_adjustment);
            // The argument picks the row: 1 is the field, 2 the ball, 3 the mode.
            adjustment.btn_field_before = Button("btn_field_before", panel_adjustment, () => adjustment.SelectPrevious(1));
            adjustment.btn_field_after = Button("btn_field_after", panel_adjustment, () => adjustment.SelectNext(1));
            adjustment.lbl_field_name = Text("lbl_field_name", panel_adjustment);
            adjustment.lbl_ball_title = Text("lbl_ball_title", panel_adjustment);
            adjustment.img_ball = Image("img_ball", panel_adjustment);
            adjustment.img_lock_ball = Image("img_lock_ball", panel_adjustment);
            adjustment.btn_ball_before = Button("btn_ball_before", panel_adjustment, () => adjustment.SelectPrevious(2));
            adjustment.btn_ball_after = Button("btn_ball_after", panel_adjustment, () => adjustment.SelectNext(2));
            adjustment.lbl_ball_name = Text("lbl_ball_name", panel_adjustment);
            adjustment.lbl_mode_title = Text("lbl_mode_title", panel_adjustment);
            adjustment.lbl_mode_name = Text("lbl_mode_name", panel_adjustment);
            adjustment.btn_mode_before = Button("btn_mode_before", panel_adjustment, () => adjustment.SelectPrevious(3));
            adjustment.btn_mode_after = Button("btn_mode_after", panel_adjustment, () => adjustment.SelectNext(3));
            // The choices are saved before the scene change starts.
            adjustment.btn_ok = Button("btn_ok", panel_adjustment, () => { adjustment.Save(); adjustment.GoToGameplayScreen(); });
            BackButton("btn_adjustment_back", main, panel_adjustment);

            // Tournament
            TournamentUIManager tournament = panel_tournament.gameObject.AddComponent<TournamentUIManager>();
            tournament.sprites = sprites;
            tournament.lbl_league_selection = Text("lbl_league_selection", panel_tournament);
            tournament.btn_league_before = Button("btn_league_before", panel_tournament, tournament.SelectPreviousLeague);
            tournament.btn_league_after = Button("btn_league_after", panel_tournament, tournament.SelectNextLeague);
            tournament.lbl_title_team = Text("lbl_title_team", panel_tournament);
            tournament.img_team = Image("img_team", panel_tournament);
            tournament.btn_team_before = Button("btn_team_before", panel_tournament, tournament.SelectPreviousTeam);
            tournament.btn_team_after = Button("btn_team_after", panel_tournament, tournament.SelectNextTeam);
            tournament.lbl_name_team = Text("lbl_name_team", panel_tournament);
            tournament.img_team_start1 = Image("img_team_start1", panel_tournament);
            tournament.img_team_start2 = Image("img_team_start2", panel_tournament);
            tournament.img_team_start3 = Image("img_team_start3", panel_tournament);
            tournament.img_team_start4 = Image("img_team_start4", panel_tournament);
            tournament.img_team_start5 = Image("img_team_start5", panel_tournament);
            // The selection is saved before leaving for the tournament.
            Button("btn_tournament_ok", panel_tournament, () => { tournament.Save(); tournament.GoToTournament(); });
            BackButton("btn_tournament_back", main, panel_tournament);

            // Unlocks
            UnlockedUIManager unlocked = panel_unlocked.gameObject.AddComponent<UnlockedUIManager>();
            unlocked.sprites = sprites;
            unlocked.sprite_btn_on = Assets.TabOn;
            unlocked.sprite_btn_off = Assets.TabOff;
            unlocked.sprite_unlocked = Assets.Unlocked;
            unlocked.sprite_locked = Assets.Locked;
            unlocked.btn_fields = Button("btn_fields", panel_unlocked, unlocked.ActivePanelFields, "txt_fields");
            unlocked.btn_balls = Button("btn_balls", panel_unlocked, unlocked.ActivePanelBalls, "txt_balls");
            unlocked.txt_fields = unlocked.btn_fields.GetComponentInChildren<Text>();
            unlocked.txt_balls = unlocked.btn_balls.GetComponentInChildren<Text>();
            unlocked.panel_fields = (RectTransform)Image("panel_fields", panel_unlocked).transform;
            unlocked.panel_balls = (RectTransform)Image("panel_balls", panel_unlocked).transform;
            // There are 5 field slots and 8 ball slots. Each slot has a logo, a name, a condition
            // text and a lock image.
            Slots(unlocked.panel_fields, "field", 5, out unlocked.logoFields, out unlocked.nameFields, out unlocked.descriptionFields, out unlocked.unlockedFields);
            Slots(unlocked.panel_balls, "ball", 8, out unlocked.logoBalls, out unlocked.nameBalls, out unlocked.descriptionBalls, out unlocked.unlockedBalls);
            BackButton("btn_unlocked_back", main, panel_unlocked);
            Done();
        }

        /// <summary>
        /// A panel is an Image on the canvas, returned as its RectTransform.
        /// </summary>
        private static RectTransform Panel(string name, GameObject canvas)
        {
            return (RectTransform)Image(name, canvas.transform).transform;
        }

        /// <summary>
        /// Every back button closes its own panel and replays the menu's intro animation.
        /// </summary>
        private static void BackButton(string name, MainUIManager main, RectTransform panel)
        {
            Button(name, panel, () => { main.ClosePanelGeneric(panel); main.ShowIntroAnimation(); });
        }

        /// <summary>
        /// The count is saved before the panels swap. The team texts are set only after the team
        /// panel is open.
        /// </summary>
        private static void ChoosePlayers(MainUIManager main, PlayerUIManager players, TeamUIManager team, int count)
        {
            players.Save(count);
            main.ClosePanelGeneric((RectTransform)players.transform);
            main.OpenPanelGeneric((RectTransform)team.transform);
            team.SetTeamsText();
        }

        /// <summary>
        /// Names count from 1 while the arrays count from 0. For kind "ball", i = 0 gives
        /// img_ball_1, lbl_ball_name_1, lbl_ball_condition_1 and img_ball_lock_1.
        /// </summary>
        private static void Slots(RectTransform panel, string kind, int count, out Image[] logos, out Text[] names, out Text[] descriptions, out Image[] locks)
        {
            logos = new Image[count];
            names = new Text[count];
            descriptions = new Text[count];
            locks = new Image[count];
            for (int i = 0; i < count; i++)
            {
                logos[i] = Image("img_" + kind + "_" + (i + 1), panel);
                names[i] = Text("lbl_" + kind + "_name_" + (i + 1), panel);
                descriptions[i] = Text("lbl_" + kind + "_condition_" + (i + 1), panel);
                locks[i] = Image("img_" + kind + "_lock_" + (i + 1), panel);
            }
        }

        public static void Minigames()
        {
            Camera();
            GameObject canvas = Canvas();
            MinigamesUIManager minigames = Obj("MinigamesUIManager").AddComponent<MinigamesUIManager>();
            // These fields are set by name. The other two buttons are not stored on the manager.
            minigames.Set("musicClip", Assets.MenuMusic).Set("canvas", canvas.AddComponent<CanvasGroup>())
                .Set("headControlButton", Button("btn_headcontrol", canvas.transform, minigames.GoToHeadControl, "txt_headcontrol"))
                .Set("bounceControlButton", Button("btn_bouncecontrol", canvas.transform, minigames.GoToBounceControl, "txt_bouncecontrol"));
            Button("btn_zombimbazo", canvas.transform, minigames.GoToZombimbazo);
            Button("btn_back", canvas.transform, minigames.ReturnToMain);
            Done();
        }
    }
}
