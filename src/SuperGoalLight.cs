/*
 * A light behaviour that holds a DOTween tween field and has an empty Start.
 */
using DG.Tweening;
using UnityEngine;

public class SuperGoalLight : MonoBehaviour
{
    private Tween _rotTween;

    void Start()
    {
    }
}
