using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lays out the levels of a world (WorldGenerator drives it): each level is a levelSize square at
/// its centre, split into cells of chunkSize, each cell filled with one of the world's Chunk prefabs.
/// The middle cell of the side facing the previous level holds a chunk whose forcedEntrance is that
/// side, and likewise toward the next level; their LevelTriggers become the level's entrance and exit.
/// The first level's centre cell takes a startingChunk; the boss level is one hasBoss chunk if the
/// world has one. Chunks go under LevelHolder{i}, a ground slab under GroundHolder, pedestrians under
/// PedestrianHolder.
/// </summary>
public class LevelGenerator : Singleton<LevelGenerator>
{
	public int levelCount = 5;
	public int[] minPedestrianPerLevel = { 4, 5, 5, 6, 0 };
	public int[] maxPedestrianPerLevel = { 8, 9, 10, 10, 0 };
	public GameObject[] chunks;
	public float levelSize = 36f;
	public float chunkSize = 12f;
	public float doorWidth = 4f;
	// The hand-built tutorial level's centre, where WorldGenerator centres its graph.
	public Vector3 tutorialLevelCenter = new Vector3(36f, 0f, 0f);

	private List<Chunk> worldChunks = new List<Chunk>();
	private List<Vector3> levelCenters = new List<Vector3>();
	private List<List<GameObject>> placedChunks = new List<List<GameObject>>();
	private Vector3 bossDir;
	private GameObject pedestrianHolder;

	public void Initialize()
	{
		levelCenters.Clear();
		placedChunks.Clear();
		minPedestrianPerLevel = Fit(minPedestrianPerLevel, null);
		maxPedestrianPerLevel = Fit(maxPedestrianPerLevel, minPedestrianPerLevel);

		pedestrianHolder = GameObject.Find(Constants.LABEL_PEDESTRIAN_HOLDER);
		if (pedestrianHolder == null)
		{
			pedestrianHolder = new GameObject(Constants.LABEL_PEDESTRIAN_HOLDER);
		}

		// The world's own chunks; all of them if none is marked with this world's index.
		worldChunks.Clear();
		int world = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		List<Chunk> all = new List<Chunk>();
		foreach (GameObject prefab in chunks)
		{
			Chunk chunk = prefab != null ? prefab.GetComponent<Chunk>() : null;
			if (chunk != null)
			{
				all.Add(chunk);
				if (chunk.worldIndex == world)
				{
					worldChunks.Add(chunk);
				}
			}
		}
		if (worldChunks.Count == 0)
		{
			worldChunks = all;
		}

		// The boss arena is entered from its forced side, so the level before it lies beyond that side.
		Chunk arena = PickArena(ChunkEntrance.None, true);
		if (arena != null)
		{
			bossDir = -SideVector(arena.forcedEntrance);
		}
		else
		{
			Vector3[] dirs = { Vector3.right, Vector3.left, Vector3.forward, Vector3.back };
			bossDir = dirs[Random.Range(0, dirs.Length)];
		}
	}

	int[] Fit(int[] values, int[] atLeast)
	{
		int[] fitted = new int[Mathf.Max(levelCount, values != null ? values.Length : 0)];
		for (int i = 0; i < fitted.Length; i++)
		{
			if (values != null && values.Length > 0)
			{
				fitted[i] = values[Mathf.Min(i, values.Length - 1)];
			}
			if (atLeast != null && fitted[i] < atLeast[i])
			{
				fitted[i] = atLeast[i];
			}
		}
		return fitted;
	}

	/// <summary>
	/// The direction from the level before the boss arena to the arena, the same for the whole world.
	/// </summary>
	public Vector3 GetBossDir(int levelIndex)
	{
		return bossDir;
	}

	public Vector3 GetLevelCenter(int levelIndex)
	{
		if (levelIndex >= 0 && levelIndex < levelCenters.Count)
		{
			return levelCenters[levelIndex];
		}
		if (levelCount <= 0)
		{
			return tutorialLevelCenter;
		}
		return levelCenters.Count > 0 ? levelCenters[levelCenters.Count - 1] : Vector3.zero;
	}

