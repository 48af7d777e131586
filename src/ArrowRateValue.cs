using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so its public fields are saved and edited when embedded in a Unity component.
/// </summary>
[Serializable]
public class ArrowRateValue
{
    public float _rate;
    public int _magnifyRate;
    public GameObject _cell;
    public Image _cellOn;

    /// <summary>The roulette colour this multiplier belongs to: its cell's colour.</summary>
    public Color Rate => _cellOn.color;
    public int Value => _magnifyRate;
}
