using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for pieces placed after the course; each subclass is a MonoBehaviour, so its serialized
/// values come from the prefab rather than from code.
/// </summary>
public class BaseAfterGimmick : MonoBehaviour
{
	// Fields
	[SerializeField]
	private List<Renderer> _renderers;

	// Properties
	[field: SerializeField]
	public AfterGimmickType AfterGimmickType { get; private set; }
	[field: SerializeField]
	public float Depth { get; private set; }
	[field: SerializeField]
	public float Width { get; private set; }
	[field: SerializeField]
	public float Height { get; private set; }
	[field: SerializeField]
	public Transform EndTransform { get; private set; }
	/// <summary>
	/// Not serialized, so it is not stored with the prefab and stays 0 until code assigns it.
	/// </summary>
	public int CharacterID { get; set; }

	// Methods

	public virtual void Init(int charaId) { }

	/// <summary>
	/// Empty in the base; only Trolley overrides it here.
	/// </summary>
	public virtual void SetMaterial() { }
}

public class Gondora : BaseAfterGimmick
{
	// Fields
	[SerializeField]
	private Transform _boxTrn;
	[SerializeField]
	private Transform _enterDoorTrn;
	[SerializeField]
	private Transform _exitDoorTrn;
	private float _destHeight;

	// Properties
	public bool IsCompleteCarry { get; set; }

	// Methods

	public override void Init(int charaId) { }

	public void UpGroundPosition(float diff) { }

	public void CloseEnterDoor() { }

	private void OpenExitDoor() { }

	public Vector3 GetCenterPosition() { return default(Vector3); }
}

public class SlopeJump : BaseAfterGimmick
{
	// Properties
	[field: SerializeField]
	public Transform JumpStartTrn { get; private set; }
	[field: SerializeField]
	public Transform MiddleTrn { get; private set; }
	[field: SerializeField]
	public Transform EndTrn { get; private set; }
}

public class Trampoline : BaseAfterGimmick
{
	// Fields
	[SerializeField]
	private TrampolineBase _start;
	[SerializeField]
	private List<TrampolineBase> _jumpPoints;

	// Properties
	public TrampolineBase StartPoint { get; }
	/// <summary>
	/// Callers get the list itself, so adding or removing entries through it is not blocked by the
	/// property.
	/// </summary>
	public List<TrampolineBase> JumpPoints { get; }

	// Methods

	public override void Init(int charaId) { }
}

public class TrampolineBase : MonoBehaviour
{
	// Fields
	[SerializeField]
	private Transform _point;
	[SerializeField]
	private Transform _spring;

	// Properties
	public Transform Spring { get; }
	public Vector3 Position { get; }
}

public class Trolley : BaseAfterGimmick
{
	// Fields
	[SerializeField]
	private Renderer _railRenderer;

	// Properties
	[field: SerializeField]
	public Transform FirstTrn { get; private set; }
	[field: SerializeField]
	public Transform MiddleTrn { get; private set; }
	[field: SerializeField]
	public Transform EndTrn { get; private set; }
	[field: SerializeField]
	public Transform TrolleyTrn { get; private set; }

	// Methods

	public override void SetMaterial() { }
}

/// <summary>
/// Goal pieces share no base with the after-course pieces; Init here takes no character id.
/// </summary>
public class BaseGoalGimmick : MonoBehaviour
{
	// Properties
	[field: SerializeField]
	public GoalGimmickType GoalGimmickType { get; private set; }

	// Methods

	public virtual void Init() { }

	// State the goal variants share.
	protected bool isUse;
	protected bool canScoreAdd;
	protected int scaleIndex;
	/// <summary>The field the goal ends.</summary>
	protected Field field;
	protected object gimmickData;

	public int StageId { get; private set; }
	public int OptionItemId { get; private set; }
	public int BgmId { get; private set; }

	/// <summary>
	/// Sets the goal up for the stage and places it where the stage's last field ends.
	/// </summary>
	public virtual void Init(int stageId, int optionItemId, int bgmId)
	{
		StageId = stageId;
		OptionItemId = optionItemId;
		BgmId = bgmId;
		field = StageManager.Instance.FieldList[^1];
		transform.position = field.getWayPoint[1].transform.position;
	}

	/// <summary>Clears the goal at once for a racer.</summary>
	public virtual void ForceClearGimmick(int count, CharacterType type)
	{
		canScoreAdd = false;
	}
}