	public void GenerateLevel(Vector3 position, bool isBossArena, int levelIndex, Vector3 nextLevelDir, Vector3 lastDir)
	{
		while (levelCenters.Count <= levelIndex)
		{
			levelCenters.Add(position);
			placedChunks.Add(new List<GameObject>());
		}
		levelCenters[levelIndex] = position;
		GameObject holder = GetLevelHolder(levelIndex);
		PlaceGround(position, levelIndex);

		ChunkEntrance entrance = levelIndex > 0 ? SideOf(-lastDir) : ChunkEntrance.None;
		ChunkEntrance exit = SideOf(nextLevelDir);
		PlaceEdges(position, entrance, exit);

		Chunk arena = isBossArena ? PickArena(entrance, false) : null;
		if (arena != null)
		{
			Place(arena, position, holder, levelIndex);
		}
		else
		{
			int n = Mathf.Max(1, Mathf.RoundToInt(levelSize / chunkSize));
			int mid = n / 2;
			bool heroPlaced = false;
			for (int x = 0; x < n; x++)
			{
				for (int z = 0; z < n; z++)
				{
					Vector3 cell = position + new Vector3((x - (n - 1) * 0.5f) * chunkSize, 0f, (z - (n - 1) * 0.5f) * chunkSize);
					ChunkEntrance side = IsSideMiddle(x, z, n, mid, entrance) ? entrance : IsSideMiddle(x, z, n, mid, exit) ? exit : ChunkEntrance.None;
					bool start = levelIndex == 0 && x == mid && z == mid;
					bool hero = heroPlaced;
					Chunk chunk = PickChunk(side, false, start, hero);
					if (chunk == null)
					{
						chunk = PickChunk(side, true, false, hero);
					}
					if (chunk == null)
					{
						Debug.LogWarning("LevelGenerator: no chunk for level " + levelIndex + " cell " + x + "," + z + " side " + side);
						continue;
					}
					heroPlaced |= chunk.hasHero;
					Place(chunk, cell, holder, levelIndex);
				}
			}
		}
		SetDoors(holder, levelIndex, position, entrance, exit, nextLevelDir);
	}

	static bool IsSideMiddle(int x, int z, int n, int mid, ChunkEntrance side)
	{
		switch (side)
		{
			case ChunkEntrance.North: return z == n - 1 && x == mid;
			case ChunkEntrance.South: return z == 0 && x == mid;
			case ChunkEntrance.East: return x == n - 1 && z == mid;
			case ChunkEntrance.West: return x == 0 && z == mid;
		}
		return false;
	}

	static ChunkEntrance SideOf(Vector3 dir)
	{
		if (dir.x > 0.5f) return ChunkEntrance.East;
		if (dir.x < -0.5f) return ChunkEntrance.West;
		if (dir.z > 0.5f) return ChunkEntrance.North;
		if (dir.z < -0.5f) return ChunkEntrance.South;
		return ChunkEntrance.None;
	}

	static Vector3 SideVector(ChunkEntrance side)
	{
		switch (side)
		{
			case ChunkEntrance.North: return Vector3.forward;
			case ChunkEntrance.South: return Vector3.back;
			case ChunkEntrance.East: return Vector3.right;
			case ChunkEntrance.West: return Vector3.left;
		}
		return Vector3.zero;
	}

	// A boss arena: with a forced entrance (forcedOnly), else entered from that side or from any.
	Chunk PickArena(ChunkEntrance entrance, bool forcedOnly)
	{
		List<Chunk> candidates = new List<Chunk>();
		foreach (Chunk chunk in worldChunks)
		{
			bool fits = forcedOnly ? chunk.forcedEntrance != ChunkEntrance.None : chunk.forcedEntrance == ChunkEntrance.None || chunk.forcedEntrance == entrance;
			if (chunk.hasBoss && fits)
			{
				candidates.Add(chunk);
			}
		}
		return Pick(candidates);
	}

