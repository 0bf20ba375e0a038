/*
 * Holds the game's fixed catalog in one static instance: leagues with their teams, fields, balls
 * and game types. Other code picks items by list position, as GameSettings does with its Ball and
 * Field indices, so the insertion order here defines each index. Names and descriptions are stored
 * as text IDs and resolved through LanguageManager on each read. The two Load methods turn a
 * selected field or ball into a Resources path.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    public static GameData Instance { get { return gamedata; } }
    /// <summary>
    /// A static field initializer, so the catalog is built before the first Instance read.
    /// </summary>
    private static GameData gamedata = new GameData();

    /// <summary>
    /// These getters hand out the live lists, so callers can change the shared catalog.
    /// </summary>
    public List<League> Leagues { get { return leagues; } }
    public List<MatchElement> Fields { get { return fields; } }
    public List<MatchElement> Balls { get { return balls; } }
    public List<GameType> GameTypes { get { return gameTypes; } }

    private List<League> leagues = new List<League>();
    private List<MatchElement> fields = new List<MatchElement>();
    private List<MatchElement> balls = new List<MatchElement>();
    private List<GameType> gameTypes = new List<GameType>();

    private GameData()
    {
        //#### LEAGUES ####//
        League world = new League(42, 106, "Mundial");
        // Team arguments are the name text ID, short-name text ID, star rating and flag file name.
        // The file name also forms FlagPath and PuckPath under the league's folder, e.g.
        // Flags/Mundial/Mexico.
        world.AddTeam(new Team(44, 132, 3, "Mexico"));
        world.AddTeam(new Team(45, 133, 3, "USA"));
        world.AddTeam(new Team(49, 134, 5, "Alemania"));
        world.AddTeam(new Team(51, 135, 5, "Argentina"));
        world.AddTeam(new Team(54, 136, 4, "Belgica"));
        world.AddTeam(new Team(52, 137, 4, "Brasil"));
        world.AddTeam(new Team(55, 138, 4, "Chile"));
        world.AddTeam(new Team(64, 139, 3.5f, "Colombia"));
        world.AddTeam(new Team(62, 140, 3.5f, "Costa Rica"));
        world.AddTeam(new Team(67, 141, 3, "Ecuador"));
        world.AddTeam(new Team(59, 142, 2, "El Salvador"));
        world.AddTeam(new Team(47, 143, 5, "Espana"));
        world.AddTeam(new Team(50, 144, 4.5f, "Francia"));
        world.AddTeam(new Team(61, 145, 2.5f, "Grecia"));
        world.AddTeam(new Team(46, 146, 5, "Holanda"));
        world.AddTeam(new Team(60, 147, 2, "Honduras"));
        world.AddTeam(new Team(48, 148, 4, "Inglaterra"));
        world.AddTeam(new Team(57, 149, 4.5f, "Italia"));
        world.AddTeam(new Team(63, 150, 2, "Japon"));
        world.AddTeam(new Team(53, 151, 4.5f, "Portugal"));
        world.AddTeam(new Team(58, 152, 4, "Rusia"));
        world.AddTeam(new Team(65, 153, 3, "Suiza"));
        world.AddTeam(new Team(66, 154, 3, "Turquia"));
        world.AddTeam(new Team(56, 155, 3.5f, "Uruguay"));

        // The folder "Mexican" prefixes this league's team paths, e.g. Pucks/Mexican/Ave FC.
        League mexican = new League(43, 107, "Mexican");
        mexican.AddTeam(new Team(68, 156, 4, "Ave FC"));
        mexican.AddTeam(new Team(79, 157, 3.5f, "Atletico Cholos"));
        mexican.AddTeam(new Team(81, 158, 2.5f, "Atletico Jarocho"));
        mexican.AddTeam(new Team(70, 159, 4, "CA Ferrocarril"));
        mexican.AddTeam(new Team(82, 160, 2.5f, "Camoteros FC"));
        mexican.AddTeam(new Team(76, 161, 3, "CF Zorros"));
        mexican.AddTeam(new Team(84, 162, 2, "Club Atletico Sinaloa"));
        mexican.AddTeam(new Team(74, 163, 3, "Club Gallos"));
        mexican.AddTeam(new Team(80, 164, 4, "Club Universitario"));
        mexican.AddTeam(new Team(69, 165, 3, "Demonio CD"));
        mexican.AddTeam(new Team(83, 166, 3.5f, "Deportivo Morelia"));
        mexican.AddTeam(new Team(78, 167, 3.5f, "FC Hidalguense"));
        mexican.AddTeam(new Team(72, 168, 4.5f, "Felinos FC"));
        mexican.AddTeam(new Team(77, 169, 4, "La Fiera FC"));
        mexican.AddTeam(new Team(75, 170, 4, "La Pandilla FC"));
        mexican.AddTeam(new Team(71, 171, 3.5f, "Laguneros FC"));
        mexican.AddTeam(new Team(73, 172, 2.5f, "Leopardos"));
        mexican.AddTeam(new Team(85, 173, 4, "Tapatio FC"));

        // World is added first, so SelectedLeague's default of 0 picks it.
        leagues.Add(world);
        leagues.Add(mexican);

        //#### FIELDS ####//
        fields.Add(new MatchElement(25, -1, "cancha_pasto", UnlockValidators.UnlockedFromStartValidator));
        // A description ID of -1 gives an empty Description. These opening entries use the
        // always-true validator.
        fields.Add(new MatchElement(26, -1, "cancha_tierra", UnlockValidators.UnlockedFromStartValidator));
        fields.Add(new MatchElement(27, -1, "cancha_calle", UnlockValidators.UnlockedFromStartValidator));
        // From index 3 on, each field's unlock is checked against saved progress every time
        // Unlocked is read.
        fields.Add(new MatchElement(29, 112, "cancha_espacio", UnlockValidators.Field20XXValidator));
        fields.Add(new MatchElement(30, 113, "cancha_toon", UnlockValidators.FieldToonValidator));
        fields.Add(new MatchElement(32, 114, "cancha_sala", UnlockValidators.FieldIndoorValidator));
        fields.Add(new MatchElement(31, 115, "cancha_playa", UnlockValidators.FieldBeachValidator));
        fields.Add(new MatchElement(28, 116, "cancha_mesabanco", UnlockValidators.FieldSchoolDeskValidator));

        //#### BALLS ####//
        balls.Add(new MatchElement(33, -1, "pelota 1", UnlockValidators.UnlockedFromStartValidator));
        // The default Ball setting of 0 maps to the first entry, which loads as
        // Models/Materials/pelota 1.
        balls.Add(new MatchElement(34, -1, "pelota 2", UnlockValidators.UnlockedFromStartValidator));
        balls.Add(new MatchElement(35, -1, "pelota 3", UnlockValidators.UnlockedFromStartValidator));
        balls.Add(new MatchElement(36, 117, "pelota 4", UnlockValidators.BallMagnusValidator));
        balls.Add(new MatchElement(37, 118, "pelota 5", UnlockValidators.BallTournamentValidator));
        balls.Add(new MatchElement(38, 119, "pelota 6", UnlockValidators.BallSportValidator));
        balls.Add(new MatchElement(39, 120, "pelota 7", UnlockValidators.BallPremiumValidator));
        balls.Add(new MatchElement(40, 121, "pelota 8", UnlockValidators.BallAntarticValidator));
        balls.Add(new MatchElement(41, 122, "pelota 9", UnlockValidators.BallTopPlayerValidator));
        balls.Add(new MatchElement(108, 123, "pelota 10", UnlockValidators.BallCometValidator));
        balls.Add(new MatchElement(109, 124, "pelota 11", UnlockValidators.BallGoldenValidator));

        //### GAME TYPES ####//       
        gameTypes.Add(new GameType(98, 0, 45));
        // Arguments are the description ID, target goals and half-time duration. These three set
        // no goal target, so IsTimeMode holds.
        gameTypes.Add(new GameType(99, 0, 60));
        gameTypes.Add(new GameType(100, 0, 90));
        // These three set no half-time duration, so IsGoalsMode holds, with targets of 3, 5 or 7.
        gameTypes.Add(new GameType(101, 3, 0));
        gameTypes.Add(new GameType(102, 5, 0));
        gameTypes.Add(new GameType(103, 7, 0));
    }

    public Material LoadBallMaterial(int ball)
    {
        // An index outside the list throws from the List indexer.
        return Resources.Load<Material>("Models/Materials/" + Balls[ball].File);
    }

    public GameObject LoadFieldPrefab(int field)
    {
        // Instantiates the loaded prefab at the origin with no rotation.
        return Object.Instantiate(Resources.Load("FieldsPrefabs/" + Fields[field].File), 
            Vector3.zero, Quaternion.identity) as GameObject;
    }

}
