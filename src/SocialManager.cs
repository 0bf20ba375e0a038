using UnityEngine;

/// <summary>
/// Sign-in, achievements and leaderboards through the platform's Social API. The bool of
/// UnlockAchievement and UploadScore says whether to sign in first when signed out; without it,
/// nothing is reported while signed out.
/// </summary>
public class SocialManager {

    public static SocialManager Instance { get { return instance; } }
    private static SocialManager instance = new SocialManager();

    private bool initialized;

    private SocialManager() { }

    public void Initialize() {
        initialized = true;
    }

    public void AuthenticateStartup() {
        if (initialized && !Social.localUser.authenticated) {
            Social.localUser.Authenticate(success => { });
        }
    }

    public void UnlockAchievement(string id, bool authenticate) {
        WhenSignedIn(authenticate, () => Social.ReportProgress(id, 100.0, success => { }));
    }

    public void UploadScore(string board, int score, bool authenticate) {
        WhenSignedIn(authenticate, () => Social.ReportScore(score, board, success => { }));
    }

    public void ShowAchievements() {
        WhenSignedIn(true, Social.ShowAchievementsUI);
    }

    public void ShowLeaderboard(string board) {
        WhenSignedIn(true, Social.ShowLeaderboardUI);
    }

    private void WhenSignedIn(bool authenticate, System.Action action) {
        if (Social.localUser.authenticated) {
            action();
        }
        else if (authenticate) {
            Social.localUser.Authenticate(success => {
                if (success) action();
            });
        }
    }
}
