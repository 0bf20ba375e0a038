/*
 * Drives the splash screen, main menu, settings, credits, match and tournament setup, unlocks
 * screen and minigame menu through the HostTest harness. Each test sends command strings such as
 * click, tap and wait to Do. It then checks the returned text, the current Scene, files under
 * DataPath and the GameSettings and TournamentManager singletons. Some tests write save data
 * before Start or ToMainMenu so the game reads it on launch. Later steps count on earlier waits in
 * the same test having let screen transitions finish.
 */
using System.IO;
using System.Linq;
using MiniGames.HeadControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : HostTest
    {
        [Fact]
        public void SplashLoadsDataAndGoesToTheMenuOnlyAfterThePopup()
        {
            // A best score of 150 is written before Start, so the splash load can be checked
            // against HeadControlScores.Data.
            File.WriteAllText(Path.Combine(DataPath, "kickups.data"), "150");
            Start();
            Assert.Equal(150, HeadControlScores.Data.bestScore);
            Assert.Contains("ads: banner banner-top loaded", Startup);
            Assert.Contains("ads: interstitial interstitial-main loaded", Startup);
            Assert.Contains("social: signed in", Startup);
            Assert.Contains("lbl_start: Toca para empezar", Do("show"));

            // A tap alone, even after a second, leaves the game on Splash. Only a tap after
            // closing the popup reaches MainScreen.
            Do("tap", "wait 1");
            Assert.Equal("Splash", Scene);
            Do("click btn_close_popup", "tap", "wait 0.5");
            Assert.Equal("MainScreen", Scene);
        }

        [Fact]
        public void MenuIntroBlocksClicksAndMuteAndLanguageStayAfterARestart()
        {
            Start();
            Do("click btn_close_popup", "tap", "wait 0.5");
            // Right after the menu appears, btn_match is refused because the intro still blocks
            // clicks. The 2-second wait that follows lets the intro finish before settings are
            // opened.
            Assert.Contains("refused: btn_match", Do("click btn_match"));
            Do("wait 2", "click btn_settings", "wait 1");
            // Toggling mute pauses AudioListener and writes muted=1 to playerprefs.txt. The
            // language toggle switches the labels to English, seen as Tournament.
            string screen = Screen(Do("click muteToggle", "click languageToggle"));
            Assert.True(AudioListener.pause);
            Assert.Contains("txt_tournament: Tournament", screen);
            Assert.Contains("muteToggle(on)", screen);
            Assert.Contains("muted=1", File.ReadAllText(Path.Combine(DataPath, "playerprefs.txt")));
            Do("click btn_close_settings", "wait 1", "click btn_match", "wait 2");
            Assert.Contains("txt_player_1: 1 Player", Do("show"));

            // After the second Start, mute is still on and labels are still English, so both
            // settings survived the restart.
            Start();
            Assert.True(AudioListener.pause);
            Do("click btn_close_popup", "tap", "wait 2.5");
            screen = Screen(Do("click btn_credits", "wait 1"));
            Assert.Contains("txt_match: Match", screen);
            Assert.Contains("lbl_title_music: Music", screen);
            // While credits are open, btn_settings is absent from the screen. Closing the credits
            // removes their music label again.
            Assert.DoesNotContain("btn_settings", screen);
            Assert.DoesNotContain("lbl_title_music", Screen(Do("click btn_close_credits", "wait 1")));
            Assert.Contains("social: achievements", Do("click btn_achievements"));
        }
    
        /// <summary>
        /// Returns the sprite name of the named Image, which the tests use to check team logos,
        /// star ratings and lock icons.
        /// </summary>
        private string Sprite(string image)
        {
            return Find<Image>(image).sprite.name;
        }

        [Fact]
        public void MatchSetupPicksPlayersTeamsFieldBallAndMode()
        {
            ToMainMenu();
            Do("click btn_match", "wait 2", "click btn_player_1");
            // Stepping the player-1 team back, with one player chosen, lands on México.
            string screen = Screen(Do("click btn_team_player1_before"));
            Assert.Contains("lbl_team_player1: <color=red>Jugador 1</color>  (CPU)", screen);
            Assert.Contains("lbl_team1_name: México", screen);

            // Stepping the league back lands on Liga Mexicana, and stepping the player-2 team back
            // lands on Ave FC.
            screen = Screen(Do("click btn_league_before", "click btn_team_player2_before"));
            Assert.Contains("lbl_league_selection: Liga Mexicana", screen);
            Assert.Contains("lbl_team2_name: Ave FC", screen);
            Do("click btn_team_player1_after");
            Assert.Contains("lbl_team1_name: Atletico Cholos", Screen(Do("show")));
            Assert.Equal("Atletico Cholos", Sprite("img_team_player1"));
            // Atletico Cholos shows three full stars, then a half star, then an empty star across
            // the five images.
            Assert.Equal(new[] { "star_0_full", "star_0_full", "star_0_full", "star_1_half", "star_2_empty" },
                Enumerable.Range(1, 5).Select(i => Sprite("img_player1_start" + i)));

            Do("click btn_team_ok");
            screen = Screen(Do("click btn_field_before", "click btn_mode_before"));
            Assert.Contains("lbl_field_name: Mesabanco", screen);
            Assert.Contains("lbl_message: Juega 10 partidos", screen);
            Assert.Contains("lbl_mode_name: Primero en anotar 7", screen);
            // While field Mesabanco is selected, its message asks for 10 matches and btn_ok is
            // refused.
            Assert.Contains("refused: btn_ok", Do("click btn_ok"));

            // Stepping field, ball and mode forward again gives an accepted setup. The stored
            // indices are league 1, team 0 (Atletico Cholos) and team 1 (Ave FC), with field 0,
            // ball 1 and mode 0.
            Do("click btn_field_after", "click btn_ball_after", "click btn_mode_after", "click btn_ok");
            Assert.Equal(1, GameSettings.Instance.NumberPlayers);
            Assert.Equal(1, GameSettings.Instance.SelectedLeague);
            Assert.Equal(0, GameSettings.Instance.PlayerOneTeam);
            Assert.Equal(1, GameSettings.Instance.PlayerTwoTeam);
            Assert.Equal(new[] { 0, 1, 0 }, new[] { GameSettings.Instance.Field, GameSettings.Instance.Ball, GameSettings.Instance.Mode });
            Assert.False(GameSettings.Instance.OnTournament);
        }

        [Fact]
        public void TournamentSetupSavesItsSettingsAndDrawsTheFirstRound()
        {
            ToMainMenu();
            // Two steps forward from the default league reach Copa Mundial, and one team step
            // forward reaches Estados Unidos.
            Do("click btn_tournament", "wait 2", "click btn_league_after", "click btn_league_after");
            string screen = Screen(Do("click btn_team_after"));
            Assert.Contains("lbl_league_selection: Copa Mundial", screen);
            Assert.Contains("lbl_name_team: Estados Unidos", screen);
            Do("click btn_tournament_ok");
            Assert.True(GameSettings.Instance.OnTournament);
            // The saved settings come out as league 0, team 1, field 0, mode 1 and ball 5, and the
            // first drawn round holds 4 matches.
            Assert.Equal(new[] { 0, 1, 0, 1, 5 }, new[] { GameSettings.Instance.SelectedLeague, GameSettings.Instance.PlayerOneTeam,
                GameSettings.Instance.Field, GameSettings.Instance.Mode, GameSettings.Instance.Ball });
            Assert.Equal(4, TournamentManager.Instance.CurrentRound.matches.Count);
        }

        [Fact]
        public void UnlocksShowTheSavedProgress()
        {
            // Only WonWorldCup is set and saved before the menu loads. Field 1 stays locked behind
            // winning both cups, while ball 2, named Torneo, shows as unlocked.
            GeneralGameData.Instance = new GeneralGameData { WonWorldCup = true };
            GeneralGameData.Instance.Save();
            ToMainMenu();
            string screen = Screen(Do("click btn_unlocks", "wait 2"));
            Assert.Contains("lbl_field_name_1: 20XX", screen);
            Assert.Contains("lbl_field_condition_1: Gana ambas copas", screen);
            Assert.Equal("locked", Sprite("img_field_lock_1"));

            screen = Screen(Do("click btn_balls"));
            Assert.Contains("lbl_ball_name_2: Torneo", screen);
            Assert.Equal("locked", Sprite("img_ball_lock_1"));
            Assert.Equal("unlocked", Sprite("img_ball_lock_2"));
        }

        [Fact]
        public void MinigamesMenuGoesBackAndSaysZombimbazoIsNotInTheBuild()
        {
            ToMainMenu();
            Do("click btn_juggling", "wait 1");
            Assert.Equal("Minigames", Scene);
            Assert.Contains("txt_bouncecontrol: Control de rebote", Do("show"));
            Do("click btn_back", "wait 2.5");
            Assert.Equal("MainScreen", Scene);
            // Going back to the main screen and reopening the minigames reports the main
            // interstitial destroyed.
            Assert.Contains("interstitial interstitial-main destroyed", Do("click btn_juggling", "wait 1"));
            // The Zombimbazo scene can't be loaded, so the click logs the failure and the scene
            // stays Minigames.
            Assert.Contains("'Zombimbazo' couldn't be loaded", Do("click btn_zombimbazo", "wait 1"));
            Assert.Equal("Minigames", Scene);
        }
    }
}
