/*
 * Awake loads five sprite arrays from Resources folders and exposes them through properties, so
 * other scripts should read them after this object has woken.
 */
using UnityEngine;

public class MainScreenSprites : MonoBehaviour {

    public Sprite[] Countries { get; set; }
    public Sprite[] MexicanTeams { get; set; }
    public Sprite[] Starts { get; set; }
    public Sprite[] Fields { get; set; }
    public Sprite[] Balls { get; set; }

    private void Awake() {
        Countries = Resources.LoadAll<Sprite>("Flags/Mundial");
        Starts = Resources.LoadAll<Sprite>("Starts");
        MexicanTeams = Resources.LoadAll<Sprite>("Flags/Mexican");
        Fields = Resources.LoadAll<Sprite>("Fields");
        Balls = Resources.LoadAll<Sprite>("Balls");
    }


}
