/*
 * Sets up a racer's model and view, connects its input, stage placement and reactions, and drives
 * its state machine each frame. Init builds the model, attaches the view, subscribes to input,
 * places the racer on the current field and binds the model's events, in that order, and then sets
 * the default state. The bound handlers show pooled markers and effects above the racer's center
 * and return them to the pool after a fixed time. Update ends and starts states when the model's
 * current state changes and runs the current state with the frame's input. EnterNextField moves
 * the racer to the next field, and for the player it moves the stage there too.
 */
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using PathCreation;
using DG.Tweening;
using System;
using System.Linq;
using Shared.Database.Game;
using Cysharp.Threading.Tasks;
using System.Threading;
using Random = UnityEngine.Random;
using System.Runtime.InteropServices;

public class CharacterPresenter : MonoBehaviour
{
    public CharacterModel Model { get; private set; }
    private CharacterView _view;
    
    //Initialize Character Stats
    public void Init(int id, string charaName, [Optional] NpcDTO npcDto)
    {
        Debug.Log($"Character id: {id}");
        // The model is built with the stage manager's current stage and the optional NPC data.
        Model = new CharacterModel(id, 0, charaName, StageManager.Instance.Stage, npcDto);
        // NPC ids may overlap the player id, so the object is named by the model.
        gameObject.name = Model.IsPlayer ? "Player" : "Npc" + id;
        // The model is begun and its view initialized before Attach links them; input, placement
        // and bindings come afterward because they use the model's view and movement.
        Model.Begin();
        _view = gameObject.GetOrAdd<CharacterView>();
        _view.Initialize(Model);
        Model.Attach(gameObject, _view);

        InitInput();

        SetCurrentStageInfo();
        
        Bind();
        Model.OnSetDefaultState();
    }

    public void SetCurrentStageInfo()
    {
        // Does nothing until Init has made the model.
        if (Model == null) return;
        var field = StageManager.Instance.CurrentField;
        var curveTransform = field.Curve.transform;

        Model.PathCreator = curveTransform.GetComponent<PathCreator>();
        Model.NavMeshSurface = field.NavMeshSurface;
        // Sets the movement mode from the field and puts the racer at the field's start.
        Model._movement.OnStart(field, Model._gimmickSpeedRate);

        Model.OnMove(false);
        // Only the first field of the first stage starts the run and tweens the racer to the start
        // over half a second; later fields only teleport.
        if (StageManager.Instance.StageIndex == 0 && field.Index == 0)
        {
            Model.OnTeleporting();
            Model.OnStartRunning();
            transform.DOMove(field.Start, 0.5f);
        }
        else
        {
            Model.OnTeleporting();
        }
    }

    public void InitInput()
    {
        // Monsters read their own input stream and other racers read the joystick; both accept
        // trick events sent to their own index or to index 0.
        if (Model._characterType == CharacterType.Monster)
        {
            GlobalEventBus.MonsterInput
                .Subscribe(x => Model.OnJoystickChanged(x.Item1, x.Item2, x.Item3))
                .AddTo(this);
            GlobalEventBus.Trick
                .Where(x => x == Model.Index || x == 0)
                .Subscribe(x => Model.OnTriggerTrick())
                .AddTo(this);
        }
        else
        {
            GlobalEventBus.JoystickInput
                .Subscribe(x => Model.OnJoystickChanged(x.Item1, x.Item2, x.Item3))
                .AddTo(this);
            GlobalEventBus.Trick
                .Where(x => x == Model.Index || x == 0)
                .Subscribe(x => Model.OnTriggerTrick())
                .AddTo(this);
        }
    }
    
