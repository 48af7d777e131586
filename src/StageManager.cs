/*
 * Builds a stage from master data. CreateStage first picks the sea objects and skybox, then spawns
 * the backgrounds and shortcut gimmicks. It then walks the stage's content rows in order: each row
 * without an end gimmick becomes a field prefab, and each row with one becomes the goal gimmick.
 * Each field gets its speed-up items, needle traps, after-gimmick, blocks and ride gimmick, and is
 * aligned to the field before it. FieldList, GimmickList, AfterGimmickList and GoalGimmick keep
 * the results. The first field becomes CurrentField, and the NavMesh is set up last.
 */
using System.Collections.Generic;
using PathCreation;
using UnityEngine;
using PathCreator = PathCreation.PathCreator;
using StageDTO        = Shared.Database.Game.StageDTO;
using StageContentDTO = Shared.Database.Game.StageContentDTO;
using FieldDTO        = Shared.Database.Game.FieldDTO;
using GimmickDTO      = Shared.Database.Game.GimmickDTO;
using GoalGimmickDTO  = Shared.Database.Game.GoalGimmickDTO;


public class StageManager : GRSingletonMonoBehaviour<StageManager>
{
    /// <summary>
    /// Parent of the fields, backgrounds and shortcut gimmicks that CreateStage makes.
    /// </summary>
    [SerializeField]
    Transform _stageRoot;

    public List<Field> FieldList { get; set; }
    /// <summary>
    /// Within this class only SetupRideGimmick adds to this list; speed-up items and needle traps
    /// are not added.
    /// </summary>
    public List<BaseGimmick> GimmickList { get; set; }
    /// <summary>
    /// Set by CreateStage from goal rows but not cleared at its start, so a stage without a
    /// matching goal row keeps whatever value was there before.
    /// </summary>
    public BaseGoalGimmick GoalGimmick { get; set; }
    /// <summary>The points where NPCs make their calls.</summary>
    [field: SerializeField] public Transform[] AI_CallPoints { get; private set; } = new Transform[0];
    /// <summary>
    /// Reads the last field with an index from the end, so it needs CreateStage to have run and
    /// made at least one field.
    /// </summary>
    public int LastFieldLevel => FieldList[^1].fieldLevel;
    
    [SerializeField]
    Material _daySky;
    [SerializeField]
    Material _nightSky;

    [SerializeField]
    GameObject _blueSeaObj;
    [SerializeField]
    GameObject _greenSeaObj;
    

