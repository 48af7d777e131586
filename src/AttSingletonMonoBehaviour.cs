/*
 * Holds the one shared instance of T, exposed through I, which stays null until the first
 * instance's Awake runs.
 */
using UnityEngine;

public abstract class AttSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T I
    {
        get
        {
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else
        {
            // A later duplicate destroys its whole GameObject, not only this component.
            Destroy(gameObject);
        }
    }
}
