using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Small helpers on game objects, components and lists.
/// </summary>
public static class UnityExtensions
{
    /// <summary>
    /// The racer on this object falls (for the player the race is lost), then onDead runs; a racer
    /// whose race is over already is left as it is.
    /// </summary>
    public static void Dead(this GameObject racer, bool isImmediate, Action onDead)
    {
        var model = racer.GetComponent<CharacterPresenter>().Model;
        if (model.IsEnd) return;
        model.SetState(CharacterStateType.FallDown);
        onDead?.Invoke();
    }

    public static T GetOrAdd<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    /// <summary>Shows or hides the object; a CanvasGroup on it takes the matching alpha.</summary>
    public static void SetActiveWithChangeAlpha(this GameObject gameObject, bool isActive)
    {
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.alpha = isActive ? 1f : 0f;
        }
        gameObject.SetActive(isActive);
    }

    public static GameObject Clone(this GameObject gameObject, Transform parent)
    {
        return UnityEngine.Object.Instantiate(gameObject, parent);
    }

    /// <summary>Runs the action after the given seconds of game time, unless the component is gone.</summary>
    public static IDisposable Delay(this Component component, float seconds, Action action)
    {
        return Observable.Timer(TimeSpan.FromSeconds(seconds)).Subscribe(_ => action()).AddTo(component);
    }

    /// <summary>Shuffles the list in place.</summary>
    public static void Shuffle<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }
}