    /// <summary>
    /// Must run before StageIndex, LastFieldLevel or CurrentField are read, since it sets Stage and
    /// the lists they rely on.
    /// </summary>
    public void CreateStage(int stageId)
    {
        StageDTO stageDto = GameDatabaseManager.GetStageDto(stageId);
        Stage = stageDto;
        FieldList = new List<Field>();
        GimmickList = new List<BaseGimmick>();
        // AfterGimmickList is a get-only property made once, so it is cleared instead of replaced
        // like the other two lists.
        AfterGimmickList.Clear();

        _blueSeaObj.SetActive(stageDto.blueSea);
        _greenSeaObj.SetActive(stageDto.greenSea);

        // The day sky is used only when neither sea is on; either sea switches to the night sky.
        if(stageDto.blueSea == false && stageDto.greenSea == false)
        {
            RenderSettings.skybox = _daySky;
        }
        else
        {
            RenderSettings.skybox = _nightSky;
        }

        CreateBg(stageId);

        //  ショートカット用のトラップの追加
        SetupShortCutGimmick(GameDatabaseManager.GetStageContentDtoList(stageId));

        //　全てのフィールド生成
        foreach (StageContentDTO stageContentDto in GameDatabaseManager.GetStageContentDtoList(stageId))
        {
            // A nonzero endGimmickId marks a goal row, which adds nothing to FieldList and gets no
            // field gimmicks.
            if (stageContentDto.endGimmickId == 0)
            {
                FieldDTO fieldDto = GameDatabaseManager.GetFieldDto(stageContentDto.fieldId);

                // The prefab path comes from the debug manager's GetFieldName, not from this
                // class's own GetFieldName.
                GameObject fieldObj = Instantiate(Resources.Load<GameObject>(InGameDebugManager.Instance.GetFieldName(fieldDto, stageDto.stageIndex)), Vector3.zero, Quaternion.identity);

                fieldObj.transform.SetParent(_stageRoot);

                Field field = fieldObj.GetComponent<Field>();
                field.Init(stageContentDto);

                // フィールドのギミック
                foreach (GimmickDTO gimmickDto in GameDatabaseManager.GetGimmickDtoList())
                {
                    // A gimmick row applies only when its fieldId list holds this field, the
                    // field's existingTrap list holds this content row's id, and its parent
                    // category is the gimmick category.
                    if (!gimmickDto.fieldId.Contains(fieldDto.fieldId)) continue;
                    if (!fieldDto.existingTrap.Contains(stageContentDto.stageContentId)) continue;

                    if (gimmickDto.parentCategory != GimmickDTO.CATEGORY_GIMMICK) continue;

                    // フィールドにギミックを設置したときの処理
                    switch (gimmickDto.objectParentCategory)
                    {
                        case GimmickDTO.CATEGORY_ITEM:
                            // The debug manager's field override may turn the item off.
                            if (InGameDebugManager.Instance.IsFieldSpecify && !InGameDebugManager.Instance.ShouldSpeedUpItem(stageDto.stageIndex, stageContentDto)) break;
                            CreateSpeedUpItem(field, stageContentDto, stageDto.stageIndex);
                            break;

                        case GimmickDTO.CATEGORY_TRAPGIMMICK:
                            if (InGameDebugManager.Instance.IsFieldSpecify && !InGameDebugManager.Instance.ShouldNeedleTrap(stageDto.stageIndex, stageContentDto)) break;
                            SetupNeedleTrap(field, stageContentDto, stageDto.stageIndex);
                            break;
                    }
                }

                // The after-gimmick is placed before the field joins FieldList and before
                // alignment, so its position uses the field's end way point as it was before
                // alignment.
                CreateAfterGimmick(field, stageContentDto);

                // CreateStage makes FieldList anew at its start; the fields are only added to it
                // here.
                FieldList.Add(field);
                
                // フィールドへの接続不良対策
                if (FieldList.Count >= 2)
                {
                    // The new field is last, so index points at it and index - 1 at its
                    // predecessor; with three fields, index is 2 and field 1's end is aligned to
                    // field 2's start.
                    int index = FieldList.Count - 1;
                    Field prevField = FieldList[index - 1];
                    Field currentField = FieldList[index];
                    prevField.AlignEndpointToStart(currentField);
                    // Needs the earlier field to have at least two way points and the new one at
                    // least one.
                    Debug.Log(prevField.getWayPoint[1].n_wayPointID + " -> " + currentField.getWayPoint[0].n_wayPointID);
                }

                // Blocks are created after alignment, so they see the field's aligned way points.
                BlockManager.Instance.CreateBlocks(field);

                // フィールドの乗り物ギミック
                if (stageContentDto.GimmickId != 0)
                {
                    SetupRideGimmick(field, stageContentDto);
                }
            }
            else
            {
                // Every goal row matching both the end gimmick id and the field makes a gimmick
                // from the stage's prefab; if several match, GoalGimmick holds the last one made.
                // Its Init arguments come from the stage row, not the goal row.
                foreach (GoalGimmickDTO goalGimmickDto in GameDatabaseManager.GetGoalGimmickDtoList())
                {
                    if (goalGimmickDto.endGimmickId != stageContentDto.endGimmickId) continue;
                    if (!goalGimmickDto.fieldId.Contains(stageContentDto.fieldId)) continue;
                    
                    var bgm = stageDto.endBgmId;

                    GoalGimmick = ObjectPoolManager.Instance.CreateGimmick<BaseGoalGimmick>(stageDto.endGimmickPrefabParent);
                    GoalGimmick.Init(stageDto.stageId, stageDto.endGimmickOptionItemId, bgm);
                }
            }
        }

        // Throws if no content row made a field. The NavMesh is set up only after every field is
        // placed.
        SetCurrentField(FieldList[0]);
        NavMeshManager.Instance.SetupNavMesh();
    }

    string GetGimmickName(GimmickDTO gimmickDto, int stageIndex)
    {
        // Takes the id's last three characters as a number; an id ending in 012 gives 12, so the
        // name is the category, stage index and 12 joined by underscores. Ids shorter than three
        // characters or ending in non-digits throw.
        int gimmickIndex = int.Parse(gimmickDto.gimmicktId.Substring(gimmickDto.gimmicktId.Length - 3));
        return $"{gimmickDto.objectParentCategory}_{stageIndex}_{gimmickIndex}";
    }

