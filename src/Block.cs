using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UniRx;
using UnityEngine;

public class Block : MonoBehaviour
{
    private MeshRenderer _meshRenderer;
    private Collider     _collider;
    private TrailRenderer _trail;

    /// <summary>
    /// The attribute targets the compiler-generated backing field, so Unity serializes and shows
    /// the ID in the Inspector while the setter stays private.
    /// </summary>
    [field: SerializeField]
    public int CharacterID
    {
        get;
        private set;
    }

    [field: SerializeField]
    public int FieldID
    {
        get;
        private set;
    }

    /// <summary>
    /// Reactive, so subscribers are notified each time the used state changes.
    /// </summary>
    public BoolReactiveProperty IsUsed
    {
        get;
        private set;
    }

    public Vector3 DefaultPosition
    {
        get;
        set;
    }

    /// <summary>
    /// Public so outside code can store a respawn subscription on the block.
    /// </summary>
    public IDisposable RespawnDisposable = null;

    public void Init(int characterID, int fieldID)
    {
        CharacterID = characterID;
        FieldID = fieldID;
        DefaultPosition = transform.position;
        // A fresh property each time, so a block back from the pool drops its old subscribers.
        IsUsed?.Dispose();
        IsUsed = new BoolReactiveProperty(true);
        SetColliderActive(true);
        SetTrailActive(false);
    }

    public void SetColliderActive(bool on)
    {
        _collider.enabled = on;
    }

    public void SetTrailActive(bool on)
    {
        if (_trail != null) _trail.enabled = on;
    }

    /// <summary>
    /// True while the block lies on the field; false once a racer has taken it, which hides it and
    /// lets its owner return it to the pool.
    /// </summary>
    public void SetUsed(bool used)
    {
        SetColliderActive(used);
        if (_meshRenderer != null) _meshRenderer.enabled = used;
        IsUsed.Value = used;
    }

    private void OnDestroy()
    {
        RespawnDisposable?.Dispose();
        IsUsed?.Dispose();
    }

    private void Awake()
    {
        _meshRenderer = GetComponent<MeshRenderer>();
        _collider = GetComponent<Collider>();
        _trail = GetComponent<TrailRenderer>();
    }

    /// <summary>A racer running into the block takes it into its block gauge, up to the gauge's limit.</summary>
    private void OnTriggerEnter(Collider other)
    {
        if (IsUsed == null || !IsUsed.Value) return;
        var presenter = other.GetComponentInParent<CharacterPresenter>();
        if (presenter == null || presenter.Model == null) return;
        if (presenter.Model.BlockCount.Value >= presenter.Model.LimitBlockCount) return;
        presenter.Model.IncreaseBlockCount();
        SetUsed(false);
    }

    // What BlockManager calls on a block.
    public enum Type
    {
        NORMAL,
    }

    public Type BlockType { get; private set; } = Type.NORMAL;
    public bool IsActive => gameObject.activeSelf && IsUsed != null && IsUsed.Value;
    public Transform Transform => transform;
    public Vector3 defPos => DefaultPosition;

    public void Bind(Transform parent)
    {
        transform.SetParent(parent, false);
    }

    /// <summary>Places the block at pos (under pad when given) for the character; models are the field's racers.</summary>
    public void Init(int characterID, System.Collections.Generic.List<CharacterModel> models, Vector3 pos, Transform pad, bool isScale)
    {
        if (pad != null) transform.SetParent(pad, false);
        transform.localPosition = pos;
        Init(characterID, FieldID);
    }

    /// <summary>Takes the block off the field; its owner then returns it to the pool.</summary>
    public void Return()
    {
        SetUsed(false);
    }

    public void Return(int delay, bool isImmediate)
    {
        SetUsed(false);
    }

    public void ClearTrail()
    {
        SetTrailActive(false);
    }

    /// <summary>Puts the block back where it started, ready to be taken.</summary>
    public void Respawn()
    {
        transform.position = DefaultPosition;
        transform.localScale = Vector3.one;
        SetUsed(true);
    }

    public void OffAudio()
    {
    }

    public bool HideBlockable() => IsUsed != null && IsUsed.Value;

    /// <summary>Moves the block to its field's center, then takes it off the field.</summary>
    public async UniTask MoveToCenter(float duration)
    {
        await transform.DOMove(StageManager.Instance.FieldList[FieldID].CenterTransform.position, duration).ToUniTask();
        SetUsed(false);
    }

    public UniTask Move(Vector3 pos)
    {
        return transform.DOMove(pos, 0.3f).ToUniTask();
    }
}
