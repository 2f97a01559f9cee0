// The engine's part: builds, in code, the scenes the game loads by name (Unity scenes are not part of the project).
using System;
using UnityEngine;

public static class Scenes
{
	public const string First = "Start";
	public static readonly string[] worldScenes = { "SandboxTeaser", "WorldDelphi", "WorldSparta", "WorldEphesos", "WorldAtlantis" };
	// GameManager.startSandbox: the teaser starts at boot instead of the main menu.
	public static bool startSandbox;

	public static void Register()
	{
		GamePrefabs.Build();
		EngineLoop.RegisterScene(First, BuildFirst);
		EngineLoop.RegisterScene("Loading", BuildLoading);
		for (int w = 0; w < worldScenes.Length; w++)
		{
			int world = w;
			EngineLoop.RegisterScene(worldScenes[w], () => BuildWorld(world));
		}
		// GameManager.sceneNames[0]: world 0 under the name GetCurrentWorldSceneName gives it (continue at world 0).
		EngineLoop.RegisterScene("WorldTutorial", () => BuildWorld(0));
	}

	// Objects are filled in while inactive and woken at the end, so Awake finds them set up.
	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// Build index 0: the game's inputs, the persistent managers, the GUI root and the GameManager (last: its Awake starts the game).
	static void BuildFirst()
	{
		Keys();
		GameObject managers = Inactive("Managers");
		foreach (Type t in new[] { typeof(DontDestroyOnLoad), typeof(StatsManager), typeof(QuestManager), typeof(MarketManager), typeof(SoundManager), typeof(ItemManager), typeof(EffectsManager), typeof(LightManager), typeof(EnemyManager), typeof(CheatManager), typeof(PropManager) })
		{
			managers.AddComponent(t);
		}
		managers.SetActive(true);

		GameObject root = new GameObject("UI Root");
		root.tag = "MainGUIRoot";
		root.layer = LayerMask.NameToLayer("SharedGUI");
		root.AddComponent<DontDestroyOnLoad>();
		GameObject camera = GamePrefabs.Child(root, "Camera");
		Camera uiCamera = camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		camera.AddComponent<AudioListener>();
		GameObject panel = GamePrefabs.Child(root, "Panel");
		panel.tag = "MainGUIPanel";
		panel.AddComponent<UIPanel>();

		GameObject go = Inactive("GameManager");
		go.AddComponent<DontDestroyOnLoad>();
		go.AddComponent<AstarPath>();
		GameManager gm = go.AddComponent<GameManager>();
		gm.prefabs = GamePrefabs.prefabs;
		gm.spriteAnimations = GamePrefabs.spriteAnimations;
		gm.obstaclesLayer = 1 << LayerMask.NameToLayer("Obstacles");
		gm.groundLayer = 1 << LayerMask.NameToLayer("Ground");
		gm.sharedGUICamera = uiCamera;
		gm.startSandbox = startSandbox;
		go.SetActive(true);
	}

	// The game's inputs and their default keys (primary, alternate), as the game gives them to cInput; B, X and Y
	// are joystick buttons (GlobalStuff reads their keyboard letters itself).
	static void Keys()
	{
		cInput.SetKey("Leader Up", KeyCode.W);
		cInput.SetKey("Leader Down", KeyCode.S);
		cInput.SetKey("Leader Left", KeyCode.A);
		cInput.SetKey("Leader Right", KeyCode.D);
		cInput.SetKey("Mob Up", KeyCode.UpArrow);
		cInput.SetKey("Mob Down", KeyCode.DownArrow);
		cInput.SetKey("Mob Left", KeyCode.LeftArrow);
		cInput.SetKey("Mob Right", KeyCode.RightArrow);
		cInput.SetKey("Dash", KeyCode.Space, KeyCode.JoystickButton0);
		cInput.SetKey("ItemBomb", KeyCode.Alpha1);
		cInput.SetKey("ItemShield", KeyCode.Alpha2);
		cInput.SetKey("ItemHealing", KeyCode.Alpha3);
		cInput.SetKey("ItemPhantomMob", KeyCode.Alpha4);
		cInput.SetKey("Expand", KeyCode.E);
		cInput.SetKey("Attack", KeyCode.Q);
		cInput.SetKey("Defend", KeyCode.R);
		cInput.SetKey("QuickRestart", KeyCode.F5);
		cInput.SetKey("FullScreen", KeyCode.F11);
		cInput.SetKey("Pause", KeyCode.Escape);
		cInput.SetKey("B", KeyCode.JoystickButton1);
		cInput.SetKey("X", KeyCode.JoystickButton2);
		cInput.SetKey("Y", KeyCode.JoystickButton3);
		cInput.SetAxis("HorizontalLeader", "Leader Left", "Leader Right");
		cInput.SetAxis("VerticalLeader", "Leader Down", "Leader Up");
		cInput.SetAxis("HorizontalMob", "Mob Left", "Mob Right");
		cInput.SetAxis("VerticalMob", "Mob Down", "Mob Up");
	}

