/*
 * Runs the game flow. A new game resets the ball, speed and score and stops spawning, and then the
 * first tap starts cone spawning and shows the score. Each physics step feeds the current speed to
 * the distance spawn controller, and each spawned cone group feeds its scaled width back as a
 * negative step. A cone hit stops the cones, ends spawning and saves the score.
 */
using MiniGames.HeadControl;
using UnityEngine;

public class BounceControlGameManager : MonoBehaviour {

	public PrefabGenerator coneGenerator;
	public BounceControlGameplayData gameplayData;
	public BounceControlSpeedManager speedManager;
	public DistanceSpawnController distanceSpawnController;

	bool firstTapEnabled;
	bool madeFirstTap;

	void Awake(){
		coneGenerator.OnSpawn += OnConeGroupSpawn;
		// The first tap is ignored until Start calls EnableFirstTap.
		firstTapEnabled = false;
		AddMessengerListeners();
		LoadScore();
	}

	void Start(){
		// Taps count from the scene's first frame on, so the tap that opened it does not start the game.
		EnableFirstTap();
	}

	void AddMessengerListeners(){
		Messenger.AddListener("bc new game", StartNewGame);
		Messenger.AddListener<int>("bc incr score", IncreaseScore);
		Messenger.AddListener("bc stop cones", Stop);
		Messenger.AddListener("bc disb cone spawn", DisableConesSpawn);
		Messenger.AddListener("hc save score", SaveScore);
	}

	void IncreaseScore(int points){
		gameplayData.Score += points;
	}

	void StartNewGame(){
		Messenger.Broadcast("bc reset ball");
		coneGenerator.SpawnEnabled = false;
		madeFirstTap = false;
		speedManager.CurrentSpeed = speedManager.defaultSpeed;
		gameplayData.Score = 0;
	}

	void DisableConesSpawn(){
		coneGenerator.SpawnEnabled = false;
	}

	public void EnableFirstTap(){
		firstTapEnabled = true;
	}

	void FixedUpdate(){
		distanceSpawnController.Advance(speedManager.CurrentSpeed);
	}

	void OnConeGroupSpawn(GameObject coneGroup){
		// The width in world units is scaled by 50, so a group 2 units wide gives Advance(-100),
		// offsetting the speed added in FixedUpdate.
		float conesWidth = coneGroup.GetComponent<BounceControlConeGroup>().Bounds.size.x * 50f;
		distanceSpawnController.Advance(-conesWidth);
	}

	void Update(){
		// StartNewGame clears madeFirstTap, so every new game waits for a fresh tap.
		if(!madeFirstTap && firstTapEnabled && TouchUtilities.OnTap){
			Messenger.Broadcast("bc show scr");
			Messenger.Broadcast("bc hide start");
			coneGenerator.SpawnEnabled = true;
			madeFirstTap = true;
		}
	}

	void Stop(){
		speedManager.CurrentSpeed = 0f;	
	}

	void LoadScore(){
		BounceControlScores.Load();
	}

	void SaveScore(){
		// Only a strictly higher score is written, but the best score is uploaded and the played
		// count raised on every call; a score of 60 over a best of 40 saves 60 and unlocks the
		// achievement.
		if(gameplayData.Score > BounceControlScores.Data.bestScore){
			BounceControlScores.Data.bestScore = gameplayData.Score;
			BounceControlScores.Save();
		}
		SocialManager.Instance.UploadScore("bounce_ball", BounceControlScores.Data.bestScore, false);
		GeneralGameData.Instance.MinigamesPlayed++;
		GeneralGameData.Instance.Save();
		if(BounceControlScores.Data.bestScore >= 60){
			SocialManager.Instance.UnlockAchievement("the_pro", false);
		}
	}
}
