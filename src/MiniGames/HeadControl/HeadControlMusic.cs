/*
 * Plays the music clip on the shared AudioManager source and reacts to Messenger events: normal
 * pitch, bonus pitch, stop, and a pitch update when a bonus chain extends. Bonus pitch rises 0.1
 * per chain, capped at 1.5. Awake starts playback and pauses the whole AudioListener if the stored
 * mute flag is 1.
 */
using UnityEngine;

namespace MiniGames.HeadControl
{
    public class HeadControlMusic : MonoBehaviour
    {
        private const float NormalPitch = 1f;
        private const float BonusTimePitchIncrement = 0.1f;
        private const float BonusTimeMaxPitch = 1.5f;

        [SerializeField]
        private AudioClip musicClip;

        [SerializeField]
        private HeadControlGameplayData gameplayData;

        private AudioSource audioSource;

        private float BonusTimePitch
        {
            // ChainCount 3 gives 1.3; 5 or more gives the 1.5 cap.
            get { return Mathf.Min(NormalPitch + gameplayData.ChainCount * BonusTimePitchIncrement, BonusTimeMaxPitch); }
        }

        private void Awake()
        {
            audioSource = AudioManager.Instance.AudioSource;

            AddMessengerListeners();
            SetMusic();
        }

        private void AddMessengerListeners()
        {
            Messenger.AddListener("hc play nrm msc", () => { StartClip(NormalPitch); });
            Messenger.AddListener("hc play bns msc", () => { StartClip(BonusTimePitch); });
            Messenger.AddListener("hc stop msc", StopClip);
            Messenger.AddListener("hc upt bns pth", UpdateBonusTimePitch);
        }

        private void SetMusic()
        {
            AudioManager.Instance.AudioSource.clip = musicClip;
            AudioManager.Instance.AudioSource.time = 0;
            AudioManager.Instance.AudioSource.Play();

            AudioListener.pause = PlayerPrefs.GetInt("muted", 0) == 1;
        }

        private void StartClip(float pitch)
        {
            // AudioSource.Play restarts a playing clip, so it is skipped when already playing at
            // the requested pitch.
            if (!audioSource.isPlaying || audioSource.pitch != pitch)
            {
                audioSource.pitch = pitch;
                audioSource.Play();
            }
        }

        public void StopClip()
        {
            audioSource.Stop();
        }

        private void UpdateBonusTimePitch()
        {
            // Changes pitch without calling Play, so the music continues from its current
            // position.
            audioSource.pitch = BonusTimePitch;
        }
    }
}
