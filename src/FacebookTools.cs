/// <summary>
/// Starts the Facebook SDK from a scene that needs it, through FacebookManager.
/// </summary>
public static class FacebookTools {

    public static void Initialize() {
        // The first access makes the manager, whose Awake initializes the SDK.
        _ = FacebookManager.Instance;
    }
}
