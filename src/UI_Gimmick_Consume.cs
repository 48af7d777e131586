using UnityEngine;

/// <summary>
/// Shows that a ride used up one unit of its gauge, over the racer that rides it.
/// </summary>
public class UI_Gimmick_Consume : MonoBehaviour
{
    public Transform Target { get; private set; }
    public int ShowCount { get; private set; }

    public void Show(Transform target, bool isShow)
    {
        Target = target;
        gameObject.SetActive(isShow);
        if (isShow)
        {
            ShowCount++;
            transform.position = target.position;
        }
    }
}