	static void BuildLoading()
	{
		GameObject loading = new GameObject("Loading");
		loading.tag = "Loading";
		loading.AddComponent<DontDestroyOnLoad>();
	}

	// A world scene: the WorldGenerator with this world's constructors, the LevelGenerator with its chunks
	// (world 0, the teaser, is hand-placed: no levels), ground, light and the bonus manager.
	static void BuildWorld(int world)
	{
		GameObject ground = new GameObject("Ground");
		ground.tag = "Ground";
		ground.layer = LayerMask.NameToLayer("Ground");
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(400f, 1f, 400f);
		box.center = new Vector3(0f, -0.5f, 0f);
		GameObject light = new GameObject("Directional Light");
		light.tag = "Light";
		light.AddComponent<Light>().type = LightType.Directional;
		new GameObject("BonusManager").AddComponent(world == 2 ? typeof(BonusManagerSparta) : typeof(BonusManager));

		LevelGenerator levels = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
		levels.chunks = GamePrefabs.chunks[world].ToArray();
		levels.levelCount = world == 0 ? 0 : 5;

		GameObject go = Inactive("WorldGenerator");
		WorldGenerator generator = go.AddComponent<WorldGenerator>();
		generator.constructors = Constructors(go);
		generator.pandorasSpawnedEnemiesPerLevel = new[] { Enemy(UnitTypes.CyclopsBasic), Enemy(UnitTypes.CyclopsRockThrower), Enemy(UnitTypes.Centaur), Enemy(UnitTypes.Harpy), Enemy(UnitTypes.ForestGiant) };
		// Where the leader starts: the world's music plays on entry (PlayMusicTrigger picks the track by world).
		Area("MusicArea", Vector3.zero, 6f).AddComponent<PlayMusicTrigger>();
		if (world == 0)
		{
			Teaser();
		}
		go.SetActive(true);
	}

	static GameObject Enemy(UnitTypes type)
	{
		GameObject prefab;
		return GamePrefabs.units.TryGetValue(type, out prefab) ? prefab : GamePrefabs.units[UnitTypes.Soldier];
	}

	// The enemy as a chunk or scene places it, with its minimap marker.
	static GameObject Placed(UnitTypes type)
	{
		return GamePrefabs.placedEnemies[type];
	}

