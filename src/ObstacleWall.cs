/*
 * A trigger wall tints itself translucent red and handles its first trigger contact: a player
 * contact sinks the wall away, and either way the wall stops the parent mower or hides the parent
 * ship's speed effect, depending on its gimmick type.
 */
using DG.Tweening;
using UnityEngine;
public class ObstacleWall : MonoBehaviour
{
  [SerializeField] MeshRenderer _mesh;
  [SerializeField] GameObject _obj;
  [SerializeField] GameObject _effect;
  [SerializeField] GimmickType _gimmickType;
  bool isCollisionEnter;
  public bool IsPlayer { get; set; } 

  private void Start()
  {
    Color color = new Color(0.8f, 0.1f, 0.1f, 0.5f);
    _mesh.material.color = color;
    _mesh.material.SetColor("_EmissionColor", color);
  }
  void Update()
  {

  }

  private void OnTriggerEnter(Collider other)
  {
    // The flag is set before the tag check, so only the very first collider to enter is handled,
    // player or not.
    if (isCollisionEnter) return;
    isCollisionEnter = true;
    
    if (other.CompareTag(Const.PLAYER_TAG))
    {
      CharacterPresenter playerCat;
      if(other.TryGetComponent<CharacterPresenter>(out playerCat))
        IsPlayer = true;
      Destruction();
    }


    if (GimmickType.MowingMachinery == _gimmickType)
    {
      var mowingGimmick = GetComponentInParent<MowingGimmick>();
      mowingGimmick.StopMowingMachinery();
    }
    else if (GimmickType.Ship == _gimmickType)
    {
      var shipGimmick = GetComponentInParent<ShipGimmick>();
      shipGimmick.HideSpeedEffect();      
    }
  }

  public void Destruction()
  {
    var seq = DOTween.Sequence();
    Vector3 vec = Vector3.zero;
    // With SetRelative the wall sinks 50 on Y from its own position.
    vec.y = vec.y - 50;
    // The wall's object is hidden as the five-second sink starts, and the effect is shown when it
    // ends; the link ties the tween's life to the root object.
    seq.Append(transform
      .DOMove(vec, 5).SetRelative())
      .SetLink(transform.root.gameObject)
        .OnStart(() =>
        {
          if (_obj)
            _obj.SetActive(false);

        })
        .OnComplete(() =>
        {
          if (_effect)
            _effect.SetActive(true);
        });

  }
}
