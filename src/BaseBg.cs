using Shared.Database.Game;
using UnityEngine;

/// <summary>
/// A background piece of a stage, made from its Bg master row.
/// </summary>
public class BaseBg : MonoBehaviour
{
    public virtual void Init(BgDTO dto)
    {
        gameObject.name = dto.Name;
    }
}
