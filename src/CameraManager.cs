/*
 * Switches among four Cinemachine virtual cameras (playing, goal, goal gimmick and portal) by
 * turning their GameObjects on and off, and sets what each follows or looks at. Each Set…Cam
 * method leaves only its own camera active. SetupPortalCamera places the portal camera, but only
 * ShowPortalCamera turns it on.
 */
using Cinemachine;
using UnityEngine;

public class CameraManager : GRSingletonMonoBehaviour<CameraManager>
{
	[SerializeField]
	private CinemachineVirtualCamera _playingCam = null;
	[SerializeField]
	private CinemachineVirtualCamera _goalCam = null;
	[SerializeField]
	private CinemachineVirtualCamera _normalGoalGimmickCam = null;
	[SerializeField]
	private CinemachineVirtualCamera _portalCamera = null;

	private bool _isSet = false;

	private float _followX = 0;
	private float _followY = 0;
	private float _followZ = 0;

	private float _aimX = 0;
	private float _aimY = 0;
	private float _aimZ = 0;

	public void SetPlayingCam(Transform trn)
	{
		_goalCam.gameObject.SetActive(false);
		_normalGoalGimmickCam.gameObject.SetActive(false);
		_portalCamera.gameObject.SetActive(false); // ポータルカメラを非表示に
		_playingCam.gameObject.SetActive(true);
		_playingCam.Follow = trn;
		// The goal camera copies the playing target so a later switch keeps the same subject.
		_goalCam.Follow = _playingCam.Follow;
	}

	/// <summary>
	/// Ends in the same state as SetNormalGoalGimmickCam: only the goal gimmick camera is on,
	/// following trn.
	/// </summary>
	public void SetCircusCam(Transform trn)
	{
		_playingCam.gameObject.SetActive(false);
		_goalCam.gameObject.SetActive(false);
		_normalGoalGimmickCam.gameObject.SetActive(true);
		_portalCamera.gameObject.SetActive(false); // ポータルカメラを非表示に
		_normalGoalGimmickCam.Follow = trn;
	}

	/// <summary>
	/// Replaces the Follow that SetPlayingCam copied onto the goal camera.
	/// </summary>
	public void SetGoalCam(Transform trn)
	{
		_playingCam.gameObject.SetActive(false);
		_goalCam.gameObject.SetActive(true);
		_portalCamera.gameObject.SetActive(false); // ポータルカメラを非表示に
		_normalGoalGimmickCam.gameObject.SetActive(false);
		_goalCam.Follow = trn;
	}

	// 通常ゴールギミック専用のカメラ設定メソッドを追加
	public void SetNormalGoalGimmickCam(Transform trn)
	{
		_playingCam.gameObject.SetActive(false);
		_goalCam.gameObject.SetActive(false);
		_normalGoalGimmickCam.gameObject.SetActive(true);
		_portalCamera.gameObject.SetActive(false); // ポータルカメラを非表示に

		_normalGoalGimmickCam.Follow = trn;
	}

	public void SetPlayingLookAt(Transform lookTransform)
	{
		_playingCam.LookAt = lookTransform;
	}

	public void SetPlayingFollow(Transform followTransform)
	{
		_playingCam.Follow = followTransform;
	}

	/// <summary>
	/// Requires the playing camera's Body to be a CinemachineTransposer or a type derived from it.
	/// Otherwise GetCinemachineComponent returns null and the assignments throw.
	/// </summary>
	public void SetPlayingDamping(float x, float y, float z)
	{
		var component = _playingCam.GetCinemachineComponent<Cinemachine.CinemachineTransposer>();
		component.m_XDamping = x;
		component.m_YDamping = y;
		component.m_ZDamping = z;
	}
	
	// メインカメラの取得
	public Transform GetPlayingCamTransform()
    {
		return _playingCam.transform;
    }

	// ポータル用のカメラ設定メソッド
	public void SetupPortalCamera(Vector3 position, Quaternion rotation)
	{
		// 他のカメラを非表示に
		_playingCam.gameObject.SetActive(false);
		_goalCam.gameObject.SetActive(false);
		_normalGoalGimmickCam.gameObject.SetActive(false);

		// ポータルカメラの位置と回転を設定
		_portalCamera.Follow = null;
		_portalCamera.LookAt = null;
		_portalCamera.transform.position = position;
		_portalCamera.transform.rotation = rotation;
	}

	// ポータルカメラを表示
	public void ShowPortalCamera()
	{
		_portalCamera.gameObject.SetActive(true);
	}

	// ポータルカメラを非表示
	public void HidePortalCamera()
	{
		_portalCamera.gameObject.SetActive(false);
	}

	// Cut-scene cameras (goal, goal gimmick, portal) off; the playing camera stays.
	public void HideCutSceneCam()
	{
		_goalCam.gameObject.SetActive(false);
		_normalGoalGimmickCam.gameObject.SetActive(false);
		_portalCamera.gameObject.SetActive(false);
	}

	// The cameras under other names: the follow camera is the playing camera, the free look camera
	// the goal camera, and the game camera the scene's main camera.
	public CinemachineVirtualCamera FollowCamera => _playingCam;
	public CinemachineVirtualCamera FreeLookCamera => _goalCam;
	/// <summary>
	/// Camera.main looks up the camera tagged MainCamera each time it is read.
	/// </summary>
	public Camera GameCamera => Camera.main;
}
