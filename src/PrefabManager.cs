using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the prefabs that the game loads by path, in their plainest form (the components and
/// children that the code looks up; art is blank), and hands them to Resources.
/// </summary>
public class PrefabManager
{
    public static PrefabManager Instance { get; } = new PrefabManager();

    public void AddResources()
    {
        Resources.Add("Prefab/Prefab_PartnerLinkCell", Build<PartnerLinkCell>("Prefab_PartnerLinkCell"));
        Resources.Add("Prefab/Popup/" + Popup.ConfirmationOfTermsPopup, Build<ConfirmationOfTermsPopup>(nameof(Popup.ConfirmationOfTermsPopup)));
        var gdprPopup = Build<GDPRConfigPopup>(nameof(Popup.GDPRConfigPopup));
        gdprPopup.transform.Find("_disableImageObject").gameObject.SetActive(false);
        Resources.Add("Prefab/Popup/" + Popup.GDPRConfigPopup, gdprPopup);
#if DEBUG_MENU
        Resources.Add("Prefab/DebugMenu", BuildDebugMenu());
#endif
        Resources.Add("Prefab/Popup/" + Popup.ConfigPopup, Build<ConfigPopup>(nameof(Popup.ConfigPopup)));
        AddStagePrefabs();
        AddCharacterPrefabs();
        AddResultPrefabs();
        AddAfterGimmickPrefabs();
        AddItemPrefabs();
        AddRidePrefabs();
    }

    private static GameObject Build<T>(string name) where T : Component
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<T>();
        return prefab;
    }

#if DEBUG_MENU
    /// <summary>
    /// The debug menu: MainMenu with its button and its pages as children, each page's list under
    /// its root (named {Page}_Menu once awake); the time page holds the manual clock page.
    /// </summary>
    private static GameObject BuildDebugMenu()
    {
        var prefab = Build<DebugMenu.MainMenu>("DebugMenu");
        var main = prefab.GetComponent<DebugMenu.MainMenu>();
        DebugPageList(main);
        var pages = new System.Collections.Generic.List<DebugMenu.Menu>();
        foreach (var type in new[] { typeof(DebugMenu.Ad), typeof(DebugMenu.InGame), typeof(DebugMenu.Player), typeof(DebugMenu.Time), typeof(DebugMenu.MasterData), typeof(DebugMenu.Crashlytics) })
        {
            var page = new GameObject(type.Name);
            page.AddComponent<RectTransform>();
            page.transform.SetParent(prefab.transform, false);
            pages.Add((DebugMenu.Menu)page.AddComponent(type));
            DebugPageList(pages[^1]);
        }
        var time = pages.Find(p => p is DebugMenu.Time);
        var clock = new GameObject("settable_execution");
        clock.AddComponent<RectTransform>();
        clock.transform.SetParent(time.Root.transform, false);
        var manual = clock.AddComponent<DebugMenu.ManualTimeMenu>();
        DebugPageList(manual);
        SetSerialized(time, "_manualTimeMenu", manual);
        // The blank placeholder the time page got before the clock page was set.
        var placeholder = time.transform.Find("_manualTimeMenu").gameObject;
        placeholder.SetActive(false);
        placeholder.transform.SetParent(null);
        Object.Destroy(placeholder);
        SetSerialized(main, "<Menus>k__BackingField", pages.ToArray());
        return prefab;
    }

    /// <summary>A page's list object under its root, where the page finds it.</summary>
    private static void DebugPageList(DebugMenu.Menu page)
    {
        var list = new GameObject("list");
        list.AddComponent<RectTransform>();
        list.transform.SetParent(page.Root.transform, false);
        list.AddComponent<DebugMenu.DebugListView>();
    }
#endif

    /// <summary>A prefab by name (what ObjectPoolManager hands out and the stage loads).</summary>
    public GameObject GetPrefab(string name)
    {
        return Resources.Load<GameObject>(name);
    }

    public GameObject GetGimmickObjectPrefab(string name)
    {
        return GetPrefab(name);
    }

    public BaseBg GetBg(string name)
    {
        return GetPrefab(name).GetComponent<BaseBg>();
    }

    /// <summary>
    /// The stage's prefabs: fields by FieldDTO name, the block, the goal gimmick by
    /// StageDTO.endGimmickPrefabParent, the shortcut portal, backgrounds by BgDTO name and the pooled
    /// effects by ObjectPoolType name.
    /// </summary>
    private void AddStagePrefabs()
    {
        Resources.Add("FieldStraight", BuildField<Field>("FieldStraight", 12f, 40f));
        Resources.Add("FieldCurve", BuildField<Field>("FieldCurve", 12f, 40f));
        Resources.Add("FieldWide", BuildField<Field>("FieldWide", 15f, 50f));
        Resources.Add("FieldGoal", BuildField<Goal>("FieldGoal", 12f, 20f));
        Resources.Add("FieldHole", BuildHoleField());
        Resources.Add(BlockManager.BlockPrefabName, BuildBlock());
        Resources.Add("GoalNormal", BuildGoal());
        Resources.Add("shg", BuildShortCutGimmick());
        foreach (var bg in new[] { "BgMountain", "BgCity", "BgBeach" })
        {
            Resources.Add(bg, Build3D<BaseBg>(bg));
        }
        foreach (ObjectPoolType type in System.Enum.GetValues(typeof(ObjectPoolType)))
        {
            var obj = new GameObject(type.ToString());
            obj.SetActive(false);
            if (type == ObjectPoolType.CharacterState) Child(obj.transform, "Text", Vector3.zero).gameObject.AddComponent<TextMesh>();
            Resources.Add(type.ToString(), obj);
        }
    }

    /// <summary>The skins' models by the Skin rows' ModelName (read once master data is loaded); no backdrops.</summary>
    public void AddSkinModels()
    {
        foreach (var skin in GameService.Database.Skins)
        {
            Resources.Add("Skins/SceneModels/" + skin.ModelName, Build3D<MeshRenderer>(skin.ModelName));
        }
    }

    private static GameObject Build3D<T>(string name) where T : Component
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        prefab.AddComponent<T>();
        return prefab;
    }

    private static Transform Child(Transform parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name).transform;
        child.SetParent(parent, false);
        child.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// A field: its first child holds the floor (a solid box whose scale is its size, top at y 0),
    /// then the entry and end way points; the Field's own references are its placeholders.
    /// </summary>
    private static GameObject BuildField<T>(string name, float width, float depth) where T : Field
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        var floorRoot = Child(prefab.transform, "Floor", Vector3.zero);
        var floor = Child(floorRoot, "FloorBox", new Vector3(0f, -0.5f, 0f));
        floor.localScale = new Vector3(width, 1f, depth);
        floor.gameObject.AddComponent<BoxCollider>();
        Child(prefab.transform, "EntryPoint", new Vector3(0f, 0f, -depth / 2f)).gameObject.AddComponent<WayPoint>().n_wayPointID = 1;
        Child(prefab.transform, "EndPoint", new Vector3(0f, 0f, depth / 2f)).gameObject.AddComponent<WayPoint>().n_wayPointID = 2;
        AddItemPaths(prefab.transform, width);
        prefab.AddComponent<T>();
        prefab.transform.Find("_startTransform").localPosition = new Vector3(0f, 0f, -depth / 2f + 3f);
        prefab.transform.Find("_centerTransform").localPosition = Vector3.zero;
        return prefab;
    }

    /// <summary>A block: a unit trigger box a racer runs through.</summary>
    private static GameObject BuildBlock()
    {
        var prefab = new GameObject(BlockManager.BlockPrefabName);
        prefab.SetActive(false);
        prefab.AddComponent<MeshRenderer>();
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        prefab.AddComponent<Block>();
        return prefab;
    }

    /// <summary>
    /// The goal: a trigger across the course at its origin (set on the last field's end) and a
    /// floor beyond it.
    /// </summary>
    private static GameObject BuildGoal()
    {
        var prefab = new GameObject("GoalNormal");
        prefab.SetActive(false);
        var trigger = prefab.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0f, 1f, 0f);
        trigger.size = new Vector3(16f, 4f, 4f);
        var floor = Child(prefab.transform, "Floor", new Vector3(0f, -0.5f, 10f));
        floor.localScale = new Vector3(12f, 1f, 20f);
        floor.gameObject.AddComponent<BoxCollider>();
        prefab.AddComponent<NormalGoalGimmick>();
        // The rate cubes' row starts past the line, on the goal's floor.
        prefab.transform.Find("_rateCubeRoot").localPosition = new Vector3(0f, 0f, 4f);
        return prefab;
    }

    // The racer and its effects.
    private void AddCharacterPrefabs()
    {
        Resources.Add(ObjectPoolManager.CharacterPrefabName, BuildCharacter());
        Resources.Add("ClearEffect", BuildClearEffect());
    }

    /// <summary>
    /// The racer: controller (feet at its position), agent (off until a nav mesh field), a kinematic
    /// body, animator, input, skin, view, one component per state, and the presenter.
    /// </summary>
    private static GameObject BuildCharacter()
    {
        var prefab = new GameObject(ObjectPoolManager.CharacterPrefabName);
        prefab.SetActive(false);
        prefab.tag = Const.PLAYER_TAG;
        var controller = prefab.AddComponent<CharacterController>();
        controller.center = new Vector3(0f, 1f, 0f);
        prefab.AddComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        var body = prefab.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        prefab.AddComponent<Animator>();
        prefab.AddComponent<CharacterAnimator>();
        prefab.AddComponent<CharacterInput>();
        prefab.AddComponent<NpcInput>();
        Child(prefab.transform, "Skin", Vector3.zero).gameObject.AddComponent<CharacterSkin>();
        prefab.AddComponent<CharacterView>();
        prefab.AddComponent<ReadyState>();
        prefab.AddComponent<NormalState>();
        var fallDown = prefab.AddComponent<FallDownState>();
        fallDown.fallDownModels = new[] { Child(prefab.transform, "FallDownModel", Vector3.zero).gameObject };
        fallDown.fallDownModelsDrill = new[] { Child(prefab.transform, "FallDownModelDrill", Vector3.zero).gameObject };
        fallDown.fallDownModels[0].SetActive(false);
        fallDown.fallDownModelsDrill[0].SetActive(false);
        prefab.AddComponent<GoalState>();
        prefab.AddComponent<GoalNormalState>();
        prefab.AddComponent<CharacterPresenter>();
        return prefab;
    }

    /// <summary>The goal's clear effect: two particle systems (the second is stopped when shown).</summary>
    private static GameObject BuildClearEffect()
    {
        var prefab = new GameObject("ClearEffect");
        prefab.SetActive(false);
        Child(prefab.transform, "Confetti", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        Child(prefab.transform, "Sparkle", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        return prefab;
    }

    /// <summary>
    /// A field with a hole in its floor: a wide right lane (x -2..6, the start on it) and a narrow
    /// left lane (x -6..-4.5); a racer steered into the gap between them falls.
    /// </summary>
    private static GameObject BuildHoleField()
    {
        var prefab = BuildField<Field>("FieldHole", 12f, 40f);
        var floorRoot = prefab.transform.GetChild(0);
        var right = floorRoot.Find("FloorBox");
        right.localPosition = new Vector3(2f, -0.5f, 0f);
        right.localScale = new Vector3(8f, 1f, 40f);
        var left = Child(floorRoot, "FloorBoxLeft", new Vector3(-5.25f, -0.5f, 0f));
        left.localScale = new Vector3(1.5f, 1f, 40f);
        left.gameObject.AddComponent<BoxCollider>();
        return prefab;
    }

    /// <summary>
    /// The result panels' and in-game popups: the skin, item and treasure popups, the dark
    /// background and coin barrage the panels create, and the floating coin text.
    /// </summary>
    private void AddResultPrefabs()
    {
        Resources.Add("Prefab/Popup/" + Popup.NormalSkinPopup, Build<NormalSkinPopup>(nameof(Popup.NormalSkinPopup)));
        var itemPopup = Build<ItemPopup>(nameof(Popup.ItemPopup));
        itemPopup.GetComponent<ItemPopup>().GetBtn.name = "GetBtn";
        itemPopup.GetComponent<ItemPopup>().CloseBtn.name = "CloseBtn";
        Resources.Add("Prefab/Popup/" + Popup.ItemPopup, itemPopup);
        Resources.Add("Prefab/Popup/" + nameof(TressurePopup), Build<TressurePopup>(nameof(TressurePopup)));
        Resources.Add("TouchDarkBackground", Build<TouchDarkBackground>("TouchDarkBackground"));
        Resources.Add("BulletBarrage", Build<BulletBarrage>("BulletBarrage"));
        Resources.Add("GetCoinText", Build<Text>("GetCoinText"));
    }

    // The roulette's six colours, as the clear panel shuffles them, and each colour's multiplier (tenths).
    private static readonly Color32[] RouletteColors =
    {
        new Color32(56, 96, 237, 255), new Color32(42, 171, 42, 255), new Color32(243, 200, 45, 255),
        new Color32(237, 100, 0, 255), new Color32(235, 30, 100, 255), new Color32(100, 0, 193, 255)
    };
    private static readonly int[] RouletteRates = { 15, 20, 25, 30, 40, 50 };

    /// <summary>
    /// The clear panel's scene data: the reward button's label, the cell template, the roulette's
    /// six cells and a row for each cell (its colour and multiplier).
    /// </summary>
    public void SetUpClearPanel(ClearPanel panel)
    {
        var label = new GameObject("Text");
        label.AddComponent<RectTransform>();
        label.transform.SetParent(panel.transform.Find("_rewardBtn"), false);
        label.AddComponent<Text>().text = "Get";
        var template = panel.transform.Find("_rateCellObj").gameObject;
        template.AddComponent<Image>();
        template.SetActive(false);
        var wheel = panel.transform.Find("_bonusRouletteParentTrn");
        for (int i = 0; i < RouletteColors.Length; i++)
        {
            var cell = new GameObject("Cell" + i);
            cell.AddComponent<RectTransform>();
            cell.transform.SetParent(wheel, false);
            var cellOn = cell.AddComponent<Image>();
            cellOn.color = RouletteColors[i];
            panel.MagnifyRateList.Add(new ArrowRateValue { _cell = cell, _cellOn = cellOn, _magnifyRate = RouletteRates[i] });
        }
    }

    private readonly System.Collections.Generic.Dictionary<string, Material> _materials = new System.Collections.Generic.Dictionary<string, Material>();

    /// <summary>A material by name (e.g. the ad flag's cloth), made once.</summary>
    public Material GetMaterial(string name)
    {
        if (!_materials.TryGetValue(name, out var material))
        {
            material = new Material { name = name };
            _materials[name] = material;
        }
        return material;
    }

    // The after-gimmicks by AfterGimmick master name; StageManager places one at a field's end.
    private void AddAfterGimmickPrefabs()
    {
        var gondora = BuildAfterGimmick<Gondora>("Gondora", AfterGimmickType.Gondora, 6f);
        // The box hangs over the racers' heads; its collider is what the rider boards.
        var box = gondora.transform.Find("_boxTrn");
        box.localPosition = new Vector3(0f, 3f, 3f);
        box.localScale = new Vector3(4f, 1f, 4f);
        box.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        box.tag = "Warehouse";
        gondora.transform.Find("_exitDoorTrn").localPosition = new Vector3(0f, 0f, 6f);
        Resources.Add("Gondora", gondora);

        var slopeJump = BuildAfterGimmick<SlopeJump>("SlopeJump", AfterGimmickType.SlopeJump, 6f);
        slopeJump.transform.Find("<MiddleTrn>k__BackingField").localPosition = new Vector3(0f, 6f, 4f);
        slopeJump.transform.Find("<EndTrn>k__BackingField").localPosition = new Vector3(0f, 0f, 8f);
        Resources.Add("SlopeJump", slopeJump);

        var trampoline = BuildAfterGimmick<Trampoline>("Trampoline", AfterGimmickType.Trampoline, 6f);
        trampoline.tag = "Trampoline";
        Resources.Add("Trampoline", trampoline);
    }

    /// <summary>
    /// An after-gimmick: a trigger across the course at its start (where a racer gets on) and its
    /// end point 2 past its depth, on the next field.
    /// </summary>
    private static GameObject BuildAfterGimmick<T>(string name, AfterGimmickType type, float depth) where T : BaseAfterGimmick
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        var trigger = prefab.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0f, 1f, 0.5f);
        trigger.size = new Vector3(16f, 2f, 1f);
        var gimmick = prefab.AddComponent<T>();
        SetSerialized(gimmick, "<AfterGimmickType>k__BackingField", type);
        SetSerialized(gimmick, "<Depth>k__BackingField", depth);
        gimmick.EndTransform.localPosition = new Vector3(0f, 0f, depth + 2f);
        return prefab;
    }

    // The course's items and traps.
    private void AddItemPrefabs()
    {
        Resources.Add("Prefab/Item/ItemBase", BuildSpeedUpItem());
        Resources.Add("AwakenNeedleTrap", BuildNeedleTrap());
    }

    /// <summary>
    /// Each way point carries the path of its items and traps: 8 units along the field from it, a
    /// third of the width left of the running lane, with its start, queue check and end marked.
    /// </summary>
    private static void AddItemPaths(Transform field, float width)
    {
        foreach (var wayPoint in field.GetComponentsInChildren<WayPoint>(true))
        {
            var inward = wayPoint.n_wayPointID == 1 ? 1f : -1f;
            var start = new Vector3(-width / 3f, 0f, inward * 8f);
            var end = new Vector3(-width / 3f, 0f, inward * 16f);
            wayPoint.gameObject.AddComponent<PathCreation.PathCreator>().bezierPath = new PathCreation.BezierPath(new[] { start, end });
            Child(wayPoint.transform, "StartOfPath", start);
            Child(wayPoint.transform, "QueueChecker", start).gameObject.AddComponent<QueueChecker>();
            Child(wayPoint.transform, "EndOfPath", end).gameObject.AddComponent<EndOfPath>();
        }
    }

    /// <summary>
    /// The speed-up item: a trigger pad right of the running lane (the item stands at its field's
    /// centre), its button, prompt and icons, and the part that follows its path.
    /// </summary>
    private static GameObject BuildSpeedUpItem()
    {
        var prefab = new GameObject("ItemBase");
        prefab.SetActive(false);
        var pad = prefab.AddComponent<BoxCollider>();
        pad.isTrigger = true;
        pad.center = new Vector3(4f, 1f, 0f);
        pad.size = new Vector3(3f, 2f, 3f);
        prefab.AddComponent<SpeedUpItem>();
        prefab.transform.Find("_rewardIconRoot").gameObject.SetActive(false);
        prefab.transform.Find("_popRoot").localScale = Vector3.one * 0.01f;
        Child(prefab.transform, "TargetField", Vector3.zero).gameObject.AddComponent<ItemTargetField>().gameObject.SetActive(false);
        return prefab;
    }

    /// <summary>The needle trap: a trigger over its needles ("Needle", whose depth places it on its path).</summary>
    private static GameObject BuildNeedleTrap()
    {
        var prefab = new GameObject("AwakenNeedleTrap");
        prefab.SetActive(false);
        var trigger = prefab.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0f, 1f, 0f);
        trigger.size = new Vector3(2f, 2f, 2f);
        var needle = Child(prefab.transform, "Needle", Vector3.zero).gameObject.AddComponent<BoxCollider>();
        needle.isTrigger = true;
        needle.center = new Vector3(0f, 1f, 0f);
        needle.size = new Vector3(2f, 2f, 4f);
        prefab.AddComponent<NeedleTrapItem>();
        return prefab;
    }

    /// <summary>
    /// The shortcut portal (field-local): its pad right of the lane, the entry just beyond it and
    /// the exit 18 units further on.
    /// </summary>
    private static GameObject BuildShortCutGimmick()
    {
        var prefab = Build3D<ShortCutGimmick>("shg");
        prefab.transform.Find("_doorwayPoint").localPosition = new Vector3(3f, 0f, -4f);
        prefab.transform.Find("_portalPoint").localPosition = new Vector3(3f, 0f, 14f);
        prefab.transform.Find("_cameraPoint").localPosition = new Vector3(3f, 2f, -10f);
        var item = Child(prefab.transform, "ShortCutItem", new Vector3(3f, 0f, -8f)).gameObject;
        var pad = item.AddComponent<BoxCollider>();
        pad.isTrigger = true;
        pad.center = new Vector3(0f, 1f, 0f);
        pad.size = new Vector3(3f, 2f, 3f);
        item.AddComponent<ShortCutItem>();
        item.transform.Find("_rewardIconRoot").gameObject.SetActive(false);
        item.transform.Find("_popRoot").localScale = Vector3.one * 0.01f;
        return prefab;
    }

    // ---- The rides, by the Gimmick master row's Name ----

    /// <summary>
    /// The rides a stage places at the end of a field: a trigger across the course at the ride's
    /// start (the gimmick's origin), its machinery 1 ahead, its end point 6 ahead and its path along them.
    /// </summary>
    private void AddRidePrefabs()
    {
        Resources.Add("Drill", BuildDrill());
        Resources.Add("Elevator", BuildElevator());
        Resources.Add("Mowing", BuildMowing());
        Resources.Add("CarSlope", BuildCarSlope());
        Resources.Add("Ship", BuildShip());
        Resources.Add("Motorcycle", BuildMotorcycle());
        Resources.Add("Bridge", BuildTriggerRide<BridgeOnlyGimmick>("Bridge", GimmickType.BridgeOnly).gameObject);
    }

    private static T BuildRide<T>(string name, Vector3 pathEnd) where T : BaseGimmick
    {
        var prefab = Build3D<T>(name);
        var trigger = prefab.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0f, 1f, 0f);
        trigger.size = new Vector3(16f, 2f, 1f);
        var path = Child(prefab.transform, "Path", Vector3.zero).gameObject.AddComponent<PathCreation.PathCreator>();
        path.bezierPath = new PathCreation.BezierPath(new[] { Vector3.zero, pathEnd / 3f, pathEnd * 2f / 3f, pathEnd });
        return prefab.GetComponent<T>();
    }

    // A ride's named transform (a serialized auto-property's placeholder) placed in the ride.
    private static Transform Place(Component ride, string property, Vector3 localPosition)
    {
        var t = ride.transform.Find("<" + property + ">k__BackingField");
        t.localPosition = localPosition;
        return t;
    }

    /// <summary>A wall the ride breaks: a trigger box across the road, of the gimmick type given.</summary>
    private static void Wall(ObstacleWall wall, Vector3 localPosition, GimmickType type)
    {
        wall.transform.localPosition = localPosition;
        var box = wall.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0f, 1f, 0f);
        box.size = new Vector3(8f, 2f, 0.5f);
        SetSerialized(wall, "_gimmickType", type);
    }

    // Prefab data: a serialized value the inspector would set (a field of the type or its bases).
    private static void SetSerialized(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            if (f == null) continue;
            f.SetValue(target, value);
            return;
        }
    }

    private static GameObject BuildDrill()
    {
        var drill = BuildRide<DrillGimmick>("Drill", new Vector3(0f, 0f, 6f));
        Place(drill, nameof(DrillGimmick.DrillMachineryTransform), new Vector3(0f, 0f, 1f));
        Place(drill, nameof(DrillGimmick.DrillTransform), new Vector3(0f, 1f, 1.5f));
        Place(drill, nameof(DrillGimmick.DrillEndTransform), new Vector3(0f, 0f, 6f));
        Wall(drill.LastObstacleWall, new Vector3(0f, 0f, 4f), GimmickType.Drill);
        return drill.gameObject;
    }

    private static GameObject BuildElevator()
    {
        var elevator = BuildRide<ElevatorGimmick>("Elevator", new Vector3(0f, 8f, 1f));
        Place(elevator, nameof(ElevatorGimmick.ElevatorTransform), new Vector3(0f, 0f, 1f));
        Place(elevator, nameof(ElevatorGimmick.ElevatorEndTransform), new Vector3(0f, 8f, 1f));
        SetSerialized(elevator, "<ConsumeDepath>k__BackingField", 4f);
        elevator.transform.Find("_slowEffect").gameObject.SetActive(false);
        return elevator.gameObject;
    }

    private static GameObject BuildMowing()
    {
        var mowing = BuildRide<MowingGimmick>("Mowing", new Vector3(0f, 0f, 6f));
        Place(mowing, nameof(MowingGimmick.MowingMachineryTransform), new Vector3(0f, 0f, 1f));
        Place(mowing, nameof(MowingGimmick.SawTransform), new Vector3(0f, 0f, 1.5f));
        Place(mowing, nameof(MowingGimmick.MowingEndTransform), new Vector3(0f, 0f, 6f));
        Wall(mowing.LastObstacleWall, new Vector3(0f, 0f, 4f), GimmickType.MowingMachinery);
        // The gauge: four cells over the road.
        for (var i = 0; i < 4; i++)
        {
            Child(mowing.transform, "Gauge" + i, new Vector3(i - 1.5f, 3f, 0f)).gameObject.AddComponent<SpriteRenderer>();
        }
        return mowing.gameObject;
    }

    private static GameObject BuildCarSlope()
    {
        var carSlope = BuildRide<CarSlopeGimmick>("CarSlope", new Vector3(0f, 0f, 6f));
        Place(carSlope, nameof(CarSlopeGimmick.CarTransform), new Vector3(0f, 0f, 1f));
        Place(carSlope, nameof(CarSlopeGimmick.StumbleTransform), new Vector3(2f, 0f, 3f));
        carSlope.transform.Find("_smokeEffect").gameObject.SetActive(false);
        return carSlope.gameObject;
    }

    // A ride of its gimmick type whose only part is the trigger where a racer gets on.
    private static T BuildTriggerRide<T>(string name, GimmickType type) where T : BaseGimmick
    {
        var prefab = Build3D<T>(name);
        var trigger = prefab.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0f, 1f, 0.5f);
        trigger.size = new Vector3(16f, 2f, 1f);
        var ride = prefab.GetComponent<T>();
        SetSerialized(ride, "<GimmickType>k__BackingField", type);
        return ride;
    }

    private static GameObject BuildMotorcycle()
    {
        var bike = BuildTriggerRide<MotorcycleGimmick>("Motorcycle", GimmickType.Motorcycle);
        bike.MotorcycleEndTransform.localPosition = new Vector3(0f, 0f, 10f);
        return bike.gameObject;
    }

    private static GameObject BuildShip()
    {
        var ship = BuildRide<ShipGimmick>("Ship", new Vector3(0f, 0f, 6.5f));
        Place(ship, nameof(ShipGimmick.ShipTransform), new Vector3(0f, 0f, 1f));
        Place(ship, nameof(ShipGimmick.ShipEndTransform), new Vector3(0f, 0f, 6.5f));
        Place(ship, nameof(ShipGimmick.ShipLastTransform), new Vector3(0f, 0f, 6.5f));
        ship.transform.Find("_speedEffect").gameObject.SetActive(false);
        return ship.gameObject;
    }
}
