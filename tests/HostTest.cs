/*
 * This is the base for the test classes. Each test gets a new temporary data folder, named through
 * PERSISTENT_DATA_PATH, and an emptied World. It then starts the host and sends it text commands,
 * capturing what the host prints. The World, the games' static data and Console.Out are all
 * global, so the assembly turns off parallel tests. Game time moves only through World.Step, in
 * frames of World.FrameTime.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the host afresh, as a new process would, with its own data folder; the
    /// commands are the host's typed ones.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "fah-" + Guid.NewGuid().ToString("N"));
        protected Driver Host;
        protected string Startup;

        protected HostTest()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            World.Reset();
        }

        /// <summary>Starts the host at Splash, with the statics a new process would have.</summary>
        protected void Start()
        {
            // These statics outlive a test in the same process, so they are replaced here.
            // Anything a test sets on Instance before Start is therefore dropped, and tests save
            // such data to the file instead.
            GeneralGameData.Instance = new GeneralGameData();
            MiniGames.HeadControl.HeadControlScores.Data = new MiniGames.HeadControl.HeadControlScoreData();
            BounceControlScores.Data = new BounceControlScoreData();
            Social.localUser = new UnityEngine.SocialPlatforms.LocalUser();
            Social.Achievements.Clear();
            Social.Scores.Clear();
            Startup = Capture(() => Host = new Driver());
        }

        protected string Do(params string[] lines)
        {
            string output = Capture(() => { foreach (string line in lines) Host.Execute(line); });
            // An error that is only printed, not thrown, still fails the test.
            Assert.DoesNotContain("Exception", output);
            return output;
        }

        /// <summary>The printout of the last command only.</summary>
        protected string Screen(string output)
        {
            // Output is kept from the last line that opens with "[". If there is none, LastIndexOf
            // gives -1, the start index becomes 0, and the whole output is kept.
            return output.Substring(output.LastIndexOf("\n[", StringComparison.Ordinal) + 1);
        }

        protected static void Run(float seconds)
        {
            // The count is rounded rather than cast, because 0.9 / 0.02 can come out just under 45
            // in floating point, and a cast would then run 44 frames.
            for (int i = (int)Math.Round(seconds / World.FrameTime); i > 0; i--) World.Step();
        }

        protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

        protected static T Find<T>(string name) where T : Component
        {
            return World.AllObjects.First(o => o.name == name).GetComponent<T>();
        }

        /// <summary>From Splash to the main menu, its intro done.</summary>
        protected void ToMainMenu()
        {
            Start();
            Do("click btn_close_popup", "tap", "wait 2.5");
            Assert.Equal("MainScreen", Scene);
        }

        private static string Capture(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try { action(); }
            finally { Console.SetOut(original); }
            return writer.ToString();
        }

        public void Dispose()
        {
            World.Reset();
            Directory.Delete(DataPath, true);
        }
    }
}
