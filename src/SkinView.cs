/*
 * Drives the skin shop panel, where three tabs fill one scroll list with the current user's
 * normal, special or item skins. The gacha and purchase buttons refresh the coin label and each
 * listed item's gacha button. Init wires every button handler and stores the action the item tab
 * calls. Show runs Init once per instance, guarded by _isInit, then opens the normal tab with the
 * player's skin. The normal and special tabs save the skin and a mode-based asset bundle name to
 * user data, while the item tab clears that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Shared.Database.Game;
using UI.Popup;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UtilsRecord;
using Debug = UnityEngine.Debug;

public class SkinView : MonoBehaviour
{
    [SerializeField]
    private SkinScrollView _scrollView;
    [SerializeField]
    private Image _scrollPanel;
    [SerializeField]
    private SkinTabButton _normalTabBtn,  _specialTabBtn, _itemTabBtn;
    [field: SerializeField]
    public Button UnlockSkinBtn { get; private set; }
    [field: SerializeField]
    public Button PurchaseSkinBtn { get; private set; }
    [field: SerializeField]
    public Button UnlockItemBtn { get; private set; }
    [field: SerializeField]
    public Button BackBtn { get; private set; }
    [field: SerializeField]
    public Text CoinText { get; private set; }
    [SerializeField]
    private GameObject _normalUnderOutLine;
    [SerializeField]
    private GameObject _specialUnderOutLine;
    [SerializeField]
    private GameObject _itemUnderOutLine;
    private Color _normalColor => new Color(0, 0, 0, 1);
    private Color _specialColor => new Color(1, 1, 0, 1);
    private Color _itemColor => new Color(0, 1, 0, 1);

    /// <summary>
    /// Set by Init and called by UpdateItemView, so Init has to run before the item tab updates or
    /// the call meets a null delegate.
    /// </summary>
    private Action<SkinDTO> _changeSkinAction;
    /// <summary>
    /// The skin passed here shows first; each later tab click acts on the skin the player wears
    /// then, so a skin chosen since is kept.
    /// </summary>
    public void Init(SkinDTO skin, Action<SkinDTO> changeSkinAction)
    {
        CoinText.text = User.Current.Coin.ToString();
        // Each Init call adds fresh subscriptions to every button, so a second call would make
        // each click run twice.
        UnlockSkinBtn.OnClickAsObservable()
            .Subscribe(_ =>
                       {
                           ShowGachaBtn();
                       })
            .AddTo(this);
        PurchaseSkinBtn.OnClickAsObservable()
                       .Subscribe(_ =>
                                  {
                                      ShowGachaBtn();
                                  })
                       .AddTo(this);
        UnlockItemBtn.OnClickAsObservable()
                       .Subscribe(_ =>
                                  {
                                      ShowItemGachaBtn();
                                  })
                       .AddTo(this);
        // Shows the stage objects again, then pops this canvas with no fade; the returned task is
        // discarded.
        BackBtn.OnClickAsObservable().Subscribe(_ =>
                                                {
                                                    StageSceneController.Instance?.ShowObject();
                                                    _ = CanvasManager.PopAndReloadScene(FadeType.NoFade);
                                                });
        _changeSkinAction = changeSkinAction;
        // Refreshes the coin label here and in every SkinView named "SkinView", active or not.
        // Resources.FindObjectsOfTypeAll also returns loaded objects outside the scene hierarchy,
        // so those copies get the value too.
        void ReduceCoin()
        {
            CoinText.text = User.Current.Coin.ToString();
            var objects1 = GameObject.FindObjectsOfType<SkinView>(true).Where(x => x.name == "SkinView").ToList();
            var objects2 = Resources.FindObjectsOfTypeAll<SkinView>().Where(x => x.name == "SkinView").ToList();
            objects1.ForEach(view => view.CoinText.text = User.Current.Coin.ToString());
            objects2.ForEach(view => view.CoinText.text = User.Current.Coin.ToString());
        }
        _normalTabBtn.OnClickAsObservable().Subscribe(_ =>
                                                      {
                                                          SoundManager.Instance.Play(AudioName.Picked);
                                                          
                                                          var isTutorial = UserData.GetInt(UserKeys.isTutorial);
                                                          // At tutorial step 6, the coin refresh and list
                                                          // update wait until TutorialAct7 invokes its
                                                          // callback, and its task is discarded. At any other
                                                          // step they run at once.
                                                          if (isTutorial == 6)
                                                          {
                                                              _ = TutorialManager.Instance.TutorialAct7(() => 
                                                                                                         {
                                                                                                             ReduceCoin();
                                                                                                             UpdateNormalSkinView(SkinManager.Instance.SelectedSkin);
                                                                                                         });
                                                          }
                                                          else
                                                          {
                                                              ReduceCoin();
                                                              UpdateNormalSkinView(SkinManager.Instance.SelectedSkin);
                                                          }

                                                      });
        
        _specialTabBtn.OnClickAsObservable().Subscribe(_ =>
                                                       {
                                                           SoundManager.Instance.Play(AudioName.Picked);
                                                           // Unlike the normal tab, this tab and the item tab
                                                           // skip the tutorial check and the coin refresh.
                                                           UpdateSpecialSkinView(SkinManager.Instance.SelectedSkin);
                                                       });
        
        _itemTabBtn.OnClickAsObservable().Subscribe(_ =>
                                                    {
                                                        SoundManager.Instance.Play(AudioName.Picked);
                                                        UpdateItemView(SkinManager.Instance.SelectedSkin);
                                                    });
        _normalUnderOutLine.SetActive(true);
        _specialUnderOutLine.SetActive(false);
        _itemUnderOutLine.SetActive(false);
    }
    
    /// <summary>
    /// Each tab update follows the same order: mark its underline, move the list to local y 0 while
    /// keeping x and z, reload the list with that tab's skins, then save state.
    /// </summary>
    public void UpdateNormalSkinView(SkinDTO skin)
    {
        _normalUnderOutLine.SetActive(true);
        _specialUnderOutLine.SetActive(false);
        _itemUnderOutLine.SetActive(false);
        _scrollView.Scroller.localPosition = new Vector3(_scrollView.Scroller.localPosition.x, 0, _scrollView.Scroller.localPosition.z);
        
        _scrollView.UpdateData(User.Current.GetSkinList(SkinData.SkinType.Normal));
        
        // Beginner mode gives "beginnerskin", Normal gives "skin", and any other mode gives
        // "hardskin".
        var currentSkinAssetBundleName = UserData.GameMode == GameMode.Beginner? "beginnerskin" : UserData.GameMode == GameMode.Normal ? "skin" : "hardskin";
        UserData.SetString(UserKeys.UsingSkinAssetBundleName, currentSkinAssetBundleName);
        
        // The bundle name passed here is read from UserData.CurrentUsingSkin, while the special
        // tab passes the mode-derived name instead.
        User.SaveCurrentUsingNormalSkin(skin.AssetId, UserData.CurrentUsingSkin.AssetBundleName, skin.Type.ToString());
    }
    
    public void UpdateSpecialSkinView(SkinDTO skin)
    {
        _normalUnderOutLine.SetActive(false);
        _specialUnderOutLine.SetActive(true);
        _itemUnderOutLine.SetActive(false);
        _scrollView.Scroller.localPosition = new Vector3(_scrollView.Scroller.localPosition.x, 0, _scrollView.Scroller.localPosition.z);
        
        _scrollView.UpdateData(User.Current.GetSkinList(SkinData.SkinType.Special));
        var currentSkinAssetBundleName = UserData.GameMode == GameMode.Beginner? "beginnerskin" : UserData.GameMode == GameMode.Normal ? "skin" : "hardskin";
        UserData.SetString(UserKeys.UsingSkinAssetBundleName, currentSkinAssetBundleName);
        
        User.SaveCurrentUsingSpecialSkin(skin.AssetId, currentSkinAssetBundleName, skin.Type.ToString());
    }
    
    public void UpdateItemView(SkinDTO skin)
    {
        _normalUnderOutLine.SetActive(false);
        _specialUnderOutLine.SetActive(false);
        _itemUnderOutLine.SetActive(true);
        _scrollView.Scroller.localPosition = new Vector3(_scrollView.Scroller.localPosition.x, 0, _scrollView.Scroller.localPosition.z);
        _scrollView.UpdateData(User.Current.GetSkinList(SkinData.SkinType.Item));
        // Item skins get no bundle name, so the saved name is cleared before the stored action
        // receives the skin. When the view is opened through Show, that action is
        // _sceneModel.SetSkin.
        UserData.SetString(UserKeys.UsingSkinAssetBundleName, null);
        _changeSkinAction(skin);
    }
    
    private void ShowGachaBtn()
    {
        CoinText.text = User.Current.Coin.ToString();
        foreach (var skinItem in _scrollView.Scroller.GetComponentsInChildren<SkinItem>())
        {
            skinItem.CheckGachaBtn();
        }
    }
    
    /// <summary>
    /// Same as ShowGachaBtn, except that it first clears the saved bundle name.
    /// </summary>
    private void ShowItemGachaBtn()
    {
        CoinText.text = User.Current.Coin.ToString();
        UserData.SetString(UserKeys.UsingSkinAssetBundleName, null);
        
        foreach (var skinItem in _scrollView.Scroller.GetComponentsInChildren<SkinItem>())
        {
            skinItem.CheckGachaBtn();
        }
    }
    
    /// <summary>
    /// Scans the SkinData table in the order of its Values and returns the first row whose Id
    /// appears in list. First throws InvalidOperationException when nothing matches, for example
    /// with an empty list.
    /// </summary>
    private SkinData GetSkinData(IEnumerable<SkinDTO> list)
    {
        return AssetProvider.Data.GetTable<SkinData>().Data.Values.Select(x => x as SkinData).First(x => list.Any(dto => dto.Id == x.Id));
    }

    // ---- The main scene's skin panel: opened from home, previewing the chosen skin ----

    private readonly SkinSceneModel _sceneModel = new SkinSceneModel();
    /// <summary>
    /// Holds the callback from the latest Show, which the close button calls with this view.
    /// </summary>
    private Action<SkinView> _onClose;
    private bool _isInit;

    /// <summary>Opens on the normal tab with the player's skin; onClose runs when it closes.</summary>
    public void Show(Action<SkinView> onClose)
    {
        _onClose = onClose;
        gameObject.SetActive(true);
        var skin = GRGameManager.Instance.SkinService.GetSkinDTO(GameService.Player.Info.PlayerSkinId);
        // Because Init adds subscriptions every time it runs, it runs only on the first Show;
        // later opens just reset the skin and the tab.
        if (_isInit == false)
        {
            _isInit = true;
            Init(skin, _sceneModel.SetSkin);
        }
        // Runs on every open, so the scene model gets the player's current skin even when Init is
        // skipped.
        _sceneModel.SetSkin(skin);
        UpdateNormalSkinView(skin);
    }

    public void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
        // The view is hidden before the callback runs, so the callback sees it already inactive.
        _onClose?.Invoke(this);
    }
}