    public void Bind()
    {
        //Change Parameters in Animator based on StateType in Model
        Model.OnStateChanged += state =>
        {
            // The previous marker is interrupted and any TS tilt is stopped before anything else,
            // so even a change to None clears them.
            if (_view._playerState != null) _view._playerState.Interrupt();
            // The TS marker's tilt ends with its state, as the marker has gone back to the pool.
            _tsTilt?.Dispose();
            
            // None leaves the racer with no state marker.
            if (state==CharacterStateType.None)
            {
                return;
            }

            if (_view._rank != null)
            {
                // Finds this racer in the manager's list by index and hides its rank while the
                // model's status reads Fever.
                var character = CharacterManager.Instance.CharacterList
                    .Find(x => x.Model._index == Model.Index);
                if (character != null)
                {
                    character.ElementalCharacterView._rank.SetActive(Model.CurrentStatus.Value != CharacterStateType.Fever.ToString());
                }
            }
            
            // A pooled marker for the new state is placed under the view's center, 2 units up.
            _view._playerState = ObjectPoolManager.Instance.GetObj(ObjectPoolType.CharacterState, _view.Model.View.Center.transform, state);

            if (_view._playerState != null)
            {
                _view._playerState.transform.localPosition = new Vector3(0f, 2f, 0f);
            }

            if (state == CharacterStateType.TS)
            {
                // TS also sets the animator's transformation flag and marks the magic start on the
                // model.
                Model.View.Animator.SetBool("TransformationMagic", true);
                Model.isMagicalGirlStart = true;
                // The tilt is set again every frame for 0.7 s, after which the marker goes back to
                // the pool, unless the state changes first.
                if (_view._playerState != null) _view._playerState.transform.localEulerAngles = new Vector3(-26, 0, 0);

                _tsTilt = this.UpdateAsObservable()
                    .TakeUntil(Observable.Timer(TimeSpan.FromSeconds(0.7f)))
                    .Subscribe(_ =>
                    {
                        if (_view._playerState != null) _view._playerState.transform.localEulerAngles = new Vector3(-26, 0, 0);
                    }, () =>
                    {
                        ObjectPoolManager.Instance.ReturnObjToPool(_view._playerState);
                        // Returned once: the next state change has no marker left to interrupt.
                        _view._playerState = null;
                    })
                    .AddTo(this);
            }
        };
        // Each hit plays the Attacked trigger and floats a pooled text showing the count, for
        // example -3 for a count of 3; the text is tilted every frame for 0.7 s and then goes back
        // to the pool.
        Model.OnAttacked += count =>
        {
            Model.View.Animator.SetTrigger("Attacked");

            var defeatHealthEffect =
                ObjectPoolManager.Instance.GetObj(ObjectPoolType.CharacterState,
                    Model.View.Center.transform, CharacterStateType.None);
            defeatHealthEffect.transform.localPosition = new Vector3(0f, 2f, 0f);

            var text = defeatHealthEffect.GetComponentInChildren<TextMesh>();
            if (text != null)
            {
                text.text = $"-{count}";
                text.color = new Vector4(10, 0.3f, 0, 1);
            }

            this.UpdateAsObservable()
                .TakeUntil(Observable.Timer(TimeSpan.FromSeconds(0.7f)))
                .Subscribe(_ =>
                {
                    defeatHealthEffect.transform.localEulerAngles = new Vector3(-26, 0, 0);
                }, () =>
                {
                    ObjectPoolManager.Instance.ReturnObjToPool(defeatHealthEffect);
                })
                .AddTo(this);
        };
        // Each jump plays its trigger and shows a pooled jump effect, which goes back to the pool
        // after 0.7 s; the per-frame step does nothing.
        Model.OnJump += count =>
        {
            Model.View.Animator.SetTrigger("Jump");
            // VFXを作る
            var jumpEffect = ObjectPoolManager.Instance.GetObj(ObjectPoolType.JumpEffect,
                Model.View.Center.transform);

            this.UpdateAsObservable()
                .TakeUntil(Observable.Timer(TimeSpan.FromSeconds(0.7f)))
                .Subscribe(_ => { }, () => ObjectPoolManager.Instance.ReturnObjToPool(jumpEffect))
                .AddTo(this);
        };
        // Each current skin is bound and then added to the view's skin view, in the model's order.
        foreach(var skin in Model._currentSkins)
        {
            _view.SkinView.Bind(skin);
            _view.SkinView.Add(skin);
        }

        // Every added effect is handled twice: this subscription runs AddState, and the one below
        // shows the item pickup effect.
        Model.Effects.ObserveAdd().Subscribe(e => AddState(e.Value));
        // When the animation view reports the end of the field trick, the model is told.
        _view.AnimationView.OnFieldTrickChangedAsObservable
            .Subscribe(_ => Model.OnChangedTrickFieldEnd()).AddTo(this);
        
        Model.Effects.ObserveAdd().Subscribe(e => AddItemEffect(e.Value));
        
        // Negative indices are skipped and repeats are dropped, so OnDirty runs once for each new
        // level index.
        Model.CurrentLevelIndex
            .Where(x=>x>=0)
            .DistinctUntilChanged()
            .Subscribe(_ => Model.OnDirty()).AddTo(this);

        GlobalEventBus.OnAiCharacterSetActive.Subscribe(_ =>
        {
            // Acts only while the AI-to-player switch is on: the racer starts moving, becomes an
            // enemy, and its object is announced on OnSetAi.
            if (!GlobalEventBus.IsAiToPlayer.Value) return;
            
            Model.OnMove(true);
            Model._characterType = CharacterType.Enemy;
            GlobalEventBus.OnSetAi.OnNext(gameObject);
        }).AddTo(this);
        
        Model.OnSkillTimeEnd += () =>
        {
            // When skill time ends for a monster that has not used its skill, a zero joystick
            // input is sent with the values 1 and true.
            if (Model._characterType == CharacterType.Monster && !Model._isSkillUsed )
            {
                Model.OnJoystickChanged(Vector2.zero, 1, true);
            }
        };
    }

