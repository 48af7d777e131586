using UnityEngine;

/// <summary>
/// Shows that a ride used up one unit of its gauge, over the racer that rides it.
/// </summary>
public class UI_Gimmick_Consume : MonoBehaviour
{
    public void Show(Transform target, bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            transform.position = target.position;
        }
    }
}
