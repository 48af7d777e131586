using UnityEngine;
using UnityEngine.UI;

public class RateCube : MonoBehaviour
{
    [SerializeField] private Renderer _renderer;
    [SerializeField] private Text _rateText;
    
    /// <summary>
    /// Only this class can set Rate.
    /// </summary>
    public float Rate { get; private set; }
    
    public void Init(int index)
    {
    }
}