	// A plain chunk with that forced side, a starting chunk or not (unless anyStart), and no hero
	// chunk once a hero is placed.
	Chunk PickChunk(ChunkEntrance side, bool anyStart, bool start, bool hero)
	{
		List<Chunk> candidates = new List<Chunk>();
		foreach (Chunk chunk in worldChunks)
		{
			if (!chunk.hasBoss && chunk.forcedEntrance == side && (anyStart || chunk.startingChunk == start) && !(hero && chunk.hasHero))
			{
				candidates.Add(chunk);
			}
		}
		return Pick(candidates);
	}

	Chunk Pick(List<Chunk> candidates)
	{
		return candidates.Count > 0 ? candidates[Random.Range(0, candidates.Count)] : null;
	}

	GameObject GetLevelHolder(int levelIndex)
	{
		GameObject holder = GameObject.Find("LevelHolder" + levelIndex);
		if (holder == null)
		{
			holder = new GameObject("LevelHolder" + levelIndex);
			holder.AddComponent<LevelHolder>();
		}
		return holder;
	}

	/// <summary>
	/// The ground stays active while its level is switched off, so pedestrians there keep standing.
	/// </summary>
	void PlaceGround(Vector3 position, int levelIndex)
	{
		GameObject groundHolder = GameObject.Find(Constants.LABEL_GROUND_HOLDER);
		if (groundHolder == null)
		{
			groundHolder = new GameObject(Constants.LABEL_GROUND_HOLDER);
		}
		GameObject ground = new GameObject("Ground" + levelIndex);
		ground.transform.position = position;
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(levelSize, 1f, levelSize);
		box.center = new Vector3(0f, -0.5f, 0f);
		ground.tag = Constants.TAG_GROUND;
		ground.layer = LayerMask.NameToLayer(Constants.LAYER_GROUND);
		ground.transform.parent = groundHolder.transform;
	}

	/// <summary>
	/// The level's edges are invisible walls, kept on with the ground; the entrance and exit sides
	/// are open in their middle, doorWidth wide, where the doors' gates stand.
	/// </summary>
	void PlaceEdges(Vector3 center, ChunkEntrance entrance, ChunkEntrance exit)
	{
		GameObject groundHolder = GameObject.Find(Constants.LABEL_GROUND_HOLDER);
		foreach (ChunkEntrance side in new ChunkEntrance[] { ChunkEntrance.North, ChunkEntrance.South, ChunkEntrance.East, ChunkEntrance.West })
		{
			Vector3 dir = SideVector(side);
			Vector3 across = new Vector3(dir.x * dir.x, 0f, dir.z * dir.z);
			Vector3 along = new Vector3(across.z, 0f, across.x);
			float gap = side == entrance || side == exit ? doorWidth : 0f;
			float length = (levelSize - gap) * 0.5f;
			for (int half = -1; half <= 1; half += 2)
			{
				GameObject wall = new GameObject("Edge" + side);
				wall.tag = Constants.TAG_INVISIBLE_WALL;
				wall.transform.position = center + dir * levelSize * 0.5f + along * half * (gap + length) * 0.5f;
				BoxCollider box = wall.AddComponent<BoxCollider>();
				box.size = along * length + across * 0.5f + Vector3.up * 2f;
				box.center = Vector3.up;
				wall.transform.parent = groundHolder.transform;
			}
		}
	}

	void Place(Chunk chunk, Vector3 position, GameObject holder, int levelIndex)
	{
		GameObject placed = (GameObject)Instantiate(chunk.gameObject, position, chunk.transform.rotation);
		placed.transform.parent = holder.transform;
		// Buildings and props wait to be called; enemies, hazards, roads and foliage fill themselves in on Start.
		foreach (BuildingInstantiator building in placed.GetComponentsInChildren<BuildingInstantiator>())
		{
			building.Instantiate();
		}
		foreach (PropInstantiator prop in placed.GetComponentsInChildren<PropInstantiator>())
		{
			prop.Instantiate();
		}
		placedChunks[levelIndex].Add(placed);
	}

