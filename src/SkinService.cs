/*
 * Answers skin questions from the game's skin table and the player's owned-skin list, both read
 * through GameService, and keeps no state of its own. IsPlayerUnlock decides ownership, so the
 * unlock and gacha methods never grant or draw a skin the player already has. The listing methods
 * keep one skin type and sort it by appeal order. The gacha pick tries three pools of unowned
 * skins in priority order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Database.Game;
using Shared.Database.Player;
using UnityEngine;

public class SkinService
{
	private IReadOnlyList<SkinDTO> _skins
	{
		get
		{
			return GameService.Database.Skins;
		}
	}

	private IReadOnlyList<PlayerSkinDTO> _playerSkins
	{
		get
		{
			return GameService.Player.PlayerSkins;
		}
	}

	/// <summary>
	/// An owned id returns early, so this path adds at most one entry per skin id.
	/// </summary>
	public void CreatePlayerSkin(int skinId)
	{
		if (this.IsPlayerUnlock(skinId))
		{
			return;
		}
		GameService.Player.SetNewPlayerSkin(skinId);
	}

	public int GetPlayerSkinListCount()
	{
		return this._playerSkins.Count;
	}

	public bool IsPlayerUnlock(int id)
	{
		// Every matching entry is counted, so a duplicated id still reads as owned, and an empty
		// list gives false.
		return this._playerSkins.Count((PlayerSkinDTO e) => e.SkinId == id) > 0;
	}

	public List<SkinDTO> GetSkinTypeList(SkinType type)
	{
		return this.GetAppealOrderSkinList(type);
	}

	public List<SkinDTO> GetVersionUnlockSkinList(SkinType type)
	{
		return this.GetAppealOrderSkinList(type).FindAll((SkinDTO e) => e.IsVersionUnlock);
	}

	private List<SkinDTO> GetAppealOrderSkinList(SkinType type)
	{
		// Skins with an AppealOrder of 0 or below are left out of both public lists. Ties keep
		// table order because orderby is a stable sort.
		return (from e in this._skins
		where e.SkinType == (int)type && e.AppealOrder > 0
		orderby e.AppealOrder
		select e).ToList<SkinDTO>();
	}

	public SkinDTO GetGachaSkin(SkinType type)
	{
		SkinDTO skinDTO = new SkinDTO();
		try
		{
			List<SkinDTO> skinsOfType = this._skins.Where((SkinDTO e) => e.SkinType == (int)type).ToList<SkinDTO>();
			List<SkinDTO> unownedUnlimited = skinsOfType.Where((SkinDTO e) => e.LimitedType == 0 && !this.IsPlayerUnlock(e.Id)).ToList<SkinDTO>();
			List<SkinDTO> unownedReleased = skinsOfType.Where((SkinDTO e) => e.ReleaseOrder > 0 && !this.IsPlayerUnlock(e.Id)).ToList<SkinDTO>();
			List<SkinDTO> unownedUnordered = skinsOfType.Where((SkinDTO e) => e.ReleaseOrder == 0 && !this.IsPlayerUnlock(e.Id)).ToList<SkinDTO>();
			// The pools are tried in order: unowned unlimited skins by lowest ReleaseOrder, then
			// unowned skins with ReleaseOrder above 0, then a random unowned skin with
			// ReleaseOrder 0. For example, unlimited ReleaseOrders 3 and 1 give the skin with 1.
			// If all pools are empty, or an exception is thrown, the fresh SkinDTO is returned.
			if (unownedUnlimited.Count > 0)
			{
				int minOrder = (from e in unownedUnlimited
				select e.ReleaseOrder).Min();
				skinDTO = unownedUnlimited.FirstOrDefault((SkinDTO e) => e.ReleaseOrder == minOrder);
			}
			else if (unownedReleased.Count > 0)
			{
				int minOrder = (from e in unownedReleased
				select e.ReleaseOrder).Min();
				skinDTO = unownedReleased.FirstOrDefault((SkinDTO e) => e.ReleaseOrder == minOrder);
			}
			else if (unownedUnordered.Count > 0)
			{
				// The int overload excludes its upper bound, so the index stays inside the list.
				int index = UnityEngine.Random.Range(0, unownedUnordered.Count);
				skinDTO = unownedUnordered[index];
			}
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError("レアスキンが存在しません。\n" + ex.Message);
		}
		return skinDTO;
	}

	public SkinDTO GetSkinDTO(int skinId)
	{
		SkinDTO result;
		try
		{
			result = this._skins.First((SkinDTO e) => e.Id == skinId);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError("指定されたスキンIDが存在しません。\n" + ex.Message);
			result = new SkinDTO();
		}
		return result;
	}

	public SkinDTO GetLockSkinGacha()
	{
		// Returns the first skin in table order that the player has no entry for, or the default
		// when every skin is owned.
		return this._skins.Where((SkinDTO e) => this._playerSkins.Count((PlayerSkinDTO x) => x.SkinId == e.Id) == 0).FirstOrDefault<SkinDTO>();
	}
}