    string GetFieldName(FieldDTO fieldDto, int stageIndex) => $"{fieldDto.name}_{stageIndex}";


    ItemBase GetItemPrefab()
    {
        // Loads and instantiates a fresh copy at the origin on each call.
        GameObject itemObj = Instantiate(Resources.Load<GameObject>("Prefab/Item/ItemBase"), Vector3.zero, Quaternion.identity);
        return itemObj.GetComponent<ItemBase>();
    }
    
    Component GetTrapPrefab()
    {
        GameObject trapObj = Instantiate(Resources.Load<GameObject>("Prefab/Trap/PathCreatePrefab"), Vector3.zero, Quaternion.identity);
        return trapObj.GetComponent<PathCreator>();
    }

    void CreateSpeedUpItem(Field field, StageContentDTO stageContent, int stageIndex)
    {
        // Only a row flagged for the speed-up gets one.
        if (!stageContent.ExistSpeedUpItem) return;
        // The item is named SpeedUpItem before it is placed.
        var item = GetItemPrefab();
        item.Init("SpeedUpItem");

        // For each direct child with a PathCreator whose n_wayPoint equals the row's
        // targetWayPoint, that path is assigned and the target is turned on. If several children
        // match, the last one wins; if none match, targetField keeps its prefab state.
        var targetField = item.targetField;

        //子供の探索
        for (int i = 0; i < field.transform.childCount; i++)
        {
            Transform child = field.transform.GetChild(i);
            PathCreator targetPathCreator = child.gameObject.GetComponent<PathCreator>();
            if (targetPathCreator == null || targetPathCreator.path_Parameters == null) continue;
            var targetPathCreatorData = targetPathCreator.path_Parameters;

            if (targetPathCreatorData.n_wayPoint != stageContent.targetWayPoint) continue;
            targetField.tf_pathCreatorBody = targetPathCreator;
            targetField.gameObject.SetActive(true);
        }

        // Parented only after the search, with world position kept.
        item.transform.SetParent(field.transform);
    }

    void SetupNeedleTrap(Field field, StageContentDTO stageContent, int stageIndex)
    {
        // Only a row flagged for needles gets a trap.
        if (!stageContent.ExistNeedleTrap) return;
        // The path is the field's path for the row's target way point. The queue checker and
        // EndOfPath come from its children, and the trap spawns at its StartOfPath child.
        PathCreator path = field.GetWayPointPathCreator(stageContent.targetWayPoint);
        QueueChecker queueChecker = path.transform.GetComponentInChildren<QueueChecker>();
        Transform endOfPoint = path.transform.GetComponentInChildren<EndOfPath>().transform;

        NeedleTrapItem needleTrap = Instantiate(Resources.Load<GameObject>("AwakenNeedleTrap"), path.transform.Find("StartOfPath").position, Quaternion.identity)
            .GetComponent<NeedleTrapItem>();

        Transform needle = needleTrap.transform.Find("Needle");
        BoxCollider needleCol = needle.GetComponent<BoxCollider>();

        // Random.value in 0..1 times 10 is taken modulo three quarters of the needle collider's
        // depth, then a quarter of the depth is added, giving a distance in 0.25z..z. With z = 4
        // and a random value of 0.5: 5 % 3 = 2, plus 1 gives 3.
        float posOffset = ((Random.value * 10) % (needleCol.size.z * 0.75f)) + needleCol.size.z * 0.25f;

        Vector3 pos = path.path.GetPointAtDistance(posOffset);

        Quaternion rot = needleTrap.transform.rotation;
        // Faces the trap toward a point 0.1 further along the path, so it lies along the path's
        // direction.
        rot.SetLookRotation(path.path.GetPointAtDistance(posOffset + 0.1f) - pos);

        needleTrap.transform.SetPositionAndRotation(pos, rot);
        // Initialised before it is parented and turned on.
        needleTrap.Init(queueChecker, endOfPoint);

        needleTrap.transform.SetParent(field.transform);
        needleTrap.gameObject.SetActive(true);
    }

   

    void SetupShortCutGimmick(List<StageContentDTO> stageContentList)
    {
        foreach (StageContentDTO stageContentDto in stageContentList)
        {
	        // Runs over all content rows, goal rows included, before any field exists. Each
	        // flagged row gets its own shortcut gimmick under the stage root.
	        if (!stageContentDto.shortcut) continue;
            ShortCutGimmick shortcutGimmick = Instantiate(PrefabManager.Instance.GetGimmickObjectPrefab("shg"), _stageRoot).GetComponent<ShortCutGimmick>();

            shortcutGimmick.Init(stageContentDto);
        }
    }

