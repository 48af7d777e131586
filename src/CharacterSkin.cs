/*
 * Holds a racer's skin parts: pooled ski boards under each foot, a list of added skins, and the
 * instance of the skin model being worn. Initialize must run before the boards are shown or
 * hidden, because it makes them, and Bind swaps the worn model under ModelObj.
 */
using UnityEngine;

public class CharacterSkin : MonoBehaviour
{
    [SerializeField] private GameObject _skiBoardPrefab;
    [SerializeField] private Transform _footLeft;
    [SerializeField] private Transform _footRight;
    
    private GameObject _skiBoardLeft;
    private GameObject _skiBoardRight;

    public void Initialize()
    {
        _skiBoardLeft = CreateSkiBoard(_footLeft, -1f);
        _skiBoardRight = CreateSkiBoard(_footRight, 1f);
    }

    public void ShowSkiBoard()
    {
        _skiBoardLeft.SetActive(true);
        _skiBoardRight.SetActive(true);
    }

    public void HideSkiBoard()
    {
        _skiBoardLeft.SetActive(false);
        _skiBoardRight.SetActive(false);
    }

    private GameObject CreateSkiBoard(Transform root, float direction)
    {
        // Each board comes from the SkiBoard pool, parented to the given foot.
        return ObjectPoolManager.Instance.GetObj(ObjectPoolType.SkiBoard, root.transform);
    }

    /// <summary>The skin's model, scaled as the racer grows.</summary>
    [field: SerializeField] public GameObject ModelObj { get; private set; }

    private readonly System.Collections.Generic.List<Shared.Database.Game.SkinDTO> _skins = new System.Collections.Generic.List<Shared.Database.Game.SkinDTO>();
    public Shared.Database.Game.SkinDTO CurrentSkin { get; private set; }

    private GameObject _wornModel;

    /// <summary>The racer wears the skin: its model goes under the model object, in place of the one before.</summary>
    public void Bind(Shared.Database.Game.SkinDTO skin)
    {
        CurrentSkin = skin;
        // Only one worn model exists at a time: the previous one is destroyed before the new
        // prefab is loaded from Resources by the skin's model name.
        if (_wornModel != null) Destroy(_wornModel);
        _wornModel = Instantiate(Resources.Load<GameObject>("Skins/SceneModels/" + skin.ModelName), ModelObj.transform);
    }

    public void Add(Shared.Database.Game.SkinDTO skin)
    {
        // Adds without checking for duplicates and does not change the worn model.
        _skins.Add(skin);
    }
}
