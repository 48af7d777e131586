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
        AddAfterGimmickPrefabs();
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

        // The field gimmicks of these rides, by Gimmick master name: a trigger where a racer gets on.
        var motorcycle = Build3D<MotorcycleGimmick>("Motorcycle");
        var onTrigger = motorcycle.AddComponent<BoxCollider>();
        onTrigger.isTrigger = true;
        onTrigger.center = new Vector3(0f, 1f, 0.5f);
        onTrigger.size = new Vector3(16f, 2f, 1f);
        var bike = motorcycle.GetComponent<MotorcycleGimmick>();
        typeof(BaseGimmick).GetProperty(nameof(BaseGimmick.GimmickType)).SetValue(bike, GimmickType.Motorcycle);
        bike.MotorcycleEndTransform.localPosition = new Vector3(0f, 0f, 10f);
        Resources.Add("Motorcycle", motorcycle);

        var bridge = Build3D<BridgeOnlyGimmick>("Bridge");
        var bridgeTrigger = bridge.AddComponent<BoxCollider>();
        bridgeTrigger.isTrigger = true;
        bridgeTrigger.center = new Vector3(0f, 1f, 0.5f);
        bridgeTrigger.size = new Vector3(16f, 2f, 1f);
        typeof(BaseGimmick).GetProperty(nameof(BaseGimmick.GimmickType)).SetValue(bridge.GetComponent<BridgeOnlyGimmick>(), GimmickType.BridgeOnly);
        Resources.Add("Bridge", bridge);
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
        typeof(BaseAfterGimmick).GetProperty(nameof(BaseAfterGimmick.AfterGimmickType)).SetValue(gimmick, type);
        typeof(BaseAfterGimmick).GetProperty(nameof(BaseAfterGimmick.Depth)).SetValue(gimmick, depth);
        gimmick.EndTransform.localPosition = new Vector3(0f, 0f, depth + 2f);
        return prefab;
    }
}
