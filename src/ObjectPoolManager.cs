using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The one pool of spawned objects: hands out instances of PrefabManager's prefabs by name and
/// keeps returned ones for reuse.
/// </summary>
public class ObjectPoolManager : GRSingletonMonoBehaviour<ObjectPoolManager>
{
    public const string CharacterPrefabName = "Character";

    private readonly Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();
    private readonly Dictionary<GameObject, string> _names = new Dictionary<GameObject, string>();

    /// <summary>An instance of the named prefab under parent, reused from the pool when one was returned.</summary>
    public GameObject Get(string prefabName, Transform parent)
    {
        GameObject obj = null;
        if (_pool.TryGetValue(prefabName, out var stack))
        {
            while (stack.Count > 0 && obj == null)
            {
                obj = stack.Pop();
            }
        }

        if (obj == null)
        {
            obj = Instantiate(PrefabManager.Instance.GetPrefab(prefabName), parent);
            obj.name = prefabName;
            _names[obj] = prefabName;
        }
        else
        {
            obj.transform.SetParent(parent, false);
        }

        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>A pooled effect or marker; arg is what the caller shows with it (e.g. a state).</summary>
    public GameObject GetObj(ObjectPoolType type, Transform parent, object arg = null)
    {
        return Get(type.ToString(), parent);
    }

    public void ReturnObjToPool(GameObject obj)
    {
        if (obj == null) return;
        if (!_names.TryGetValue(obj, out var prefabName))
        {
            Destroy(obj);
            return;
        }

        obj.SetActive(false);
        obj.transform.SetParent(transform, false);
        if (!_pool.TryGetValue(prefabName, out var stack))
        {
            stack = new Stack<GameObject>();
            _pool[prefabName] = stack;
        }
        stack.Push(obj);
    }

    /// <summary>A new instance of the named prefab's T component (a gimmick), under the stage root when given.</summary>
    public T CreateGimmick<T>(string prefabName, Transform parent = null) where T : Component
    {
        var obj = Instantiate(PrefabManager.Instance.GetPrefab(prefabName), parent);
        obj.name = prefabName;
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    /// <summary>A new racer from the racer prefab under parent; the player is id 1.</summary>
    public CharacterPresenter InstantiateCharacter(Transform parent, int characterId)
    {
        var obj = Instantiate(PrefabManager.Instance.GetPrefab(CharacterPrefabName), parent);
        obj.name = characterId == 1 ? "Player" : "Npc" + characterId;
        if (characterId == Const.Character.CHARACTER_ID_PLAYER) obj.tag = Const.PLAYER_TAG;
        obj.SetActive(true);
        return obj.GetComponent<CharacterPresenter>();
    }

    /// <summary>An instance of the named prefab; arg1 is handed to its IPoolArg component, if any.</summary>
    public T CreateObj<T>(string prefabName, int arg1 = 0) where T : Component
    {
        var obj = Get(prefabName, null);
        obj.GetComponent<IPoolArg>()?.SetArg(arg1);
        return obj.GetComponent<T>();
    }

    /// <summary>The floating "got coins" text at a screen position.</summary>
    public UnityEngine.UI.Text CreateGetCoinText(Vector2 position, string text)
    {
        var obj = Get("GetCoinText", null);
        obj.transform.localPosition = position;
        var coinText = obj.GetComponent<UnityEngine.UI.Text>();
        coinText.text = text;
        return coinText;
    }
}
