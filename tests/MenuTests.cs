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
            File.WriteAllText(Path.Combine(DataPath, "kickups.data"), "150");
            Start();
            Assert.Equal(150, HeadControlScores.Data.bestScore);
            Assert.Contains("ads: banner banner-top loaded", Startup);
            Assert.Contains("ads: interstitial interstitial-main loaded", Startup);
            Assert.Contains("social: signed in", Startup);
            Assert.Contains("lbl_start: Toca para empezar", Do("show"));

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
            Assert.Contains("refused: btn_match", Do("click btn_match"));
            Do("wait 2", "click btn_settings", "wait 1");
            string screen = Screen(Do("click muteToggle", "click languageToggle"));
            Assert.True(AudioListener.pause);
            Assert.Contains("txt_tournament: Tournament", screen);
            Assert.Contains("muteToggle(on)", screen);

            Start();
            Assert.True(AudioListener.pause);
            Do("click btn_close_popup", "tap", "wait 2.5");
            screen = Screen(Do("click btn_credits", "wait 1"));
            Assert.Contains("txt_match: Match", screen);
            Assert.Contains("lbl_title_music: Music", screen);
            Assert.DoesNotContain("btn_settings", screen);
            Assert.DoesNotContain("lbl_title_music", Screen(Do("click btn_close_credits", "wait 1")));
            Assert.Contains("social: achievements", Do("click btn_achievements"));
        }
    }
}
