using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

[System.Serializable]
public class Prefabs
{
	public GameObject playerMarker;
	public GameObject leaderMarker;
	public GameObject blackBackground;
	public GameObject displacementMarker;
	public GameObject cooldownBar;
	public GameObject leaderOrderText;
	public GameObject playerControllerPrefab;
	public GameObject boidControllerPrefab;
	public GameObject cameraControllerPrefab;
	public GameObject heroCage;
	public GameObject timer;

	public Actor testBoidToSpawn;

	public FXs fxs;
	public Minimap minimap;
	public Windows windows;
	public Projectiles projectiles;
	public Material fadeOutMaterial;
	public ChaseeConstructor chaseeConstructor;
}

[System.Serializable]
public class Windows
{
	public GameObject windowPause;
	public GameObject windowVictory;
	public GameObject windowFailure;
	public GameObject windowMarket;
	public GameObject windowConfig;
	public GameObject windowMainMenu;
	public GameObject windowHelp;
	public GameObject windowIntro;
}

[System.Serializable]
public class Projectiles
{
	public GameObject arrowApollo;
	public GameObject arrowPoison;
	public GameObject rock;
	public GameObject plagueRock;
	public GameObject fireball;
	public GameObject tritonRay;
	public GameObject posidonRay;
	public GameObject medusaGaze;
	public GameObject hermesProjectile;
	public GameObject artemisVineCage;
}

[System.Serializable]
public class HeroFXs
{
	public GameObject presentacion;
	public GameObject auraAtaqueBaja;
	public GameObject auraAtaqueSube;
	public GameObject auraCantidadTurbaSube;
	public GameObject auraDefensaBaja;
	public GameObject auraDefensaSube;
	public GameObject auraFilosofos;
	public GameObject auraHabilidadEspecial;
	public GameObject auraHealers;
	public GameObject auraVelocidadBaja;
	public GameObject auraVelocidadSube;
	public GameObject auraVidaBaja;
	public GameObject auraVidaSube;
	public GameObject auraMoralBaja;
	public GameObject auraMoralSube;
	public GameObject buffAtaqueBaja;
	public GameObject buffAtaqueSube;
	public GameObject buffDefensaBaja;
	public GameObject buffDefensaSube;
	public GameObject buffVelocidadBaja;
	public GameObject buffVelocidadSube;
	public GameObject buffVidaBaja;
	public GameObject buffVidaSube;
	public GameObject buffMoralBaja;
	public GameObject buffMoralSube;
}

[System.Serializable]
public class FXs
{
	public HeroFXs heroFXs;
	public GameObject healerCura;
	public GameObject heroeAnexado;
	public GameObject propDestruido;
	public GameObject propRecibeDanio;
	public GameObject edificioDestruido;
	public GameObject edificioRecibeDanio;
	public GameObject itemBomba;
	public GameObject hazardBarril;
	public GameObject unidadAnexada;
	public GameObject unidadCambioLider;
	public GameObject unidadCamina;
	public GameObject unidadGolpea;
	public GameObject unidadGolpeaFinish;
	public GameObject unidadGolpeaFail;
	public GameObject unidadMuere;
	public GameObject unidadRecibeCura;
	public GameObject unidadRecibeDanio;
	public GameObject unidadRecibeDanioPlaga;
	public GameObject unidadEscudo;
	public GameObject unidadEscudoFinaliza;
	public GameObject unidadRecibeCanto;
	public GameObject unidadBurocratizada;
	public GameObject unidadDeserta;
	public GameObject misionCumplida;
	public GameObject artemisAtacaEspecial;
	public GameObject AresGolpeaArea;
	public GameObject AresGolpeaEspecial;
	public GameObject ApolloAtacaEspecial;
	public GameObject ApolloPisoton;
	public GameObject ApolloMuere;
	public GameObject ApolloRayoEntrePilares;
	public GameObject deimosAtacaEspecial;
	public GameObject diosDesplazamiento;
	public GameObject diosMuere;
	public GameObject diosHumoCaida;
	public GameObject enemigoGolpea;
	public GameObject enemigoGolpeaArea;
	public GameObject enemigoMuere;
	public GameObject enemigoProphetaiSumonea;
	public GameObject enemigoStuneado;
	public GameObject enemigoRooteado;
	public GameObject unidadAtacaNumero;
	public GameObject unidadAtacaNumeroCritico;
	public GameObject unidadAtacaBloqueado;
	public GameObject unidadGolpeDefendido;
	public GameObject enemigoAtacaNumero;
	public GameObject barraVidaUnidades;
	public GameObject plague;
	public GameObject ninfaEnamora;
	public GameObject inicioGeyser;
	public GameObject efectoGeyser;
}

