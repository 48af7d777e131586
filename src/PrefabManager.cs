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
        AddStagePrefabs();
        AddCharacterPrefabs();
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
        Resources.Add("shg", Build3D<ShortCutGimmick>("shg"));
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

    // Prefab data: a serialized value the inspector would set.
    private static void SetSerialized(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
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