	// The tutorial level, hand-placed around (36, 0, 0): buildings and props to instantiate and an enemy to defeat.
	static void Teaser()
	{
		GameObject level = new GameObject("TutorialLevel");
		level.transform.position = new Vector3(36f, 0f, 0f);
		GamePrefabs.Child(level, "Building", new Vector3(6f, 0f, 6f)).AddComponent<BuildingInstantiator>().buildingType = GenericBuildingType._2x2;
		GamePrefabs.Child(level, "Fountain", new Vector3(-6f, 0f, 6f)).AddComponent<BuildingInstantiator>().buildingType = GenericBuildingType._1x1;
		GamePrefabs.Child(level, "Prop", new Vector3(-4f, 0f, -4f)).AddComponent<PropInstantiator>().propType = GenericPropType._PropChico;
		GamePrefabs.Child(level, "Statue", new Vector3(4f, 0f, -6f)).AddComponent<PropInstantiator>().propType = GenericPropType._EstatuaChica;
		// By the fountain, a prop that always drops a healing item.
		GameObject healing = UnityEngine.Object.Instantiate(GamePrefabs.props[GenericPropType._PropChico], new Vector3(31.2f, 0f, 3.4f), Quaternion.identity) as GameObject;
		healing.transform.parent = level.transform;
		healing.GetComponent<Prop>().forceItem = itemType.Healing;
		GameObject enemy = UnityEngine.Object.Instantiate(Placed(UnitTypes.SoldierTutorial), new Vector3(44f, 0f, 0f), Quaternion.identity) as GameObject;
		enemy.transform.parent = level.transform;
		GameObject pedestrian = UnityEngine.Object.Instantiate(GamePrefabs.units[UnitTypes.Citizen], new Vector3(30f, 0f, 2f), Quaternion.identity) as GameObject;
		pedestrian.tag = "Pedestrian";

		// The way from the start (0, 0, 0) east to the level: areas the leader walks through. The mob meter rests
		// on the way; the first area shows an arrow and drops a rock on the mob, the next ones point at the
		// chasee (slow motion until Defend) and at the leader, the last nudges the camera and wakes the soldier.
		EngineLoop.BeginPrefabs();
		GameObject arrow = new GameObject("TutorialArrow");
		Art.Sprite(arrow);
		GameObject rock = new GameObject("TutorialRock");
		rock.transform.position = new Vector3(2.5f, 6f, 0f);
		GamePrefabs.Body<SphereCollider>(rock, new Vector3(0.6f, 0.6f, 0.6f));
		rock.AddComponent<TutorialRock>().rockSprite = Art.Sprite(GamePrefabs.Child(rock, "Sprite"));
		EngineLoop.EndPrefabs();
		Area("MobMeterArea", new Vector3(5f, 0f, 0f), 6f).AddComponent<MobMeterTrigger>();
		GameObject signpost = UnityEngine.Object.Instantiate(arrow, new Vector3(6f, 2f, 0f), Quaternion.identity) as GameObject;
		signpost.SetActive(false);
		TriggerStuffArea stuff = Area("StuffArea", new Vector3(4f, 0f, 0f), 1.5f).AddComponent<TriggerStuffArea>();
		stuff.thingsToActivate = new[] { signpost };
		stuff.thingsToCreate = new[] { rock };
		stuff.thingsToDeactivate = stuff.thingsToDestroy = new GameObject[0];
		stuff.animsToPlay = stuff.animsToStop = new Animation[0];
		stuff.cameraAnimsToPlay = new[] { CameraAnims.CameraShakeWeak };
		stuff.cameraAnimsToStop = new CameraAnims[0];
		Area("KillMobArea", new Vector3(6f, 0f, 0f), 1.5f).AddComponent<KillMobTrigger>().arrowPrefab = arrow;
		// A philosopher to recruit before the leader's area.
		(UnityEngine.Object.Instantiate(GamePrefabs.units[UnitTypes.Philosopher], new Vector3(5.5f, 0f, 0.6f), Quaternion.identity) as GameObject).tag = "Pedestrian";
		Area("KillLeaderArea", new Vector3(8f, 0f, 0f), 1.5f).AddComponent<KillLeaderTrigger>().arrowPrefab = arrow;
		GameObject camera = new GameObject("AdjustCamera");
		camera.SetActive(false);
		TriggerActivableArea activables = Area("ActivableArea", new Vector3(10f, 0f, 0f), 1.5f).AddComponent<TriggerActivableArea>();
		activables.activablesToActivate = new Activable[] { camera.AddComponent<AdjustCameraActivable>() };
		activables.unitsToActivate = new[] { enemy.GetComponent<Unit>() };
	}

	// A trigger box on the ground, size wide and deep, that the leader walks into.
	static GameObject Area(string name, Vector3 position, float size)
	{
		GameObject area = new GameObject(name);
		area.transform.position = position;
		GamePrefabs.Body<BoxCollider>(area, new Vector3(size, 2f, size), true, false);
		return area;
	}