[System.Serializable]
public class Minimap
{
	public GameObject enemy;
	public GameObject boss;
	public GameObject arrow;
	public GameObject exclamationMark;
	public GameObject unitMobless;
	public GameObject unitHero;
	public GameObject unitMob;
	public GameObject unitLeader;
}

[System.Serializable]
public class UnitTypeSprite
{
	public UnitTypes type;
	public UIAtlas atlas;
	public string spriteName;
}

public class GameManager : Singleton<GameManager> 
{
	public bool Initialiazed { get; private set; }
	public bool DebugMode { get; private set; }

	public event VoidEventHandler OnMobLoaded;

	public LayerMask obstaclesLayer;
	public LayerMask groundLayer;

	public VoidEventHandler OnWorldLoaded;
	public VoidEventHandler OnLevelAdvanced;

	public bool startSandbox;

	public Vector3 versionNumber;

	public Prefabs prefabs;
	public tk2dSpriteAnimation[] spriteAnimations;
	public Dictionary<string, tk2dSpriteAnimation> spriteAnimationsDictionary;
	public Camera sharedGUICamera;
	public UnitTypeSprite[] unitTypeSprite = new UnitTypeSprite[66];

	public int mobLeaderIndex;
	public UnitTypes mobClassIndex;

	public GameStates gameStates;
	public StateManager stateManager;

	protected const int lastWorldIndex = 4;

	protected string[] sceneNames = { "WorldTutorial", "WorldDelphi", "WorldSparta", "WorldEphesos", "WorldAtlantis" }; //Los titulos de las escenas en la carpeta Build Settings
	protected string[] worldNames = { "Tutorial", "Delphi", "Sparta", "Ephesos", "Atlantis" }; //Los nombres utilizados para stats, etc
	protected int lastMobCount = 1;
	protected float controllerAttenuationFactor = 500.0f; //Used to calculate punctual acceleration of TargetController, as an inverse function of mobcount.

	protected Mob mobInstance;
	protected CameraController cameraController;
	protected TargetController targetController;
	protected PlayerManager playerManager;

	protected MobSaveInfo mobSaveInfo;

	protected const string WORLD_INDEX_KEY = "WorldIndexKey";
	protected const string GAME_STARTED_KEY = "GameStartedKey";
	protected const string SAVE_GAME_FILE = "okhlos.sav";
	public int currentWorldIndex;
	protected int currentLevelIndex;
	protected bool hasGameStarted;

	private bool restarting = false;
	private bool itemHintShown = false;

