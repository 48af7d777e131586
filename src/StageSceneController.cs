using UnityEngine;

/// <summary>
/// A stage scene's objects, shown again when a screen over them closes. Only a scene that has one
/// sets Instance.
/// </summary>
public class StageSceneController : MonoBehaviour
{
    public static StageSceneController Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowObject()
    {
        gameObject.SetActive(true);
    }
}
