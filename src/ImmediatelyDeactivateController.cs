using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen-wide cover that takes every touch, so nothing under it can be used.
/// </summary>
public class ImmediatelyDeactivateController : GRSingletonMonoBehaviour<ImmediatelyDeactivateController>
{
    [SerializeField] private Image _cover;

    protected override void Awake()
    {
        base.Awake();
        _cover.gameObject.SetActive(false);
    }

    public void Activate()
    {
        _cover.gameObject.SetActive(true);
        Debug.Log("[ImmediatelyDeactivateController] input blocked");
    }
}
