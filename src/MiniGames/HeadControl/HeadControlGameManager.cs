/*
 * Runs the round state and scoring, driven entirely by Messenger events: new game, per-hit
 * precision checks, score increments, stop and save. All state lives in the shared
 * HeadControlGameplayData component that other components also read. Consecutive perfects build a
 * chain. Completing one enters bonus time (golden ball, bonus music, timer), or, if bonus time is
 * already running, bumps ChainCount and restarts the timer. The bonus timer advances only while
 * Playing, and its trigger ends bonus time.
 */
using UnityEngine;

namespace MiniGames.HeadControl
{
    public class HeadControlGameManager : MonoBehaviour
    {
        private const float MinProgressionSoundPitch = 1f;
        private const float MaxProgressionSoundPitch = 1.5f;
        private const int ProgressionSoundStates = 5;

        [SerializeField]
        private HeadControlGameplayData gameplayData;

        [SerializeField]
        private HeadControlSounds sounds;

        [SerializeField]
        private int perfectsForChain;

        [SerializeField]
        private float bonusTimeDuration;

        private void Awake()
        {
            gameplayData.GameState = HeadControlGameState.Start;
            // OnBonusTime and PointsPerHit dereference this timer, so it must exist before any hit
            // or score event arrives.
            gameplayData.BonusTimer = new Timer(bonusTimeDuration);
            gameplayData.BonusTimer.OnTrigger += ExitBonusTime;

            LoadScore();
            AddMessengerListeners();
        }

        private void AddMessengerListeners()
        {
            Messenger.AddListener("hc new game", StartNewGame);
            Messenger.AddListener<HeadControlBallPrecision>("hc chk chain", CheckChainStatus);
            Messenger.AddListener("hc increase score", IncreaseScore);
            Messenger.AddListener("hc stop game", StopGame);
            Messenger.AddListener("hc save score", SaveScore);
        }

        private void Start()
        {
            Messenger.Broadcast("hc hide scr");
            Messenger.Broadcast("hc disable ball");
        }

        private void StopGame()
        {
            // Leaving bonus time first restores the default ball, hides the indicator, switches to
            // normal music and zeroes ChainCount.
            if (gameplayData.OnBonusTime)
            {
                ExitBonusTime();
            }

            gameplayData.GameState = HeadControlGameState.GameOver;
            gameplayData.BonusTimer.Stop();
        }

        private void StartNewGame()
        {
            gameplayData.GameState = HeadControlGameState.Playing;
            gameplayData.Score = 0;
            gameplayData.PerfectCount = 0;
            gameplayData.ChainCount = 0;

            // Any leftover bonus timer is cleared so a fresh round starts outside bonus time.
            gameplayData.BonusTimer.Stop();
            Messenger.Broadcast("hc show scr");
            Messenger.Broadcast("hc play nrm msc");
        }

        private void Update()
        {
            if (gameplayData.GameState == HeadControlGameState.Playing)
            {
                gameplayData.BonusTimer.Update(Time.deltaTime);
            }
        }

        private void CheckChainStatus(HeadControlBallPrecision precision)
        {
            if (gameplayData.GameState == HeadControlGameState.Playing)
            {
                if (precision == HeadControlBallPrecision.Perfect)
                {
                    gameplayData.PerfectCount = MathUtilities.Repeat(gameplayData.PerfectCount + 1, perfectsForChain);

                    // A chain completes only when the wrapped count lands exactly on
                    // perfectsForChain.
                    if (gameplayData.PerfectCount == perfectsForChain)
                    {
                        if (gameplayData.OnBonusTime)
                        {
                            // Already in bonus: the next full chain raises ChainCount, which
                            // raises the points per hit, and restarts the bonus timer.
                            StartNewChain();
                            Messenger.Broadcast("hc displ bon pots");
                        }
                        else
                        {
                            EnterBonusTime();
                        }
                    }

                    // Plays on every perfect, whether or not a chain completed, pitched by the
                    // current PerfectCount.
                    PlayProgressionSound();
                }
                else
                {
                    // Any non-perfect hit breaks the chain count but does not end a running bonus
                    // time.
                    gameplayData.PerfectCount = 0;
                }
            }
        }

        private void StartNewChain()
        {
            gameplayData.ChainCount++;
            gameplayData.BonusTimer.Start();
            Messenger.Broadcast("hc upt bns pth");
        }

        private void IncreaseScore()
        {
            if (gameplayData.GameState == HeadControlGameState.Playing)
            {
                // One point normally. In bonus time it is ChainCount + 1, so the first bonus chain
                // (ChainCount 1) gives 2 per hit.
                gameplayData.Score += gameplayData.PointsPerHit;
            }
        }

        private void EnterBonusTime()
        {
            // StartNewChain runs first so ChainCount is 1 when the bonus music handler reads it,
            // giving a pitch of 1.1.
            StartNewChain();
            Messenger.Broadcast("hc change ball", HeadControlBallType.Golden);
            Messenger.Broadcast("hc show bn ind");
            Messenger.Broadcast("hc play bns msc");
        }

        private void ExitBonusTime()
        {
            gameplayData.ChainCount = 0;
            Messenger.Broadcast("hc change ball", HeadControlBallType.Default);
            Messenger.Broadcast("hc hide bn ind");
            Messenger.Broadcast("hc play nrm msc");
        }

        private void PlayProgressionSound()
        {
            // Steps are (1.5 - 1) / 4 = 0.125, so PerfectCount 1 → 1.0, 3 → 1.25 and 5 → 1.5.
            // Nothing clamps the result, so counts above 5 keep climbing.
            float pitchIncrement = (MaxProgressionSoundPitch - MinProgressionSoundPitch) / (ProgressionSoundStates - 1);
            float pitch = MinProgressionSoundPitch + (gameplayData.PerfectCount - 1) * pitchIncrement;

            sounds.perfectProgression.pitch = pitch;
            sounds.perfectProgression.Play();
        }

        private void LoadScore()
        {
            HeadControlScores.Load();
        }

        private void SaveScore()
        {
            // The file is rewritten only on a new best. The upload, play counter and achievement
            // check run on every save.
            if (gameplayData.Score > HeadControlScores.Data.bestScore)
            {
                HeadControlScores.Data.bestScore = gameplayData.Score;
                HeadControlScores.Save();
            }

            SocialManager.Instance.UploadScore("kickups", HeadControlScores.Data.bestScore, false);
            GeneralGameData.Instance.MinigamesPlayed++;
            GeneralGameData.Instance.Save();

            // Compared against the stored best, so once reached, the achievement is requested on
            // every later save.
            if (HeadControlScores.Data.bestScore >= 200)
            {
                SocialManager.Instance.UnlockAchievement("master", false);
            }
        }
    }
}
