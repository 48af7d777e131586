using System.Collections.Generic;
using PathCreation;
using Shared.Database.Game;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// フィールドのベース
/// </summary>
public class Field : MonoBehaviour
{
    public virtual void Init(StageContentDTO stageContent)
    {
        Depth = stageContent.DepthDistance;
        Width = stageContent.WidthDistance;
        EntryShortCutGimmick = stageContent.EntryShortCutGimmick;
        ExitShortCutGimmick = stageContent.ExitShortCutGimmick;
        // The row's shortcut portal stands on this field.
        if (EntryShortCutGimmick != null)
        {
            EntryShortCutGimmick.transform.SetParent(transform, false);
            EntryShortCutGimmick.Show();
        }
        
        // IsComplexShape is only ever set to true here, so a value of true from the inspector is
        // kept even when the stage has none of these features.
        if(stageContent.ExistSpeedUpItem || stageContent.ExistShortCutItem || stageContent.ExistNeedleTrap)
        {
            IsComplexShape = true;
        }
        
        // The list is cleared and rebuilt on every Init. If the root is unassigned, the previous
        // list is kept as it was.
        SetupSpawnPoint(_speedUpSpawnPointRoot, _speedUpItemSpawnPointList);
        
        // Traps start hidden only on stages that have them. Otherwise the trap root keeps its
        // scene state.
        if(stageContent.ExistNeedleTrap)
            HideNeedleTrap();
        
        ExistNeedleTrap = stageContent.ExistNeedleTrap;
        ExistShortCutItem = stageContent.ExistShortCutItem;
        
        // Floor bounds come from the children of the first child. Each piece's localScale is
        // treated as its world size, e.g. x=3 with scale 4 gives 1..5.
        var child = transform.GetChild(0);
        // Seeded with the extremes so the first piece sets every bound. With no pieces, Min stays
        // above Max.
        MinX = float.MaxValue;
        MaxX = float.MinValue;
        MinZ = float.MaxValue;
        MaxZ = float.MinValue;

        for (int i = 0; i < child.childCount; i++)
        {
            var childTransform = child.GetChild(i);
            var childPosition = childTransform.position;
            var childLocalScale = childTransform.localScale;
        
            MinX = Mathf.Min(MinX, childPosition.x - childLocalScale.x / 2);
            MaxX = Mathf.Max(MaxX, childPosition.x + childLocalScale.x / 2);
            MinZ = Mathf.Min(MinZ, childPosition.z - childLocalScale.z / 2);
            MaxZ = Mathf.Max(MaxZ, childPosition.z + childLocalScale.z / 2);
        }
        _minPosition = new Vector3(MinX, 0, MinZ);
        _maxPosition = new Vector3(MaxX, 0, MaxZ);
    }
    
    private Vector3 _maxPosition;
    private Vector3 _minPosition;
    
    [field: SerializeField] public float Depth { get; private set; }
    [field: SerializeField] public float Width { get; private set; }
    
    [field: SerializeField] public ShortCutGimmick EntryShortCutGimmick { get; private set; }
    [field: SerializeField] public ShortCutGimmick ExitShortCutGimmick { get; private set; }
    
    /// <summary>
    /// カスタムフィールドで作られているか
    /// falseの場合は一般StageのarrowBlockが動くだけで良いので、Floor情報を持つ必要がない
    /// </summary>
    [field: SerializeField] public bool IsComplexShape { get; private set; }

    public float MinX { get; protected set; }
    public float MaxX { get; protected set; }
    public float MinZ { get; protected set; }
    public float MaxZ { get; protected set; }
    
    public bool ExistNeedleTrap { get; private set; }
    public bool ExistShortCutItem { get; private set; }
    
    public UnityEngine.Transform BlockRoot { get; set; }

    public Vector3 GetRandomPosition()
    {
        float x;
        float z;

        // Other fields pick from their floor pieces' bounds, goals from the bounds grown over their
        // own children. The result always has y = 0.
        if (!IsGoal)
        {
            x = Random.Range(_minPosition.x, _maxPosition.x);
            z = Random.Range(_minPosition.z, _maxPosition.z);
        }
        else
        {
            x = Random.Range(MinX, MaxX);
            z = Random.Range(MinZ, MaxZ);
        }

        return new Vector3(x, 0, z);
    }
    
    public void CreateSpeedUpItem(ItemBase itemPrefab)
    {
        CreateObj(itemPrefab, _speedUpItemSpawnPointList);
    }
    
    public void ShowNeedleTrap()
    {
        _needleTrapRoot.gameObject.SetActive(true);
    }

    public void HideNeedleTrap()
    {
        _needleTrapRoot.gameObject.SetActive(false);
    }
    
    private void CreateObj<T>(T obj, List<ItemSpawnPoint> pointList) where T : Component
    {
        // With no spawn points, nothing is created.
        if (pointList.Count <= 0)
            return;
        
        // The integer Random.Range excludes its upper bound, so the index is always valid.
        var spawnPoint = pointList[Random.Range(0, pointList.Count)];

        // 座標、回転、親を指定して生成
        Instantiate(obj, spawnPoint.CachedTransform.position, spawnPoint.CachedTransform.rotation, this.transform);
    }

    /// <summary>
    /// アイテム出現ポイントをセット
    /// </summary>
    private void SetupSpawnPoint(Transform pointRoot, List<ItemSpawnPoint> pointList)
    {
        if (pointRoot == null)
            return;

        pointList.Clear();

        // Only direct children are scanned, and those without an ItemSpawnPoint are skipped.
        foreach (Transform point in pointRoot)
        {
            var spawnPoint = point.GetComponent<ItemSpawnPoint>();
            if (spawnPoint == null)
                continue;
            pointList.Add(spawnPoint);
        }
    }

