/*
 * Shared base for a racer's character states. Init copies the model, controller, animator, view,
 * NPC caller and agent from StateArguments, and subclasses then receive OnStart, OnUpdate and
 * OnEnd from whatever drives the state. Pickups, gimmicks and field ends go through EnterItem,
 * EnterGimmick and EnterNextField. EnterNextField may first run the ad break, which moves the
 * racer and spawns coin effects. Goal then places the racer on the next field, and the course is
 * advanced through CM. Course and camera access all go through one lazily created StateScene
 * exposed under several aliases, while _coinScore and the skate hit counter persist across calls
 * on the same instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.AI;
using UniRx;

using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using Cysharp.Threading.Tasks.Triggers;
using DG.Tweening;



/// <summary>
/// 各ステート基底クラス
/// </summary>
public partial class BaseState : MonoBehaviour , IState {

    /// <summary>
    /// These collaborators stay unset until Init copies them, so every member below assumes Init
    /// has already run.
    /// </summary>
    protected CharacterModel _model;
    protected CharacterController _controller;
    protected CharacterAnimator _animator;
    protected CharacterView _view;
    protected NavMeshAgent _agent;

    /// <summary>
    /// The state type this instance was initialised as; IsCurrentType compares it with the model's
    /// current state.
    /// </summary>
    CharacterStateType _type;
    public bool IsSetPlug { get; protected set; } // プラグをセットまでされているか
    public bool IsStopMove { get; protected set; } // 開始地点での停止処理判定

    protected Transform _transform;
    protected NPCCaller _npcCaller;

    /// <summary>
    /// A tween sequence a subclass may build, as CarSlopeState does. OnGoalTweenStop kills it, and
    /// EnterBlock calls OnGoalTweenStop before playing a skate trick.
    /// </summary>
    public DG.Tweening.Sequence CompleteSequence;


    /// <summary>
    /// 初期化処理
    /// </summary>
    public virtual void Init(StateArguments arg, CharacterStateType type)
    {
        _model = arg.Model;
        _controller = arg.Controller;
        _animator = arg.Animator;
        _view = arg.View;
        _type = type;
        _npcCaller = arg.NPC;
        // Cached so later moves and clamps use this component's own transform.
        _transform = transform;
        _agent = arg.Agent;
    }

    /// <summary>
    /// 遷移時に呼び出し
    /// </summary>
    public virtual void OnStart() { }

    /// <summary>
    /// Updateの代わり
    /// </summary>
    /// <param name="dir"></param>
    public virtual void OnUpdate(Vector2 dir) { }

    /// <summary>
    /// 終了時に呼び出し
    /// </summary>
    public virtual void OnEnd() { }

    /// <summary>
    /// 現在のステートかどうか
    /// </summary>
    /// <returns></returns>
    protected bool IsCurrentType()
    {
        return _model.GetCurrentType() == _type;
    }

    // アイテム処理
    protected void EnterItem(ItemBase item)
    {
        // The count is read before Collect starts, so the modulo check below uses it as it stood
        // when the item was touched. With 20 the Collect10 dispatch and the 10-gem sound fire, and
        // 0 counts as a multiple of 10 as well. With 21 only the plain gem sound plays.
        var collectCount = _model.GetCollectCount;

        var nextData = item.GetNextItemData();

        // Fire-and-forget: the collect work runs on its own and this method continues without
        // waiting for it.
        item.Collect().Forget();

        // An item with no next data takes the 100-gem path: the NPC model moves to its next field,
        // and the per-10 check below is skipped by the return.
        if (nextData == null)
        {
            _npcCaller.GetNpcModel().NextField();

            DataDispatcher.Dispatcher.UpDateData(DataDispatcher.DispatchType.Collect100);

            SoundManager.Instance.Play(SEType.PlayerGemGet100);

            DataDispatcher.Dispatcher.AddData(nextData);

            DataDispatcher.Dispatcher.UpDateData(DataDispatcher.DispatchType.Collect100);

            SoundManager.Instance.Play(SEType.PlayerGemGet100);

            return;
        }


        if(collectCount % 10 == 0)
        {
            // クエストカウント
            DataDispatcher.Dispatcher.UpDateData(DataDispatcher.DispatchType.Collect10);

            SoundManager.Instance.Play(SEType.PlayerGemGet10);
        }
        else
        {
            SoundManager.Instance.Play(SEType.PlayerGemGet);
        }
        
    }

    protected void ExitItem(ItemBase item)
    {
         // Leaving an item's range only decrements the model's temporary collect count; the item
         // itself is left alone.
         _model.CollectTmpDec();
    }

    // ギミック処理
    protected void EnterGimmick(BaseGimmick gimmick) 
    {      
        // The gimmick's own action runs first, receiving this state, and only then is it checked
        // for being a field gimmick that moves the racer on.
        gimmick.Action(this);

        if(gimmick.IsFieldGimmick())
        {
           // 次のフィールド呼び出し
           EnterNextField();
        }

        
    }

    // 次のフィールドへ
    protected void EnterNextField()
    {
        var isSkip = false;
        // In debug builds about 3 in 10 field entries force the ad break, since the integer
        // Range(0,10) yields 0 to 9 and only 0, 1 and 2 pass.
        if(Data.IS_DEBUG && UnityEngine.Random.Range(0,10) < 3)
        {
            isSkip = true;
        }

        // Ad break rule: with AD_TERM at 3, a field count of 5 and an ad count of 2, 5 - 3 >= 2
        // triggers it. Raising the ad count to 3 then makes the same check false on that field.
        if(_model.GetCurrentFieldCount - Data.AD_TERM >= _model.GetAdCount || isSkip)
        {
           _model.IncAdCount();

           AdsFlagAction();
        }

        // Goal runs before the course advances, so EnterGoal still sees the field being left as
        // CM.individualField, and its GetNextField as the target.
        Goal();

        // 次のフィールドに入る
        CM.individualField.NextField();
    }

    /// <summary>
    /// Resolves the end of the current field. A goal gimmick within GOAL_DISTANCE_RANGE ahead that
    /// accepts the current state hands the racer to the model's EnterNextField. Otherwise the racer
    /// is placed on the next field by hand and slid by a goal offset.
    /// </summary>
    private void EnterGoal()
    {
        var field = CM.individualField;
        var nextField = CM.individualField.GetNextField();

        BaseGimmick gimmick;
        ItemBase item;
        if( 
            field.TryGetGimmick(out gimmick, Vector3.forward, Data.GOAL_DISTANCE_RANGE) &&
            gimmick.CanGoal(_model.GetCurrentType())
        )
        {
            //次のフィールドに入る
            _model.EnterNextField( 
               field, 
               nextField != null ? nextField.transform : _model.CharacterObject.transform,
               eTiming : gimmick.GetProcessTiming()
            );           
        }
        // On the last field there is no next field to change to.
        else if (nextField != null)
        {
            // 次のフィールドのポジションを取得
            var nextFieldPos = _controller.transform.eulerAngles.y == 180 
               ? new Vector3( 0.0f, 0.0f, _controller.transform.localPosition.z + (nextField.Length * 0.5f) )
               : new Vector3( 0.0f, 0.0f, _controller.transform.localPosition.z - (nextField.Length * 0.5f) );


            // The entry point is half the next field's length from the controller's local z: added
            // when the controller's y angle is exactly 180, subtracted otherwise. At z 40 with a
            // 100-long field this gives 90 or -10.
            _model.ChangeNextField( nextField, nextFieldPos ); 

            // The character is parented to the current field, not the next one, so nextFieldPos is
            // applied in the current field's local frame.
            _model.CharacterObject.transform.parent = field.transform;         
            _model.CharacterObject.transform.localPosition = nextFieldPos;


            var offsetZ = 0;
                           
            // Slide distance: non-walk states use _commonGoalOffset (10), and walking uses
            // _skateGoalFlyOffset (25) in skate mode, -25 otherwise. A skate state on a two-step
            // or path field with a goal range under 50 then switches to _skateGoalOffset (15).
            if( _model.GetCurrentType() != CharacterStateType.Walk )
            {
               offsetZ = _commonGoalOffset;
            }
            else
            {
               offsetZ = Data.IsSkateMode ? _skateGoalFlyOffset : -25;
            }
            

            if(_model.GetCurrentType() == CharacterStateType.Skate 
                  && (Data.IsTwoStep || field.PathCreation != null)
                  && Data.GOAL_DISTANCE_RANGE < 50
            )
            {
               offsetZ = _skateGoalOffset;
            }

                     
            // ゴール地点に体を移動させて向きも直す
            if( offsetZ != 0 )
            {
               // With a non-zero offset the body slides that far along local z over one second
               // while rotating back to zero; SetRelative makes the target an offset from the
               // current position. ManGoal is cleared when the slide ends.
               var anim = _model.GetAnimator;
               var trans = _model.CharacterObject.transform;

               trans.DOLocalMove(new Vector3(0.0f, 0.0f, offsetZ), 1f)
                  .OnComplete(()=> {                 
                        anim.SetBool("ManGoal",false); 
                   })
                  .SetRelative(true);      
                                    
               trans.DORotate(new Vector3(0.0f, 0f, 0.0f), 1f);                   
            }
                     
        }     
        
        // This check follows both branches, so an item at the goal is collected even after a goal
        // gimmick took over.
        if(CM.individualField.TryGetItem(out item, Vector3.forward, Data.GOAL_DISTANCE_RANGE))
        {
           EnterItem(item);
        }
    }

    /// <summary>
    /// Applies only the counted ad rule, with no debug-triggered skip.
    /// </summary>
    protected void EnterAfterGimmick()
    {
        if(_model.GetCurrentFieldCount - Data.AD_TERM >= _model.GetAdCount)
        {
           _model.IncAdCount();

           AdsFlagAction();
        }

        // The rest of EnterNextField, without its second ad check.
        Goal();
        CM.individualField.NextField();
    }

    // ADSフラグチェック
    private void AdsFlagAction()
    {
       // Nothing happens unless the development toggle enables ads; past it, EnterNextFlag is
       // cleared and the racer is moved.
       if(!DevelopToggle.IsAddAd()) return;

       _model.EnterNextFlag = false;

       // The rotation is saved so it can be written back unchanged after the position is replaced.
       var pos = _model.CharacterObject.transform.position;
       var rot = _model.CharacterObject.transform.rotation;

       var currentField = CM.individualField;
       var nextField = CM.individualField.GetNextField();

       if( nextField != null )
       { 
          // With a next field, a coin toss picks either the current field's centre minus (half
          // length - 25) or the next field's centre plus (half length - 25). A 100-long field
          // centred at z 200 gives 200 - 25 = 175 for the first choice.
          if( 0 == UnityEngine.Random.Range( 0, 2 ) )
          {
             pos = new Vector3( pos.x, pos.y, currentField.transform.position.z - ((currentField.Length * 0.5f) - 25));
          }
          else
          {
             pos = new Vector3( pos.x, pos.y, nextField.transform.position.z + ((nextField.Length * 0.5f) - 25 ));
          }
                  
       }
       else 
       {
          // On the last field only the current-field spot is possible.
          pos = new Vector3( pos.x, pos.y, currentField.transform.position.z - ((currentField.Length * 0.5f) - 25));
       }
          

       
       // コインエフェクト表示
       ShowCoinEffect();

       // 位置と方向の修正
       _model.CharacterObject.transform.position = pos;
       // ShowCoinEffect ran before the position write, so the coins appear around the racer's old
       // position, not the new one.
       _model.CharacterObject.transform.rotation = rot;
    }

    // コインエフェクト生成
    private void ShowCoinEffect()
    {            
        // Three coins are laid on a line across x. The middle one is 10 to 30 units ahead of or
        // behind the racer at random, and the outer two are 10 to 20 units to either side of it.
        var x_distance = UnityEngine.Random.Range(10f,20f);
        var z_distance = UnityEngine.Random.Range(10f,30f);

        var isAhead = UnityEngine.Random.Range(0,2) == 0;

        var middlePos = _model.CharacterObject.transform.position;

        middlePos.z += isAhead ? z_distance : -z_distance;

        var startPos = middlePos;
        var endPos = middlePos;
        
        startPos.x += x_distance;
        endPos.x -= x_distance;
        
        // Scores continue from _coinScore, which keeps its last increment. Starting at 0, the
        // coins get 0, 1 and 2 and _coinScore ends at 2, so the next break scores 2, 3 and 4.
        var startScore = _coinScore;
        var middleScore = _coinScore += 1;
        var endScore = _coinScore += 1;


        ObjectPoolManager.Instance.GetObj(ObjectPoolType.CoinEffect, null, startScore).transform.position = startPos;
        ObjectPoolManager.Instance.GetObj(ObjectPoolType.CoinEffect, null, middleScore).transform.position = middlePos;
        ObjectPoolManager.Instance.GetObj(ObjectPoolType.CoinEffect, null, endScore).transform.position = endPos;
        
    }

    // 広告表示処理
    private void ShowInterstitial()
    {
        // In the callback passed to ShowFullScreenAd, the next ad is loaded and both the coin
        // score and the model's ad count are reset.
        GRGameManager.Instance.AdService.ShowFullScreenAd( () => {
            
            GRGameManager.Instance.AdService.LoadAdOnBoot();

            _coinScore = 0;
            _model.ResetAdCount();

            Debug.Log("<color=white>play_ad2_-" + _model.GetAdCount + "</color>");
        });
    }
 



    #region SkateParam

    protected string GetSkateAnimStateName()
    {
        // Returns SKATE_DEFAULT when the state looked at is the default skate state, and SKATE_T
        // for any other. That state is read from layer 0, the next state during a transition and
        // the current one otherwise.
        var animator = _model.GetAnimator;

        AnimatorStateInfo current = animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo next = animator.GetNextAnimatorStateInfo(0);

        // 遷移中の場合はローカルポジションyが0.002だけ機動に遅れが発生するため、
        // 遷移している場合はnext、遷移していなければcurrentを見る
        return animator.IsInTransition(0) ? next.IsName(Data.SKATE_DEFAULT) ? Data.SKATE_DEFAULT : Data.SKATE_T : current.IsName(Data.SKATE_DEFAULT) ? Data.SKATE_DEFAULT : Data.SKATE_T;

    }


    protected async UniTask EnterBlock(Block block)
    {
       var controller = _model.GetController;
       var trans = _model.CharacterObject.transform;
       

       var anim = _model.GetAnimator;
       // If skate over-time exceeds MAN_SKATE_DEC_TIME_PARAM and this height difference is under
       // 5, the racer is set to Destroy; any other hit plays a trick.
       float y_hitBlock = controller.transform.position.y - block.transform.position.y;
       var y_jumpHeight = 45f;

     
       
       if (Data.MAN_SKATE_DEC_TIME_PARAM < _model.GetSkateOverTime && 5 > y_hitBlock)
       {
         //死ぬ
         _model.ManState = ManStateType.Destroy;
       }
       else
       {
         // The trick cycles by hit count: counts 0, 1, 2 and 3 pick trigger suffixes 0, 1, 2, 0
         // and sounds Trick_01, Trick_02, Trick_03, Trick_01.
         anim.SetTrigger(Data.SKATE_TRIGGER_COUNT_CLEAR + (_skateHitBlock_count.Value % 3));
        OnGoalTweenStop();                            

         SoundManager.Instance.Play( "Trick_0" + (1 + (_skateHitBlock_count.Value % 3)) );

         // Below height 45 with jump power over SKATE_CLEAR_JUMP_HEIGHT_NORMALIZE the normal clear
         // jump plays; higher up, or with less power, the high clear jump plays.
         if (trans.position.y < y_jumpHeight && _model.GetJumpPower > Data.SKATE_CLEAR_JUMP_HEIGHT_NORMALIZE)
         {
            //通常ジャンプしていれば
            gimmickManager.ClearJumpAnimation();
         }
         else
         {
            gimmickManager.HighClearJumpAnimation();
         }
       }

       
      // The count rises on both outcomes, the Destroy branch included.
      _skateHitBlock_count.Value++;       
    }

    /// <summary>
    /// Turns the field's clear effect on for about 450 ms, after a 10 ms delay.
    /// </summary>
    private async void ScaleBlock()
    {
       await UniTask.Delay(10);

       CM.individualField.ChangeClearEffect( true );

       await UniTask.Delay(450);
                   

       CM.individualField.ChangeClearEffect( false );           

    }
    #endregion

    // ---- The racer's parts and the race scene as the states name them ----

    private StateScene _scene;
    /// <summary>The race scene seen from this racer's state.</summary>
    protected StateScene StageConductor => _scene ??= new StateScene(this);
    /// <summary>
    /// These aliases and CM all return the same lazily created StateScene.
    /// </summary>
    protected StateScene gimmickManager => StageConductor;
    protected StateScene playerManager => StageConductor;
    protected StateScene cutInManager => StageConductor;
    protected StateScene cameraView => StageConductor;

    public CharacterModel Model => _model;
    public Transform RacerTransform => _transform;
    protected CharacterView view => _view;
    protected Animator mAnimator => _animator.Animator;
    protected Transform Transform => _transform;
    /// <summary>
    /// GetComponent runs on every access, and rb repeats the same lookup.
    /// </summary>
    protected Rigidbody _rb => GetComponent<Rigidbody>();
    protected Rigidbody rb => _rb;
    /// <summary>
    /// A new StateArguments is built from the current collaborators on each access.
    /// </summary>
    protected StateArguments _args => new StateArguments(_model, _controller, _animator, _view, _agent);
    /// <summary>Cancelled when the racer is destroyed.</summary>
    protected CancellationTokenSource Cts { get; } = new CancellationTokenSource();
    /// <summary>PrefabManager's prefabs of the state's effects: [0] the clear effect.</summary>
    protected readonly string[] particlePrefabs = { "ClearEffect" };

    protected void SetState(CharacterStateType type)
    {
        _model.SetState(type);
    }

    protected void PlayAnimation(string stateName)
    {
        _animator.Play(stateName);
    }

    protected void SetLookUp(Vector3 up)
    {
        _transform.up = up;
    }

    /// <summary>The camera looks at the player.</summary>
    protected void SetLookAt()
    {
        // Only the player's state points the camera; other racers leave it alone.
        if (_model.IsPlayer)
        {
            CameraManager.Instance.SetPlayingLookAt(_transform);
        }
    }

    protected void OnGoalTweenStop()
    {
        // Null-safe: nothing happens when no sequence was built.
        CompleteSequence?.Kill();
    }

    protected virtual void OnDestroy()
    {
        // Cancelling Cts stops any async work that was given its token once the racer is
        // destroyed.
        Cts.Cancel();
    }

    /// <summary>The course's fields as the states walk them.</summary>
    protected StateScene CM => StageConductor;

    // Goal offsets along z, the coin score of the ad break and the skate hit count.
    protected int _commonGoalOffset = 10;
    protected int _skateGoalFlyOffset = 25;
    protected int _skateGoalOffset = 15;
    /// <summary>
    /// Reset to 0 only in ShowInterstitial's ad callback.
    /// </summary>
    private int _coinScore;
    private readonly IntReactiveProperty _skateHitBlock_count = new IntReactiveProperty(0);

    /// <summary>The racer reaches the goal of the field it is on.</summary>
    protected void Goal()
    {
        EnterGoal();
    }
    /// <summary>The racer gets on an after-gimmick it reached: the gimmick's ride state takes over.</summary>
    public void EnterAfterGimmick(BaseAfterGimmick gimmick)
    {
        // Only these three ride types are stored on the model; any other after-gimmick still rides
        // and switches the state.
        switch (gimmick)
        {
            case Gondora gondora: _model.CurrentGondora = gondora; break;
            case SlopeJump slopeJump: _model.CurrentSlopeJump = slopeJump; break;
            case Trampoline trampoline: _model.CurrentTrampoline = trampoline; break;
        }
        // Ride runs before the switch to the gimmick's StateType.
        gimmick.Ride(_model);
        SetState(gimmick.StateType);
    }
}
