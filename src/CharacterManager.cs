/*
 * Builds the race's racers from a comma-separated NPC id string, with the player always first, and
 * keeps them in CharacterList for lookup by index, by character id or at random. CreateCharacters
 * must run before any lookup, since every other method reads the list it creates, and each call
 * replaces that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Database.Game;
using UnityEngine;

public class CharacterManager : GRSingletonMonoBehaviour<CharacterManager>
{
    public List<CharacterPresenter> CharacterList { get; set; }
    public int[] CharacterIdList { get; set; }
    public int MaxCharacterCount => CharacterList.Count;

    public void CreateCharacters(string npcIdStr)
    {
        var dbcRepository = GameService.Database;

        CharacterList      = new List<CharacterPresenter>();

        // Each id must parse as an integer: an empty or non-numeric piece makes Convert.ToInt32
        // throw FormatException.
        var npcIdArr = npcIdStr.Split(',').Select(x => Convert.ToInt32(x)).ToArray();

        CharacterList.Add(ObjectPoolManager.Instance.InstantiateCharacter(transform, Const.Character.CHARACTER_ID_PLAYER));
        CharacterList[0].Init(Const.Character.CHARACTER_ID_PLAYER, GameService.Player.Info.PlayerName);

        foreach (var id in npcIdArr)
        {
	        // First throws InvalidOperationException when no NPC record has this id, so every id
	        // must exist in master data.
	        var dto = dbcRepository.NpcDTOs.First(x => x.Id == id);
	        var character = ObjectPoolManager.Instance.InstantiateCharacter(transform, dto.Id);
	        character.Init(dto.Id, GetNpcName(dto.Id), dto);

	        CharacterList.Add(character);
        }

        // Holds only the NPC ids, so for "3,7" CharacterList is [player, 3, 7] while this is [3,
        // 7] and MaxCharacterCount is 3.
        CharacterIdList = npcIdArr;
    }

    public void InitCharacters()
    {
        foreach (var npcChar in CharacterList.Where(x => x.Model.Status.CharacterType == CharacterType.NPC))
        {
	        npcChar.View.InitQuickTouch();
        }
    }

    public CharacterPresenter GetPlayerPresenter()
    {
        return CharacterList.FirstOrDefault(x => x.Model.Status.CharacterId == Const.Character.CHARACTER_ID_PLAYER);
    }

    // NPCの中からランダムで返す
    public CharacterPresenter GetRandomNpcPresenter()
    {
        // プレイヤー以外のIndexを適当に返す
        var playerExclusedList = new List<CharacterPresenter>();
        playerExclusedList.AddRange(CharacterList);
        playerExclusedList.Remove(GetPlayerPresenter());

        if (playerExclusedList.Count == 0) return null;

        // Range with int arguments excludes the upper bound, so index falls in 0..Count-1.
        var index = UnityEngine.Random.Range(0, playerExclusedList.Count);
        return playerExclusedList[index];
    }

    // indexを指定して取得
    public CharacterPresenter GetCharacterPresenter(int index)
    {
        if (CharacterList.Count <= index) return null;

        return CharacterList[index];
    }

    public CharacterPresenter GetCharacterPresenterByCharacterId(int characterId)
    {
        return CharacterList.Find(x => x.Model.Status.CharacterId == characterId);
    }

    // An NPC's name from master data.
    private static string GetNpcName(int npcId)
    {
        return GameService.Database.NpcName.Values.FirstOrDefault(x => x.Id == npcId)?.NpcName;
    }
}
