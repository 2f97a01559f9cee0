// The engine's part: the prefabs the game instantiates, made in code in their plainest working form (Unity prefabs are not part of the project).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class GamePrefabs
{
	public const int Worlds = 5;
	public static Prefabs prefabs;
	public static tk2dSpriteAnimation[] spriteAnimations;
	public static Dictionary<UnitTypes, GameObject> units;
	public static List<GameObject> heroes;
	public static Dictionary<GenericBuildingType, GameObject> buildings;
	public static Dictionary<GenericPropType, GameObject> props;
	public static Dictionary<GenericHazardType, GameObject> hazards;
	public static Dictionary<GenericRoadType, Material> roads;
	public static GameObject[] markets;
	public static GameObject foliage;
	public static ItemConstructor[] items;
	public static List<GameObject>[] chunks;
	static readonly Assembly game = typeof(GameManager).Assembly;

	// The bosses' worlds: Delphi, Sparta, Ephesos, Atlantis.
	public static readonly UnitTypes[] bosses = { UnitTypes.None, UnitTypes.Apollo, UnitTypes.Ares, UnitTypes.Artemis, UnitTypes.Hermes };

	// Rebuilt at each boot (EngineLoop.Reset forgets nothing of prefabs, but tests may change them).
	public static void Build()
	{
		EngineLoop.BeginPrefabs();
		try
		{
			Art.Build();
			spriteAnimations = new[] { Art.units, Art.foliage };
			prefabs = new Prefabs { fxs = new FXs { heroFXs = new HeroFXs() }, minimap = new Minimap(), windows = new Windows(), projectiles = new Projectiles(), chaseeConstructor = new ChaseeConstructor { type = UnitTypes.Philosopher } };
			BuildFxs();
			BuildWorldPieces();
			BuildUnits();
			BuildPlayer();
			BuildPlacedEnemies();
			BuildWindows();
			BuildChunks();
		}
		finally
		{
			EngineLoop.EndPrefabs();
		}
	}

	public static Type GameType(string name)
	{
		return game.GetType(name);
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPos = default)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPos;
		return go;
	}

	public static T Body<T>(GameObject go, Vector3 size, bool trigger = false, bool rigid = true) where T : Collider
	{
		Collider c = go.AddComponent<T>();
		if (c is BoxCollider box)
		{
			box.size = size;
			box.center = new Vector3(0f, size.y * 0.5f, 0f);
		}
		else if (c is SphereCollider sphere)
		{
			sphere.radius = size.x * 0.5f;
		}
		c.isTrigger = trigger;
		if (rigid)
		{
			go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		}
		return (T)c;
	}

	// Gives every unset public widget/object field of a GUI script a child carrying that type (arrays get four).
	public static void Fill(Component c, int depth = 2)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			object value = f.GetValue(c);
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), true) || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) || t.IsAbstract || t == typeof(Transform)
				|| (value is UnityEngine.Object o && o != null) || (value is Array a && a.Length > 0))
			{
				continue;
			}
			if (f.FieldType.IsArray)
			{
				Array parts = Array.CreateInstance(t, 4);
				for (int i = 0; i < 4; i++)
				{
					parts.SetValue(Part(c, f.Name + i, t, depth), i);
				}
				f.SetValue(c, parts);
			}
			else
			{
				f.SetValue(c, Part(c, f.Name, t, depth));
			}
		}
	}

	static object Part(Component owner, string name, Type t, int depth)
	{
		GameObject go = Child(owner.gameObject, name);
		if (t == typeof(GameObject))
		{
			return go;
		}
		Component part = go.AddComponent(t);
		if (depth > 0 && t.Assembly == game)
		{
			Fill(part, depth - 1);
		}
		return part;
	}

	// One prefab per unit class: for each UnitTypes value, the MonoBehaviour named like it without "Hero"
	// (HeroSocrates -> Socrates); enemies and gods without a class of their own are plain Enemies.
	static void BuildUnits()
	{
		units = new Dictionary<UnitTypes, GameObject>();
		heroes = new List<GameObject>();
		foreach (UnitTypes t in Enum.GetValues(typeof(UnitTypes)))
		{
			if (t == UnitTypes.HeroUnitCount || t >= UnitTypes.NoType)
			{
				continue;
			}
			GameObject unit = Unit(t, 0);
			if (unit != null)
			{
				units[t] = unit;
				if (t > UnitTypes.Philosopher && t < UnitTypes.HeroUnitCount)
				{
					heroes.Add(unit);
				}
			}
		}
		// The leaders: philosophers with the children TargetController looks for.
		Actor[] leaders = new Actor[3];
		for (int i = 0; i < leaders.Length; i++)
		{
			GameObject leader = Unit(UnitTypes.Philosopher, i);
			leader.name = "Leader" + i;
			leader.tag = "Leader";
			Child(leader, "ChaseePrimary", Vector3.forward).AddComponent<ChaseePrimary>();
			Child(leader, "CooldownBarHolder", new Vector3(0f, 1.5f, 0f)).AddComponent<CooldownBarHolder>();
			leaders[i] = leader.GetComponent<Actor>();
		}
		prefabs.chaseeConstructor.prefabs = leaders;
		prefabs.testBoidToSpawn = units[UnitTypes.Citizen].GetComponent<Actor>();
		// The prefabs some classes spawn, by field name; other unset objects become children, lists empty.
		refs = new Dictionary<string, object>
		{
			{ "projectilePrefab", prefabs.projectiles.rock },
			{ "arrowPrefab", prefabs.projectiles.arrowApollo },
			{ "trapPrefab", hazards[GenericHazardType._Hinder] },
			{ "bullseyePrefab", Marker("Bullseye") },
			{ "mirrorImagePrefab", Unit(UnitTypes.Hermes, 0, typeof(HermesMirrorImage)) },
			{ "remainPrefabs", new[] { units[UnitTypes.SoldierSkeleton] } },
		};
		foreach (GameObject unit in units.Values)
		{
			foreach (MonoBehaviour script in unit.GetComponents<MonoBehaviour>())
			{
				Wire(script, refs);
			}
		}
	}

	static Dictionary<string, object> refs;

	static void Wire(MonoBehaviour script, Dictionary<string, object> refs)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = f.GetValue(script);
			if (refs.ContainsKey(f.Name))
			{
				f.SetValue(script, refs[f.Name]);
			}
			else if (f.FieldType.IsArray && value == null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
			{
				f.SetValue(script, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			else if (f.FieldType == typeof(GameObject) && (GameObject)value == null)
			{
				GameObject part = Child(script.gameObject, f.Name);
				if (f.Name.Contains("FX"))
				{
					Art.Animation(part, "play");
					Art.Particles(part, 1f, true);
				}
				part.SetActive(false);
				f.SetValue(script, part);
			}
		}
	}

	public static GameObject Unit(UnitTypes type, int index, Type cls = null)
	{
		string name = type.ToString();
		bool enemy = type > UnitTypes.HeroUnitCount;
		string clsName = name.StartsWith("Hero") ? name.Substring(4) : name;
		// Classes named unlike the UnitTypes value whose stats they take (SetBasicStats).
		clsName = clsName == "CastorYPollux" ? "CastorAndPollux" : clsName == "Anaximandros" ? "Anaximadros"
			: clsName == "Leonidas" ? "Berseker" : clsName == "Patanjali" ? "Psychic" : clsName;
		cls = cls ?? GameType(clsName);
		if (cls == null || cls.IsAbstract || !typeof(Unit).IsAssignableFrom(cls))
		{
			cls = enemy ? typeof(Enemy) : null;
		}
		if (cls == null)
		{
			return null;
		}
		GameObject go = new GameObject(name);
		go.tag = enemy ? "Enemy" : "Untagged";
		go.layer = LayerMask.NameToLayer(enemy ? (typeof(Boss).IsAssignableFrom(cls) ? "Boss" : "Enemy") : "Pedestrian");
		Body<BoxCollider>(go, new Vector3(0.6f, 1f, 0.6f));
		Actor actor = go.AddComponent<Actor>();
		GameObject sprite = Child(go, "Sprite", new Vector3(0f, 0.5f, 0f));
		actor.sprite = Art.Sprite(sprite, Art.units);
		sprite.AddComponent<Billboard>();
		if (!enemy)
		{
			go.AddComponent<AutonomousVehicle>();
			go.AddComponent<Radar>();
			SteerForMob steer = go.AddComponent<SteerForMob>();
			steer.isActive = false;
			actor.flockingBehaviour = steer;
		}
		Unit unit = (Unit)go.AddComponent(cls);
		unit.unitClass = type;
		unit.prefabIndex = index;
		unit.leaderMaterial = Art.material;
		actor.unit = unit;
		if (enemy)
		{
			actor.aiBehaviour = (AIBehaviour)go.AddComponent(Ai(name));
			if (actor.aiBehaviour is SummonerFighterBossBehaviour || type == UnitTypes.Artemis || type == UnitTypes.Apollo)
			{
				// Their chase forces (Ares' 50000, Artemis' 15000), given once a tick before any speed clamp,
				// push a heavy, damped body about a unit; Apollo's 7500 moves it at about his clamp (3 a second).
				go.rigidbody.mass = 200f;
				go.rigidbody.drag = 5f;
			}
		}
		return go;
	}

	// The AI behaviour an enemy class runs, by its name.
	static Type Ai(string name)
	{
		if (name == "Apollo" || name == "Griffon")
		{
			return GameType(name + "Behaviour");
		}
		// Ares fights and summons (SummonerFighterBossBehaviour); Artemis and Hermes run their own coroutine.
		if (name == "Ares" || name == "Artemis" || name == "Hermes")
		{
			return name == "Ares" ? typeof(SummonerFighterBossBehaviour) : typeof(AIBehaviour);
		}
		string[,] rules = { { "RockThrower", "RockThrower" }, { "LeaderKiller", "AggressiveLeaderKiller" }, { "Coward", "CowardBehaviour" }, { "Giant", "PatrollingGiantBehaviour" }, { "Centaur", "BullRusher" } };
		for (int i = 0; i < rules.GetLength(0); i++)
		{
			if (name.Contains(rules[i, 0]))
			{
				return GameType(rules[i, 1]);
			}
		}
		return typeof(AggressiveBehaviour);
	}

	static GameObject Marker(string name)
	{
		GameObject go = new GameObject(name);
		Art.Sprite(go);
		return go;
	}

	// The mob, the player controller with its GUI and HUD, the camera, and the small prefabs of Prefabs.
	static void BuildPlayer()
	{
		GameObject mob = new GameObject("BoidController");
		mob.AddComponent<Mob>();
		mob.AddComponent<DontDestroyOnLoad>();
		Child(mob, "Controller").tag = "Controller";
		prefabs.boidControllerPrefab = mob;

		GameObject camera = new GameObject("CameraController");
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		List<string> anims = new List<string>();
		foreach (CameraAnims anim in Enum.GetValues(typeof(CameraAnims)))
		{
			anims.Add(GlobalStuff.GetCameraAnimNameFromIndex(anim));
		}
		Art.Animation(camera, anims.ToArray());
		camera.AddComponent<CameraController>().myCamera = cam;
		prefabs.cameraControllerPrefab = camera;

		GameObject player = new GameObject("PlayerController");
		PlayerManager manager = player.AddComponent<PlayerManager>();
		GUIManager gui = player.AddComponent<GUIManager>();
		manager.myGUIManager = gui;
		gui.GUIPanel = Child(player, "GUIPanel");
		gui.GUIPanel.AddComponent<UIPanel>();
		gui.GUICamera = Child(player, "GUICamera").AddComponent<Camera>();
		gui.GUICamera.gameObject.AddComponent<UICamera>();
		GameObject minimapCamera = new GameObject("MinimapCamera");
		minimapCamera.tag = "MinimapCamera";
		gui.minimapCameraPrefab = minimapCamera.AddComponent<Camera>();
		GameObject minimap = new GameObject("MinimapPanel");
		minimap.AddComponent<UIAnchor>();
		Fill(minimap.AddComponent<GUIMinimap>());
		GameObject plane = Child(minimap, "MinimapPlane");
		plane.AddComponent<MinimapPlane>();
		Art.Mesh(plane, "minimapPlane");
		gui.minimapPanelPrefab = minimap;
		gui.playerGUIPrefab = Hud();
		prefabs.playerControllerPrefab = player;

		GameObject balloon = new GameObject("LeaderOrderText");
		Fill(balloon.AddComponent<LeaderOrderTextBalloon>());
		foreach (Transform order in balloon.transform)
		{
			order.gameObject.AddComponent<UILabel>().text = order.name;
		}
		prefabs.leaderOrderText = balloon;
		GameObject cooldown = new GameObject("CooldownBar");
		Art.Sprite(Child(cooldown, "Bar"));
		prefabs.cooldownBar = cooldown;
		GameObject black = new GameObject("BlackBackground");
		black.AddComponent<UISprite>();
		prefabs.blackBackground = black;
		prefabs.playerMarker = Marker("PlayerMarker");
		prefabs.leaderMarker = Marker("LeaderMarker");
		prefabs.displacementMarker = Marker("DisplacementMarker");
		prefabs.fadeOutMaterial = Art.Material("fadeOut");
		GameObject cage = new GameObject("HeroCage");
		cage.tag = "Prop";
		Body<BoxCollider>(cage, Vector3.one, false, false);
		Art.Mesh(cage, "jaula");
		cage.AddComponent<HeroCage>().captiveHeroesPrefab = new GameObject[0];
		prefabs.heroCage = cage;
		foreach (FieldInfo f in typeof(Minimap).GetFields())
		{
			GameObject marker = Marker("minimap_" + f.Name);
			marker.layer = LayerMask.NameToLayer("Minimap");
			f.SetValue(prefabs.minimap, marker);
		}
	}

	// Enemies as chunks and scenes place them, each carrying its minimap marker from the start (the enemies the game
	// drops, its waves and Pandora's get theirs from the code as they come).
	public static Dictionary<UnitTypes, GameObject> placedEnemies;

	static void BuildPlacedEnemies()
	{
		placedEnemies = new Dictionary<UnitTypes, GameObject>();
		foreach (KeyValuePair<UnitTypes, GameObject> unit in units)
		{
			if (unit.Key > UnitTypes.HeroUnitCount)
			{
				GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(unit.Value);
				enemy.name = unit.Value.name;
				GlobalStuff.AddAndAdjustMiniMapMarker(enemy, prefabs.minimap.enemy);
				placedEnemies[unit.Key] = enemy;
			}
		}
	}

	// The HUD: heroIntro and the wave warning sit under holders that the GUI switches on and off.
	static PlayerGUI Hud()
	{
		GameObject hud = new GameObject("PlayerGUI");
		PlayerGUI pg = hud.AddComponent<PlayerGUI>();
		GameObject intro = Child(hud, "HeroIntro");
		pg.heroIntro = Child(intro, "heroIntro").AddComponent<UILabel>();
		intro.SetActive(false);
		GameObject wave = Child(hud, "WaveWarning");
		wave.AddComponent<UIWidget>();
		wave.AddComponent<TweenAlpha>();
		pg.GUIWaveWarning = Child(wave, "GUIWaveWarning").AddComponent<UILabel>();
		pg.GUIWaveWarningText = Child(wave, "GUIWaveWarningText").AddComponent<UILabel>();
		wave.SetActive(false);
		Fill(pg);
		pg.itemHintFondo.SetActive(false);
		foreach (GameObject hint in pg.itemHint)
		{
			hint.SetActive(false);
		}
		return pg;
	}

	// Every FX of Prefabs.fxs (and its heroFXs): a particle system named as the code compares; the number
	// and name effects carry a tk2dTextMesh child and an Animation; the unit life bar a UnitLifeBar.
	static void BuildFxs()
	{
		foreach (object holder in new object[] { prefabs.fxs, prefabs.fxs.heroFXs })
		{
			foreach (FieldInfo f in holder.GetType().GetFields())
			{
				if (f.FieldType != typeof(GameObject))
				{
					continue;
				}
				string name = f.Name == "unidadRecibeCanto" ? "fxUnidad_recibeCanto" : f.Name == "unidadBurocratizada" ? "fxUnidad_Burocratizada" : "fx_" + f.Name;
				GameObject fx = new GameObject(name);
				if (f.Name.Contains("Numero") || f.Name == "presentacion")
				{
					Child(fx, "Text").AddComponent<tk2dTextMesh>();
					Art.Animation(fx, "show");
				}
				else if (f.Name == "barraVidaUnidades")
				{
					UnitLifeBar bar = Child(fx, "LifeBar").AddComponent<UnitLifeBar>();
					bar.scalableLifeBar = Art.Sprite(Child(bar.gameObject, "Bar"));
				}
				else
				{
					Art.Particles(fx, 1f, f.Name.StartsWith("aura"));
				}
				f.SetValue(holder, fx);
			}
		}
		// Projectiles: a collider and a body, with the script named after the field where there is one.
		foreach (FieldInfo f in typeof(Projectiles).GetFields())
		{
			GameObject p = new GameObject(f.Name);
			p.tag = "Projectile";
			string cls = f.Name == "arrowApollo" ? "ApolloArrow" : f.Name == "arrowPoison" ? "PoisonArrow" : f.Name == "artemisVineCage" ? "BearTrapArtemis" : char.ToUpperInvariant(f.Name[0]) + f.Name.Substring(1);
			Type t = GameType(cls);
			// The vine cage is a trap, as the bear trap is: a trigger where it is put, which snaps with its animation.
			bool trap = t == typeof(BearTrapArtemis);
			Body<SphereCollider>(p, new Vector3(0.4f, 0.4f, 0.4f), trap, !trap);
			if (trap)
			{
				p.AddComponent<Animator>();
			}
			Art.Mesh(p, f.Name);
			if (t != null && typeof(Component).IsAssignableFrom(t))
			{
				Component script = p.AddComponent(t);
				// Its sprite (arrowSprite, rockSprite) on a child with a renderer and material.
				foreach (FieldInfo sf in t.GetFields())
				{
					if (sf.FieldType == typeof(tk2dSprite))
					{
						GameObject s = Child(p, sf.Name);
						Art.Mesh(s, sf.Name);
						sf.SetValue(script, Art.Sprite(s));
					}
				}
			}
			f.SetValue(prefabs.projectiles, p);
		}
	}

	// The buttons each window wires by name (GUIWindow.BindButton / FindButton).
	static readonly Dictionary<string, string[]> buttons = new Dictionary<string, string[]>
	{
		{ "MainMenu", new[] { "NewGame", "Continue", "Erase", "Config", "Help", "Quit" } },
		{ "Pause", new[] { "Resume", "Config", "Restart", "MainMenu" } },
		{ "Intro", new[] { "Start" } },
		{ "Victory", new[] { "Continue" } },
		{ "Failure", new[] { "Retry", "MainMenu" } },
		{ "Help", new[] { "Close" } },
	};

	// The windows of Prefabs.windows: the script named after the field (GUIWindowPause, WindowMarket, ...)
	// on a panel, with its named buttons (GUIButton, UIButtonKeys, a label) and the widgets Fill makes.
	static void BuildWindows()
	{
		foreach (FieldInfo f in typeof(Windows).GetFields())
		{
			string what = char.ToUpperInvariant(f.Name[6]) + f.Name.Substring(7);
			GameObject w = new GameObject(f.Name);
			w.AddComponent<UIPanel>();
			Type t = GameType("GUIWindow" + what) ?? GameType("Window" + what);
			Component script = t != null ? w.AddComponent(t) : null;
			string[] names;
			if (buttons.TryGetValue(what, out names))
			{
				foreach (string name in names)
				{
					GameObject button = Button(w, "Button" + name, name);
					button.AddComponent<GUIButton>();
					if (name == "Close" && script is GUIWindow window)
					{
						button.AddComponent<GUIButtonCloseSubWindow>().windowToClose = window;
					}
				}
			}
			if (script is WindowMarket market)
			{
				market.gridContainter = Child(w, "Grid");
				market.gridContainter.AddComponent<UIGrid>();
				market.clippingPanel = Child(w, "ClippingPanel").AddComponent<UIPanel>();
				market.clippingPanel.gameObject.AddComponent<UIScrollView>();
				market.marketButtonPrefab = MarketButton();
			}
			else if (script is WindowConfig config)
			{
				config.gridContainter = Child(w, "Grid");
				config.gridContainter.AddComponent<UIGrid>();
				GameObject row = new GameObject("InputHolder");
				HolderButtonInput holder = row.AddComponent<HolderButtonInput>();
				holder.buttonKeyInput = Button(row, "KeyInput", "").GetComponent<UIButtonKeys>();
				holder.buttonKeyInputAlt = Button(row, "KeyInputAlt", "").GetComponent<UIButtonKeys>();
				foreach (UIButtonKeys key in new[] { holder.buttonKeyInput, holder.buttonKeyInputAlt })
				{
					key.gameObject.AddComponent<ButtonInput>().label = key.GetComponentInChildren<UILabel>();
				}
				Fill(config.inputHolderPrefab = holder);
			}
			if (script != null)
			{
				Fill(script);
			}
			f.SetValue(prefabs.windows, w);
		}
	}

	public static GameObject Button(GameObject parent, string name, string text)
	{
		GameObject button = Child(parent, name);
		Body<BoxCollider>(button, new Vector3(2f, 0.5f, 0.1f), true, false);
		button.AddComponent<UIButtonKeys>();
		Child(button, "Label").AddComponent<UILabel>().text = text;
		return button;
	}

	static MarketButton MarketButton()
	{
		GameObject go = new GameObject("MarketButton");
		go.AddComponent<UIButtonKeys>();
		go.AddComponent<UIButtonOffset>();
		MarketButton button = go.AddComponent<MarketButton>();
		Fill(button);
		go.AddComponent<GUIButtonBuy>().myMarketButton = button;
		return button;
	}

	// Buildings, props, hazards, roads, foliage, markets and items the world dictionaries hold.
	static void BuildWorldPieces()
	{
		buildings = new Dictionary<GenericBuildingType, GameObject>();
		foreach (GenericBuildingType t in Enum.GetValues(typeof(GenericBuildingType)))
		{
			string[] wh = t.ToString().Substring(1).Split('x');
			GameObject b = new GameObject("Building" + t);
			b.tag = "Building";
			b.layer = LayerMask.NameToLayer("Obstacles");
			Body<BoxCollider>(b, new Vector3(int.Parse(wh[0]) * 2f, 3f, int.Parse(wh[1]) * 2f), false, false);
			// Building.WaitAndDestroy picks its sound by the mesh name.
			Art.Mesh(b, t == GenericBuildingType._1x1 ? "fuente" : t == GenericBuildingType._2x1 ? "estatua" : "edificio" + t);
			Building building = b.AddComponent<Building>();
			building.type = BuildingTypes.normal;
			building.destroyed = Child(b, "Destroyed");
			building.destroyed.SetActive(false);
			buildings[t] = b;
		}
		props = new Dictionary<GenericPropType, GameObject>();
		foreach (GenericPropType t in Enum.GetValues(typeof(GenericPropType)))
		{
			GameObject p = new GameObject("Prop" + t);
			p.tag = "Prop";
			p.layer = LayerMask.NameToLayer("Obstacles");
			Body<BoxCollider>(p, new Vector3(0.8f, 0.8f, 0.8f), false, false);
			Art.Mesh(p, "prop" + t);
			p.AddComponent<Prop>();
			props[t] = p;
		}
		hazards = new Dictionary<GenericHazardType, GameObject>();
		string[] hazardScripts = { "BearTrap", "ContinousFire", "Pit" };
		foreach (GenericHazardType t in Enum.GetValues(typeof(GenericHazardType)))
		{
			GameObject h = new GameObject("Hazard" + t);
			// The pit swallows units on collision (Pit.OnCollisionEnter): its collider is solid.
			Body<BoxCollider>(h, new Vector3(1f, 0.5f, 1f), t != GenericHazardType._Kill, false);
			h.AddComponent<Animator>();
			Art.Sprite(h);
			Component hazard = h.AddComponent(GameType(hazardScripts[(int)t]));
			if (hazard is ContinousFire fire)
			{
				fire.damage = 5f;
			}
			hazards[t] = h;
		}
		roads = new Dictionary<GenericRoadType, Material>();
		foreach (GenericRoadType t in Enum.GetValues(typeof(GenericRoadType)))
		{
			roads[t] = Art.Material("road" + t);
		}
		foliage = new GameObject("Foliage");
		Art.Sprite(foliage, Art.foliage, true);
		foliage.AddComponent<FoliageInstantiator>();
		markets = new GameObject[Worlds];
		for (int w = 0; w < Worlds; w++)
		{
			markets[w] = new GameObject("Market" + w);
			Body<BoxCollider>(markets[w], new Vector3(2f, 2f, 2f), true, false);
			markets[w].AddComponent<TriggerStateArea>();
		}
		List<ItemConstructor> list = new List<ItemConstructor>();
		foreach (itemType t in Enum.GetValues(typeof(itemType)))
		{
			Type cls = GameType("Item" + t);
			if (cls == null)
			{
				continue;
			}
			GameObject item = new GameObject("Item" + t);
			item.tag = "Item";
			Body<BoxCollider>(item, new Vector3(0.5f, 0.5f, 0.5f));
			Body<SphereCollider>(item, new Vector3(1f, 1f, 1f), true, false);
			Art.Sprite(Child(item, "Sprite"));
			((Item)item.AddComponent(cls)).itemType = t;
			list.Add(new ItemConstructor { itemType = t, chances = 0.25f, prefab = item });
		}
		items = list.ToArray();
	}

	// Per world 1-4: chunks for the middle (plain, with a hero prize, the start) and for each side (with the
	// level door), and the boss arena entered from the south, with the world's boss and Apollo's waypoints.
	static void BuildChunks()
	{
		chunks = new List<GameObject>[Worlds];
		chunks[0] = new List<GameObject>();
		for (int w = 1; w < Worlds; w++)
		{
			chunks[w] = new List<GameObject>();
			foreach (ChunkEntrance side in Enum.GetValues(typeof(ChunkEntrance)))
			{
				if (side == ChunkEntrance.None)
				{
					chunks[w].Add(Chunk(w, side, "Plain"));
					chunks[w].Add(Chunk(w, side, "Hero"));
					chunks[w].Add(Chunk(w, side, "Start"));
				}
				else
				{
					chunks[w].Add(Chunk(w, side, "Door"));
				}
			}
			GameObject arena = Chunk(w, ChunkEntrance.South, "Boss");
			GameObject boss = Unit(bosses[w], 0);
			boss.transform.parent = arena.transform;
			boss.transform.localPosition = new Vector3(0f, 0f, 6f);
			foreach (MonoBehaviour script in boss.GetComponents<MonoBehaviour>())
			{
				Wire(script, refs);
			}
			GlobalStuff.AddAndAdjustMiniMapMarker(boss, prefabs.minimap.boss);
			// Nearing the boss wakes it (TriggerActivableArea).
			GameObject wake = Child(arena, "BossTrigger", new Vector3(0f, 0f, 2f));
			Body<BoxCollider>(wake, new Vector3(12f, 2f, 1f), true, false);
			TriggerActivableArea area = wake.AddComponent<TriggerActivableArea>();
			area.activablesToActivate = new Activable[0];
			area.unitsToActivate = new[] { boss.GetComponent<Unit>() };
			for (int i = 0; i < 4; i++)
			{
				Child(arena, "WayPoint" + i, new Vector3(i % 2 == 0 ? -8f : 8f, 0f, i < 2 ? 2f : 10f)).tag = "WayPoint";
			}
			// The final waves' pad (EnemyDropTriggerHard): one group of two enemies per tier.
			GameObject pad = Child(arena, "WavePad", new Vector3(0f, 0f, -3f));
			Body<BoxCollider>(pad, new Vector3(2f, 1f, 2f), true, false);
			EnemyDropTriggerHard waves = pad.AddComponent<EnemyDropTriggerHard>();
			waves.spriteInactivo = Art.Sprite(Child(pad, "Inactive"));
			waves.spriteActivado = Art.Sprite(Child(pad, "Active"));
			waves.spriteActivado.gameObject.SetActive(false);
			// Waves drop within the enemies' threat radius (5) of the pad, so they come for a leader waiting on it.
			waves.enemyDropSpot = Child(arena, "EnemyDropSpot", Vector3.zero);
			waves.prizeDropSpot = Child(arena, "PrizeDropSpot", new Vector3(-3f, 0f, 0f));
			foreach (FieldInfo f in typeof(EnemyDropTriggerHard).GetFields())
			{
				if (f.FieldType == typeof(GroupsOfEnemiesToSpawn[]))
				{
					f.SetValue(waves, new[] { new GroupsOfEnemiesToSpawn { group = new[] { units[UnitTypes.Soldier], units[UnitTypes.CyclopsBasic] } } });
				}
			}
			chunks[w].Add(arena);
		}
	}

	static GameObject Chunk(int world, ChunkEntrance side, string kind)
	{
		GameObject go = new GameObject("Chunk" + world + "_" + side + "_" + kind);
		Chunk chunk = go.AddComponent<Chunk>();
		chunk.forcedEntrance = side;
		chunk.worldIndex = world;
		chunk.sizeX = chunk.sizeZ = 12;
		chunk.hasHero = kind == "Hero";
		chunk.hasBoss = kind == "Boss";
		chunk.startingChunk = kind == "Start";
		go.AddComponent<ChunkInstantiator>();
		GameObject road = Child(go, "Road");
		road.AddComponent<MeshRenderer>();
		road.AddComponent<RoadInstantiator>().roadType = GenericRoadType._Calle;
		if (kind != "Boss")
		{
			Child(go, "Building", new Vector3(3.5f, 0f, 3.5f)).AddComponent<BuildingInstantiator>().buildingType = GenericBuildingType._2x2;
			Child(go, "Prop", new Vector3(-3.5f, 0f, -3.5f)).AddComponent<PropInstantiator>().propType = GenericPropType._PropChico;
			GameObject plant = Child(go, "Foliage", new Vector3(-4f, 0f, 4f));
			Art.Sprite(plant, Art.foliage, true);
			plant.AddComponent<FoliageInstantiator>();
		}
		if (kind == "Plain" || kind == "Door")
		{
			Child(go, "Enemy", new Vector3(4f, 0f, -4f)).AddComponent<EnemyInstantiator>().enemyType = GenericEnemyType._Melee;
		}
		if (kind == "Plain")
		{
			// Every hazard, around the middle: traps, fire and a pit from the world's hazard dictionary, a barrel
			// (a solid prop), and the areas (triggers) of a geyser, a fly-away wind and hallucinatory ground.
			GenericHazardType[] placed = { GenericHazardType._Hinder, GenericHazardType._Harm, GenericHazardType._Kill };
			Vector3[] at = { new Vector3(0f, 0f, -2f), new Vector3(-2f, 0f, 2f), new Vector3(2f, 0f, -2f) };
			for (int i = 0; i < placed.Length; i++)
			{
				Child(go, "Hazard", at[i]).AddComponent<HazardInstantiator>().hazardType = placed[i];
			}
			Scenery(go, typeof(ExplodingBarrel), new Vector3(-2f, 0f, -2f), false).tag = "Prop";
			Scenery(go, typeof(PosidonRay), new Vector3(2f, 0f, 0f), true);
			Scenery(go, typeof(FlyAwayArea), new Vector3(-2f, 0f, 0f), true);
			Scenery(go, typeof(HallucinatoryTerrain), new Vector3(0f, 0f, 2f), true);
		}
		if (kind == "Hero")
		{
			// The prize level follows the world: One in Delphi, Two in Sparta, Three after.
			Child(go, "Prize").AddComponent<PrizeInstantiator>().prizeLevel = (HeroPrizeLevel)Math.Min(world - 1, (int)HeroPrizeLevel.Three);
			Child(go, "Special", new Vector3(4f, 0f, 4f)).AddComponent<EnemyInstantiator>().enemyType = GenericEnemyType._Especial;
		}
		if (kind == "Start" && world == 1)
		{
			Oracle(go);
		}
		if (side != ChunkEntrance.None)
		{
			// A door chunk's door is on the level's edge; the arena's stands 12.5 further in, room enough already.
			Door(go, side, kind == "Boss" ? 1f : 5.5f);
		}
		return go;
	}

	// A piece of scenery on a chunk: a unit box (a trigger, or solid) with its look and script.
	static GameObject Scenery(GameObject chunk, Type script, Vector3 at, bool trigger)
	{
		GameObject go = Child(chunk, script.Name, at);
		Body<BoxCollider>(go, Vector3.one, trigger, false);
		Art.Mesh(go, script.Name);
		go.AddComponent(script);
		return go;
	}

	// Delphi's oracle, in the start chunk: its tent (a building that blows only once six quest props are destroyed)
	// and six props with QuestItem around it, which make the level's quest DestroyDelphiProp.
	static void Oracle(GameObject chunk)
	{
		GameObject tent = Child(chunk, "OracleTent", new Vector3(3.5f, 0f, -3.5f));
		tent.tag = "Building";
		tent.layer = LayerMask.NameToLayer("Obstacles");
		Body<BoxCollider>(tent, new Vector3(2f, 3f, 2f), false, false);
		Art.Mesh(tent, "oracleTent");
		OracleTent oracle = tent.AddComponent<OracleTent>();
		oracle.type = BuildingTypes.normal;
		oracle.destroyed = Child(tent, "Destroyed");
		oracle.destroyed.SetActive(false);
		for (int i = 0; i < 6; i++)
		{
			GameObject prop = (GameObject)UnityEngine.Object.Instantiate(props[GenericPropType._PropChico]);
			prop.transform.parent = chunk.transform;
			prop.transform.localPosition = tent.transform.localPosition + Quaternion.Euler(0f, i * 60f, 0f) * new Vector3(2f, 0f, 0f);
			prop.AddComponent<QuestItem>();
		}
	}

	// A level door on the chunk's edge: the LevelTrigger (a trigger), its gate, the door animation,
	// the minimap sprite and where a market may stand.
	static void Door(GameObject chunk, ChunkEntrance side, float triggerDepth)
	{
		Vector3 dir = side == ChunkEntrance.North ? Vector3.forward : side == ChunkEntrance.South ? Vector3.back : side == ChunkEntrance.East ? Vector3.right : Vector3.left;
		GameObject door = Child(chunk, "Door", dir * 5.5f);
		// The gate takes 2 s to swing: a mob still queuing through it passes before it shuts.
		Art.Animation(door, "abrePuerta")["abrePuerta"].length = 2f;
		// Across the chunk, triggerDepth inside the door (a door chunk's middle), so a following mob is through the gate
		// before the leader reaches the next entrance; an entrance closes once the whole mob is past it (LevelTrigger.AutoCloseDoors).
		GameObject trigger = Child(door, "LevelTrigger", -dir * triggerDepth);
		bool alongX = side == ChunkEntrance.North || side == ChunkEntrance.South;
		Body<BoxCollider>(trigger, alongX ? new Vector3(12f, 2f, 1f) : new Vector3(1f, 2f, 12f), true, false);
		LevelTrigger lt = trigger.AddComponent<LevelTrigger>();
		trigger.AddComponent<MinimapTrigger>();
		// The gate, on the level's edge, holds the mob as the edge does (LevelGenerator.doorWidth wide) until it opens.
		GameObject gate = Child(door, "Gate", dir * 0.5f);
		gate.tag = "InvisibleWall";
		lt.mainCollider = Body<BoxCollider>(gate, alongX ? new Vector3(4f, 2f, 0.5f) : new Vector3(0.5f, 2f, 4f), false, false);
		lt.collidersToDeactivate = new Collider[0];
		lt.doorMinimap = Art.Sprite(Child(door, "DoorMinimap"));
		lt.marketHolder = Child(chunk, "MarketHolder", -dir * 2f);
	}
}
