/*
 * A multiplier cube; Init sets its level and rate from the index and labels it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateCube : MonoBehaviour
{
    [SerializeField] private Renderer _renderer;
    [SerializeField] private Text _rateText;
    
    public float Rate { get; private set; }
    
    public void Init(int index)
    {
        Level = index;
        // Index 3 gives 1 + 0.3 = 1.3, shown as x1.3.
        Rate = 1f + index * 0.1f;
        _rateText.text = "x" + Rate.ToString("0.0");
    }

    /// <summary>The cube's place in the goal's row, from 0.</summary>
    public int Level { get; private set; }
}
