using System;
using System.Collections.Generic;
using DG.Tweening;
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

	public virtual void Init(int charaId)
	{
		CharacterID = charaId;
	}

	/// <summary>
	/// Empty in the base; only Trolley overrides it here.
	/// </summary>
	public virtual void SetMaterial() { }

	// The racers riding the gimmick now.
	private readonly List<CharacterModel> _riders = new List<CharacterModel>();

	/// <summary>The racer now riding (the last to get on).</summary>
	public CharacterModel Rider { get; private set; }

	/// <summary>The ride's state.</summary>
	public CharacterStateType StateType => AfterGimmickType switch
	{
		AfterGimmickType.Gondora => CharacterStateType.Gondora,
		AfterGimmickType.SlopeJump => CharacterStateType.SlopeJump,
		AfterGimmickType.Trampoline => CharacterStateType.Trampoline,
		_ => CharacterStateType.None,
	};

	/// <summary>Seconds the gimmick carries its rider along its depth; 0: the ride's state moves it.</summary>
	protected virtual float CarryTime => 0f;

	/// <summary>A running racer that reaches the gimmick gets on it.</summary>
	private void OnTriggerEnter(Collider other)
	{
		var presenter = other.GetComponentInParent<CharacterPresenter>();
		if (presenter == null || presenter.Model == null || StateType == CharacterStateType.None) return;
		if (presenter.Model.GetCurrentType() != CharacterStateType.Normal || _riders.Contains(presenter.Model)) return;
		(presenter.Model.CurrentState as BaseState)?.EnterAfterGimmick(this);
	}

	/// <summary>The racer gets on: the gimmick carries it (if it does) until its end point.</summary>
	public void Ride(CharacterModel rider)
	{
		Rider = rider;
		_riders.Add(rider);
		Init(rider.CharacterID);
		if (CarryTime > 0f)
		{
			rider.CharacterObject.transform.DOMoveZ(EndTransform.position.z, CarryTime).SetEase(Ease.Linear).SetLink(gameObject);
		}
	}

	/// <summary>A rider that reaches the end point is put on it and runs on.</summary>
	private void LateUpdate()
	{
		foreach (var rider in _riders.ToArray())
		{
			var trn = rider.CharacterObject.transform;
			if (rider.IsEnd || rider.GetCurrentType() == CharacterStateType.Normal)
			{
				_riders.Remove(rider);
				continue;
			}
			if (trn.position.z < EndTransform.position.z - 0.01f) continue;
			ClampToEnd(trn);
			_riders.Remove(rider);
			rider.SetState(CharacterStateType.Normal);
		}
	}

	/// <summary>The ride ends on its end point: nothing goes past it.</summary>
	public void ClampToEnd(Transform rider)
	{
		DOTween.Kill(rider);
		rider.position = new Vector3(rider.position.x, EndTransform.position.y, Mathf.Min(rider.position.z, EndTransform.position.z));
	}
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

	public override void Init(int charaId)
	{
		base.Init(charaId);
		IsCompleteCarry = false;
		_destHeight = _boxTrn.localPosition.y;
		_enterDoorTrn.gameObject.SetActive(false);
		_exitDoorTrn.gameObject.SetActive(true);
	}

	public void UpGroundPosition(float diff)
	{
		_destHeight += diff;
		_boxTrn.localPosition = new Vector3(_boxTrn.localPosition.x, _destHeight, _boxTrn.localPosition.z);
	}

	public void CloseEnterDoor()
	{
		_enterDoorTrn.gameObject.SetActive(true);
	}

	private void OpenExitDoor()
	{
		_exitDoorTrn.gameObject.SetActive(false);
	}

	public Vector3 GetCenterPosition() { return _boxTrn.position; }

	// ---- What the gondola's state reads: its rider's speed and animator, the box and the way ahead ----

	public Gondora Status => this;
	public Gondora PlayerStatus => this;
	public Gondora Carrier => this;
	public float MoveSpeed => Rider._finalSpeed;
	public CharacterAnimator Animator => Rider.CharacterObject.GetComponent<CharacterAnimator>();

	/// <summary>The rider boards: the enter door closes behind it and it stands in the box.</summary>
	public void Bind(Action<Collider> onEnter)
	{
		CloseEnterDoor();
		onEnter(_boxTrn.GetComponent<Collider>());
	}

	/// <summary>The box reached the other side: the exit door opens.</summary>
	public void OnTriggerEnterCollider()
	{
		IsCompleteCarry = true;
		OpenExitDoor();
	}

	/// <summary>Hands the colliders in the box ahead to check, as the rider's status does.</summary>
	public void PartialObstacleCheck(Vector3 center, Vector3 halfExtents, Vector3 direction, Func<Collider[], bool> check)
	{
		if (Rider.Status.PartialObstacleCheck(center, halfExtents, direction, check))
		{
			OnTriggerEnterCollider();
		}
	}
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

	/// <summary>The rider flies from the top of the jump down onto the end.</summary>
	public void Land(Transform rider, float duration)
	{
		rider.DOMove(EndTrn.position, duration).SetEase(Ease.Linear).SetLink(gameObject);
	}
}

public class Trampoline : BaseAfterGimmick
{
	// Fields
	[SerializeField]
	private TrampolineBase _start;
	[SerializeField]
	private List<TrampolineBase> _jumpPoints;

	// Properties
	public TrampolineBase StartPoint => _start;
	/// <summary>
	/// Callers get the list itself, so adding or removing entries through it is not blocked by the
	/// property.
	/// </summary>
	public List<TrampolineBase> JumpPoints => _jumpPoints;

	// Methods

	public override void Init(int charaId)
	{
		base.Init(charaId);
		Jumped = false;
		CharaOnTrampoline = false;
	}

	/// <summary>A rider jumped off it, and whether a rider stands on it.</summary>
	public bool Jumped { get; set; }
	public bool CharaOnTrampoline { get; set; }
	/// <summary>A jump starts: the start point's spring gives.</summary>
	public Action<BaseState> onJump;

	protected override float CarryTime => Depth / 8f;

	private void Awake()
	{
		onJump = state => StartPoint.Spring.localScale = new Vector3(1f, 0.5f, 1f);
	}
}

public class TrampolineBase : MonoBehaviour
{
	// Fields
	[SerializeField]
	private Transform _point;
	[SerializeField]
	private Transform _spring;

	// Properties
	public Transform Spring => _spring;
	public Vector3 Position => _point.position;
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

	/// <summary>
	/// Sets the goal up for the stage and places it where the stage's last field ends.
	/// </summary>
	public virtual void Init(int stageId, int optionItemId, int bgmId)
	{
		field = StageManager.Instance.FieldList[^1];
		transform.position = field.getWayPoint[1].transform.position;
	}

	/// <summary>Clears the goal at once for a racer.</summary>
	public virtual void ForceClearGimmick(int count, CharacterType type)
	{
		canScoreAdd = false;
	}
}
