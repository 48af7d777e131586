using UnityEngine;

/// <summary>
/// The rider's boarding flags, as the ship gimmick reads them.
/// </summary>
public class PlayerCatBehaviour : MonoBehaviour
{
    /// <summary>True once the rider has cleared the gimmick.</summary>
    public bool ClearState { get; set; }

    public bool IsBoarding { get; private set; }

    public void ChangeBoardingState()
    {
        IsBoarding = true;
    }
}