	protected virtual void Awake()
	{
		instance = this;
		
		Screen.showCursor = false;
		Screen.SetResolution (Screen.width,Screen.height, true);
		
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		mobLeaderIndex = Random.Range (0, prefabs.chaseeConstructor.prefabs.Length);
		mobClassIndex = UnitTypes.Philosopher;

		currentWorldIndex = PlayerPrefs.GetInt(WORLD_INDEX_KEY);
		hasGameStarted = PlayerPrefs.GetInt (GAME_STARTED_KEY) == 1? true:false;

		stateManager = new StateManager();
		gameStates.initial = new Initial();
		gameStates.actionPhase = new ActionPhase();
		gameStates.pause = new Pause();
		gameStates.victory = new Victory();
		gameStates.defeat = new Defeat();
		gameStates.market = new Market();
		gameStates.fadeIn = new FadeIn();
		gameStates.fadeOut = new FadeOut();
		gameStates.loading = new Loading();
		gameStates.intro = new Intro();

		stateManager.PushState(gameStates.initial);

		spriteAnimationsDictionary = new Dictionary<string, tk2dSpriteAnimation>();
		foreach(tk2dSpriteAnimation anim in spriteAnimations)
		{
			spriteAnimationsDictionary.Add(anim.name, anim);
		}
	}

	//Propagate update call to the state manager, that in turn will propagate to the current active state
	void Update ()
	{
		stateManager.GetCurrentState().Update();

		if(stateManager.GetCurrentState() == gameStates.actionPhase &&
		   cInput.GetButtonUp ("QuickRestart") && 
		   !restarting) 
		{
			StartCoroutine (QuickRetryGameRoutine());
		}

		bool hudExists = playerManager != null && playerManager.GetGUIManager ().GetPlayerGUIInstance () != null;

		if (hudExists && Screen.fullScreen == true && itemHintShown == false) 
		{
			//GameAnalytics:
			GA.API.Design.NewEvent("Switch to Fullscreen");

			itemHintShown = true;
			playerManager.GetGUIManager ().GetPlayerGUIInstance ().itemHintFondo.SetActive (true);
			foreach (GameObject E in playerManager.GetGUIManager ().GetPlayerGUIInstance ().itemHint) 
			{ 
				E.SetActive (true);
			}
		}

		if (hudExists && Screen.fullScreen == false && itemHintShown == true) 
		{
			//GameAnalytics:
			GA.API.Design.NewEvent("Switch out of Fullscreen");

			itemHintShown = false;
			playerManager.GetGUIManager ().GetPlayerGUIInstance ().itemHintFondo.SetActive (false);
			foreach (GameObject E in playerManager.GetGUIManager ().GetPlayerGUIInstance ().itemHint) 
			{ 
				E.SetActive (false);
			}
		}

		if(cInput.GetButtonUp("FullScreen"))
		{
			Screen.fullScreen = !Screen.fullScreen;
		}
	}

	//--- GAME LOGIC

	public void QuickRetryGame()
	{
		StartCoroutine (QuickRetryGameRoutineDefeat());
	}

	IEnumerator QuickRetryGameRoutine()
	{
		restarting = true;

		Time.timeScale = 1.0f;
		Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.HideInterface();
		Singleton<GameManager>.Instance.currentWorldIndex = 0;
		Singleton<GameManager>.Instance.ResetCurrentLevelIndex();
		Singleton<StatsManager>.Instance.Retry();
		Singleton<QuestManager>.Instance.Reset();
		Singleton<SoundManager>.Instance.FadeOutMusic();
		Application.LoadLevelAdditive ("Loading");
		yield return null;
		AsyncOperation async = Application.LoadLevelAsync("SandboxTeaser");
		float loadingTime = 0.0f;
		do
		{
			loadingTime += Time.deltaTime;
			yield return null;
		}
		while (!async.isDone || loadingTime < 2.0f);
		Singleton<GameManager>.Instance.Retry();
		yield return null;
		cameraController.ResetCameraPos ();
		yield return new WaitForSeconds(0.1f);
		restarting = false;
		DestroyImmediate(GameObject.FindGameObjectWithTag("Loading"));
		if(OnWorldLoaded != null)
		{
			OnWorldLoaded();
		}
		GetPlayerManager().myGUIManager.ShowInterface();
		
		Time.timeScale = 1.0f;
		stateManager.PopState();
	}
	