	/// <summary>
	/// The trigger furthest toward the previous level is the entrance, the one furthest toward the
	/// next level the exit. The exit wakes the next level; the entrance puts the one before the last
	/// to sleep (the last level's exit still pans the minimap camera).
	/// The exit before the boss arena gets the world's market.
	/// </summary>
	void SetDoors(GameObject holder, int levelIndex, Vector3 center, ChunkEntrance entrance, ChunkEntrance exit, Vector3 nextLevelDir)
	{
		LevelTrigger[] triggers = holder.GetComponentsInChildren<LevelTrigger>(true);
		LevelHolder levelHolder = holder.GetComponent<LevelHolder>();

		LevelTrigger entranceTrigger = Furthest(triggers, center, SideVector(entrance));
		if (entranceTrigger != null)
		{
			entranceTrigger.SetIsEntrance(true);
			entranceTrigger.thingsToActivate = null;
			entranceTrigger.thingsToDeactivate = levelIndex > 1 ? GetLevelHolder(levelIndex - 2) : null;
			levelHolder.levelEntrance = entranceTrigger.gameObject;
			MinimapTrigger minimap = entranceTrigger.GetComponent<MinimapTrigger>();
			if (minimap != null)
			{
				minimap.direction = Vector3.zero;
			}
		}

		LevelTrigger exitTrigger = Furthest(triggers, center, SideVector(exit));
		if (exitTrigger != null && exitTrigger != entranceTrigger)
		{
			exitTrigger.thingsToActivate = levelIndex + 1 < levelCount ? GetLevelHolder(levelIndex + 1) : null;
			exitTrigger.thingsToDeactivate = null;
			levelHolder.levelExit = exitTrigger.gameObject;
			MinimapTrigger minimap = exitTrigger.GetComponent<MinimapTrigger>();
			if (minimap == null)
			{
				minimap = exitTrigger.gameObject.AddComponent<MinimapTrigger>();
			}
			minimap.direction = nextLevelDir;
			if (levelIndex == levelCount - 2 && HasMarket())
			{
				exitTrigger.SetIsEntrance(false);
			}
		}
		else if (exit != ChunkEntrance.None)
		{
			Debug.LogWarning("LevelGenerator: level " + levelIndex + " has no exit toward " + exit);
		}
	}

	static LevelTrigger Furthest(LevelTrigger[] triggers, Vector3 center, Vector3 dir)
	{
		LevelTrigger best = null;
		float bestDot = 0f;
		if (dir == Vector3.zero)
		{
			return null;
		}
		foreach (LevelTrigger trigger in triggers)
		{
			float dot = Vector3.Dot(trigger.transform.position - center, dir);
			if (dot > bestDot)
			{
				bestDot = dot;
				best = trigger;
			}
		}
		return best;
	}

	bool HasMarket()
	{
		MarketDictionary markets = Singleton<WorldGenerator>.Instance.constructors.marketDictionary;
		int world = Singleton<GameManager>.Instance.GetCurrentWorldIndex();
		return markets != null && markets.marketsPerWorld != null && world < markets.marketsPerWorld.Length && markets.marketsPerWorld[world] != null;
	}

