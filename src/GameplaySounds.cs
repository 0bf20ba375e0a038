using UnityEngine;

/// <summary>
/// Audio sources filled in from the scene for the match's sound effects.
/// </summary>
public class GameplaySounds : MonoBehaviour
{
    public AudioSource ballKick1;
    public AudioSource ballKick2;
    public AudioSource ballKick3;
    public AudioSource ballKick4;
    public AudioSource goal;
    public AudioSource whistleStart;
    public AudioSource whistleFinish;
}