	IEnumerator QuickRetryGameRoutineDefeat()
	{
		restarting = true;

		Time.timeScale = 1.0f;
		Singleton<GameManager>.Instance.currentWorldIndex = 0;
		Singleton<GameManager>.Instance.ResetCurrentLevelIndex();
		Singleton<StatsManager>.Instance.Retry();
		Singleton<QuestManager>.Instance.Reset();
		Singleton<SoundManager>.Instance.FadeOutMusic();
		Time.timeScale = 1.0f;
		Application.LoadLevelAdditive ("Loading");
		yield return null;
		AsyncOperation async = Application.LoadLevelAsync("SandboxTeaser");
		float loadingTime = 0.0f;
		do
		{
			loadingTime += Time.deltaTime;
			yield return null;
		}
		while (!async.isDone || loadingTime < 2.0f);
		Singleton<GameManager>.Instance.Retry();
		yield return null;
		cameraController.ResetCameraPos ();
		yield return new WaitForSeconds(0.1f);
		restarting = false;
		DestroyImmediate(GameObject.FindGameObjectWithTag("Loading"));
		if(OnWorldLoaded != null)
		{
			OnWorldLoaded();
		}
		GetPlayerManager().myGUIManager.ShowInterface();
		
		Time.timeScale = 1.0f;
		
		stateManager.SetState(gameStates.actionPhase);		
	}
	
	public void StartTeaser()
	{
		StartCoroutine (StartTeaserCoroutine());
	}
	
	IEnumerator StartTeaserCoroutine()
	{
		Singleton<GameManager>.Instance.SetGameStarted(true);

		Singleton<GameManager>.Instance.currentWorldIndex = 0;
		Time.timeScale = 1.0f;
		Application.LoadLevelAdditive ("Loading");
		yield return null;

		#if UNITY_IPHONE || UNITY_ANDROID
		Application.LoadLevel("SandboxMobile");
		#else

		AsyncOperation async = Application.LoadLevelAsync("SandboxTeaser");

		float loadingTime = 0.0f;
		do
		{
			loadingTime += Time.deltaTime;
			yield return null;
		}
		while (!async.isDone || loadingTime < 2.0f);

		#endif

		DestroyImmediate(GameObject.FindGameObjectWithTag("Loading"));
		Singleton<GameManager>.Instance.InstantiatePlayer();
		Singleton<GameManager>.Instance.stateManager.SetState(Singleton<GameManager>.Instance.gameStates.actionPhase);
		
		this.GetTargetController().FreezeMovement();
		stateManager.PushState(gameStates.intro);
	}

	public void InstantiatePlayer()
	{
		GameObject go_00 = (GameObject) Instantiate (prefabs.boidControllerPrefab);
		mobInstance = go_00.GetComponent <Mob> ();	
		mobInstance.Initialize ();
		mobInstance.AddChasee (mobClassIndex, mobLeaderIndex);

		GameObject go_players = (GameObject) Instantiate (prefabs.playerControllerPrefab);
		
		playerManager = go_players.GetComponent<PlayerManager> ();
		itemHintShown = false;

		// Set each component with a reference to mobs and player.
		playerManager.Initialize (mobInstance);

		//Targeter objects are the unit beeing controlled by the keyboard
		targetController = mobInstance.GetChaseeActor().gameObject.AddComponent<TargetController> (); 

		//Controlled by cursors
		DestroyImmediate(GameObject.FindObjectOfType(typeof (AudioListener))); //Camera controlled destroyable

		//Events
		mobInstance.OnNewTargetSet += SetControllerTarget;
		mobInstance.OnMobCountChanged += MobCountChanged;
		
		//Instantiate Camera Boss
		GameObject go_camera = (GameObject) Instantiate (prefabs.cameraControllerPrefab);
		cameraController = go_camera.GetComponent<CameraController> ();
		cameraController.Initialize (mobInstance);

		Initialiazed = true;
	}

