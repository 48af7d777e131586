/*
 * Spawns, tracks and recycles the pickup blocks on each stage field. Every block comes from the
 * one BlockPool built in Awake. Blocks are laid either in rows over a field or in clusters per
 * racer. Each one is added to the field's BlockList and subscribed so that when its IsUsed turns
 * false it goes back to the pool and off the list. Other methods act on a field's list by
 * character ID: respawning, sending blocks to the center, finding a block near a position, and
 * flying a taken block onto a character. Bind reads tuning values from the parameter service, and
 * the per-racer layout and Move depend on them.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UniRx;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class BlockManager : GRSingletonMonoBehaviour<BlockManager>
{
	public BlockPool BlockPool { get; private set; }

	public List<Material> BlockMaterials { get; private set; }
	public List<Material> TrailMaterials { get; private set; }

	private float _fieldWidthPadding;
	private float _fieldDepthPadding;
	private float _blockWidthInterval;
	private float _blockDepthnterval;
	private int _generateFieldID;
	/// <summary>
	/// Bind sets the respawn time and the jump pair; Move uses the jump power and time for the arc
	/// onto a character.
	/// </summary>
	private float _respawnIntervalTime;
	private float _blockJumpPower;
	private float _blockJumpMoveTime;

	private bool _isblockScale;
	private float _blockScaleRate;
	private float _blockScaleTime;
	private float _blockScaleDuration;
	private bool _isScaleSkipOnce;


	public void Init()
	{
		LoadMaterial();
	}

	/// <summary>
	/// Runs on every CreateBlocks(int) call, so changed balance values apply to the next layout. In
	/// the tutorial the width padding is fixed at 100 instead of PadSize.
	/// </summary>
	private void Bind()
	{
		var balance = GRGameManager.Instance.ParameterService;

		_respawnIntervalTime = balance.GetParam("RespawnBlockIntervalTimeSeconds");
		_blockJumpPower = balance.GetParam("BlockJumpPower");
		_blockJumpMoveTime = balance.GetParam("BlockJumpMoveTime");

		if (GameService.Player.Info.IsTutorial)
		{
			_fieldWidthPadding = 100;
		}
		else
		{
			_fieldWidthPadding = balance.GetParam("PadSize");
		}
	}

	/// <summary>
	/// Both lists get the material of the Block prefab's Renderer as their only entry.
	/// </summary>
	private void LoadMaterial()
	{
		BlockMaterials = new List<Material>();

		var shareResources = PrefabManager.Instance.GetPrefab(BlockPrefabName).GetComponent<Renderer>();
		var characterList = CharacterManager.Instance.CharacterList;
		var charactermodel = CharacterManager.Instance.GetPlayerPresenter().Model;

		var index = charactermodel.CharacterID % 1000;
		BlockMaterials.Add(shareResources.material);

		TrailMaterials = new List<Material>();

		TrailMaterials.Add(shareResources.material);
	}

	/// <summary>
	/// For each racer on the field, lays BlockCount groups of seven blocks, starting half the width
	/// padding before the racer's start. Each group sits 12 units further along x than the one
	/// before. Example: with padding 100 and start x 50, the first group's base x is 0 and the
	/// second is 12.
	/// </summary>
	public void CreateBlocks(int fieldID)
	{
		Bind();
		GameObject blockRoot = new GameObject();
		blockRoot.name = "BlockRoot";

		var isScale = StageManager.Instance.CurrentField.IsEnableBlockScale();
		List<CharacterModel> models = GetModelData(fieldID);
		foreach(var model in models)
		{
			var fieldPos = model.CurrentField.Start;

			var zPixel = fieldPos.z - _fieldDepthPadding / 2;
			var xPixel = fieldPos.x - _fieldWidthPadding / 2;

			var pixelPadding = 0;
			for (int j = 0; j < model.BlockCount.Value; j++)
			{
				var zblockPixel = zPixel;
				// Within a group, block i moves i steps of (_blockWidthInterval + 1) along z, then
				// a 0.5 nudge by index: 1 +x, 2 +z, 3 +x+z, 4 -x, 5 -z, 6 -x-z; block 0 gets no
				// nudge.
				for (int i = 0; i < 7; i++)
				{
					// Example: ID 2003 is tagged 3, and lookups by character on this field compare
					// against that value.
					var characterID = model.CharacterID % 1000;
					var nextPixel = 1;
					var curPixel = i == 0 ? Vector3.zero.SetZ(zblockPixel).SetX(xPixel + pixelPadding): Vector3.zero.SetZ(zblockPixel).SetX(xPixel + pixelPadding);
					var offset = 0.5f;
					if (i == 1)
					{
						curPixel = curPixel.SetX(curPixel.x + offset);
					}
					else if (i == 2)
					{
						curPixel = curPixel.SetZ(curPixel.z + offset);
					}
					else if (i == 3)
					{
						curPixel = curPixel.SetZ(curPixel.z + offset);
						curPixel = curPixel.SetX(curPixel.x + offset);
					}
					else if (i == 4)
					{
						curPixel = curPixel.SetX(curPixel.x - offset);
					}
					else if (i == 5)
					{
						curPixel = curPixel.SetZ(curPixel.z - offset);
					}
					else if (i == 6)
					{
						curPixel = curPixel.SetZ(curPixel.z - offset);
						curPixel = curPixel.SetX(curPixel.x - offset);
					}
					CreateBlock(characterID, fieldID, blockRoot.transform, curPixel, isScale);
					zblockPixel += _blockWidthInterval + nextPixel;
				}
				pixelPadding += 12;
			}
		}
	}

	/// <summary>
	/// Rents a block, parents it under blockRoot and registers it on the field. The first false
	/// from IsUsed returns it to the pool, removes it from the field's list and calls ScaleBlocks
	/// for the field. The racer list given to Init can be null while the stage is being built.
	/// </summary>
	private void CreateBlock(int characterID,int fieldID, Transform blockRoot, Vector3 pos, bool isScale)
	{
		var block = BlockPool.Pool.Rent();
		block.Bind(blockRoot);
		block.Init(characterID, GetModelData(fieldID), pos, null, isScale);
		StageManager.Instance.FieldList[fieldID].AddBlock(block);

		block.IsUsed.Subscribe(isUsed =>
		{
			if (!isUsed)
			{
				BlockPool.Pool.Return(block);
				var fieldItem = StageManager.Instance.FieldList[fieldID];
				fieldItem.RemoveBlock(block);
				ScaleBlocks(characterID, fieldID);
			}
		});
	}

	/// <summary>
	/// Drops count blocks at pos on the current field, passing the field's pad to Init with scaling
	/// off. Unlike CreateBlock, returning a drop block does not call ScaleBlocks.
	/// </summary>
	public void CreateDropBlock(int count, Vector3 pos)
	{
		var fieldID = StageManager.Instance.CurrentField.Index;
		var fieldItem = StageManager.Instance.FieldList[fieldID];
		for (int i = 0; i < count; i++)
		{
			var block = BlockPool.Pool.Rent();
			block.Bind(fieldItem.GetBlockRoot());
			block.Init(fieldID, GetModelData(fieldID), pos, fieldItem.GetPad(), false);

			block.IsUsed.Subscribe(isUsed =>
			{
				if (!isUsed)
				{
					BlockPool.Pool.Return(block);
					fieldItem.RemoveBlock(block);
				}
			});

			fieldItem.AddBlock(block);
		}
	}

	public void ShowBlocks(int characterID, int fieldID)
	{
		ShowAllBlock(characterID, fieldID);
	}

	/// <summary>
	/// Picks only active NORMAL blocks near the playing camera, returns them at once and clears
	/// their trails.
	/// </summary>
	private void HideAllBlock(int fieldID)
	{
		var field = StageManager.Instance.FieldList[fieldID];
		List<Block> flipBlockList = field.GetNearBlock(CameraManager.Instance.GetPlayingCamTransform().position).Where(s => s.IsActive && s.BlockType == Block.Type.NORMAL).ToList();
		foreach (var block in flipBlockList)
		{
			block.Return(0, true);
			block.ClearTrail();
		}
	}

	/// <summary>
	/// Respawns each block on the field whose CharacterID equals characterID exactly; unlike
	/// HideBlocks, no modulo is applied here.
	/// </summary>
	public void ShowAllBlock(int characterID,int fieldID)
	{
		var field = StageManager.Instance.FieldList[fieldID];
		List<Block> flipBlockList = field.BlockList.Where(s => s.CharacterID == characterID).ToList();
		foreach (var block in flipBlockList)
		{
			block.Respawn();
		}
	}

	/// <summary>
	/// Silences every block of the character, then sends the ones HideBlockable allows to the
	/// center, all with the same duration.
	/// </summary>
	public void HideBlocks(int characterId, int fieldID)
	{
		var character = CharacterManager.Instance.GetCharacterPresenterByCharacterId(characterId).Model;
		var fieldItem = StageManager.Instance.FieldList[fieldID];
		var duration = 0.3f;
		// CreateBlocks lays seven blocks for each of a racer's NumBlocks.
		int totalBlockNum = GetModelData(fieldID).Sum(s => s.BlockCount.Value) * 7;
		// The share of this character's blocks in the blocks laid for the field's racers, clamped to
		// 0..1, scales the hide time: 100 blocks at a 0.2 share give 100 * 0.2 * 0.01 = 0.2 s.
		// Blocks are tagged with the ID modulo 1000, as CreateBlocks tags them.
		var t = fieldItem.BlockList.Where(s => s.CharacterID == character.CharacterID % 1000).ToList().Count / (float)totalBlockNum;
		var ratio = Mathf.Clamp(t, 0, 1);
		duration = fieldItem.BlockList.Count * ratio * 0.01f;

		var blocks = fieldItem.BlockList.Where(s => s.CharacterID == character.CharacterID % 1000).ToArray();
		foreach (var block in blocks)
		{
			block.OffAudio();
			if (!block.HideBlockable())
			{
				continue;
			}

			block.MoveToCenter(duration).Forget();
		}
	}

	public void ScaleBlocksLoop(CharacterModel model)
	{
		ScaleBlocks(model.CharacterID, model.CurrentField.Index);
	}

	/// <summary>
	/// Returns at once unless _isblockScale is set. Otherwise moves every block on the field, of
	/// any character, back to its defPos.
	/// </summary>
	public void ScaleBlocks(int characterId, int fieldID)
	{
		if (!_isblockScale) { return; }
		var blocks = StageManager.Instance.FieldList[fieldID].BlockList;

		foreach (var block in blocks)
		{
			block.Move(block.defPos).Forget();
		}
	}

	/// <summary>
	/// Among the character's blocks whose z lies strictly between pos.z - far and pos.z - near,
	/// picks the one closest to pos. Example: pos.z 20, near 2 and far 10 keep blocks with z in
	/// (10, 18). Because dis is subtracted on both sides, the test is a plain distance comparison.
	/// </summary>
	public Vector3 GetNearBlockPosition(Field field, int characterId, Vector3 pos, int near, int far)
	{
		var blocks = field.BlockList.Where(s => s.CharacterID == characterId).ToList();
		// blocks[0] is the fallback when no block lies in the near/far band; with no blocks of the
		// character on the field, pos itself is returned.
		Vector3 nearPlayerPos = blocks.Count > 0 ? blocks[0].Transform.position : pos;

		blocks = blocks.Where(s => s.Transform.position.z < pos.z - near && s.Transform.position.z > pos.z - far).ToList();
		var maxPos = field.MaxZ / 2;
		var dis = pos.z - maxPos;
		for (int i = 0; i < blocks.Count; i++)
		{
			var targetBlockPos = blocks[i].Transform.position;
			var targetPlayerDis = Vector3.Distance(pos, targetBlockPos);

			if (targetPlayerDis - dis < Vector3.Distance(pos, nearPlayerPos) - dis)
			{
				nearPlayerPos = targetBlockPos;
			}
		}

		return nearPlayerPos;
	}

	/// <summary>
	/// Jumps the block in one arc onto the character, starts an unawaited random spin over 0.8 s,
	/// shrinks the block to zero in 0.1 s while it spins, then returns it. SetUpdate(true) runs the
	/// tweens on unscaled time, so they go on while Time.timeScale is 0. SetLink kills them with
	/// the block's GameObject.
	/// </summary>
	public async UniTask Move(Block block, GameObject character)
	{
		var duration = 0.8f;
		await block.Transform.DOJump(character.transform.position, _blockJumpPower, 1, _blockJumpMoveTime).SetEase(Ease.Linear).SetUpdate(true).SetLink(block.Transform.gameObject);

		block.Transform.DOLocalRotate(new Vector3(
			UnityEngine.Random.Range(-720, 720),
			UnityEngine.Random.Range(-720, 720),
			UnityEngine.Random.Range(-720, 720)
			),
			duration).SetEase(Ease.Linear).SetUpdate(true).SetLink(block.Transform.gameObject);

		await block.Transform.DOScale(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.Linear).SetUpdate(true).SetLink(block.Transform.gameObject);

		block.Return();
	}

	public const string BlockPrefabName = "Block";
	/// <summary>Blocks on a field: rows this far apart along z, from the field's start.</summary>
	private const float BlockRowInterval = 4f;
	/// <summary>
	/// X offsets from the field center, giving three blocks 3 units apart in each row.
	/// </summary>
	private static readonly float[] BlockColumnsX = { -3f, 0f, 3f };

	/// <summary>
	/// The pool is built here, before Init or any layout, from the prefab's Block component and
	/// this GameObject.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		BlockPool = new BlockPool(PrefabManager.Instance.GetPrefab(BlockPrefabName).GetComponent<Block>(), gameObject);
	}

	/// <summary>
	/// Lays blocks over the field's floor in rows of three; a racer running into one takes it, and
	/// it goes back to the pool.
	/// </summary>
	public void CreateBlocks(Field field)
	{
		var center = field.CenterTransform.position;
		var blockRoot = field.GetBlockRoot();
		// Rows start 8 units past MinZ and stop at or before MaxZ - 2. Example: MinZ 0 and MaxZ 30
		// give rows at z 8, 12 … 28, which is six rows and 18 blocks.
		for (var z = field.MinZ + 8f; z <= field.MaxZ - 2f; z += BlockRowInterval)
		{
			foreach (var x in BlockColumnsX)
			{
				// The world point at height 0.5 is converted into the block root's local space
				// before use.
				CreateBlock(0, field.Index, blockRoot, blockRoot.InverseTransformPoint(new Vector3(center.x + x, 0.5f, z)), false);
			}
		}
		// The count is taken after laying, so it also includes any blocks already on the field.
		field.TotalNumBlock = field.BlockList.Count;
	}

	/// <summary>The racers on the field with that index (null while the stage is built, before the racers).</summary>
	private List<CharacterModel> GetModelData(int fieldID)
	{
		// Racers whose CurrentField is null are skipped.
		return CharacterManager.Instance.CharacterList?.Select(c => c.Model).Where(m => m.CurrentField != null && m.CurrentField.Index == fieldID).ToList();
	}
}
