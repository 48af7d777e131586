using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Shared.Database.Game;
using Shared.Database.Game.UI;
using Shared.Database.Game.UI.InGameHeader;
using UniRx;
using UnityEngine;

public class InGameManager : GRSingletonMonoBehaviour<InGameManager>
{
    /// <summary>
    /// IsPlaying treats START and PLAYING as running; other states count as stopped.
    /// </summary>
    public ReactiveProperty<InGameState> CurrentInGameState { get; private set; } = new();
    private StageOrderDTO _order = null;
    public StageOrderDTO Order => _order;
    
    [SerializeField] public Joystick _joyStick;

    public void SetCurrentStageOrder(StageOrderDTO order) =>  _order = order;
    public void SetInGameState(InGameState state) => CurrentInGameState.Value = state;

    // スタートの演出
    void StartAction()
    {
        // カウントダウン
	    async UniTask StartAfter()
	    {
		    // Waits one second before the single countdown starts.
		    await UniTask.Delay(1000);
		    await StartSingleCountDirection.SingleCountDirectionController.StartCountDirectionAsync(
			    isApplicated: false,
			    isPossibleToSkip: false);

		    // Runs only after the single countdown has finished.
		    StartMultipleCountDirection.StartMultipleCountController.StartCountDirection();
	    }

	    // Fire-and-forget, so exceptions after the first await are not returned to StartAction.
	    StartAfter().Forget();
    }

    void ClearAction()
    {
	    // Throws if no player is in CharacterList.
	    var playerPresenter = CharacterManager.Instance.GetPlayerPresenter();
	    var characterView = playerPresenter.View;
	    var character3dView = playerPresenter.Character3dView;

		// アニメーション変更
	    characterView.SetColonyInformationForExtensions(Const.Colony.ID_COLONY_LEFT, 4);
	    characterView.SetSecondSkeletonAnimationStatus(Const.AnimId.CUSTOM_MOVE, Spine.MixBlend.Setup, true, 0);

        character3dView.SetColonyInformation(Const.Colony.ID_COLONY_LEFT, 4);
	    character3dView.SetAnimatorStatus(Const.AnimId.MOVE);
    }

    void LoseAction()
    {
	    // Before the loop, so the sound plays once however many racers there are.
	    var soundName = AudioName.SE_GOAL_NORMAL;     // ゴール再生
	    SoundManager.Instance.Play(soundName);
	    foreach (var character in CharacterManager.Instance.CharacterList)
	    {
		    if (character.Model.Status.CharacterId == Const.Character.CHARACTER_ID_PLAYER)
		    {
			    var viewCharacter      = character.View;
			    var position           = viewCharacter.transform.localPosition;
			    var playerView        = viewCharacter.gameObject.GetComponent<CharacterView>();

			    // Moves the player 10 units right only while it is left of x = 280. The 3D view
			    // below is moved 10 on each call with no limit.
			    if (position.x < 280f)
			    {
				    playerView.Move(new Vector2(position.x + 10f, position.y));
			    }

			    var dto = GameService.Database.NpcDTOs.First(x => x.Id == character.Model.Status.CharacterId);
			    viewCharacter.SetColonyInformationForExtensions(dto.colony_id, dto.reaction_id);
			    viewCharacter.SetSecondSkeletonAnimationStatus(Const.AnimId.CUSTOM_MOVE, Spine.MixBlend.Setup, true, 0);

			    var character3dView = character.Character3dView;

			    var defaultPlayerPosition = character3dView.transform.localPosition;
			    character3dView.transform.localPosition = new Vector3(
					    defaultPlayerPosition.x + 10f,
					    defaultPlayerPosition.y,
					    defaultPlayerPosition.z);

                character3dView.SetColonyInformation(dto.colony_id, dto.reaction_id);
			    character3dView.SetAnimatorStatus(Const.AnimId.MOVE);
		    }

		    if (character.ViewInPagingSpineCharacter != null)
		    {
			    var characterView = character.ViewInPagingSpineCharacter;
			    var dto           = GameService.Database.NpcDTOs.First(x => x.Id == character.Model.Status.CharacterId);
			    characterView.SetColonyInformationForExtensions(dto.colony_id, dto.reaction_id);
			    characterView.SetSecondSkeletonAnimationStatus(Const.AnimId.CUSTOM_MOVE, Spine.MixBlend.Setup, true, 0);

			    var character3dView = character.Character3dView;
			    character3dView.SetColonyInformation(dto.colony_id, dto.reaction_id);
			    character3dView.SetAnimatorStatus(Const.AnimId.MOVE);
		    }

		    // NPCs get the goal animation; the player keeps the reaction set above.
		    if (character.Model.Status.CharacterId != Const.Character.CHARACTER_ID_PLAYER)
		    {
			    character.View.GoalAnimation();
		    }
	    }
    }

    public bool IsPlaying() 
    {
        return CurrentInGameState.Value == InGameState.START ||
                CurrentInGameState.Value == InGameState.PLAYING;
    }