	void SetControllerTarget (Actor newChasee)
	{
		targetController = newChasee.gameObject.AddComponent<TargetController> ();

		mobLeaderIndex = newChasee.unit.prefabIndex;
		mobClassIndex = newChasee.unit.unitClass;
		
		AudioListener destroyableListener = (AudioListener)GameObject.FindObjectOfType(typeof (AudioListener));
		
		
		if(destroyableListener != null)
		{
			Destroy(destroyableListener);
		}

		targetController.gameObject.AddComponent<AudioListener>();

		cameraController.SetNewTarget(newChasee.gameObject);
	}
	//Used to iterate the speed of the TargetController to reflect the addition of new actors to the chasee
	void MobCountChanged (int newMobCount)
	{
		float punctAccel = 1.0f / Mathf.Sqrt (newMobCount + 25.0f); //The derivative of an inverse function that should be attenuated.

		// The current Mass divided by a constant results in a derivative that needs to be devided by a number to be equal to 1 when Mass = 0
		targetController.UpdateSpeed (1.0f + (newMobCount - lastMobCount) * punctAccel / controllerAttenuationFactor);
		
		lastMobCount = newMobCount;
	}
	
	void StatsFromSaveData ()
	{
	}

	void SaveDataFromStats ()
	{
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt(WORLD_INDEX_KEY, currentWorldIndex);
		PlayerPrefs.SetInt(GAME_STARTED_KEY, hasGameStarted == true? 1:0);

		SaveMobInfo();

		PlayerPrefs.Save();
	}
	
	public void SaveMobInfo()
	{
		if(mobInstance != null)
		{
			mobSaveInfo = mobInstance.GetSaveMobInformation();

			GameObject go = new GameObject("mobSaveObject");
			SaveInfoHolder sih = go.AddComponent<SaveInfoHolder>();
			sih.SetMobSaveInfo(mobSaveInfo);
			PrefabIdentifier prefabMarker = go.AddComponent<PrefabIdentifier>();

			LevelSerializer.SaveObjectTreeToFile(SAVE_GAME_FILE, go);
		}
	}
	
	public void LoadMobInfo()
	{
		LevelSerializer.LoadObjectTreeFromFile(SAVE_GAME_FILE, OnLoadMobInfoCompleted);
	}

	void OnLoadMobInfoCompleted(LevelLoader levelLoader)
	{
		SaveInfoHolder sih = FindObjectOfType(typeof(SaveInfoHolder)) as SaveInfoHolder;
		mobSaveInfo = sih.GetMobSaveInfo();
		mobInstance.Initialize ();
		mobInstance.LoadMob(mobSaveInfo);
		mobInstance.AddChasee (mobSaveInfo.leaderClassIndex, mobSaveInfo.leaderPrefabIndex);
		mobInstance.RelocateLeader();
		mobInstance.ReorderMob ();
		//Camera
		cameraController.ResetMiniMapCameraPos();
		//GUI
		GetPlayerManager().myGUIManager.ShowInterface();

		if(OnMobLoaded != null)
			OnMobLoaded();
	}
	
	public void HardReset()
	{
		hasGameStarted = false;
		currentWorldIndex = 0;
		ResetCurrentLevelIndex();
		PlayerPrefs.SetInt(WORLD_INDEX_KEY, currentWorldIndex);
		PlayerPrefs.SetInt(GAME_STARTED_KEY, hasGameStarted == true? 1:0);

		SaveMobInfo ();
		
		PlayerPrefs.Save();
	}
	
	public void Retry()
	{
		StartCoroutine(WaitAndRestartLevel());
	}
	
	IEnumerator WaitAndRestartLevel()
	{
		yield return null;
		ResetLevelData();
		stateManager.PushState (gameStates.actionPhase);
	}
	
