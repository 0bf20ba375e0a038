/*
 * Inspector-assigned audio sources; the game manager repitches and plays perfectProgression after
 * each perfect hit.
 */
using UnityEngine;

public class HeadControlSounds : MonoBehaviour
{
    public AudioSource ballKick1;
    public AudioSource ballKick2;
    public AudioSource ballKick3;
    public AudioSource ballKick4;
    public AudioSource perfectProgression;
    public AudioSource whistleStart;
    public AudioSource gameOver;
}
