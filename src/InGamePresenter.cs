/*
 * Drives one in-game session. It wires the manager's map-load, boss-clear, death and
 * speed-increase events into a model, then turns the model's state into the matching result
 * screen. Awake hides the cut-scene camera and shooter UI, builds the model and runs Init. Only
 * then does it lock shooter, auto-shoot and player-control input and subscribe. Init seeds the
 * model from the player's current stage, prepares the view, and schedules two timers: one sets the
 * chance gauge after three seconds, the other ends the ready phase. Reaching Clear or GameOver
 * stamps the backup time, turns auto-next off, plays the result sequence and hides the home panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using RunAway.Scripts.Presenters;
using RunAway.Scripts.Simple;
using Shared.Database.Game;
using UniRx;
using UnityEngine;
using InfinityCode.PathCreatorEditor;
using Shared.Database.Static;
using Shared.Database.User;

public partial class InGamePresenter : MonoBehaviour
{
	private InGameModel _model;
	
	[SerializeField] 
	private InGameView _view;
	
	void Awake()
	{
		CameraManager.Instance.HideCutSceneCam();
		RestrictedPlayerInputController.HideShooterUI();
		// The view is activated before Init because Init calls into it. The model is created first
		// for the same reason, since Init writes its values.
		_view.gameObject.SetActive(true);
		
		_model = new InGameModel();
		Init();
		
		RestrictedPlayerInputController.RestrictShooterTouchEvent(null);
		RestrictedPlayerInputController.RestrictAutoShootTouchEvent();
		RestrictedPlayerInputController.RestrictPlayerControlInputEvent();

        // Every subscription is tied to this component with AddTo, so it is disposed when the
        // presenter is destroyed. Re-reading the stage here keeps the model on the player's
        // current stage after each map load, and the map is activated again.
        InGameManager.Instance.OnMapLoaded
            .Subscribe(_ =>
            {
                _model.stage.Value = GameService.Player.Info.CurrentStageNum;
                PathCreatorEditor.AutoActivateMap();
            }).AddTo(this);
        
        InGameManager.Instance.OnBossClear
            .Subscribe(_ =>
            {
                // cleared is set before the state changes to Clear, and the sound starts before
                // the result flow begins.
                _model.cleared.Value = true;
                
                SoundManager.Instance.Play("Achivement");
                
                _model.state.Value = InGameState.Clear;
            }).AddTo(this);

        InGameManager.Instance.OnPlayerDeathEvent
            .Subscribe(_ =>
            {
                _model.state.Value = InGameState.GameOver;
            }).AddTo(this);
        
        InGameManager.Instance.OnPlayerMoveSpeedIncreased
            .Subscribe(_ =>
            {
                _view.ShowStageProgress();
                // The count goes up first, so the gauge shows the fields passed: 1/N on the second field.
                _model.currentStageProgress.Value = _model.currentStageProgress.Value + 1;
                
                // The new count drives the gauge: for example, 2 of 5 fields tweens the fill to
                // 0.4 and the text to 2/5.
                _view.ChangeProgressGage(_model.currentStageProgress.Value);
                
            }).AddTo(this);
        
        _model.state.Subscribe(state =>
        {
            // Only Clear and GameOver react here; any other state leaves the screen as it is.
            switch (state)
            {
                case InGameState.Clear:
                    // Both result branches run the same steps apart from the coroutine they start.
                    MainMenuHolder.systemTimeBackup = DateTime.Now;
                    
                    _model.autoNext.Value = false;
                    ClearAction();
                    
                    _view.HideHomePanel();
                    break;
                case InGameState.GameOver:
                    MainMenuHolder.systemTimeBackup = DateTime.Now;
                    
                    _model.autoNext.Value = false;
                    GameOverAction();
                    
                    _view.HideHomePanel();
                    break;
                default:
                    break;
            }
        }).AddTo(this);
    }

    void Init()
    {
        MapReferences.ActivateCompleteChance(false);
        
        _model.stage.Value = GameService.Player.Info.CurrentStageNum;
        _model.readyToProgressNextStage.Value = true;
        _model.currentStageProgress.Value = 0;
        
        _view.Init(InGameManager.Instance.Order);

		_view.ShowUITextAsTimer();
		
		_view.ActivateAutoStageTimer();
		
		PathCreatorEditor.AutoActivateMap();

        // TakeUntilDisable drops a timer that has not fired yet if the presenter is disabled
        // first.
        Observable.Timer(TimeSpan.FromSeconds(3))
            .TakeUntilDisable(this)
            .Subscribe(_ =>
            {
                // The gauge's look depends on what isOver() returns three seconds after Init, not
                // at Init itself.
                if (StageChanceButton.Share.isOver())
                {
                    StageChanceButton.Share.changeGauge(true);

                }
                else
                {
                    StageChanceButton.Share.changeCannotGauge();

                }
            });

        // When the ready time runs out, the timer UI goes away, shooter touch switches to the Rest
        // type, the home-return button appears and the stage-start popup opens for the model's
        // stage.
        Observable.Timer(AdditionalSettings.timeReady)
            .TakeUntilDisable(this)
            .Subscribe(_ =>
            {
                _view.HideUITextAsTimer();
                _view.DeactivateAutoStageTimer();
				_view.HideAutoStageTimer();
                RestrictedPlayerInputController.RestrictShooterTouchEvent(RestrictedPlayerInputController.RestrictedTouchType.Rest);
                
                _view.ShowHomeReturnBtn();
                
                // UniTask.Void starts the popup without holding up the timer callback.
                UniTask.Void(async() =>
                {
                    await StageStartPopup.Share.ShowPro(_model.stage.Value);
                });
            });
    }

    void Bind()
    {
    }


    void ShowHomePanel()
    {
    }

    private void ClearAction()
    {
        StartCoroutine(ClearAsync());
    }

    private void GameOverAction()
    {
        StartCoroutine(GameOverAsync());
    }
    
    IEnumerator GameOverAsync()
    {
        // The skin offer waits until the game-over panel's fade-in coroutine has finished.
        yield return StartCoroutine(_view.ShowGameOverPanel(InGameManager.Instance.Order));
        
        UniTask.Void(async () =>
        {
            // The offer stays on unless the UseSkinPopupAvailable pref is stored as 0, and even
            // then it only appears on stages divisible by three. Stage 6 gives 6 % 3 == 0 and
            // shows it; stage 7 does not.
            if (PlayerPrefs.GetInt("UseSkinPopupAvailable", 1) == 0)
            {
                return;
            }
            
            if (GameService.Player.Info.CurrentStageNum % 3 == 0)
            {
                await _view.ShowNormalSkinPopup();            
            }
        });
    }
    
    IEnumerator ClearAsync()
    {
        // Same gating as the game-over path, but it waits for the whole clear sequence, items
        // included.
        yield return StartCoroutine(_view.ShowClearPanel(InGameManager.Instance.Order));

        UniTask.Void(async () =>
        {
            if (PlayerPrefs.GetInt("UseSkinPopupAvailable", 1) == 0)
            {
                return;
            }
            
            if (GameService.Player.Info.CurrentStageNum % 3 == 0)
            {
                await _view.ShowNormalSkinPopup();            
            }
        });
    }
    
    IEnumerator AutoNextCoroutine()
    {
        yield return new WaitForSeconds(3);
        
        _model.autoNext.Value = true;
    }
}