	void ResetLevelData()
	{
		playerManager.Reset();
		Singleton<MarketManager>.Instance.ResetMarkets();
		Singleton<StatsManager>.Instance.OnNewGame();
		
		mobInstance.DestroyMob ();
		
		mobLeaderIndex = Random.Range (0, prefabs.chaseeConstructor.prefabs.Length);
		mobClassIndex = UnitTypes.Philosopher;
		
		mobInstance.Initialize ();
		mobInstance.AddChasee (mobClassIndex, mobLeaderIndex);

		mobInstance.RelocateLeader ();
		SaveMobInfo();
		ResetCurrentLevelIndex();
		
		cameraController.Initialize (mobInstance);
		cameraController.ResetMiniMapCameraPos ();
		
		Radical.RemoveComponent(this.gameObject, typeof(AstarPath));
		this.gameObject.AddComponent<AstarPath>();
	}

	public void LoadVictory()
	{
		stateManager.PushState(gameStates.loading);
		stateManager.PushState(gameStates.fadeOut);
		Singleton<SoundManager>.Instance.FadeOutMusic();

		StartCoroutine (WaitAndLoadNewWorld ());
	}
	
	IEnumerator WaitAndLoadNewWorld()
	{
		yield return new WaitForSeconds (4.0f);
		Singleton<GameManager>.Instance.LoadNewWorld ();
	}
	
	public void LoadNewWorld()
	{
		ResetCurrentLevelIndex ();
		currentWorldIndex++;

		if (currentWorldIndex <= lastWorldIndex) 
		{
			StartCoroutine (LoadNewWorldCoroutine());
		}
		else 
		{
			currentWorldIndex = 0;
			LoadBackToMainMenu();
		}
	}
	
	IEnumerator LoadNewWorldCoroutine()
	{
		Time.timeScale = 1.0f;
		Singleton<QuestManager>.Instance.Reset();
		Singleton<StatsManager>.Instance.OnEndWorld();
		playerManager.Reset();
		Singleton<MarketManager>.Instance.LoadNextWorldMarket();

		//Le digo al mob que guarde mi info en memoria para poder usarla en el proximo nivel cuando se inicializa. De otra forma, no la recibe.
		mobSaveInfo = mobInstance.GetSaveMobInformation();
		mobInstance.DestroyMob();

		Application.LoadLevelAdditive ("Loading");
		yield return null;
		Resources.UnloadUnusedAssets ();
		#if UNITY_IPHONE || UNITY_ANDROID
			Application.LoadLevel("SandboxMobile");
		#else
		AsyncOperation async = Application.LoadLevelAsync(sceneNames [currentWorldIndex]);
		float loadingTime = 0.0f;
		do
		{
			loadingTime += Time.deltaTime;
			yield return null;
		}
		while (!async.isDone || loadingTime < 2.0f);
		#endif

		//Creo una nueva instancia de GameObjects necesarios en la escena del mob.
		GameObject go_00 = (GameObject) Instantiate (prefabs.boidControllerPrefab);
		Destroy(mobInstance.gameObject);
		mobInstance = go_00.GetComponent <Mob> ();		
		mobInstance.Initialize ();
		mobInstance.LoadMob(mobSaveInfo);
		mobInstance.AddChasee(mobSaveInfo.leaderClassIndex, mobSaveInfo.leaderPrefabIndex);

		//Events
		mobInstance.OnNewTargetSet += SetControllerTarget;
		mobInstance.OnMobCountChanged += MobCountChanged;

		yield return null;

		targetController = mobInstance.GetChaseeActor().gameObject.AddComponent<TargetController> (); 
		mobInstance.RelocateLeader();
		mobInstance.ReorderMob();
		mobInstance.StopAllMob();

		//Instantiate Camera Boss
		cameraController.Initialize (mobInstance);
		cameraController.ResetMiniMapCameraPos ();
		cameraController.ResetCameraPos ();

		stateManager.PushState(gameStates.fadeIn);

		yield return new WaitForSeconds(0.1f);

		DestroyImmediate(GameObject.FindGameObjectWithTag("Loading"));
		if(OnWorldLoaded != null)
			OnWorldLoaded();

		yield return new WaitForSeconds(4.0f);

		GetPlayerManager().myGUIManager.ShowInterface();
		
		stateManager.PopState();
	}
	
