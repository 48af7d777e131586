using UnityEngine;

/// <summary>
/// Places the rider on a moving gimmick.
/// </summary>
public class PlayerCatMovement : MonoBehaviour
{
    /// <summary>Puts the rider under parent, at the world position.</summary>
    public void ResetCatPosition(Vector3 position, Transform parent)
    {
        transform.SetParent(parent, true);
        transform.position = position;
    }
}
