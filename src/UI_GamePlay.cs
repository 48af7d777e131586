using UnityEngine;

/// <summary>The race's in-game UI group: it holds the gimmick consume counter.</summary>
public class UI_GamePlay : MonoBehaviour
{
    [SerializeField] private UI_Gimmick_Consume _gimmickConsume;
}
