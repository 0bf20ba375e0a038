/// <summary>
/// Three modes: Playing, Resting and Disabled, numbered 0 to 2.
/// </summary>
public enum ControllerMode {
    Playing,
    Resting,
    Disabled
}
