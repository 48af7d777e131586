using UnityEngine;

/// <summary>
/// A MonoBehaviour that has one instance: the first one awake is kept, a later one is destroyed.
/// Instance finds the one in the scene, or makes it when there is none.
/// </summary>
public abstract class GRSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }

    public static bool IsCreated()
    {
        return _instance != null;
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
