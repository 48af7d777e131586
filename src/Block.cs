using System;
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
        
    }

    public void SetColliderActive(bool on)
    {
        
    }

    public void SetTrailActive(bool on)
    {
        
    }

    public void SetUsed(bool used)
    {
        
    }

    private void OnDestroy()
    {
        
    }
}
