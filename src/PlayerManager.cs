using UnityEngine;
using System.Collections;

/// <summary>
/// The player's controller object (with its GUIManager): the leader's speed values, the active mob,
/// the outcome of the game, and the Pause key. It survives scene loads; GameManager destroys it when
/// going back to the main menu.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public GUIManager myGUIManager;
	public float speed = Constants.LEADER_STARTING_SPEED;
	public float displacementSpeed = Constants.DISPLACEMENT_SPEED;

	private Mob mob;
	private bool victory;
	private bool guiInitialized;
	private IGameState stateLastFrame;

	/// <summary>
	/// The mob being played; after a world change that is GameManager's new mob.
	/// </summary>
	public Mob myActiveMob
	{
		get
		{
			Mob current = Singleton<GameManager>.Instance != null ? Singleton<GameManager>.Instance.GetMob() : null;
			return current != null ? current : mob;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		if (myGUIManager == null)
		{
			myGUIManager = GetComponentInChildren<GUIManager>();
		}
	}

	/// <summary>
	/// GameManager creates the camera after this call; the GUI, which needs that camera for its
	/// minimap, is set up as soon as the camera exists.
	/// </summary>
	public void Initialize(Mob mob)
	{
		this.mob = mob;
		Reset();
		if (!guiInitialized)
		{
			StartCoroutine(InitializeGUIWhenCameraExists());
		}
	}

	IEnumerator InitializeGUIWhenCameraExists()
	{
		while (Singleton<GameManager>.Instance.GetCameraController() == null)
		{
			yield return null;
		}
		if (!guiInitialized && myGUIManager != null)
		{
			guiInitialized = true;
			myGUIManager.Initialize(this);
		}
	}

	public GUIManager GetGUIManager()
	{
		return myGUIManager;
	}

	public bool GetVictoryState()
	{
		return victory;
	}

	/// <summary>
	/// A new world or a new game: starting speeds, no outcome, and a fresh mob meter.
	/// </summary>
	public void Reset()
	{
		speed = Constants.LEADER_STARTING_SPEED;
		displacementSpeed = Constants.DISPLACEMENT_SPEED;
		victory = false;
		if (guiInitialized)
		{
			myGUIManager.Reset();
		}
	}

	/// <summary>
	/// Pause, only in the action phase with the interface settled. A press that just closed a
	/// window (the state changed this frame) does not pause again.
	/// </summary>
	void Update()
	{
		GameManager game = Singleton<GameManager>.Instance;
		if (game == null || game.stateManager == null)
		{
			return;
		}
		IGameState state = game.stateManager.GetCurrentState();
		if (state == game.gameStates.actionPhase && stateLastFrame == state && guiInitialized
			&& !myGUIManager.isFading && myGUIManager.IsGUIShown() && cInput.GetButtonDown("Pause"))
		{
			game.stateManager.PushState(game.gameStates.pause);
		}
	}

	void LateUpdate()
	{
		if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.stateManager != null)
		{
			stateLastFrame = Singleton<GameManager>.Instance.stateManager.GetCurrentState();
		}
	}
}