    [SerializeField] private Transform _speedUpSpawnPointRoot;
    [SerializeField] private Transform _needleTrapRoot;
    public bool IsGoal;
    private List<ItemSpawnPoint> _speedUpItemSpawnPointList = new List<ItemSpawnPoint>();

    // Placement: where racers start, the middle, the path along the field and the nav mesh.
    [SerializeField] private Transform _startTransform;
    [SerializeField] private Transform _centerTransform;
    [SerializeField] private PathCreator _curve;
    [SerializeField] private NavMeshSurface _navMeshSurface;
    [SerializeField] private bool _isFloor = true;

    /// <summary>Where racers stand when they enter this field.</summary>
    public Vector3 Start => _startTransform.position;
    public Transform CenterTransform => _centerTransform;
    public PathCreator Curve => _curve;
    public NavMeshSurface NavMeshSurface => _navMeshSurface;
    /// <summary>A floor field is run on with the CharacterController; other fields through the nav mesh.</summary>
    public bool IsFloor => _isFloor;

    /// <summary>Position in the stage's field list, from 0.</summary>
    public int Index => StageManager.Instance.FieldList.IndexOf(this);
    /// <summary>The field's level: its place in the stage, from 1.</summary>
    public int fieldLevel => Index + 1;
    public int FieldLevel() => fieldLevel;
    public int CurrentScaleIndex { get; set; }

    /// <summary>The blocks still on this field.</summary>
    public List<Block> BlockList { get; } = new List<Block>();
    /// <summary>How many blocks the field was built with.</summary>
    public int TotalNumBlock { get; set; }

    /// <summary>The field's way points: [0] where it is entered, [1] where it ends.</summary>
    public WayPoint[] getWayPoint => GetComponentsInChildren<WayPoint>(true);

    public Field GetNextField()
    {
        var list = StageManager.Instance.FieldList;
        var index = list.IndexOf(this);
        return index >= 0 && index + 1 < list.Count ? list[index + 1] : null;
    }

    // ---- The field as the states walk it: its length, what lies ahead on it, the next one ----

    public float Length => MaxZ - MinZ;
    public PathCreator PathCreation => Curve;

    /// <summary>The race goes on to the next field.</summary>
    public void NextField()
    {
        var next = GetNextField();
        if (next != null)
        {
            StageManager.Instance.SetCurrentField(next);
        }
    }

    /// <summary>The gimmick within range from the field's centre along the direction.</summary>
    public bool TryGetGimmick(out BaseGimmick gimmick, Vector3 direction, float range)
    {
        gimmick = Find<BaseGimmick>(direction, range);
        return gimmick != null;
    }

    public bool TryGetItem(out ItemBase item, Vector3 direction, float range)
    {
        item = Find<ItemBase>(direction, range);
        return item != null;
    }

    /// <summary>The clear effect has no art here; nothing reads its state.</summary>
    public void ChangeClearEffect(bool isOn)
    {
    }

    private T Find<T>(Vector3 direction, float range) where T : Component
    {
        if (Physics.Raycast(new Ray(CenterTransform.position, direction), out RaycastHit hit, range))
        {
            return hit.collider.GetComponentInParent<T>();
        }
        return null;
    }

    /// <summary>
    /// A ride's config on this field: the gimmick row holds no values of its own, so it is the
    /// config's defaults.
    /// </summary>
    public T GetGimmickConfig<T>() where T : new()
    {
        return new T();
    }

    /// <summary>
    /// Moves next so that its entry way point sits on this field's end way point; its floor bounds
    /// move with it.
    /// </summary>
    public void AlignEndpointToStart(Field next)
    {
        var delta = getWayPoint[1].transform.position - next.getWayPoint[0].transform.position;
        next.transform.position += delta;
        next.MinX += delta.x;
        next.MaxX += delta.x;
        next.MinZ += delta.z;
        next.MaxZ += delta.z;
        next._minPosition += delta;
        next._maxPosition += delta;
    }

    public PathCreator GetWayPointPathCreator(int wayPointId)
    {
        foreach (var wayPoint in getWayPoint)
        {
            if (wayPoint.n_wayPointID == wayPointId) return wayPoint.GetComponent<PathCreator>();
        }
        return null;
    }

    public Transform GetBlockRoot() => BlockRoot != null ? BlockRoot : transform;
    public Transform GetPad() => _centerTransform;
    public void AddBlock(Block block) => BlockList.Add(block);
    public void RemoveBlock(Block block) => BlockList.Remove(block);

    /// <summary>The field's blocks within 20 units of pos, nearest first.</summary>
    public List<Block> GetNearBlock(Vector3 pos)
    {
        var list = BlockList.FindAll(b => Vector3.Distance(b.transform.position, pos) <= 20f);
        list.Sort((a, b) => Vector3.Distance(a.transform.position, pos).CompareTo(Vector3.Distance(b.transform.position, pos)));
        return list;
    }

    /// <summary>Blocks on a plain field never scale.</summary>
    public bool IsEnableBlockScale() => false;

    /// <summary>Whether pos lies over this field's floor.</summary>
    public bool Contains(Vector3 pos) => pos.x >= MinX && pos.x <= MaxX && pos.z >= MinZ && pos.z <= MaxZ;
}
