using UnityEngine;
using System.Collections;

/// <summary>
/// The main camera (tagged MainCamera) following the mob's leader from above and behind, and the
/// minimap camera over the current level. Camera anims: two shakes and two short cinematics that
/// look at Apollo and at the oracle's tent. Moves are applied as offsets, so a script that nudges
/// the camera (AdjustCameraActivable) keeps its change until the next ResetCameraPos.
/// </summary>
public class CameraController : MonoBehaviour
{
	public Camera myCamera;
	public Camera myMinimapCamera;

	public float distance = 12f;
	public float pitch = 50f;
	public float followSharpness = 5f;
	public float weakShake = 0.1f;
	public float strongShake = 0.35f;
	public float shakeTime = 0.4f;
	public float cinematicTime = Constants.BOSS_INTRO_TIME;
	public float minimapHeight = 40f;

	private GameObject target;
	private Vector3 followPos;
	private Vector3 applied;
	private float zoom = 1f;
	private float currentZoom = 1f;
	private CamStates camState = CamStates.Normal;
	private float shakeAmount;
	private float shakeLeft;
	private CameraAnims cinematic;
	private Vector3 cinematicPos;
	private float cinematicLeft;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// On this object, so that destroying the MainCamera (back to the menu) removes the controller too.
		if (myCamera == null)
		{
			myCamera = GetComponent<Camera>();
		}
		if (myCamera == null)
		{
			myCamera = gameObject.AddComponent<Camera>();
		}
		myCamera.gameObject.tag = "MainCamera";
		myCamera.transform.rotation = Quaternion.Euler(pitch, 0f, 0f);
	}

	public void Initialize(Mob mob)
	{
		camState = CamStates.Normal;
		zoom = currentZoom = 1f;
		shakeLeft = cinematicLeft = 0f;
		Actor leader = mob.GetChaseeActor();
		target = leader != null ? leader.gameObject : null;
		ResetCameraPos();
	}

	public void SetNewTarget(GameObject target)
	{
		this.target = target;
		if (camState == CamStates.Normal)
		{
			camState = CamStates.NewLeader;
		}
	}

	/// <summary>
	/// Snaps onto the leader, dropping any shake and outside nudge.
	/// </summary>
	public void ResetCameraPos()
	{
		if (target != null)
		{
			followPos = target.transform.position;
		}
		applied = Desired();
		myCamera.transform.position = applied;
	}

	Vector3 Desired()
	{
		Vector3 shake = Vector3.zero;
		if (shakeLeft > 0f)
		{
			float amount = shakeAmount * shakeLeft / shakeTime;
			shake = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), Random.Range(-amount, amount));
		}
		return followPos + Quaternion.Euler(pitch, 0f, 0f) * new Vector3(0f, 0f, -distance * currentZoom) + shake;
	}

	void LateUpdate()
	{
		if (myCamera == null)
		{
			return;
		}
		float dt = Time.deltaTime;
		Vector3 goal = followPos;
		if (camState == CamStates.Cinematic)
		{
			goal = cinematicPos;
			cinematicLeft -= dt;
			if (cinematicLeft <= 0f)
			{
				camState = CamStates.Normal;
			}
		}
		else if (camState != CamStates.Defeat && target != null)
		{
			goal = target.transform.position;
		}
		float blend = 1f - Mathf.Exp(-followSharpness * dt);
		followPos = Vector3.Lerp(followPos, goal, blend);
		if (camState == CamStates.NewLeader && (followPos - goal).magnitude < 0.05f)
		{
			camState = CamStates.Normal;
		}
		currentZoom = Mathf.Lerp(currentZoom, zoom, blend);
		shakeLeft = Mathf.Max(0f, shakeLeft - dt);

		Vector3 desired = Desired();
		myCamera.transform.position += desired - applied;
		applied = desired;
	}

	/// <summary>
	/// Zooms by a fraction of the distance: -0.085 brings the camera 8.5% closer, +0.085 undoes it.
	/// </summary>
	public void ForceCameraZoom(float zoomDelta)
	{
		zoom += zoomDelta;
	}

	/// <summary>
	/// The mob has lost (or the level ends): the camera stops following and closes in.
	/// </summary>
	public void StartDeathCamera()
	{
		camState = CamStates.Defeat;
		zoom = 0.7f;
	}

	public void PlayAnim(CameraAnims anim)
	{
		Animation clips = myCamera.GetComponent<Animation>();
		if (clips != null)
		{
			clips.Play(GlobalStuff.GetCameraAnimNameFromIndex(anim));
		}
		switch (anim)
		{
			case CameraAnims.CameraShakeWeak:
				Shake(weakShake);
				break;
			case CameraAnims.CameraShakeStrong:
				Shake(strongShake);
				break;
			case CameraAnims.ApolloEnters:
				ApolloBehaviour apollo = FindObjectOfType<ApolloBehaviour>();
				StartCinematic(anim, apollo != null ? apollo.gameObject : null, cinematicTime);
				break;
			case CameraAnims.OracleDefeated:
				OracleTent tent = FindObjectOfType<OracleTent>();
				StartCinematic(anim, tent != null ? tent.gameObject : null, cinematicTime * 0.5f);
				break;
		}
	}

	void Shake(float amount)
	{
		shakeAmount = Mathf.Max(amount, shakeLeft > 0f ? shakeAmount : 0f);
		shakeLeft = shakeTime;
	}

	void StartCinematic(CameraAnims anim, GameObject subject, float time)
	{
		cinematic = anim;
		cinematicPos = subject != null ? subject.transform.position : followPos;
		cinematicLeft = time;
		camState = CamStates.Cinematic;
	}

	public void StopAnim(CameraAnims anim)
	{
		Animation clips = myCamera.GetComponent<Animation>();
		if (clips != null)
		{
			clips.Stop(GlobalStuff.GetCameraAnimNameFromIndex(anim));
		}
		if (anim == CameraAnims.CameraShakeWeak || anim == CameraAnims.CameraShakeStrong)
		{
			shakeLeft = 0f;
		}
		else if (camState == CamStates.Cinematic && cinematic == anim)
		{
			camState = CamStates.NewLeader;
		}
	}

	/// <summary>
	/// The minimap camera (made by the GUI) survives scene loads with this controller.
	/// </summary>
	public void SetMinimapCamera(Camera minimapCamera)
	{
		myMinimapCamera = minimapCamera;
		minimapCamera.gameObject.tag = "MinimapCamera";
		if (minimapCamera.transform.parent == null)
		{
			DontDestroyOnLoad(minimapCamera.gameObject);
		}
		ResetMiniMapCameraPos();
	}

	/// <summary>
	/// Over the centre of the current level, keeping the minimap camera's height and angle.
	/// </summary>
	public void ResetMiniMapCameraPos()
	{
		if (myMinimapCamera == null)
		{
			return;
		}
		Vector3 center = Vector3.zero;
		if (Singleton<LevelGenerator>.Instance != null && Singleton<GameManager>.Instance != null)
		{
			center = Singleton<LevelGenerator>.Instance.GetLevelCenter(Singleton<GameManager>.Instance.GetCurrentLevelIndex());
		}
		float height = myMinimapCamera.transform.position.y != 0f ? myMinimapCamera.transform.position.y : minimapHeight;
		myMinimapCamera.transform.position = new Vector3(center.x, height, center.z);
	}
}
