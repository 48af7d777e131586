/*
 * Holds the current play session's state and picks the next stage from stage-order rows.
 * GetUnlockStageDTOByOrder turns an order row into a fixed or weighted random stage, sets
 * IsBoostStart from it and records its id in a queue. The random draw then skips boost stages that
 * are type 3 fixed stages and already in that queue. SetStartTime must run before SetPlayTime.
 * Several lookups log a failure and return a fresh DTO or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Database.Game;
using UnityEngine;

public class StageService
{
	public StageDTO NowStageDTO;

	public int GameOverCount;

	public int RetryCount;

	/// <summary>
	/// Holds stage ids handed out through SetStageQueue; IsRecentFixedStage reads it to hold back
	/// recently used fixed boost stages.
	/// </summary>
	private Queue<int> _stageQueue = new Queue<int>();

	public int OverPreparationCount;

	public bool IsFirstStageAfterLaunch;

	public bool ReturnHomeFromInGame;

	public bool ReturnHomeFromSkin;

	/// <summary>
	/// Unix milliseconds stamped by SetStartTime; SetPlayTime measures from this value.
	/// </summary>
	private long _startTime;

	public IReadOnlyList<StageDTO> Stages
	{
		get
		{
			return GameService.Database.Stages;
		}
	}

	public IReadOnlyList<StageOrderDTO> StageOrders
	{
		get
		{
			return GameService.Database.StageOrders;
		}
	}

	public bool IsBoostStart { get; set; }

	public float BonusRate { get; set; }

	public void ResetNowStage()
	{
	}

	public void SetStartTime()
	{
		this._startTime = GameService.Now.ToUnixTimeMilliseconds();
	}

	public void SetPlayTime()
	{
		// Whole seconds come from integer division, so 1999 ms gives 1, and anything under 1000 ms
		// records nothing. Designs 1 and 9 add fractional seconds (1.999) to a minigame instead of
		// to player play time. NowStageDTO must be set before this runs.
		long elapsedMs = GameService.Now.ToUnixTimeMilliseconds() - this._startTime;
		int elapsedSeconds = Mathf.FloorToInt(elapsedMs / 1000L);
		if (elapsedSeconds <= 0)
		{
			return;
		}
		if (this.NowStageDTO.CustomerDesignId == 1)
		{
			GameService.CleanupMinigameService.AddCleanTime(elapsedMs / 1000f);
		}
		else if (this.NowStageDTO.CustomerDesignId == 9)
		{
			GameService.SmithMinigameService.AddCalismingTime(elapsedMs / 1000f);
		}
		else
		{
			GameService.Player.AddPlayTime(elapsedSeconds);
		}
	}

	public StageDTO GetUnlockStageDTOByOrder(StageOrderDTO orderEntity)
	{
		// Type 1 loads the stage the row names and type 2 draws one at random; either returns null
		// if the lookup fails. Type 3 and unknown types log, fall through to the second log and
		// return a fresh StageDTO that is never queued.
		switch (orderEntity.Type)
		{
		case 1:
		{
			StageDTO unlockStageDTO = this.GetUnlockStageDTO(orderEntity.StageId);
			if (unlockStageDTO == null)
			{
				return null;
			}
			this.IsBoostStart = unlockStageDTO.BoostType > 0;
			this.SetStageQueue(unlockStageDTO);
			return unlockStageDTO;
		}
		case 2:
		{
			StageDTO unlockStageDTO2 = this.RandomUnlockStageDTO();
			if (unlockStageDTO2 == null)
			{
				return null;
			}
			this.IsBoostStart = unlockStageDTO2.BoostType > 0;
			this.SetStageQueue(unlockStageDTO2);
			return unlockStageDTO2;
		}
		case 3:
			Debug.LogError("固定ステージタイプ3.。\n未確定");
			break;
		}
		Debug.LogError("存在しないステージタイプが指定されました。");
		return new StageDTO();
	}

	private StageDTO GetUnlockStageDTO(int stageId)
	{
		try
		{
			return (from e in this.Stages
			where e.Id == stageId
			select e).First<StageDTO>();
		}
		catch (Exception ex)
		{
			Debug.LogError("アンロックステージが取得できませんでした。\n" + ex.Message);
		}
		return null;
	}

	private StageDTO RandomUnlockStageDTO()
	{
		try
		{
			// Normal stages exclude boost stages and StageType 4, and boost stages exclude fixed
			// ones already in the queue.
			List<StageDTO> normalStages = (from e in this.Stages
			where e.BoostType == 0 && e.StageType != 4
			select e).ToList<StageDTO>();
			List<StageDTO> boostStages = (from e in (from e in this.Stages
			where e.BoostType > 0
			select e).ToList<StageDTO>()
			where !this.IsRecentFixedStage(e)
			select e).ToList<StageDTO>();
			// Each normal stage weighs 10, and the rest of 100 is split evenly among boost stages.
			// For example, 6 normal and 4 boost stages give 60 and 40, so each boost stage weighs
			// 10.
			float normalWeight = 10f;
			// With more than ten normal stages nothing is left, and boost stages get weight 0.
			float boostWeightTotal = Mathf.Max(0f, 100f - normalWeight * normalStages.Count);
			float boostWeight = boostWeightTotal / boostStages.Count;
			List<float> weights = new List<float>();
			foreach (StageDTO item in normalStages)
			{
				weights.Add(normalWeight);
			}
			foreach (StageDTO item2 in boostStages)
			{
				weights.Add(boostWeight);
			}
			// Weights were added in the same order as this concatenation, so the returned index
			// selects the matching stage. Any exception is logged and gives null.
			return normalStages.Concat(boostStages).ToList<StageDTO>()[Extensions.GetWeightedRandomExcluding(weights, null)];
		}
		catch (Exception ex)
		{
			Debug.LogError("アンロック処理が異常です。\n" + ex.Message);
		}
		return null;
	}

	public StageOrderDTO GetStageOrderDTOByPlayerStageNum(int currentStageNum)
	{
		// First throws when no row has this OrderNum, and nothing here catches it.
		return (from e in this.StageOrders
		where e.OrderNum == currentStageNum
		select e).First<StageOrderDTO>();
	}

	private bool IsRecentFixedStage(StageDTO stage)
	{
		bool result = false;
		try
		{
			// Returns true only when a type 3 order row uses this stage and its id is in the
			// queue; an error is logged and reads as false.
			foreach (StageOrderDTO stageOrderDTO in from e in this.StageOrders
			where e.Type == 3 && e.StageId == stage.Id
			select e)
			{
				if (this._stageQueue.Contains(stageOrderDTO.StageId))
				{
					result = true;
					break;
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("アンロック抽選処理がエラーを起こしました。\n" + ex.Message);
		}
		return result;
	}

	/// <summary>
	/// When the id is already present, that entry is removed before enqueuing, so a repeat
	/// does not add to the queue's length and the id is held once, as the newest.
	/// </summary>
	public void SetStageQueue(StageDTO stage)
	{
		if (this.IsStageQueueContains(stage))
		{
			// Rebuilding keeps the remaining ids in their original order.
			this._stageQueue = new Queue<int>(this._stageQueue.Where(id => id != stage.Id));
		}
		this._stageQueue.Enqueue(stage.Id);
	}

	private bool IsStageQueueContains(StageDTO stage)
	{
		int count = (from e in this._stageQueue.ToList<int>()
		where e == stage.Id
		select e).Count<int>();
		return count > 0;
	}

	/// <summary>
	/// A missing id is logged and answered with a fresh FieldDTO rather than an exception, and the
	/// two gimmick lookups below do the same.
	/// </summary>
	public FieldDTO GetFieldDto(int id)
	{
		FieldDTO result;
		try
		{
			result = (from dto in GameService.Database.Fields
			where dto.Id == id
			select dto).First<FieldDTO>();
		}
		catch (Exception ex)
		{
			Debug.LogError("id: " + id + " のフィールドが見つかりませんでした。\n" + ex.Message);
			result = new FieldDTO();
		}
		return result;
	}

	public GimmickDTO GetGimmickDto(int id)
	{
		GimmickDTO result;
		try
		{
			result = (from dto in GameService.Database.Gimmicks
			where dto.Id == id
			select dto).First<GimmickDTO>();
		}
		catch (Exception ex)
		{
			Debug.LogError("id: " + id + " のギミックが見つかりませんでした。\n" + ex.Message);
			result = new GimmickDTO();
		}
		return result;
	}

	public AfterGimmickDTO GetAfterGimmickDto(int id)
	{
		AfterGimmickDTO result;
		try
		{
			result = (from dto in GameService.Database.AfterGimmicks
			where dto.Id == id
			select dto).First<AfterGimmickDTO>();
		}
		catch (Exception ex)
		{
			Debug.LogError("id: " + id + " のアフターギミックが見つかりませんでした。\n" + ex.Message);
			result = new AfterGimmickDTO();
		}
		return result;
	}

	/// <summary>
	/// Stage building lookups (StageManager's master data): the stage, its content rows in order,
	/// and the gimmick, goal gimmick and background tables.
	/// </summary>
	public StageDTO GetStageDto(int id)
	{
		// Unlike GetUnlockStageDTO, this does not catch, so an unknown id throws.
		return Stages.First(dto => dto.Id == id);
	}

	public List<StageContentDTO> GetStageContentDtoList(int stageId)
	{
		// Rows are sorted by Id because dictionary value order is not fixed.
		return GameService.Database.StageContent.Values.Where(dto => dto.StageId == stageId).OrderBy(dto => dto.Id).ToList();
	}

	public List<GimmickDTO> GetGimmickDtoList()
	{
		return GameService.Database.Gimmicks.ToList();
	}

	public List<GoalGimmickDTO> GetGoalGimmickDtoList()
	{
		return GameService.Database.GoalGimmick.Values.ToList();
	}

	public List<BgDTO> GetBgDtoList()
	{
		return GameService.Database.Bg.Values.ToList();
	}
}
