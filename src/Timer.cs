using System;

/// <summary>
/// Counts game time, fed through Update, up to its duration; then fires OnTrigger once and stays
/// inactive until started again.
/// </summary>
public class Timer {

    private float duration;
    private float elapsed;

    public event Action OnTrigger;

    public bool Active { get; private set; }

    /// <summary>
    /// From 0 when started to 1 when the time is up.
    /// </summary>
    public float ElapsedFactor {
        get { return duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f; }
    }

    public Timer(float duration) {
        this.duration = duration;
    }

    public void Start() {
        elapsed = 0;
        Active = true;
    }

    public void Start(float duration) {
        this.duration = duration;
        Start();
    }

    public void Stop() {
        Active = false;
    }

    public void Update(float deltaTime) {
        if (Active) {
            elapsed += deltaTime;
            if (elapsed >= duration) {
                // Inactive before the handlers run, so a handler may start the timer again.
                Active = false;
                if (OnTrigger != null) OnTrigger();
            }
        }
    }
}
