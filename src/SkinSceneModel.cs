/*
 * Keeps the chosen skin as a reactive value and rebuilds its scene objects on each change. SetSkin
 * publishes the skin to subscribers first. It then destroys the previous model and background and
 * instantiates new ones from Resources. The prefab paths come from SkinManager's selected skin
 * rather than the SkinDTO passed in, so both must refer to the same skin.
 */
using System;
using Cysharp.Threading.Tasks;
using Shared.Database.Game;
using UniRx;
using UnityEngine;

public class SkinSceneModel
{
    #region public property
    private readonly ReactiveProperty<SkinDTO> _skinReactiveProperty = new ReactiveProperty<SkinDTO>();
    public IReadOnlyReactiveProperty<SkinDTO> SkinReactiveProperty => this._skinReactiveProperty;
    public SkinDTO Skin => this._skinReactiveProperty.Value;
    public GameObject SkinGameObject { get; private set; }
    private GameObject SkinBg { get; set; }
    #endregion

    #region public method
    public void SetSkin(SkinDTO skin)
    {
        this._skinReactiveProperty.Value = skin;
        this.CreateSkinGameObject();
    }
    #endregion

    #region private method
    public void CreateSkinGameObject()
    {
        if(this.SkinGameObject != null)
        {
            UnityEngine.Object.Destroy(this.SkinGameObject);
        }
        if (this.SkinBg != null)
        {
            UnityEngine.Object.Destroy(this.SkinBg);
        }
        // For a ModelName of X, the paths are Skins/SceneModels/X and Skins/SceneModels/X_Bg. A
        // missing background prefab is skipped, while the model prefab is instantiated without a
        // check.
        string skinPath = $"Skins/SceneModels/{SkinManager.Instance.SelectedSkin.ModelName}";
        string skinBgPath = $"Skins/SceneModels/{SkinManager.Instance.SelectedSkin.ModelName}_Bg";

        this.SkinGameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(skinPath));
        var skinBgPrefab = Resources.Load<GameObject>(skinBgPath);
        if (skinBgPrefab != null)
        {
            this.SkinBg = UnityEngine.Object.Instantiate(skinBgPrefab);
        }
    }
    #endregion
}
