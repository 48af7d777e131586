using UnityEngine;

/// <summary>The counter that pops up over a racer each time a ride uses a step up.</summary>
public class UI_Gimmick_Consume : MonoBehaviour
{
    public Transform Target { get; private set; }

    public void Show(Transform target, bool isShow)
    {
        Target = target;
        transform.position = target.position + Vector3.up * 3f;
        gameObject.SetActive(isShow);
    }
}