	// The dictionaries, filled for every world index with the same blank pieces.
	static Constructors Constructors(GameObject holder)
	{
		Constructors c = new Constructors();
		c.buildingDictionary = holder.AddComponent<BuildingDictionary>();
		foreach (BuildingPairsPerLevel level in c.buildingDictionary.buildingPairsPerLevel)
		{
			foreach (BuildingTypePrefabsPair pair in level.buildingTypePrefabsPair)
			{
				pair.prefabs = new[] { GamePrefabs.buildings[pair.buildingType] };
			}
		}
		c.propDictionary = holder.AddComponent<PropDictionary>();
		foreach (PropPairsPerLevel level in c.propDictionary.propPairsPerLevel)
		{
			foreach (PropTypePrefabsPair pair in level.propTypePrefabsPair)
			{
				pair.prefabs = new[] { GamePrefabs.props[pair.propType] };
			}
		}
		c.enemyDictionary = holder.AddComponent<EnemyDictionary>();
		for (int w = 0; w < c.enemyDictionary.enemyPairsPerLevel.Length; w++)
		{
			foreach (EnemyTypePrefabsPair pair in c.enemyDictionary.enemyPairsPerLevel[w].enemyTypePrefabsPair)
			{
				// The special enemies of Sparta are Ares' mini-bosses.
				pair.prefabs = pair.enemyType == GenericEnemyType._Melee ? new[] { Placed(UnitTypes.Soldier), Placed(UnitTypes.CyclopsBasic) }
					: pair.enemyType == GenericEnemyType._Distancia ? new[] { Placed(UnitTypes.CyclopsRockThrower) }
					: w == 2 ? new[] { Placed(UnitTypes.Deimos), Placed(UnitTypes.Phobos) } : new[] { Placed(UnitTypes.Centaur) };
			}
		}
		c.hazardDictionary = holder.AddComponent<HazardDictionary>();
		foreach (HazardPairsPerLevel level in c.hazardDictionary.hazardPairsPerLevel)
		{
			foreach (HazardTypePrefabsPair pair in level.hazardTypePrefabsPair)
			{
				pair.prefabs = new[] { GamePrefabs.hazards[pair.hazardType] };
			}
		}
		c.roadDictionary = holder.AddComponent<RoadDictionary>();
		foreach (RoadPairsPerLevel level in c.roadDictionary.roadPairsPerLevel)
		{
			foreach (RoadTypeMaterialPair pair in level.roadTypeMaterialPair)
			{
				pair.material = GamePrefabs.roads[pair.roadType];
			}
		}
		c.foliageDictionary = holder.AddComponent<FoliageDictionary>();
		foreach (FoliagePairsPerLevel level in c.foliageDictionary.foliagePairsPerLevel)
		{
			foreach (FoliageTypeMaterialPair pair in level.foliageTypeMaterialPair)
			{
				pair.collectionData = Art.collection;
				pair.animation = Art.foliage;
			}
		}
		c.marketDictionary = holder.AddComponent<MarketDictionary>();
		c.marketDictionary.marketsPerWorld = GamePrefabs.markets;
		c.pedestrianInfo = holder.AddComponent<PedestrianInfo>();
		c.pedestrianInfo.heroes = GamePrefabs.heroes.ToArray();
		// Rarity by class, Bureaucrat to Philosopher: the plain folk common, the fighters uncommon, philosophers rare.
		RarityType r = RarityType.rare, c1 = RarityType.common, u = RarityType.uncommon;
		RarityType[] rarities = { r, c1, u, u, u, r, r, c1, c1, r };
		System.Collections.Generic.List<PedestrianConstructor> pedestrians = new System.Collections.Generic.List<PedestrianConstructor>();
		for (UnitTypes t = UnitTypes.Bureaucrat; t <= UnitTypes.Philosopher; t++)
		{
			GameObject prefab;
			if (GamePrefabs.units.TryGetValue(t, out prefab))
			{
				pedestrians.Add(new PedestrianConstructor { type = t, amount = 10, rarity = rarities[(int)t], prefabs = new[] { prefab } });
			}
		}
		c.pedestrianInfo.pedestrians = pedestrians.ToArray();
		c.itemInfo = holder.AddComponent<ItemInfo>();
		c.itemInfo.propChance = 0.3f;
		c.itemInfo.items = GamePrefabs.items;
		c.foliageInfo = holder.AddComponent<FoliageInfo>();
		c.foliageInfo.foliageBuildingsRatio = 0.5f;
		c.foliageInfo.foliage = new[] { new FoliageConstructor { chances = 1f, prefab = GamePrefabs.foliage } };
		return c;
	}
}
