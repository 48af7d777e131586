/*
 * Keeps Block instances for reuse through UniRx's ObjectPool: a new block is instantiated under
 * the pool root, a rented block is switched on, and a returned block is switched off and put back
 * under that root.
 */
using UnityEngine;
using UniRx.Toolkit;

public class BlockPool : ObjectPool<Block>
{
    private readonly Block _prefab = default;
    private          GameObject   _blockPoolRoot;

    public BlockPool(Block prefab, GameObject blockPoolRoot)
    {
        _prefab = prefab;
        _blockPoolRoot = blockPoolRoot;
    }

    /// <summary>The pool itself, as BlockManager rents from it.</summary>
    public BlockPool Pool => this;

    protected override Block CreateInstance()
    {
        return Object.Instantiate(_prefab, _blockPoolRoot.transform);
    }

    // 取り出す時
    protected override void OnBeforeRent(Block instance)
    {
        instance.gameObject.SetActive(true);
    }

    protected override void OnBeforeReturn(Block instance)
    {
        instance.gameObject.SetActive(false);
        // With false the block keeps its local position, rotation and scale, so its world
        // placement changes to fit the pool root.
        instance.transform.SetParent(_blockPoolRoot.transform, false);
    }
}
