/*
 * Holds Inspector-set overrides for trial runs: gimmick names, field names, per-field item
 * switches and character movement, each behind its own on/off flag. Callers pass the normal value
 * or a stage index. Each getter returns the normal value while its flag is off, and otherwise
 * reads the per-stage arrays. The arrays are ordered by stage, so index 0 is the first stage.
 */
using System;
using UnityEngine;

public class InGameDebugManager : GRSingletonMonoBehaviour<InGameDebugManager>
{
    [field: Header("雪玉ピースを無効化")]
    [field: SerializeField]
    public bool IsDisablingSnowBallPiece { get; private set; } = false;

    /// <summary>
    /// Returns the serialized movement type only while the movement override is on; otherwise the
    /// caller's default passes through.
    /// </summary>
    public CharacterMovementType GetCharacterMovementType(CharacterMovementType defaultType)
    {
        if (!_isCharacterMovementSpecify)
        {
            return defaultType;
        }

        return _characterMovementType;
    }

    public string GetGimmickName(Shared.Database.Game.GimmickDTO gimmickDto, int stageIndex)
    {
        // ステージを指定しない場合はそのギミックを返す
        if (!_isGimmickSpecify)
        {
            return gimmickDto.Name;
        }

        var sizeLetter = GimmickSizeType.L.ToString();
        var gimmickTypeName = string.Empty;
        // Walks the entries in order and stops at the first whose position among entries of the
        // same gimmick type equals stageIndex + 1, so the Nth stage uses the Nth entry of each
        // type. For [Bridge L, Stair M, Bridge S] and stageIndex 1, Bridge L and Stair M count 1,
        // while Bridge S counts 2 and matches, giving "BridgeS". With no match, the last entry's
        // name is returned.
        foreach (var type in _gimmickArr)
        {
            // インデックスが何個目のものか
            var index = 0;
            // 一致すれば返す
            foreach (var gimmick in _gimmickArr)
            {
                var isSameType = gimmick.GimmickType == type.GimmickType;
                if (!isSameType) continue;
                index++;

                // Entries are class instances, so this reference comparison stops the count at the
                // entry itself rather than at an equal-looking one.
                var isCheckedTypeBreak = type == gimmick;
                if (!isCheckedTypeBreak) continue;
                break;
            }

            // サイズは"M"ではなく"S"[小文字]になっているため読み替え
            sizeLetter = type.GimmickSiezType == GimmickSizeType.M
                ? "S"
                : type.GimmickSiezType.ToString();
            gimmickTypeName = type.GimmickType.ToString();

            var isSpecified = stageIndex + 1 == index;   // ステージ数は1番目を指定する時stageIndex = 0なので、＋1
            if (!isSpecified) continue;

            break;
        }

        return gimmickTypeName + sizeLetter;
    }

    public string GetFieldName(Shared.Database.Game.FieldDTO fieldDto, int stageIndex)
    {
        // ステージを指定しない場合はそのフィールド名を返す
        if (!_isFieldSpecify)
        {
            return fieldDto.name;
        }

        // stageIndex must lie inside _fieldArr, or the array access throws; a Hall_24x24 entry
        // yields "ItemHall_24x24".
        var fieldType = _fieldArr[stageIndex].FieldType;
        return "Item"+ fieldType;
    }

    public bool ShouldShortCutItem(int stageIndex, Shared.Database.Game.StageContentDTO stageContent)
    {
        // With field setting off the item stays on; with it on, an empty field list turns it off.
        if (_isFieldSpecify && _fieldArr.Length == 0)
        {
            return false;
        }

        if (!_isFieldSpecify)
        {
            return true;
        }

        return _fieldArr[stageIndex].ShouldShortCutItem;
    }

    /// <summary>
    /// Same three-step rule as ShouldShortCutItem, reading the speed-up switch of the stage's field
    /// entry.
    /// </summary>
    public bool ShouldSpeedUpItem(int stageIndex, Shared.Database.Game.StageContentDTO stageContent)
    {
        if (_isFieldSpecify && _fieldArr.Length == 0)
        {
            return false;
        }

        if (!_isFieldSpecify)
        {
            return true;
        }

        return _fieldArr[stageIndex].ShouldSpeedUpItem;
    }

    /// <summary>
    /// Same rule again for the needle trap switch; with the override on, stageIndex must lie inside
    /// a non-empty _fieldArr.
    /// </summary>
    public bool ShouldNeedleTrap(int stageIndex, Shared.Database.Game.StageContentDTO stageContent)
    {
        if (_isFieldSpecify && _fieldArr.Length == 0)
        {
            return false;
        }

        if (!_isFieldSpecify)
        {
            return true;
        }

        return _fieldArr[stageIndex].ShouldNeedleTrap;
    }

    public enum GimmickType
    {
        Bridge,
        SkateWater,
        Stair,
        SkateMagma,
        CircusMagma,
        Slope
    }

    public enum GimmickSizeType
    {
        L,
        S, // S=M
        M  // M=S
    }

    public enum FieldType
    {
        Rectangle_15x24,
        Rectangle_20x24,
        Rectangle_20x30,
        Rectangle_24x24,
        Rectangle_24x30,
        Rectangle_30x30,
        Dumbbell_20x24,
        Hall_24x24,
        Candy_30x30,
    }

    [Serializable]
    class Gimmick
    {
        [Header("ギミック名+サイズ (サイズ=大、小、中)")]
        public GimmickType GimmickType;
        [Header("指定しなければL")]
        [Space(-15)]
        [Header("(ギミックは\"M\"表記だが\"S\"表記として扱われているため読み替え)")]
        public GimmickSizeType GimmickSiezType;
    }
   
    [Serializable]
    class Field
    {
        [Header("フィールド名")]
        public FieldType FieldType;
        [Header("ショートカットを禁止する場合はオフ")]
        public bool ShouldShortCutItem = true;
        [Header("加速を禁止する場合はオフ")]
        public bool ShouldSpeedUpItem = true;
        [Header("トゲトラップを使用する場合はオフ")]
        public bool ShouldNeedleTrap = true;
    }

    [Header("おためし走り時のギミック指定")]
    [SerializeField] bool _isGimmickSpecify;
    [Header("ステージ順のギミック")]
    [SerializeField] Gimmick[] _gimmickArr;

    [Header("おためし走り時のフィールド指定")]
    [SerializeField] bool _isFieldSpecify;
    // Whether the field override is on (StageManager reads the item switches only then).
    public bool IsFieldSpecify => _isFieldSpecify;
    [Header("ステージ順のフィールド")]
    [SerializeField] Field[] _fieldArr;

    [Header("おためし走り時のキャラクター動き方")]
    [SerializeField] bool _isCharacterMovementSpecify;
    [Header("キャラクターの動き方")]
    [SerializeField] CharacterMovementType _characterMovementType;

    /// <summary>
    /// Runs from the component's Inspector context menu and turns off the gimmick, field and
    /// movement overrides together, leaving IsDisablingSnowBallPiece as it is.
    /// </summary>
    [ContextMenu("DisableDebug")]
    void DisableDebug()
    {
        _isGimmickSpecify = false;
        _isFieldSpecify = false;
        _isCharacterMovementSpecify = false;
    }
}
