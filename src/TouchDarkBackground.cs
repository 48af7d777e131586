using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dark background behind a coin reward; a touch closes it.
/// </summary>
public class TouchDarkBackground : MonoBehaviour, IPoolArg
{
    [SerializeField] private Button _touchBtn;
    [SerializeField] private Text _coinText;

    public void SetArg(int arg)
    {
        _coinText.text = arg.ToString();
    }

    private void Awake()
    {
        _touchBtn.onClick.AddListener(() => ObjectPoolManager.Instance.ReturnObjToPool(gameObject));
    }
}
