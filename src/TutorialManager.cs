using System;
using UniRx;

/// <summary>
/// The tutorial's steps.
/// </summary>
public class TutorialManager
{
    public static TutorialManager Instance { get; } = new TutorialManager();

    /// <summary>
    /// Step 7 (the skin screen's normal tab) has nothing to show here: the callback runs at once.
    /// Callers keep the answer in a click handler's Unit.
    /// </summary>
    public Unit TutorialAct7(Action onEnd)
    {
        onEnd?.Invoke();
        return Unit.Default;
    }
}
