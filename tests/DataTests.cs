/*
 * These tests check that the games' saved data comes back from the host's data folder and that an
 * unreadable file leaves the values already in memory. They then drive a few library pieces
 * directly: a class pool's spawn order, a timed spawner that clones a template, and a colour fade
 * over a button. Each test gets a fresh world and data folder from HostTest and moves game time
 * with Run.
 */
using System.IO;
using System.Linq;
using Host;
using Lean;
using MiniGames.HeadControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The save files the games rest on, and the library pieces no scene uses.</summary>
    public class DataTests : HostTest
    {
        [Fact]
        public void GeneralDataComesBackFromItsFileAndAnUnreadableFileKeepsTheCurrentData()
        {
            GeneralGameData.Instance = new GeneralGameData { WonMexicanCup = true, TotalMatchesPlayed = 12, MaxGoalsScored = 8 };
            GeneralGameData.Instance.Save();
            GeneralGameData.Instance = new GeneralGameData();
            GeneralGameData.Instance.Load();
            Assert.True(GeneralGameData.Instance.WonMexicanCup);
            Assert.Equal(12, GeneralGameData.Instance.TotalMatchesPlayed);
            Assert.Equal(8, GeneralGameData.Instance.MaxGoalsScored);

            // The file breaks off inside an element, so Load cannot parse it, and the 12 read back
            // earlier must survive.
            File.WriteAllText(Path.Combine(DataPath, "general.data"), "<GeneralGameData><TotalMatchesPlayed>many");
            GeneralGameData.Instance.Load();
            Assert.Equal(12, GeneralGameData.Instance.TotalMatchesPlayed);
        }

        [Fact]
        public void MinigameScoresIgnoreBadFiles()
        {
            HeadControlScores.Data = new HeadControlScoreData { bestScore = 7 };
            File.WriteAllText(Path.Combine(DataPath, "kickups.data"), "seven");
            HeadControlScores.Load();
            Assert.Equal(7, HeadControlScores.Data.bestScore);

            BounceControlScores.Data = new BounceControlScoreData { bestScore = 9 };
            // A five-byte file is rejected and the best score stays 9. The four bytes 42, 0, 0, 0
            // are read as 42, which makes them one little-endian 32-bit integer.
            File.WriteAllBytes(Path.Combine(DataPath, "bouncecontrol.data"), new byte[] { 1, 0, 0, 0, 0 });
            BounceControlScores.Load();
            Assert.Equal(9, BounceControlScores.Data.bestScore);
            File.WriteAllBytes(Path.Combine(DataPath, "bouncecontrol.data"), new byte[] { 42, 0, 0, 0 });
            BounceControlScores.Load();
            Assert.Equal(42, BounceControlScores.Data.bestScore);
        }

        [Fact]
        public void ClassPoolGivesBackTheLastDespawnedOrTheFirstMatch()
        {
            LeanClassPool<string>.Despawn("first");
            LeanClassPool<string>.Despawn("second");
            LeanClassPool<string>.Despawn("third");
            // With no filter, Spawn takes the last item despawned. With a filter it returns
            // "first", although "second" passes too. Once the pool is empty it gives null.
            Assert.Equal("third", LeanClassPool<string>.Spawn());
            Assert.Equal("first", LeanClassPool<string>.Spawn(s => s.EndsWith("d") || s.StartsWith("f")));
            Assert.Equal("second", LeanClassPool<string>.Spawn());
            Assert.Null(LeanClassPool<string>.Spawn());
        }

        [Fact]
        public void TimeSpawnControllerSpawnsThroughItsGeneratorWhenItsDelayHasPassed()
        {
            GameObject prefab = World.CreateTemplate("Cone");
            GameObject spawner = Build.Obj("Spawner").At(3, 1);
            spawner.AddComponent<TimeSpawnController>();
            spawner.AddComponent<PrefabGenerator>().Set("prefab", prefab);
            Build.Done();
            // Run(0.9f) is 45 frames with no clone yet. Ten more frames bring game time to 1.1 s,
            // by which point the clone exists at the spawner's world position.
            Run(0.9f);
            Assert.DoesNotContain(World.AllObjects, o => o.name == "Cone(Clone)");
            Run(0.2f);
            GameObject cone = World.AllObjects.Single(o => o.name == "Cone(Clone)");
            Assert.Equal(new Vector3(3, 1, 0), cone.transform.position);
        }

        [Fact]
        public void ColorFullFadesAButtonsImageAndTextTogether()
        {
            Button button = Build.Button("btn", null, () => { }, "label");
            Build.Done();
            button.DOColorFull(Color.clear, 0.5f, DG.Tweening.Ease.Linear, 0.1f);
            // 0.3 s in, the alpha must lie between full and clear. After 0.7 s in all, past 0.1
            // plus 0.5, both colours must be fully clear, and image and label must match at each
            // check.
            Run(0.3f);
            Assert.InRange(button.image.color.a, 0.4f, 0.8f);
            Assert.Equal(button.image.color, button.GetComponentInChildren<Text>().color);
            Run(0.4f);
            Assert.Equal(Color.clear, button.image.color);
            Assert.Equal(Color.clear, button.GetComponentInChildren<Text>().color);
        }
    }
}
