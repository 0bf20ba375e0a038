/// <summary>
/// Holds the current match selections in one shared instance. Defaults are one player, the first
/// league, field and ball, and teams 0 and 1 so the two sides differ. Mode is left at 0. The index
/// values point into GameData's lists.
/// </summary>
public class GameSettings
{
    public static GameSettings Instance { get { return gamesettings; } }
    private static GameSettings gamesettings = new GameSettings();

    public bool OnTournament { get; set; }
    public bool OnFinal { get; set; }
    public int NumberPlayers { get; set; }
    public int SelectedLeague { get; set; }
    public int PlayerOneTeam { get; set; }
    public int PlayerTwoTeam { get; set; }
    public int Field { get; set; }
    public int Ball { get; set; }
    public int Mode { get; set; }

    public InterstitialCountController InterstitialCountController { get; private set; }

    private const int InterstitialCount = 3;

    private GameSettings()
    {
        OnTournament = false;
        OnFinal = false;

        NumberPlayers = 1;
        SelectedLeague = 0;
        PlayerOneTeam = 0;
        PlayerTwoTeam = PlayerOneTeam + 1;
        Field = 0;
        Ball = 0;

        InterstitialCountController = new InterstitialCountController("main", true, InterstitialCount);
        InterstitialCountController.Reset(false);
    }

}