	public void Continue()
	{
		InstantiatePlayer();
		LoadMobInfo();
	}
	
	public void LoadBackToMainMenu()
	{
		StartCoroutine(BackToMainMenu());
	}
	
	IEnumerator BackToMainMenu()
	{
		Singleton<SoundManager>.Instance.StopMusic();
		Application.LoadLevelAdditive ("Loading");
		yield return null;
		stateManager.PushState(gameStates.loading);
		Time.timeScale = 1.0f;
		Application.LoadLevel("Loading");
		yield return null;
		Singleton<QuestManager>.Instance.Reset();
		Singleton<MarketManager>.Instance.ResetMarkets();
		currentWorldIndex = 0;
		ResetCurrentLevelIndex();
		cameraController.ResetMiniMapCameraPos();
		mobLeaderIndex = Random.Range (0, prefabs.chaseeConstructor.prefabs.Length);
		mobClassIndex = UnitTypes.Philosopher;
		
		SaveMobInfo();
		GameObject controller = GameObject.FindGameObjectWithTag("Controller");
		Destroy(controller.transform.parent.gameObject);
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Destroy(mainCamera);
		
		GameObject minimapCamera = GameObject.FindGameObjectWithTag("MinimapCamera");
		Destroy(minimapCamera);
		
		PlayerManager playerManager = FindObjectOfType (typeof(PlayerManager)) as PlayerManager;
		Destroy(playerManager.gameObject);
		yield return null;
		stateManager.SetState(gameStates.initial);
		yield return new WaitForSeconds(0.1f);
		
		GameObject[] loadingObjects = GameObject.FindGameObjectsWithTag("Loading");
		foreach(GameObject loadingObject in loadingObjects)
		{
			DestroyImmediate(loadingObject);
		}
	}
	
	//---GETTERS AND SETTERS

	public int GetCurrentWorldIndex()
	{
		return currentWorldIndex;
	}
	
	public string GetCurrentWorldSceneName()
	{
		return sceneNames[currentWorldIndex];
	}
	
	public string GetCurrentWorldName()
	{
		return worldNames[currentWorldIndex];
	}
	
	public int GetLastWorldIndex()
	{
		return lastWorldIndex;
	}
	
	public int GetCurrentLevelIndex()
	{
		return currentLevelIndex;
	}
	
	public void SetDebugMode(bool state)
	{
		DebugMode = state;
	}
	
	public Camera GetMyCamera()
	{
		return cameraController.myCamera;
	}
	
	public CameraController GetCameraController()
	{
		return cameraController;
	}

	public Mob GetMob()
	{
		return mobInstance;
	}
	
	public PlayerManager GetPlayerManager()
	{
		return playerManager;
	}

	public TargetController GetTargetController()
	{
		return targetController;
	}
	
	public int GetMobCount()
	{
		return mobInstance.GetMobCount ();
	}
	
	public int GetMobLimit()
	{
		return mobInstance.GetMobLimit ();
	}
	
	public bool HasGameStarted()
	{
		return hasGameStarted;
	}
	
	public void SetGameStarted(bool startValue)
	{
		hasGameStarted = startValue;
	}
	
	public int ResetCurrentLevelIndex()
	{
		return currentLevelIndex = 0;
	}
	
	public void IncreaseCurrentLevelIndex()
	{
		currentLevelIndex++;
		if(OnLevelAdvanced != null)
		{
			OnLevelAdvanced();
		}
	}
	
	public void UpdateAstarPath(Bounds bounds)
	{
		StartCoroutine(WaitAndAndUpdateAstarPath(bounds));
	}
	
	IEnumerator WaitAndAndUpdateAstarPath(Bounds bounds)
	{
		Bounds newBounds = bounds;
		yield return null;
		AstarPath.activeInstance.UpdateGraphs(newBounds);
	}
}
