using UnityEngine;

/// <summary>
/// The rider's clear flag, as the ship gimmick reads it.
/// </summary>
public class PlayerCatBehaviour : MonoBehaviour
{
    /// <summary>True once the rider has cleared the gimmick.</summary>
    public bool ClearState { get; set; }

    public void ChangeBoardingState()
    {
    }
}
