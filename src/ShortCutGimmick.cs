/*
 * Acts as a portal for one stage content row and moves the cameras when a racer uses it. Init
 * stores the row, points the row back at this portal and leaves the object inactive until Show is
 * called. SetCamera switches from the free-look camera to the follow camera and parents it under
 * the Player-tagged object at a fixed offset and angle. ShowCamera and HideCamera tween the game
 * camera toward this portal's camera point and away again. Each kills the tweens already running
 * on that camera first, and links its own tweens to this object.
 */
using Cysharp.Threading.Tasks;
using EllaLin.Utilities.Constant;
using DG.Tweening;
using UnityEngine;

public class ShortCutGimmick : MonoBehaviour
{
    [SerializeField] private Transform _doorwayPoint;
    [SerializeField] private Transform _portalPoint;
    [SerializeField] private Transform  _cameraPoint;

    /// <summary>
    /// Both positions are local, so they are relative to each point's parent rather than in world
    /// space.
    /// </summary>
    public Vector3 DoorwayPointPosition => _doorwayPoint.localPosition;
    public Vector3 PortalPointPosition  => _portalPoint.localPosition;
    /// <summary>The portal's entry and exit.</summary>
    public Transform DoorwayPoint => _doorwayPoint;
    public Transform PortalPoint => _portalPoint;

    /// <summary>The cameras, as this portal names them.</summary>
    private CameraManager ApplicationObjects => CameraManager.Instance;

    /// <summary>The stage content row that asked for this portal.</summary>
    public Shared.Database.Game.StageContentDTO StageContent { get; private set; }

    /// <summary>Becomes the row's portal, hidden until its field takes it.</summary>
    public void Init(Shared.Database.Game.StageContentDTO stageContent)
    {
        StageContent = stageContent;
        // Makes the link two-way, so the row can reach this portal as well as the portal reaching
        // the row.
        stageContent.EntryShortCutGimmick = this;
        Hide();
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetCamera()
    {
        var follow              = ApplicationObjects.FollowCamera;
        var freeLook            = ApplicationObjects.FreeLookCamera;
        // Uses the first object found with the Player tag at the moment of the call.
        var activePlayerObjects = GameObject.FindGameObjectWithTag(ComponentTag.Player).transform;

        {
            freeLook.enabled      = false;
            
            follow.enabled = true;
            follow.Follow = activePlayerObjects;
            // Passing false keeps local values, so the next two lines place the camera 2.5 above
            // and 13 behind the player along the player's own axes.
            follow.gameObject.transform.SetParent(activePlayerObjects, false);
            follow.transform.localPosition = new Vector3(0, 2.5f, -13f);
            follow.transform.rotation = Quaternion.Euler(15, 90, 0);
            // Follow and LookAt both end as null, so from here on the camera moves with the player
            // only because it is the player's child.
            follow.Follow = null;
            follow.LookAt = null;
        }
    }

    public void ShowCamera()
    {
        var mainCameraTransform = ApplicationObjects.GameCamera.transform;
        // Stops tweens left by an earlier ShowCamera or HideCamera, so two sets never drive the
        // same transform at once.
        mainCameraTransform.DOKill();

        Ease easeType = Ease.OutQuad;
        {
            // X and Z move in world space to the camera point, while height and rotation below are
            // set in local space.
            mainCameraTransform.DOMoveX(_cameraPoint.position.x, 0.475f).
                                SetEase(easeType).SetLink(gameObject);
            mainCameraTransform.DOMoveZ(_cameraPoint.position.z, 0.475f).
                                SetEase(easeType).SetLink(gameObject);
            mainCameraTransform.DOLocalMoveY(2.25f, 0.495f).
                                SetEase(easeType).SetLink(gameObject);
            mainCameraTransform.DOLocalRotate(new Vector3(23, 89.5f, 0), 0.495f).
                                SetEase(easeType).SetLink(gameObject);
            // This starts as the first height tween ends. Height goes to 2.25 in about 0.5 s, then
            // to 2.75, so the move takes about 0.99 s in all.
            mainCameraTransform.DOLocalMoveY(2.75f, 0.495f).
                                SetEase(easeType).SetLink(gameObject).
                                SetDelay(0.495f);
        }
    }
    
    public void HideCamera()
    {
        var mainCameraTransform = ApplicationObjects.GameCamera.transform;
        mainCameraTransform.DOKill();
        
        Ease easeType = Ease.OutQuad;
        {
            // The target is worked out from the local height read once, when the call is made, and
            // not updated while the tween runs.
            mainCameraTransform.DOLocalMoveY(2.5f - mainCameraTransform.localPosition.y, 0.5f).
                                SetEase(easeType).SetLink(gameObject);
            mainCameraTransform.DOLocalRotate(new Vector3(18, 89.5f, 0f), 0.5f).
                                SetEase(easeType).SetLink(gameObject);
            // After a 0.5 s delay the height settles to local 0.
            mainCameraTransform.DOLocalMoveY(0, 0.5f).
                                SetEase(easeType).SetLink(gameObject).
                                SetDelay(0.5f);
            mainCameraTransform.DOLocalMoveX(15.75f - mainCameraTransform.position.x, 0.5f).
                                SetEase(easeType).SetLink(gameObject);
            // Z is taken from the follow camera's world position at the moment of the call.
            mainCameraTransform.DOMoveZ(ApplicationObjects.FollowCamera.transform.position.z, 0.5f).
                                SetEase(easeType).SetLink(gameObject);
        }
    }
}
