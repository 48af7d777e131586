using UnityEngine;
using UniRx.Toolkit;

/// <summary>
/// ObjectPool calls CreateInstance only when no idle Block is left to rent.
/// </summary>
public class BlockPool : ObjectPool<Block>
{
    private readonly Block _prefab = default;
    private          GameObject   _blockPoolRoot;

    protected override Block CreateInstance()
    {
        return null;
    }

    // 取り出す時
    protected override void OnBeforeRent(Block instance)
    {

    }

    /// <summary>
    /// Hook that runs as a block goes back into the pool.
    /// </summary>
    protected override void OnBeforeReturn(Block instance)
    {

    }
}
