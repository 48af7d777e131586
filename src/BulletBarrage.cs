using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A burst of coins flying to the counter; the last actions run when it ends.
/// </summary>
public class BulletBarrage : MonoBehaviour
{
    private Action _lastAction;

    public void Init()
    {
        StartCoroutine(Barrage());
    }

    public void Init(Action onEnd)
    {
        AddLastAction(onEnd);
        Init();
    }

    public void AddLastAction(Action action)
    {
        _lastAction += action;
    }

    private IEnumerator Barrage()
    {
        yield return new WaitForSeconds(1f);
        _lastAction?.Invoke();
        ObjectPoolManager.Instance.ReturnObjToPool(gameObject);
    }
}
