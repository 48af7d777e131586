using UnityEngine;

/// <summary>
/// One ground piece of a gimmick's road; its back wall marks where the road begins.
/// </summary>
public class GimmickGround : MonoBehaviour
{
    [field: SerializeField]
    public Transform BackWallTransform { get; private set; }
}
