using System;

/// <summary>
/// Raises OnActivation when its activation condition comes true while inactive; it is inactive
/// again once its deactivation condition holds. Check must be called to test the conditions.
/// </summary>
public class Activator {

    private Func<bool> activation;
    private Func<bool> deactivation;
    private bool active;

    public event Action OnActivation;

    public Activator(Func<bool> activation, Func<bool> deactivation) {
        this.activation = activation;
        this.deactivation = deactivation;
    }

    public void Check() {
        if (!active && activation()) {
            active = true;
            if (OnActivation != null) OnActivation();
        }
        else if (active && deactivation()) {
            active = false;
        }
    }
}
