/*
 * Drives a racer's visible body: ChangeModel picks one of four body models from a count, the skin
 * grows or shrinks through DOTween, and Update leans the active head each frame. Initialize must
 * run first: it stores the model, finds Skin, calls Init for the scale values, then calls
 * ChangeModel(0), which needs both. The counters _changeCount2, _changeCount3 and _changeCount4
 * are shared by ChangeModel, SetPlug and Update, and they set skin scale, skin lift, name height
 * and lean speed. The plug sequence runs SetPlug, then OutPlug, then Update's arrival check, which
 * ends in Joint and another SetPlug.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CharacterView : MonoBehaviour
{
    [SerializeField] public Transform SkinRoot;
    [SerializeField] private NameCanvas _nameCanvas;
    [SerializeField] private RectTransform _nameCanvasRtf;
    [SerializeField] private CharacterSpeedUpParticle _speedUpParticle;
    /// <summary>
    /// The scale last targeted by ChangeSkinScale. A request equal to it is ignored, so setting it
    /// back to default makes the next change play its effect.
    /// </summary>
    private Vector3 _skinScale;
    private Vector3  _skinDefaultScale;
    private float _scaleDiff;
    private Tween _scaleTween;
    [SerializeField] private Renderer _plugHeadRenderer;
    [SerializeField] private Transform _plugHeadTf;
    [SerializeField] private List<Renderer> bodyRenderers;
    [SerializeField] private ParticleSystem _scaleUpEffect;
    [SerializeField] private ParticleSystem _scaleDownEffect;
    [SerializeField] private GameObject _tailEffect;
    [SerializeField] private GameObject _player1, _player2, _player3, _player4;
    [SerializeField] private Animator _playerAnimator1, _playerAnimator2, _playerAnimator3, _playerAnimator4;
    [SerializeField] private Transform _head1ParentTransform, _head1Transform;
    [SerializeField] private Transform _head2ParentTransform, _head2Transform;
    [SerializeField] private Transform _head3ParentTransform, _head3Transform;
    [SerializeField] private Transform _head4ParentTransform, _head4Transform;
    [SerializeField] private Transform _plugHeadTransform;

    /// <summary>
    /// Set by ChangeModel: count 1 raises _changeCount2 and zeroes the other two, count 2 raises
    /// _changeCount3 and zeroes _changeCount4, count 3 raises _changeCount4, count 4 or more raises
    /// all three, and count 0 zeroes all three.
    /// </summary>
    private int _changeCount2, _changeCount3, _changeCount4;
    /// <summary>
    /// Starts at 0 and rises only in SetPlug's reset branch. SetPlug compares _changeCount2 against
    /// this value minus one.
    /// </summary>
    private int _limitScaleBlockCount;
    private int _tailEffectCount;
    private bool _isTailEffect = false;
    /// <summary>
    /// Holds the first count seen since it was last reset to 0. A later, different count resets
    /// _skinScale to default.
    /// </summary>
    private int _beforChangeCount = 0;
    private bool _isSetPlug = false;
    private Transform _setPlugTransform;
    
    private Transform _activeHeadParentTransform;
    private Transform _activeHeadTransform;
    private Vector3    _beforPosition;
    private Vector3 _runHeadRotate = new Vector3(0, -90, 0);
    private bool _isPlayer;
    /// <summary>
    /// For NPCs this holds the Time.time of the last move above the threshold. The player branch
    /// writes a constant 0.1 here instead.
    /// </summary>
    private float _headRoatateTime;

    public Tween ScaleTween { get; private set; }
    public bool IsCircus { get; set; }
    public CharacterSkin Skin { get; private set; }
    public CharacterAnimator Animator {get; set;}

    public void Init(int charaId, string charaName)
    {
        _skinDefaultScale = GameConstants.DefaultPlayerSkinScale;
        _skinScale = _skinDefaultScale;
        // The fraction of the default scale that ChangeSkinScale adds for each count.
        _scaleDiff = GameConstants.CharacterScaleUpNumerator / GameConstants.CharacterScaleUpDenominator;
        
        // Both branches clear IsCircus. Initialize then overwrites _isPlayer from the model.
        switch (charaId)
        {
            case Const.Character.CHARACTER_ID_PLAYER:
                SetPlayerSkin();
                break;
            default:
                SetNpcSkin(charaId);
                break;
        }
    }
    
    public void SetPlayerName(string charaName)
    {
        _nameCanvas.SetPlayerName(charaName);
    }
    
    private void SetPlayerSkin()
    {
        _isPlayer = true;
        IsCircus = false;
    }
    
    private void SetNpcSkin(int charaId)
    {
        _isPlayer = false;
        IsCircus = false;
    }

    /// <summary>
    /// While plugged, moves the plug target and checks for arrival. Otherwise leans the active
    /// head, with separate rules for the player and for NPCs.
    /// </summary>
    private void Update()
    {
        if (_isSetPlug)
        {
            if (!_isTailEffect)
            {
                var tailPos = _setPlugTransform.position;
                // With no tail effect, the target itself moves forward along its own axis at 50000
                // units per second.
                tailPos += _setPlugTransform.forward * Time.deltaTime * 50000;
                _setPlugTransform.position = tailPos;
            }
            
            var distance = gameObject.transform.position - _setPlugTransform.position;
            // The arrival radius grows with frame time and with _changeCount2. At deltaTime 0.02
            // and _changeCount2 3 it is 1000 + 30 = 1030 units.
            var diff = (Time.deltaTime * 50000) + (Time.deltaTime * 500.0f * _changeCount2);
            if (distance.magnitude < diff)
            {
                // The flag is cleared first so that Joint hides the plug head, and so that the
                // ChangeModel inside SetPlug resets the head pose and the camera look-at.
                _isSetPlug = false;
                _beforChangeCount = 0;
                _changeCount2 = 0;_changeCount3 = 0; _changeCount4 = 0;
                if (_isTailEffect) _tailEffect.SetActive(true);
                _tailEffect.transform.position = _plugHeadTransform.position;
                Joint();
                SetPlug(_plugHeadTransform,null);
            }
        }

        // Head
        if (_isPlayer)
        {
            if (!_isSetPlug)
            {
                
                // Mathf.Lerp clamps its fraction, so once _changeCount2 reaches MaxBodyImportNum3
                // the step stays at MaxBodyImportVelocity. Multiplying by deltaTime makes it a
                // per-frame distance.
                var bodyImportVelocity = Mathf.Lerp(GameConstants.BaseBodyImportVelocity,
                    GameConstants.MaxBodyImportVelocity,
                    _changeCount2 / GameConstants.MaxBodyImportNum3) * Time.deltaTime;
                // The head parent moves by that step along the normalized offset from itself to
                // the active head.
                var bodyImport =
                    (_activeHeadTransform.position - _activeHeadParentTransform.position).normalized *
                    bodyImportVelocity;
                _activeHeadParentTransform.position = _activeHeadParentTransform.position + bodyImport;

                // The forward (z) part of the step becomes a pitch about x. A step of (0, 0, 0.2)
                // with power 10 gives Euler (2, 0, 0).
                bodyImport.x = bodyImport.z;
                bodyImport.y = 0;
                bodyImport.z = 0;
                var nextHeadRotate = bodyImport * GameConstants.BodyImportPower;
                // The target is the root's local rotation with that pitch added. The Slerp factor
                // deltaTime × 10 is about 0.17 at 60 fps.
                var nextRotate =
                    gameObject.transform.localRotation * Quaternion.Euler(nextHeadRotate);
                // 回転を滑らかに補間
                _activeHeadParentTransform.localRotation =
                    Quaternion.Slerp(_activeHeadParentTransform.localRotation, nextRotate,
                        Time.deltaTime * 10);

                // Stores the same pitch in _runHeadRotate and a constant 0.1 as the timer; the NPC
                // branch reads both.
                _runHeadRotate = bodyImport * GameConstants.BodyImportPower;
                _headRoatateTime = 0.1f;
            }
        }
        else
        {
            if (!_isSetPlug)
            {
                // This return ends the whole Update, so an NPC with no Animator, or in circus
                // mode, gets no lean.
                if (Animator == null || IsCircus) return;
                if (Mathf.Abs(Animator._velocity.x) > GameConstants.CharacterMoveAmount ||
                    Mathf.Abs(Animator._velocity.y) > GameConstants.CharacterMoveAmount)
                {
                    // Velocity becomes a lean: forward y tips about x, sideways x rolls about z,
                    // and both are scaled by UpperBodyRotationRate.
                    _runHeadRotate = new Vector3(-Animator._velocity.y, 0f, Animator._velocity.x) *
                                     GameConstants.UpperBodyRotationRate;

                    _headRoatateTime = Time.time;
                }

                // After 0.1 s with no move above the threshold, the lean eases toward zero,
                // closing deltaTime × 10 of the remaining amount each frame.
                if (_headRoatateTime + 0.1f < Time.time)
                {
                    if (!_runHeadRotate.Equals(Vector3.zero))
                        _runHeadRotate = Vector3.Lerp(_runHeadRotate, Vector3.zero, Time.deltaTime * 10);
                }

                // The blend starts from the head parent's local rotation, and the result is
                // written to its world rotation.
                var currentRotation = _activeHeadParentTransform.localRotation;
                var targetRotation = gameObject.transform.localRotation * Quaternion.Euler(_runHeadRotate);
                _activeHeadParentTransform.rotation = Quaternion.Slerp(currentRotation, targetRotation,
                    Time.deltaTime * GameConstants.HeadRoundSpeed);
                
                // The same clamped head step as in the player branch, applied here after the
                // rotation.
                var bodyImportVelocity = Mathf.Lerp(GameConstants.BaseBodyImportVelocity,
                    GameConstants.MaxBodyImportVelocity,
                    _changeCount2 / GameConstants.MaxBodyImportNum3) * Time.deltaTime;

                var bodyImport =
                    (_activeHeadTransform.position - _activeHeadParentTransform.position).normalized *
                    bodyImportVelocity;
                _activeHeadParentTransform.position = _activeHeadParentTransform.position + bodyImport;
            }
        }
    }

    
    /// <summary>
    /// Shows the body for count (0 to 3; anything higher reuses body 4), updates the counters, and
    /// points the active head, animator and player camera at that body. For example, calls with 1,
    /// 1, 2 leave _changeCount2 at 2, _changeCount3 at 1 and _changeCount4 at 0.
    /// </summary>
    public void ChangeModel(int count)
    {
        // The first count after a reset is remembered. Any later, different count drops _skinScale
        // to default, so ChangeSkinScale compares the new target against default.
        if (_beforChangeCount == 0) _beforChangeCount = count;
        else
        {
            if (_beforChangeCount != count)
            {
                _skinScale = _skinDefaultScale;
            }
        }
        if (count == 0)
        {
            _changeCount2 = 0;
            _changeCount3 = 0;
            _changeCount4 = 0;
            AllPlayerDeactive();
            _player1.SetActive(true);
            _activeHeadParentTransform = _head1ParentTransform;
            _activeHeadTransform = _head1Transform;
            // Each body's animator is set to idle, with zero speed, when that body is shown.
            _playerAnimator1.SetFloat("Speed", 0.0f);
            _playerAnimator1.SetTrigger("Idle");
            Animator = _player1.GetComponent<CharacterAnimator>();
            // CameraController is null for NPCs, so only the player's camera follows.
            CameraController?.SetPlayingFollow(_activeHeadTransform);
        }
        else if (count == 1)
        {
            _changeCount3 = 0;
            _changeCount4 = 0;
            _changeCount2 += 1;
            AllPlayerDeactive();
            _player2.SetActive(true);
            _activeHeadParentTransform = _head2ParentTransform;
            _activeHeadTransform = _head2Transform;
            _playerAnimator2.SetFloat("Speed", 0.0f);
            _playerAnimator2.SetTrigger("Idle");
            Animator = _player2.GetComponent<CharacterAnimator>();
            CameraController?.SetPlayingFollow(_activeHeadTransform);
        }
        else if (count == 2)
        {
            _changeCount4 = 0;
            _changeCount3 += 1;
            AllPlayerDeactive();
            _player3.SetActive(true);
            _activeHeadParentTransform = _head3ParentTransform;
            _activeHeadTransform = _head3Transform;
            _playerAnimator3.SetFloat("Speed", 0.0f);
            _playerAnimator3.SetTrigger("Idle");
            Animator = _player3.GetComponent<CharacterAnimator>();
            CameraController?.SetPlayingFollow(_activeHeadTransform);
        }
        else if (count == 3)
        {
            _changeCount4 += 1;
            AllPlayerDeactive();
            _player4.SetActive(true);
            _activeHeadParentTransform = _head4ParentTransform;
            _activeHeadTransform = _head4Transform;
            _playerAnimator4.SetFloat("Speed", 0.0f);
            _playerAnimator4.SetTrigger("Idle");
            Animator = _player4.GetComponent<CharacterAnimator>();
            CameraController?.SetPlayingFollow(_activeHeadTransform);
        }
        else
        {
            // Counts above 3 keep body 4 but raise all three counters, so scale, lift and name
            // height keep growing.
            _changeCount2 += 1;
            _changeCount3 += 1;
            _changeCount4 += 1;
            AllPlayerDeactive();
            _player4.SetActive(true);
            _activeHeadParentTransform = _head4ParentTransform;
            _activeHeadTransform = _head4Transform;
            _playerAnimator4.SetFloat("Speed", 0.0f);
            _playerAnimator4.SetTrigger("Idle");
            Animator = _player4.GetComponent<CharacterAnimator>();
            CameraController?.SetPlayingFollow(_activeHeadTransform);
        }

        // The bodies' heads were all hidden above; the active one shows again with its body.
        _activeHeadTransform.gameObject.SetActive(true);
        // SetNamePosition at the end of this method reparents the name canvas and replaces this
        // value with _changeCount4 - 1.
        _nameCanvasRtf.localPosition = new Vector3(0, _changeCount4 - 2, 0);
        // The skin rises 0.2 per _changeCount2, so a count of 3 lifts it by 0.6.
        Skin.transform.localPosition = new Vector3(0, (_changeCount2 * 0.2f), 0); 
        ChangeSkinScale(_changeCount2);

        // While plugged, the head parent keeps its pose and the camera look-at stays as it was.
        if (!_isSetPlug)
        {
            _activeHeadParentTransform.localPosition = Vector3.zero;
            _activeHeadParentTransform.localRotation = Quaternion.identity;
            _beforPosition = _activeHeadTransform.position;
            CameraController?.SetPlayingLookAt(_activeHeadTransform);
        }
        SetNamePosition();
    }

    /// <summary>
    /// The target is default × (1 + _scaleDiff × count); default 1, _scaleDiff 0.1 and count 3 give
    /// 1.3. An equal target returns with no effect and no tween. Only the x component decides
    /// between the grow and shrink effects.
    /// </summary>
    public void ChangeSkinScale(int count)
    {
        var diffScale = _skinDefaultScale * (_scaleDiff * count);
        diffScale = _skinDefaultScale + diffScale;
        if(_skinScale == diffScale) return;

        if (_skinScale.x < diffScale.x)
        {
            // 大きくなる
            _scaleUpEffect.Play();
        }
        else if (_skinScale.x > diffScale.x)
        {
            // 小さくなる
            _scaleDownEffect.Play();
        }

        _skinScale = diffScale;
        // Kill(true) completes the running tween first, so the model jumps to that tween's end
        // scale before the new tween starts.
        ScaleTween?.Kill(true);

        ScaleTween = Skin.ModelObj
                     .transform.DOScale(_skinScale, GameConstants.CharacterScaleUpTime)
                     .SetEase(DG.Tweening.Ease.InBounce);
    }

    /// <summary>
    /// Resets only the model's scale. _skinScale keeps its last target, so a later ChangeSkinScale
    /// compares against that target.
    /// </summary>
    public void ResetSkinScale()
    {
        DOTween.Kill(Skin.ModelObj);
        Skin.ModelObj.transform.localScale = GameConstants.CharacterDefaultScale;
    }

    public void PlaySpeedUpParticle()
    {
        _speedUpParticle.Play();
    }
    
    public void StopSpeedUpParticle()
    {
        _speedUpParticle.Stop();
    }

    /// <summary>
    /// Starts a plug cycle toward setTransform. It resets the counters, shows body 1 and stores the
    /// target that OutPlug and Update use.
    /// </summary>
    public void SetPlug(Transform setTransform, Action action)
    {
        if (_beforChangeCount == 0) _beforChangeCount = _changeCount2;
        else
        {
            if (_beforChangeCount != _changeCount2)
            {
                _skinScale = _skinDefaultScale;
            }
        }
        // The tail effect is moved onto the plug head and parented to it, so it follows the plug
        // head until Update places it again.
        _tailEffect.transform.position = _plugHeadRenderer.gameObject.transform.position;
        _tailEffect.transform.SetParent(_plugHeadRenderer.gameObject.transform);
        _isTailEffect = true;
        // With _limitScaleBlockCount at its start value 0, any non-negative _changeCount2 enters
        // this branch. Each pass raises the limit and re-enters SetPlug from OnComplete. At limit
        // 1 the branch runs again; at limit 2 the call takes the shrink path below.
        if (_changeCount2 >= _limitScaleBlockCount - 1)
        {
            _isTailEffect = false;
            _scaleDownEffect.Play();
            _activeHeadParentTransform.localPosition = Vector3.zero;
            _activeHeadParentTransform.localRotation = Quaternion.identity;
            _beforPosition = _activeHeadTransform.position;
            // These tweens act on the head parent that was active before ChangeModel below
            // switches to body 1. When the rotate finishes, SetPlug runs again.
            _activeHeadParentTransform.DOLocalMove(new Vector3(0, 0, 3), 0.5f);
            _activeHeadParentTransform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f)
                .SetDelay(0.2f)
                .OnComplete(()=>
                {
                    SetPlug(setTransform, action);
                });
            _changeCount2 = 0;_changeCount3 = 0; _changeCount4 = 0;
            _setPlugTransform = setTransform;
            _beforChangeCount = 0;
            ChangeModel(_changeCount2);
            // After ChangeModel(0), the field points at body 1's head parent, and these
            // zero-duration tweens place it at once.
            _activeHeadParentTransform.DOLocalMove(new Vector3(0, -1, -4), 0);
            _activeHeadParentTransform.DOLocalRotate(new Vector3(0, 90, 0), 0);
            _limitScaleBlockCount += 1;
            return;
        }
        // Shrink path: the head parent snaps to half size, then tweens to half of the current skin
        // scale over 0.3 s.
        _activeHeadParentTransform.localScale = new Vector3(0.5f,0.5f,0.5f);
        _changeCount2 = 0;_changeCount3 = 0; _changeCount4 = 0;
        var shrinkScale = _skinScale * 0.5f;
        _activeHeadParentTransform.DOScale(shrinkScale, 0.3f);
        
        _setPlugTransform = setTransform;
        _beforChangeCount = 0;
        ChangeModel(_changeCount2);
        // Set after ChangeModel, because its ChangeSkinScale(0) may have reset _skinScale. The
        // stored value is therefore the halved scale.
        _skinScale = shrinkScale;
    }

    /// <summary>
    /// SetPlug must run first, because this reparents the plug head under the target stored there.
    /// Setting _isSetPlug starts Update's arrival check.
    /// </summary>
    public void OutPlug()
    {
        _plugHeadRenderer.gameObject.SetActive(true);
        _isSetPlug = true;
        _beforPosition = transform.position;
        _tailEffect.SetActive(true);
        // The world pose is kept when reparenting. The zero-duration tweens then snap the plug
        // head onto the target's origin and orientation.
        _plugHeadTransform.SetParent(_setPlugTransform, true);
        _plugHeadTransform.DOLocalMove(Vector3.zero, 0);
        _plugHeadTransform.DOLocalRotate(Vector3.zero, 0);
    }
    
    public void Joint()
    {
        // Update calls this right after clearing _isSetPlug, so the plug head is hidden on
        // arrival. While plugged, it stays shown.
        if (!_isSetPlug)
        {
            _plugHeadRenderer.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Heads are hidden along with the bodies; ChangeModel turns the active one back on.
    /// </summary>
    private void AllPlayerDeactive()
    {
        _player1.SetActive(false);
        _player2.SetActive(false);
        _player3.SetActive(false);
        _player4.SetActive(false);
        PlayerHeadSetActive(false);
    }

    private void PlayerHeadSetActive(bool flag)
    {
        _head1Transform.gameObject.SetActive(flag);
        _head2Transform.gameObject.SetActive(flag);
        _head3Transform.gameObject.SetActive(flag);
        _head4Transform.gameObject.SetActive(flag);
    }

    private void SetNamePosition()
    {
        // The reparent keeps the world position, which the next two lines then overwrite. The name
        // ends 1 above the head at _changeCount4 0, and 1 higher for each count.
        _nameCanvasRtf.SetParent(_activeHeadTransform, true);
        _nameCanvasRtf.localPosition = Vector3.zero;
        _nameCanvasRtf.localPosition = new Vector3(0, _changeCount4 - 1, 0);
    }

    // ---- The racer's set-up and the members its presenter and states use ----

    /// <summary>The camera follows the player's model only.</summary>
    private CameraManager CameraController => _isPlayer ? CameraManager.Instance : null;

    public CharacterModel Model { get; private set; }
    /// <summary>The model's centre, where markers and effects are shown.</summary>
    public Transform Center => SkinRoot;
    public CharacterSkin SkinView => Skin;
    /// <summary>The racer's own animator component (the one its states drive).</summary>
    public CharacterAnimator AnimationView => GetComponent<CharacterAnimator>();
    public GameObject _playerState { get; set; }
    public GameObject _rank { get; set; }
    public GameObject _magnet { get; set; }
    public GameObject _toyRobot { get; set; }

    /// <summary>Hit under the racer's feet while it falls.</summary>
    public event Action<Collision> OnBottomCollisionEnter;
    public bool IsForcedLookUp { get; set; }
    public Vector3 ForcedLookUp { get; set; } = Vector3.up;
    public bool IsDrill { get; set; }
    /// <summary>Height above the racer that the ground is looked for from.</summary>
    public float RayStartHeight { get; set; } = 3f;

    /// <summary>
    /// Order matters here. Skin is found before ChangeModel(0), which moves Skin's transform, and
    /// Init sets the scale values that ChangeSkinScale reads.
    /// </summary>
    public void Initialize(CharacterModel model)
    {
        Model = model;
        model.View = this;
        Skin = GetComponentInChildren<CharacterSkin>();
        Init(model.CharacterID, model.CharacterName);
        // NPC ids may overlap the player id: the model says which racer is the player.
        _isPlayer = model.IsPlayer;
        SetPlayerName(model.CharacterName);
        // Shows body 1 and, for the player, aims the camera at its head.
        ChangeModel(0);
    }

    public void InitQuickTouch()
    {
    }

    /// <summary>
    /// Every collision is forwarded, with no filtering.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        OnBottomCollisionEnter?.Invoke(collision);
    }

    // ---- The race's result reactions (InGameManager) ----

    public void SetColonyInformationForExtensions(int colonyId, int reactionId)
    {
    }

    /// <summary>Plays the named animation through the racer's animator.</summary>
    public void SetSecondSkeletonAnimationStatus(string animId, Spine.MixBlend mixBlend, bool loop, int trackIndex)
    {
        // Uses Animator, which ChangeModel sets to the shown body's CharacterAnimator.
        Animator.Play(animId);
    }

    public void GoalAnimation()
    {
        // Goes to the shown body's animator, as in the method above.
        Animator.Play("Goal");
    }

    /// <summary>Moves the view to the given local x and y.</summary>
    public void Move(Vector2 position)
    {
        // Only x and y change; the current z is kept.
        transform.localPosition = new Vector3(position.x, position.y, transform.localPosition.z);
    }

    /// <summary>The racer's body, which the shortcut's hop moves.</summary>
    public GameObject Character => gameObject;

    // ---- The rides' calls on the racer's view ----

    /// <summary>What the racer's body runs into on the ride it rides (the ride's road and walls).</summary>
    public IObservable<Collider> OnBottomCollisionEnterAsObservable => UniRx.Observable.Where(
        UniRx.Triggers.ObservableTriggerExtensions.OnTriggerEnterAsObservable(this),
        c => Model.CurrentGimmick != null && c.GetComponentInParent<BaseGimmick>() == Model.CurrentGimmick);

    public void AttachShip(Transform ship)
    {
    }

    /// <summary>The body turns toward the direction given.</summary>
    public void TurnView(Vector3 direction)
    {
        // A zero direction is skipped, because LookRotation needs a non-zero vector.
        if (direction != Vector3.zero) transform.rotation = Quaternion.LookRotation(direction);
    }
}