	/// <summary>
	/// Pedestrians of the world's PedestrianInfo, picked by rarity, on free ground of the level.
	/// </summary>
	public void PopulateLevel(int pedestrianCount, Vector3 position, int levelIndex)
	{
		PedestrianInfo info = Singleton<WorldGenerator>.Instance.constructors.pedestrianInfo;
		if (info == null || info.pedestrians == null || info.pedestrians.Length == 0)
		{
			return;
		}
		for (int i = 0; i < pedestrianCount && info.currentPedestrianPopulation < info.maxPedestrianPopulation; i++)
		{
			PedestrianConstructor constructor = PickPedestrian(info);
			Vector3 spot;
			if (constructor.prefabs == null || constructor.prefabs.Length == 0 || !FindFreeSpot(position, out spot))
			{
				continue;
			}
			GameObject prefab = constructor.prefabs[Random.Range(0, constructor.prefabs.Length)];
			GameObject pedestrian = (GameObject)Instantiate(prefab);
			pedestrian.transform.parent = pedestrianHolder.transform;
			pedestrian.transform.rotation = prefab.transform.rotation;
			pedestrian.transform.localScale = prefab.transform.localScale;
			pedestrian.transform.position = spot;
			if (pedestrian.rigidbody != null)
			{
				pedestrian.rigidbody.velocity = Vector3.zero;
			}
			Actor actor = pedestrian.GetComponent<Actor>();
			if (actor != null && actor.sprite != null)
			{
				actor.sprite.color = Color.grey;
			}
			info.currentPedestrianPopulation++;
			StartCoroutine(SetPedestrian(actor));
		}
	}

	PedestrianConstructor PickPedestrian(PedestrianInfo info)
	{
		RarityType rarity = Rarity.GetRarityFromPercentage(Random.Range(0f, 1f));
		List<PedestrianConstructor> candidates = new List<PedestrianConstructor>();
		foreach (PedestrianConstructor pedestrian in info.pedestrians)
		{
			if (pedestrian.rarity == rarity)
			{
				candidates.Add(pedestrian);
			}
		}
		if (candidates.Count == 0)
		{
			candidates.AddRange(info.pedestrians);
		}
		return candidates[Random.Range(0, candidates.Count)];
	}

	bool FindFreeSpot(Vector3 center, out Vector3 spot)
	{
		float half = levelSize * 0.5f - 2f;
		for (int tries = 0; tries < 20; tries++)
		{
			spot = center + new Vector3(Random.Range(-half, half), 0f, Random.Range(-half, half));
			bool free = true;
			foreach (Collider other in Physics.OverlapSphere(spot + Vector3.up * 0.5f, 0.5f))
			{
				string tag = other.gameObject.tag;
				if (tag == "Building" || tag == "InvisibleWall" || tag == "NoSpawnZone" || tag == "Prop")
				{
					free = false;
					break;
				}
			}
			if (free)
			{
				Vector3 ground = GlobalStuff.GetGroundPos(spot);
				if (ground.y != float.MaxValue)
				{
					spot = ground;
				}
				return true;
			}
		}
		spot = center;
		return false;
	}

	/// <summary>
	/// A frame later, once its Start has run, the pedestrian is tagged, named and set wandering.
	/// </summary>
	IEnumerator SetPedestrian(Actor actor)
	{
		yield return null;
		if (actor == null)
		{
			yield break;
		}
		actor.gameObject.tag = "Pedestrian";
		actor.aiBehaviour = actor.gameObject.AddComponent<Wandering>();
		if (actor.unit != null)
		{
			actor.gameObject.name = UnitStatsManager.GetUnitStats(actor.unit.unitClass).name;
		}
		GameObject marker = Singleton<GameManager>.Instance.prefabs.minimap.unitMobless;
		if (marker != null)
		{
			GlobalStuff.AddAndAdjustMiniMapMarker(actor.gameObject, marker);
		}
	}

	/// <summary>
	/// Switches a level's chunks on or off; only the level being played is on.
	/// </summary>
	public void SetPlacedChuksActive(int levelIndex, bool active)
	{
		if (levelIndex < 0 || levelIndex >= placedChunks.Count)
		{
			return;
		}
		foreach (GameObject chunk in placedChunks[levelIndex])
		{
			if (chunk != null)
			{
				chunk.SetActive(active);
			}
		}
	}
}