    public Subject<Unit> OnMapLoaded { get; } = new Subject<Unit>();
    public Subject<Unit> OnBossClear { get; } = new Subject<Unit>();
    public Subject<Unit> OnPlayerDeathEvent { get; } = new Subject<Unit>();
    public Subject<Unit> OnPlayerMoveSpeedIncreased { get; } = new Subject<Unit>();

    /// <summary>
    /// The player's stage order is read first, so the UI can show it when it wakes. Stage numbers
    /// past the last order keep playing the last order.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        var stageService = GRGameManager.Instance.StageService;
        var info = GameService.Player.Info;
        if (info.CurrentStageNum < 1)
        {
            info.CurrentStageNum = 1;
        }
        var lastOrderNum = stageService.StageOrders.Max(e => e.OrderNum);
        SetCurrentStageOrder(stageService.GetStageOrderDTOByPlayerStageNum(Math.Min(info.CurrentStageNum, lastOrderNum)));
    }

    // Builds the stage of the order and its racers, then waits for the start.
    void Start()
    {
        // The last goal's slow motion ends with its race.
        Time.timeScale = 1f;
        var stageService = GRGameManager.Instance.StageService;
        var stage = stageService.GetUnlockStageDTOByOrder(_order);
        stageService.NowStageDTO = stage;
        StageManager.Instance.CreateStage(stage.Id);
        CharacterManager.Instance.CreateCharacters(stage.NpcIdList);
        SetInGameState(InGameState.Ready);
        OnMapLoaded.OnNext(Unit.Default);
    }

    /// <summary>The start ad, where the stage order asks for one.</summary>
    public void ShowStartAds()
    {
        if (_order.IsShowStartAds == 1)
        {
            GRGameManager.Instance.AdService.ShowFullScreenAd();
        }
    }

    /// <summary>
    /// The race starts: every racer runs. The home start passes showAds for the home-return ad.
    /// </summary>
    public void TriggerProgress(string playerName, string from, bool showAds)
    {
        Debug.Log($"[InGame] start {playerName} from {from}");
        if (showAds && _order.IsShowStartAdsOnHome == 1)
        {
            GRGameManager.Instance.AdService.ShowFullScreenAd();
        }
        foreach (var c in CharacterManager.Instance.CharacterList)
        {
            c.Model.SetState(CharacterStateType.Normal);
        }
        StartBoostTime();
        SetInGameState(InGameState.PLAYING);
    }

    public void Clear()
    {
        SetInGameState(InGameState.Clear);
        OnBossClear.OnNext(Unit.Default);
    }

    public void GameOver()
    {
        SetInGameState(InGameState.GameOver);
        OnPlayerDeathEvent.OnNext(Unit.Default);
    }

    /// <summary>After a clear: the next stage of the stage order, kept in player data.</summary>
    public void NextStage()
    {
        GameService.Player.Info.CurrentStageNum++;
        GameService.Player.Save();
        SceneChange.Instance.SingleLoad("Main");
    }

    /// <summary>After a game over: the same stage again.</summary>
    public void RetryStage()
    {
        SceneChange.Instance.SingleLoad("Main");
    }

    // The home reward button's boost: the next race starts boosted.
    public ReactiveProperty<bool> IsReadyBoost { get; } = new ReactiveProperty<bool>(true);
    public bool IsBoostTime => GRGameManager.Instance.StageService.IsBoostStart;
    public float BoostTime { get; private set; }
    // Whole seconds until the home reward button offers its reward ad instead of a free boost.
    public int RemainSecondReward => Mathf.Max(0, Mathf.CeilToInt(_order.AutoAdInterval - _sceneTime));
    private float _sceneTime;

    public void StartBoost()
    {
        GRGameManager.Instance.StageService.IsBoostStart = true;
        IsReadyBoost.Value = false;
    }

    /// <summary>A boosted start runs the boost's seconds from the start; the racers' speed reads it.</summary>
    private void StartBoostTime()
    {
        BoostTime = IsBoostTime ? GRGameManager.Instance.ParameterService.GetParam("BoostTime") : 0f;
    }

    public float BoostSpeedRate => IsBoostTime ? GRGameManager.Instance.ParameterService.GetParam("BoostSpeedRate") : 1f;

    void Update()
    {
        _sceneTime += Time.deltaTime;
        if (!IsBoostTime || CurrentInGameState.Value != InGameState.PLAYING) return;
        BoostTime -= Time.deltaTime;
        if (BoostTime > 0f) return;
        BoostTime = 0f;
        GRGameManager.Instance.StageService.IsBoostStart = false;
    }
    /// <summary>The player's speed on a ride, as a rate of its running speed, and how fast it gets there.</summary>
    public const float PLAYER_SPEED_RATIO = 1f;
    public const float PLAYER_SPEED_ACCELE_RATIO = 0.2f;
    /// <summary>A racer arrived at the end of a ship ride.</summary>
    public static bool Completed { get; set; }
}