    /// <summary>
    /// The field's after-gimmick (the AfterGimmick master row's prefab) ends the field: its
    /// depth runs up to the field's end way point.
    /// </summary>
    void CreateAfterGimmick(Field field, StageContentDTO stageContentDto)
    {
        // Zero means the row has no after-gimmick.
        if (stageContentDto.AfterGimmickId == 0) return;
        GameObject prefab = PrefabManager.Instance.GetGimmickObjectPrefab(GameDatabaseManager.GetAfterGimmickDto(stageContentDto.AfterGimmickId).Name);
        BaseAfterGimmick gimmick = Instantiate(prefab, field.transform).GetComponent<BaseAfterGimmick>();
        // Placed Depth units back from the end way point along local z: with the end at local z 50
        // and a Depth of 6, it sits at z 44.
        gimmick.transform.localPosition = field.getWayPoint[1].transform.localPosition - new Vector3(0f, 0f, gimmick.Depth);
        gimmick.gameObject.SetActive(true);
        AfterGimmickList.Add(gimmick);
    }

    /// <summary>The stage's after-gimmicks, field by field.</summary>
    public List<BaseAfterGimmick> AfterGimmickList { get; } = new List<BaseAfterGimmick>();
    /// <summary>
    /// The row's ride (a Gimmick row of the Gimmick category) stands across the end of its field,
    /// from PrefabManager's prefab of the row's Name.
    /// </summary>
    void SetupRideGimmick(Field field, StageContentDTO stageContentDto)
    {
        // Find returns the first row with the id; an unknown id or a row outside the gimmick
        // category places nothing.
        GimmickDTO gimmickDto = GameDatabaseManager.GetGimmickDtoList().Find(g => g.Id == stageContentDto.GimmickId);
        if (gimmickDto == null || gimmickDto.objectParentCategory != GimmickDTO.CATEGORY_GIMMICK) return;

        // The debug menu's gimmick override names the prefab; without one it is the row's Name.
        GameObject prefab = PrefabManager.Instance.GetGimmickObjectPrefab(InGameDebugManager.Instance.GetGimmickName(gimmickDto, Stage.stageIndex));
        // No prefab for the name means no ride for this field.
        if (prefab == null) return;

        // Centred on x, at the start's height, and RIDE_LENGTH before the field's end: with a MaxZ
        // of 120, z is 112.
        var position = new Vector3(field.CenterTransform.position.x, field.Start.y, field.MaxZ - RIDE_LENGTH);
        BaseGimmick gimmick = Instantiate(prefab, position, Quaternion.identity).GetComponent<BaseGimmick>();
        // Passing true keeps the world position worked out above while parenting.
        gimmick.transform.SetParent(field.transform, true);
        gimmick.gameObject.SetActive(true);
        GimmickList.Add(gimmick);
    }

    /// <summary>How far from its field's end a ride starts.</summary>
    const float RIDE_LENGTH = 8f;

    void CreateBg(int stageId)
    {
	    foreach (var dto in GameDatabaseManager.GetBgDtoList())
	    {
            // Every background row for this stage makes one background under the stage root.
            if (dto.stageId != stageId) continue;
            
            BaseBg bgPrefab = PrefabManager.Instance.GetBg(dto.bgName);
            BaseBg bg = Instantiate(bgPrefab, _stageRoot);
            
            bg.Init(dto);
	    }
    }

    /// <summary>Master data for building the stage.</summary>
    StageService GameDatabaseManager => GRGameManager.Instance.StageService;

    /// <summary>The stage being played.</summary>
    public StageDTO Stage { get; private set; }
    /// <summary>The stage's index in master data (the suffix of its prefab names).</summary>
    public int StageIndex => Stage.stageIndex;
    /// <summary>The field the player is on.</summary>
    public Field CurrentField { get; private set; }
    /// <summary>Scales every racer's speed.</summary>
    public float _gameSpeed = 1f;

    /// <summary>
    /// CreateStage sets this to the first field; other code may move it as the player advances.
    /// </summary>
    public void SetCurrentField(Field field)
    {
        CurrentField = field;
    }
}