    //Spawn Effect based on state added to CharacterModel.Effects
    private void AddState(StateArguments arg)
    {
        var effect = arg.Added;
        switch (effect)
        {
            case CharacterStateType.Invincible:
            case CharacterStateType.MuscleStone:
            {
                // Invincible and MuscleStone share one animator flag.
                Model.View.Animator.SetBool("EffectInvincible", true);
                break;
            }
            case CharacterStateType.Magnet:
            {
                var obj = ObjectPoolManager.Instance.GetObj(ObjectPoolType.Magnet,
                    Model.View.Center.transform);
                obj.transform.localPosition = new Vector3(0f, 0.4f, 0f);
                // The view keeps the pooled magnet so it can be reached later; the toy robot below
                // is kept the same way, at 2.4 units up instead of 0.4.
                _view._magnet = obj;
                break;
            }
            case CharacterStateType.ToyRobot:
            {
                var obj = ObjectPoolManager.Instance.GetObj(ObjectPoolType.ToyRobot,
                    Model.View.Center.transform);
                obj.transform.localPosition = new Vector3(0f, 2.4f, 0f);
                _view._toyRobot = obj;
                break;
            }
            case CharacterStateType.TV:
            {
                GlobalEventBus.UpdateTVBeam.Execute(TVSkinId.Default);
                break;
            }
            default:
            {
                // Any other state is logged as an error and shows nothing.
                Debug.LogError($"no {effect}");
                break;
            }
        }

    }

    private void AddItemEffect(StateArguments arg)
    {
        var obj = ObjectPoolManager.Instance.GetObj(ObjectPoolType.ItemGetEffect, Model.View.Center.transform);

        // The pickup effect grows to scale 4 over 5 s with an OutQuart ease and then goes back to
        // the pool; its half scale and raised position are set right after the tween is made.
        obj.transform.DOScale(Vector3.one*4f, 5f).SetEase(Ease.OutQuart)
            .OnComplete(() =>
            {
                ObjectPoolManager.Instance.ReturnObjToPool(obj);
            });
            
        obj.transform.localScale = Vector3.one * 0.5f;
        obj.transform.localPosition = new Vector3(0, 0.5f, 0);
    }

    private void SetDefaultState()
    {
        // A blind racer keeps its current status.
        if (Model._isBlind) return;
        
        // The checks run in order, and later ones overwrite earlier ones. Health 0 with awaken 0
        // returns Default at once. Health 2 with awaken 1 sets Awaken and then, half the time,
        // Weak. Health 0 with awaken 3 ends on Fever.
        if (Model._health.Value == 0 && Model._awaken.Value == 0)
        {
            Model.CurrentStatus.Value = CharacterStateType.Default.ToString();
            Model.View.Animator.SetTrigger("Default");
            return;
        }
        
        if (Model._awaken.Value < 3)
        {
            Model.CurrentStatus.Value = CharacterStateType.Awaken.ToString();
        }

        if (Model._health.Value == 2 && Random.Range(0f, 1f) < 0.5f)
        {
            Model.CurrentStatus.Value = CharacterStateType.Weak.ToString();
            Model.View.Animator.SetTrigger("ToWeak");
        }

        if (Model._health.Value == 0 && Model._awaken.Value == 3)
        {
            Model.CurrentStatus.Value = CharacterStateType.Fever.ToString();
            Model.View.Animator.SetTrigger("ToFever");
        }
    }

    public CharacterView View => _view;
    /// <summary>
    /// Both names return the same single view.
    /// </summary>
    public CharacterView ElementalCharacterView => _view;

    private IState _runningState;
    /// <summary>
    /// Holds the running TS tilt so that a state change can end it early.
    /// </summary>
    private IDisposable _tsTilt;

    /// <summary>
    /// The racer's frame: the current state runs with this frame's input; on a change the old
    /// state ends and the new one starts first.
    /// </summary>
    private void Update()
    {
        if (Model == null || Model.CurrentState == null) return;
        // A changed state is found by reference; the old state's OnEnd runs before the new state's
        // OnStart, and both run before the new state's first update.
        if (_runningState != Model.CurrentState)
        {
            _runningState?.OnEnd();
            _runningState = Model.CurrentState;
            _runningState.OnStart();
        }
        // The racer is kept within its own field.
        StageBoundary.RacerField = Model.CurrentField;
        Model.CurrentState.OnUpdate(Model.Input.GetInput());
        StageBoundary.RacerField = null;
    }

    /// <summary>
    /// The racer goes on to the next field, which becomes its own field. For the player it also
    /// becomes the stage's current field, the player is placed on it, and the race hears of it.
    /// </summary>
    public void EnterNextField(Field next)
    {
        Model.CurrentField = next;
        // NPCs stop here; only the player changes the stage's field, is placed again and raises
        // the speed event.
        if (!Model.IsPlayer) return;
        StageManager.Instance.SetCurrentField(next);
        SetCurrentStageInfo();
        InGameManager.Instance.OnPlayerMoveSpeedIncreased.OnNext(Unit.Default);
    }

    // The result reactions' views: the racer has one view and one animator.
    public CharacterAnimator Character3dView => _view.Animator;
    public CharacterView ViewInPagingSpineCharacter => _view;
}
