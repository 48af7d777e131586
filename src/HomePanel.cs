/*
 * Runs the home screen: the stage label, the player-name entry, a notification icon, and the
 * start, skin, setting and return buttons. Init fills the texts, wires events and lets the reward
 * button start a boosted race through `OnClickStartButton`. Start needs a non-empty name; the
 * first start from this panel also triggers the start ads. The skin button rewires the return
 * button through a chain of handlers, and `SetEvents` restores the default wiring. `SetPanels`
 * supplies the skin and setting panels that those handlers use.
 */
using Shared.Database.Game;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomePanel : MonoBehaviour
{
    [SerializeField] private Button _startBtn;
    [SerializeField] private Button _settingBtn;
    [SerializeField] private Button _skinBtn;
    [SerializeField] private HomeRewardBtn _rewardBtn;
    [SerializeField] private Text _stageLevelText;
    [SerializeField] private Text _inputFieldNameText;
    [SerializeField] private InputField _nameInputField;
    [SerializeField] private GameObject _notiIcon;
    [SerializeField] private GameObject _inGameStageTextObj;
    [SerializeField] private Text _inGameStageText;
    [SerializeField] private Button _homeReturnBtn;
    // The main scene's useful panel.
    [SerializeField] private GameObject _usefulPanel;
    [SerializeField] private GameObject _buttonDemoEffectList;
    // The main scene's skin and setting panels, which the in-game view holds.
    private SkinView _skinPanel;
    private SettingPanel _optionPanel;
    /// <summary>
    /// Never assigned here, so `TriggerProgress` receives its default, false.
    /// </summary>
    private bool _isShowStartAds;
    private bool _isShowStartAdsOnHome;
    private bool _isHomeReturn;

    public void Init(StageOrderDTO order)
    {
        // Builds the label from the localized word, for example "Stage-4".
        _stageLevelText.text = GRGameManager.Instance.WordService.GetText("Stage") + "-" + GameService.Player.Info.CurrentStageNum;
        Bind();
        // The reward button's boost starts the race boosted.
        _rewardBtn.BoostStartAction = OnClickStartButton;
        _rewardBtn.Init();
        // The saved name fills the field.
        _nameInputField.text = GameService.Player.Info.PlayerName;
    }

    private void Bind()
    {
        SetEvents();

        var targetFilter = _notiIcon.GetOrAdd<ComponentActiveFilterAutoZero>();
        targetFilter.AddFilter();
        // `Observable.Return` emits once at once. The icon shows only when the saved value is 1.
        // With no saved key it is set directly; otherwise it changes with an alpha fade.
        Observable.Return(PlayerPrefs.GetInt("OtherNotiActive") == 1).SubscribeWithState(_notiIcon, (value, icon) =>
        {
            if (PlayerPrefs.HasKey("OtherNotiActive") == false)
            {
                icon.SetActive(value);
            }
            else
            {
                icon.SetActiveWithChangeAlpha(value);
            }
        });

        // The label mirrors the field while typing, and the start button reads the label, not the
        // field.
        _nameInputField.onValueChanged.AddListener(name => { _inputFieldNameText.text = name; });
        // Finishing an edit saves the name and shows it on the player character.
        _nameInputField.onEndEdit.AddListener(name =>
        {
            _inputFieldNameText.text = name;
            GameService.Player.Info.PlayerName = name;
            GameService.Player.Save();
            CharacterManager.Instance.GetPlayerPresenter().View.SetPlayerName(name);
        });
    }

    public void ShowInGameStageText()
    {
        // Only at a screen width of 1334 is the scale reset to one; other widths keep the scene's
        // scale.
        if (Screen.width == 1334)
            _inGameStageTextObj.transform.localScale = Vector3.one;
        _inGameStageTextObj.SetActiveWithChangeAlpha(true);
    }

    public void ShowHomeReturnBtn()
    {
        _homeReturnBtn.gameObject.SetActive(true);
    }

    private void SetEvents()
    {
        // Listeners are cleared first because the skin flow calls `SetEvents` again, and handlers
        // would otherwise stack.
        _startBtn.onClick.RemoveAllListeners();
        _homeReturnBtn.onClick.RemoveAllListeners();
        _skinBtn.onClick.RemoveAllListeners();
        _settingBtn.onClick.RemoveAllListeners();
        _startBtn.onClick.AddListener(OnClickStartButton);
        _homeReturnBtn.onClick.AddListener(() =>
        {
            // ホームに戻る
            SceneManager.LoadScene("Main");
            // The flag makes the next start go straight to `TriggerProgress`, without start ads
            // and without disabling the start button.
            _isHomeReturn = true;
        });
        
        // Opening skins rewires the return button in two steps. The first press hides home and
        // shows the useful panel. The second press closes the skin panel if it is open; otherwise
        // it returns to home and restores the default handlers.
        _skinBtn.onClick.AddListener(() =>
        {
            _homeReturnBtn.onClick.RemoveAllListeners();
            _homeReturnBtn.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
                _usefulPanel.SetActive(true);
                _skinBtn.interactable = false;

                _homeReturnBtn.gameObject.SetActive(false);
                _homeReturnBtn.onClick.RemoveAllListeners();
                _homeReturnBtn.onClick.AddListener(() =>
                {
                    if (_skinPanel.isActiveAndEnabled)
                    {
                        _skinPanel.OnClickCloseBtn();
                        return;
                    }


                    if (_buttonDemoEffectList.activeInHierarchy)
                        _buttonDemoEffectList.SetActive(false);

                    _usefulPanel.SetActive(false);
                    gameObject.SetActive(true);
                    _skinBtn.interactable = true;
                    SetEvents();

                    _homeReturnBtn.gameObject.SetActive(false);
                });
            });

            _usefulPanel.SetActive(false);
            // If the skin panel is already shown, it is not shown again. Its close callback
            // re-enables the skin button and restores the events.
            if (_skinPanel.gameObject.activeInHierarchy) return;
            _skinPanel.Show((ui) =>
            {
                _skinBtn.interactable = true;
                _homeReturnBtn.gameObject.SetActive(false);
                SetEvents();
            });
        });
        // Needs `SetPanels` to have run first.
        _settingBtn.onClick.AddListener(() => { _optionPanel.Show(); });
    }


    private void OnClickStartButton()
    {
        SoundManager.Instance.GameStartAudioClipVolumeApply();
        
        // An empty name stops the start before the button is disabled, so the player can fix it
        // and press again.
        if (string.IsNullOrEmpty(_inputFieldNameText.text)) return;
        if (_isHomeReturn)
        { // ホームからスタートする場合
            _isHomeReturn = false;
            InGameManager.Instance.TriggerProgress(_inputFieldNameText.text, "HOME", _isShowStartAds);
            return;
        }
        // Start ads run only on the first normal start from this panel, because the flag is never
        // reset here.
        if (_isShowStartAdsOnHome == false)
        {
            _isShowStartAdsOnHome = true;
            InGameManager.Instance.ShowStartAds();
        }

        // The button stays disabled until `ChangeToButtonGroup` re-enables it.
        _startBtn.interactable = false;
        InGameManager.Instance.TriggerProgress(_inputFieldNameText.text, "HOME", _isShowStartAds);
    }

    /// <summary>The home buttons come back, ready for the next start.</summary>
    public void ChangeToButtonGroup()
    {
        _startBtn.interactable = true;
        _skinBtn.interactable = true;
    }

    /// <summary>
    /// Both panels must be set before the skin or setting buttons are pressed, since their handlers
    /// use these fields.
    /// </summary>
    public void SetPanels(SkinView skinPanel, SettingPanel optionPanel)
    {
        _skinPanel = skinPanel;
        _optionPanel = optionPanel;
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
}
