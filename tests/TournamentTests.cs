/*
 * Checks the tournament flow. Two tests play it through the tournament screen with HostTest
 * commands, and the third drives TournamentManager directly. A tournament draws eight distinct
 * teams from one league into three knockout rounds, and no match ends level. Each round's winners
 * are paired, in match order, into the next round. After a win or a loss the tests check the
 * results screen, the saved GeneralGameData flags and the unlocks screen.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class TournamentTests : HostTest
    {
        private void StartTournament()
        {
            ToMainMenu();
            Do("click btn_tournament", "wait 2", "click btn_tournament_ok", "wait 0.6");
            Assert.Equal("TournamentScreen", Scene);
        }

        /// <summary>Plays the player's next match: the goals given, then the 60-second halves run out.</summary>
        private string PlayMatch(string goal)
        {
            // The 0.6 s wait covers the scene load and 4.5 s passes before the goal. In these
            // tests GoalTop wins for the player's team and GoalBottom loses, while null scores
            // nothing. The 128-second wait lets both 60-second halves run out.
            Do("click btn_play", "wait 0.6", "wait 4.5");
            if (goal != null) Do("contact Ball " + goal);
            Do("wait 128");
            return Screen(Do("click btn_continue", "wait 0.6"));
        }

        [Fact]
        public void WinningTheWorldCupShowsTheChampionsAndUnlocksTheTournamentBall()
        {
            StartTournament();
            string screen = Do("show");
            Assert.Contains("lbl_title: Copa Mundial", screen);
            Assert.Contains("lbl_round_1: Cuartos de final", screen);
            // The quarter-finals list four matches. MEX may be on either side, so the replace
            // moves it to the front before matching.
            Assert.Equal(4, screen.Split('\n').Count(l => l.Contains("lbl_match_") && l.Contains(" - ")));
            Assert.Contains("MEX - ", screen.Replace("- MEX", "MEX - "));

            screen = PlayMatch("GoalTop");
            Assert.Contains("lbl_round_2: Semifinales", screen);
            // After the player's match, all four quarter-final lines show a score in the form team
            // n - n team.
            Assert.Equal(4, screen.Split('\n').Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, "lbl_match_[1-4]: \\w+ \\d - \\d \\w+")));
            Assert.Contains("btn_play", screen);
            screen = PlayMatch("GoalTop");
            Assert.Contains("lbl_round_3: Final", screen);

            // The final gives the top player a FiveStarController and sets OnFinal. With no goal,
            // the match ends level, shows Marcador empatado and moves to golden goal without
            // showing a golden-goal button.
            Do("click btn_play", "wait 0.6", "wait 4.5");
            Assert.IsType<FiveStarController>(Find<Player>("TopPlayer").Controller);
            Assert.True(GameSettings.Instance.OnFinal);
            Do("wait 125");
            Assert.Contains("lbl_message: Marcador empatado", Screen(Do("wait 2.5")));
            Assert.DoesNotContain("btn_golden_goal", Do("wait 4.5"));
            Assert.Equal(MatchState.GoldGoal, Find<GameplayData>("GameplayData").MatchState);
            // A golden goal at GoalTop wins the cup, removes btn_play and fills lbl_match_7, the
            // final's line.
            screen = Screen(Do("contact Ball GoalTop", "wait 2", "click btn_continue", "wait 0.6"));
            Assert.Contains("lbl_result: ¡Campeones de la Copa Mundial!", screen);
            Assert.DoesNotContain("btn_play", screen);
            Assert.Contains("lbl_match_7: ", screen);

            // A fresh GeneralGameData is loaded from the saved data to show that WonWorldCup was
            // saved, not only set in memory.
            GeneralGameData.Instance = new GeneralGameData();
            GeneralGameData.Instance.Load();
            Assert.True(GeneralGameData.Instance.WonWorldCup);
            Do("click btn_back", "wait 2.5", "click btn_unlocks", "wait 2", "click btn_balls");
            Assert.Equal("unlocked", Find<UnityEngine.UI.Image>("img_ball_lock_2").sprite.name);
        }

        [Fact]
        public void ALostMatchEndsTheTournamentWithTheTeamOut()
        {
            StartTournament();
            // A first-round loss ends the tournament at once, with no second round and WonWorldCup
            // left false.
            string screen = PlayMatch("GoalBottom");
            Assert.Contains("lbl_result: México queda fuera del torneo", screen);
            Assert.DoesNotContain("btn_play", screen);
            Assert.DoesNotContain("lbl_round_2", screen);
            Assert.False(GeneralGameData.Instance.WonWorldCup);
        }

        [Fact]
        public void TheDrawThePlayedOutMatchesAndTheFinalFollowTheRules()
        {
            // League 1 and team 3 are set directly. The checks run on 20 separate draws.
            GameSettings.Instance.SelectedLeague = 1;
            GameSettings.Instance.PlayerOneTeam = 3;
            TournamentManager tournament = TournamentManager.Instance;
            League league = GameData.Instance.Leagues[1];
            Team player = league.GetTeam(3);
            for (int run = 0; run < 20; run++)
            {
                tournament.StartNewTournament();
                List<Team> drawn = tournament.CurrentRound.matches.SelectMany(m => new[] { m.TeamOne, m.TeamTwo }).ToList();
                Assert.Equal(8, drawn.Distinct().Count());
                Assert.Contains(player, drawn);
                Assert.All(drawn, t => Assert.Same(league, t.League));
                Match first = tournament.CurrentRound.matches.Single(m => m.TeamOne == player || m.TeamTwo == player);
                // The player's first opponent must be the team stored as PlayerTwoTeam.
                Assert.Same(first.TeamOne == player ? first.TeamTwo : first.TeamOne, league.GetTeam(GameSettings.Instance.PlayerTwoTeam));
                Assert.True(GameSettings.Instance.OnTournament);

                for (int round = 0; round < 3; round++)
                {
                    // OnFinal is set only in the third round. After each 2-1 player win, no match
                    // in the played round may be level, and the first two rounds must pass their
                    // winners, in order, into the next round.
                    Assert.Equal(round == 2, GameSettings.Instance.OnFinal);
                    Round played = tournament.CurrentRound;
                    tournament.SetPlayerMatchResult(2, 1);
                    Assert.All(played.matches, m => Assert.NotEqual(m.GoalsOne, m.GoalsTwo));
                    if (round < 2)
                    {
                        IEnumerable<Team> winners = played.matches.Select(TournamentManager.Winner);
                        Assert.Equal(winners, tournament.CurrentRound.matches.SelectMany(m => new[] { m.TeamOne, m.TeamTwo }));
                    }
                }
                // Three wins mark the tournament won and, for league 1, set WonMexicanCup.
                Assert.True(tournament.Won);
                Assert.True(GeneralGameData.Instance.WonMexicanCup);
            }
        }
    }
}
