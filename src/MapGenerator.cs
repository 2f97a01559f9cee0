/*
 * Builds a city on a 32 by 32 logical grid of square cells, each split into 2 by 2 sub-cells, and
 * keeps refilling pedestrians and enemies over time. Start fills the rarity buckets and maps the
 * grid onto a world rectangle. It then places buildings until a coverage target is met, followed
 * by props, foliage, hazards, enemies and pedestrians, and finally walls around the edge.
 * logicalGrid marks whole cells blocked by buildings and props, while logicalSubGrid marks
 * sub-cells taken by pedestrians and enemies. Two coroutines top up the populations, whose
 * counters drop through unit activation and death events. Public helpers convert between world
 * positions and cell indices and find free spots near a point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapGenerator : Singleton<MapGenerator>
{
    public GameObject grid;
    /// <summary>
    /// Raised at the end of GenerateCity, after the grid is populated and the walls are placed,
    /// when any handler is attached.
    /// </summary>
    public LevelLoadEventHandler OnLevelLoaded;
    /// <summary>
    /// One entry per cell: 1 means a building or prop blocks the cell, 0 means free. Foliage,
    /// hazards, units and walls are not recorded here.
    /// </summary>
    int[,] logicalGrid = new int[gridSize, gridSize];
    /// <summary>
    /// Indexed by cell x, cell z, then sub-cell i and j; 1 marks a sub-cell taken by a pedestrian
    /// or enemy. CanPlaceSubgrid reads only logicalGrid, so these marks never stop building, prop,
    /// foliage or hazard placement.
    /// </summary>
    int[,,,] logicalSubGrid = new int[gridSize, gridSize, subGridSize, subGridSize];
    /// <summary>
    /// Set by GenerateCity: measurementUnit is the world width of one cell, and the origins are the
    /// world x and z of the grid's low corner. Every position conversion in this class uses them,
    /// so none of them give meaningful results before GenerateCity runs.
    /// </summary>
    private float

        measurementUnit,
        gridXOrigin,
        gridZOrigin;


    private static int subGridSize = 2;
    private static int gridSize = 32;
    /// <summary>
    /// With gridSize 32 and wallSize 32, PlaceWalls puts gridSize / wallSize = 1 wall piece on each
    /// side.
    /// </summary>
    private static int wallSize = 32;

    /// <summary>
    /// Footprints in whole cells passed to CanPlaceSubgrid when looking for a cell to spawn units
    /// into.
    /// </summary>
    private const int pedestrianSize = 1;
    private const int enemySize = 1;

    /// <summary>
    /// Pedestrian constructors grouped by rarity. Initialize fills it, and it must run before any
    /// pedestrian is placed.
    /// </summary>
    private Dictionary<RarityType,List<PedestrianConstructor>> pedestrianDictionary;
    /// <summary>
    /// Counts buildings placed by UbicarEdificios. Props and foliage are placed in proportion to
    /// it, so both must run after buildings.
    /// </summary>
    private int buildingCount = 0;
    /// <summary>
    /// Stays false until GenerateCity finishes, so the spawn coroutines skip placement before the
    /// grid exists.
    /// </summary>
    private bool initialized = false;
    /// <summary>
    /// Live counts compared against the configured maximums. They go up when units spawn and down
    /// in the unit event handlers.
    /// </summary>
    int currentPedestrianPopulation = 0;
    int currentEnemyPopulation = 0;

    /// <summary>
    /// Bounds in seconds of the random delay between spawn attempts in each coroutine. The
    /// pedestrian delay is further scaled by the current population.
    /// </summary>
    float minWaitTimeEnemySpawn = 3;
    float maxWaitTimeEnemySpawn = 5;
    float minWaitTimePedestrianSpawn = 3;
    float maxWaitTimePedestrianSpawn = 5;
    /// <summary>
    /// Order matters here. Initialize fills the rarity buckets that pedestrian placement reads, and
    /// GenerateCity sets the origin and unit that GetRandomFreeSpace uses. Only after both are the
    /// spawn coroutines started.
    /// </summary>
    void Start()
    {
        Initialize();
        // Covers 42.22 by 42.22 world units centred on the origin. One cell is 42.22 / 32, about
        // 1.32 units wide, and the grid starts at -21.11 on both x and z.
        GenerateCity(0, 0, 42.22f, 42.22f);

        // Create spawn point
        GameObject spawnPoint = new GameObject();
        // The spawn point is a random free spot found through the spiral search in
        // GetClosestFreeSpace.
        spawnPoint.transform.position = GetRandomFreeSpace();
        spawnPoint.tag = "SpawnPoint";
        spawnPoint.name = "SpawnPoint";

        StartCoroutine(SpawnPedestrians());
        StartCoroutine(SpawnEnemies());

    }

    /// <summary>
    /// Creates one list for each rarity value 0 to 3, cast to RarityType, and sorts every
    /// configured pedestrian into the list of its rarity. A rarity outside 0 to 3 has no list, so
    /// the dictionary indexer throws.
    /// </summary>
    public void Initialize()
    {
        pedestrianDictionary = new Dictionary<RarityType, List<PedestrianConstructor>>();
        for (int i = 0; i < 4; i++)
            pedestrianDictionary.Add((RarityType)i, new List<PedestrianConstructor>());
        foreach (PedestrianConstructor pedestrian in WorldGenerator.Instance.constructors.pedestrianInfo.pedestrians)
            pedestrianDictionary[pedestrian.rarity].Add(pedestrian);
    }

    /// <summary>
    /// Cells are square and sized from the x extent alone: a width of 42.22 gives measurementUnit =
    /// 42.22 / 32 ≈ 1.319. The z extent is used only for the z origin.
    /// </summary>
    public void GenerateCity(float initialPosX, float initialPosZ, float gridColliderSizeX, float gridColliderSizeZ)
    {
        measurementUnit = gridColliderSizeX / gridSize;
        // Origins are the low corner, the centre minus half the extent: 0 - 42.22 / 2 = -21.11.
        gridXOrigin = initialPosX - gridColliderSizeX / 2;
        gridZOrigin = initialPosZ - gridColliderSizeZ / 2;
        PopulateGrid();
        PlaceWalls();
        initialized = true;
        Debug.Log("City Generated");
        // Handlers run after initialized is set and the grid is filled, so they can already query
        // free space.
        if (OnLevelLoaded != null)
            OnLevelLoaded();
    }

    /// <summary>
    /// Resets the counters and both grids, then places content in a fixed order. Buildings come
    /// first because props and foliage scale with buildingCount. Enemies come before pedestrians,
    /// so pedestrian placement finds the sub-cells enemies fill already taken.
    /// </summary>
    public void PopulateGrid()
    {
        currentPedestrianPopulation = 0;
        currentEnemyPopulation = 0;
        buildingCount = 0;
        CleanLogicalGrid();
        CleanLogicalSubGrid();
        UbicarEdificios();
        UbicarProps();
        UbicarFollaje();
        UbicarHazards();
        UbicarEnemigos();
        UbicarTranseuntes();
    }


    /// <summary>
    /// Keeps adding buildings until the share of blocked cells reaches minPercentageOccupied or no
    /// candidate type still fits. Each round picks a type by cumulative chances. A type whose
    /// square footprint fits nowhere is dropped from the candidate list for the rest of the call.
    /// </summary>
    private void UbicarEdificios()
    {
        ArrayList buildingsArray = new ArrayList(WorldGenerator.Instance.constructors.buildingInfo.buildings);
        while ((GetOccupiedPercentage() < WorldGenerator.Instance.constructors.buildingInfo.minPercentageOccupied) && buildingsArray.Count > 0)
        {
            bool placedBuilding = false;
            do
            {
                // Defaults to the first candidate. That default is used when the roll is not below
                // the sum of all remaining chances, for example after other types have been
                // removed.
                BuildingConstructor buildConstructor = (BuildingConstructor)buildingsArray[0];
                float percent = UnityEngine.Random.Range(0.0f, 1.0f);
                float acumChances = 0;
                // Weighted pick: with chances 0.5, 0.3 and 0.2 and a roll of 0.6, the running sum
                // first exceeds 0.6 at the second type (0.8), so that type is chosen.
                foreach (BuildingConstructor item in buildingsArray)
                {
                    acumChances += item.chances;
                    if (percent < acumChances)
                    {
                        buildConstructor = item;
                        break;
                    }
                }
                // Scans the whole grid from cell 0,0 to check that this footprint fits somewhere
                // before trying random positions. Because of that check, the random search below
                // eventually finds a spot.
                if (CanPlaceObjectInGrid(buildConstructor.size, 0, 0))
                {
                    while (!placedBuilding)
                    {
                        int sizeToPlace = buildConstructor.size;
                        int x = -1;
                        int z = -1;
                        // Starts from a random row and column and scans forward, and setting i and
                        // j to gridSize ends both loops at the first fit. Cells before the random
                        // start are skipped in a pass, so the enclosing while retries with new
                        // random starts until one fits.
                        for (int i = UnityEngine.Random.Range(0, gridSize); i < gridSize; i++)
                        {
                            for (int j = UnityEngine.Random.Range(0, gridSize); j < gridSize; j++)
                            {
                                if (CanPlaceSubgrid(i, j, sizeToPlace))
                                {
                                    x = i; z = j;
                                    i = gridSize; j = gridSize;
                                }
                            }
                        }
                        if (x != -1)
                        {
                            placedBuilding = true;
                            buildingCount++;
                            GameObject theBuilding = (GameObject)GameObject.Instantiate(buildConstructor.prefab);
                            theBuilding.transform.parent = gameObject.transform;
                            Vector3 position = new Vector3(0, 0, 0);
                            // Centres the prefab on its footprint. Cell x 3 with size 2 and unit
                            // 1.32 gives origin + 3.96 + 1.32.
                            position.x = gridXOrigin + x * measurementUnit + (sizeToPlace * measurementUnit) / 2;
                            position.z = gridZOrigin + z * measurementUnit + (sizeToPlace * measurementUnit) / 2;
                            position.y = 0;
                            theBuilding.transform.position = position;
                            theBuilding.tag = "Building";
                            // Rotates by a random multiple of 90 degrees, 0 to 270, because the
                            // integer Range upper bound 4 is exclusive.
                            theBuilding.transform.RotateAround(theBuilding.transform.position, Vector3.up, 90 * UnityEngine.Random.Range(0, 4));

                            GlobalStuff.AddAndAdjustMiniMapMarker(theBuilding, buildConstructor.miniMapMarker);
                            
                            // Marks the whole size by size footprint as blocked, so later
                            // placements and GetOccupiedPercentage count it.
                            for (int i = 0; i < sizeToPlace; i++)
                                for (int j = 0; j < sizeToPlace; j++)
                                    logicalGrid[x + i, z + j] = 1;
                        }
                    }
                }
                else
                    buildingsArray.Remove(buildConstructor);
            } while ((buildingsArray.Count > 0) && !placedBuilding);
        }

    }


    /// <summary>
    /// Places one prop for every buildingsPropsRatio buildings, counting building indexes from 0.
    /// With 10 buildings and a ratio of 3, it places at indexes 0, 3, 6 and 9, giving four props.
    /// It only tries while some cell is free, and each placement retries until PlacePropIfPossible
    /// succeeds.
    /// </summary>
    private void UbicarProps()
    {
        for (int i = 0; i < buildingCount; i++)
        {
            if (CanPlaceObjectInGrid(1, 0, 0))
            {
                if (i % WorldGenerator.Instance.constructors.propInfo.buildingsPropsRatio == 0)
                    while (!PlacePropIfPossible())
                    { }
            }
        }
    }

    /// <summary>
    /// Scans from a random cell for a free one, picks a prop by cumulative chances, places it
    /// inside that cell and blocks the cell. If the roll is not below the sum of chances, it moves
    /// on to the next free cell and rolls again. It returns false when the scan from its random
    /// start ends without placing, so callers loop.
    /// </summary>
    private bool PlacePropIfPossible()
    {
        int sizeToPlace = 1;
        for (int i = UnityEngine.Random.Range(0, gridSize); i < gridSize; i++)
        {
            for (int j = UnityEngine.Random.Range(0, gridSize); j < gridSize; j++)
            {
                if (CanPlaceSubgrid(i, j, sizeToPlace))
                {
                    float percent = UnityEngine.Random.Range(0.0f, 1.0f);
                    float acumChances = 0;
                    foreach (PropConstructor prop in WorldGenerator.Instance.constructors.propInfo.props)
                    {
                        acumChances += prop.chances;
                        if (percent < acumChances)
                        {
                            GameObject theProp = (GameObject)GameObject.Instantiate(prop.prefab);
                            theProp.transform.parent = gameObject.transform;
                            Vector3 position = new Vector3(0, 0, 0);
                            // The random offset keeps the prop's collider inside the cell: it
                            // ranges from half the collider's width to the unit minus half its
                            // width.
                            position.x = gridXOrigin + i * measurementUnit + UnityEngine.Random.Range(theProp.collider.bounds.size.x / 2, measurementUnit - theProp.collider.bounds.size.x / 2);
                            position.z = gridZOrigin + j * measurementUnit + UnityEngine.Random.Range(theProp.collider.bounds.size.z / 2, measurementUnit - theProp.collider.bounds.size.z / 2);
                            position.y = 0;
                            theProp.transform.position = position;
                            theProp.tag = "Prop";
                            theProp.transform.RotateAround(theProp.transform.position, Vector3.up, 90 * UnityEngine.Random.Range(0, 4));
                            // A prop blocks its whole cell in logicalGrid, the same way buildings
                            // do.
                            logicalGrid[i, j] = 1;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// For each building, while any cell is free, places foliageBuildingsRatio foliage objects.
    /// With 10 buildings and a ratio of 2, that gives up to 20.
    /// </summary>
    private void UbicarFollaje()
    {
        for (int i = 0; i < buildingCount; i++)
        {
            if (CanPlaceObjectInGrid(1, 0, 0))
            {
                for (int j = 0; j < WorldGenerator.Instance.constructors.foliageInfo.foliageBuildingsRatio; j++)
                    while (!PlaceFoliageIfPossible())
                    { }
            }
        }
    }

    /// <summary>
    /// Uses the same scan and weighted pick as props, but the object lands anywhere inside the free
    /// cell and no grid mark is set. Several foliage objects can share a cell, and later units can
    /// still spawn there.
    /// </summary>
    private bool PlaceFoliageIfPossible()
    {
        int sizeToPlace = 1;
        for (int i = UnityEngine.Random.Range(0, gridSize); i < gridSize; i++)
        {
            for (int j = UnityEngine.Random.Range(0, gridSize); j < gridSize; j++)
            {
                if (CanPlaceSubgrid(i, j, sizeToPlace))
                {
                    float percent = UnityEngine.Random.Range(0.0f, 1.0f);
                    float acumChances = 0;
                    foreach (FoliageConstructor foliage in WorldGenerator.Instance.constructors.foliageInfo.foliage)
                    {
                        acumChances += foliage.chances;
                        if (percent < acumChances)
                        {
                            GameObject theFoliage = (GameObject)GameObject.Instantiate(foliage.prefab);
                            theFoliage.transform.parent = gameObject.transform;
                            Vector3 position = new Vector3(0, 0, 0);
                            position.x = gridXOrigin + i * measurementUnit + UnityEngine.Random.Range(0.0f, measurementUnit);
                            position.z = gridZOrigin + j * measurementUnit + UnityEngine.Random.Range(0.0f, measurementUnit);
                            position.y = 0;
                            theFoliage.transform.position = position;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Places maxHazardCount hazards, each retried until a free cell and a matching roll are found.
    /// Hazards, like foliage, leave both grids unmarked.
    /// </summary>
    private void UbicarHazards()
    {
        for (int i = 0; i < WorldGenerator.Instance.constructors.hazardInfo.maxHazardCount; i++)
        {
            while (!PlaceHazardIfPossible())
            { }
        }
    }

    private bool PlaceHazardIfPossible()
    {
        int sizeToPlace = 1;
        for (int i = UnityEngine.Random.Range(0, gridSize); i < gridSize; i++)
        {
            for (int j = UnityEngine.Random.Range(0, gridSize); j < gridSize; j++)
            {
                if (CanPlaceSubgrid(i, j, sizeToPlace))
                {
                    float percent = UnityEngine.Random.Range(0.0f, 1.0f);
                    float acumChances = 0;
                    foreach (HazardConstructor hazard in WorldGenerator.Instance.constructors.hazardInfo.hazard)
                    {
                        acumChances += hazard.chances;
                        if (percent < acumChances)
                        {
                            GameObject theHazard = (GameObject)GameObject.Instantiate(hazard.prefab);
                            theHazard.transform.parent = gameObject.transform;
                            Vector3 position = new Vector3(0, 0, 0);
                            position.x = gridXOrigin + i * measurementUnit + UnityEngine.Random.Range(0.0f, measurementUnit);
                            position.z = gridZOrigin + j * measurementUnit + UnityEngine.Random.Range(0.0f, measurementUnit);
                            // A y of 0.001 sets the hazard just above the y = 0 plane that the
                            // other objects in this class are placed on.
                            position.y = 0.001f;
                            theHazard.transform.position = position;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds pedestrian groups until the count reaches maxPedestrianPopulation or no cell is free.
    /// The check happens only between groups, so one group can push the count past the maximum.
    /// </summary>
    private void UbicarTranseuntes()
    {
        while (currentPedestrianPopulation < WorldGenerator.Instance.constructors.pedestrianInfo.maxPedestrianPopulation && CanPlaceObjectInGrid(1, 0, 0))
        {
            while (!PlacePedestrianIfPossible())
            { }
        }
    }

    /// <summary>
    /// Takes the first free cell found from a random start and returns whatever
    /// PlacePedestrianSubGrid reports for it. It does not try further cells if all of that cell's
    /// sub-cells are taken.
    /// </summary>
    private bool PlacePedestrianIfPossible()
    {
        for (int i = UnityEngine.Random.Range(0, gridSize); i < gridSize; i++)
        {
            for (int j = UnityEngine.Random.Range(0, gridSize); j < gridSize; j++)
            {
                if (CanPlaceSubgrid(i, j, pedestrianSize))
                    return PlacePedestrianSubGrid(i, j);
            }
        }
        return false;
    }

    /// <summary>
    /// Finds the first free sub-cell in row order and spawns one group there. A rarity is rolled,
    /// and a unique roll switches to WorldGenerator's hero lists with a second roll. If the list
    /// for the rolled rarity is empty, it moves on to the next free sub-cell.
    /// </summary>
    private bool PlacePedestrianSubGrid(int x, int z)
    { 
        for (int i = 0; i < subGridSize; i++)
        {
            for (int j = 0; j < subGridSize; j++)
            {
                if (logicalSubGrid[x, z, i, j] == 0)
                {
                    float percent = UnityEngine.Random.Range(0.0f, 1.0f);
                    PedestrianConstructor chosenPedestrian = null;
                    List<PedestrianConstructor> chosenDictionary;

                    if (Rarity.GetRarityFromPercentage(percent) == RarityType.unique)
                    {
                        
                        percent = UnityEngine.Random.Range(0.0f, 1.0f);
                        // The second roll picks which rarity bucket of the hero lists to draw
                        // from.
                        chosenDictionary = WorldGenerator.Instance.heroesDictionary[Rarity.GetRarityFromPercentage(percent)];
                    }
                    else
                    {
                        chosenDictionary = pedestrianDictionary[Rarity.GetRarityFromPercentage(percent)];
                    }
                    if (chosenDictionary.Count > 0)
                    {
                        chosenPedestrian = chosenDictionary[UnityEngine.Random.Range(0, chosenDictionary.Count)];
                        // Group size runs from the lower bound up to amount inclusive, because the
                        // integer Range maximum is exclusive. For amount 4, RoundToInt(4 - 2) = 2
                        // and Min(1, 2) = 1, so the group has 1 to 4 members.
                        int pedestriansCount = UnityEngine.Random.Range(Mathf.Min(1, Mathf.RoundToInt(chosenPedestrian.amount - chosenPedestrian.amount / 2.0f)), chosenPedestrian.amount + 1);
                        for (int k = 0; k < pedestriansCount; k++)
                        {
                            int prefabIndex = UnityEngine.Random.Range(0, chosenPedestrian.prefabs.Length);
                            GameObject prefab = chosenPedestrian.prefabs[prefabIndex];
                            GameObject newPedestrian = (GameObject)GameObject.Instantiate(prefab);
                            newPedestrian.transform.parent = gameObject.transform;
                            // Copies the prefab's rotation as both world and local rotation under
                            // this object, then copies its scale.
                            newPedestrian.transform.rotation = prefab.transform.rotation;
                            newPedestrian.transform.localRotation = prefab.transform.rotation;
                            newPedestrian.transform.localScale = prefab.transform.localScale;
                            newPedestrian.rigidbody.velocity = Vector3.zero;
                            Vector3 position = new Vector3(0, 0, 0);
                            // Each member goes to a random point inside the chosen sub-cell. With
                            // unit 1.32 and subGridSize 2, sub-cell i = 1 spans 0.66 to 1.32 past
                            // the cell's low edge.
                            position.x = gridXOrigin + x * measurementUnit + measurementUnit / subGridSize * i + UnityEngine.Random.Range(0.0f, measurementUnit / subGridSize);
                            position.z = gridZOrigin + z * measurementUnit + measurementUnit / subGridSize * j + UnityEngine.Random.Range(0.0f, measurementUnit / subGridSize);
                            position.y = 0;
                            newPedestrian.transform.position = position;
                            // All members of the group go into this one sub-cell.
                            logicalSubGrid[x, z, i, j] = 1;
                            newPedestrian.tag = "Pedestrian";

                            Actor actorPipe = newPedestrian.GetComponent<Actor>();
                            // Every pedestrian gets a newly added Wandering component as its AI
                            // behaviour.
                            actorPipe.aiBehaviour = newPedestrian.AddComponent<Wandering>();

                            // Unit types above 9 are handled as heroes. The constructor is removed
                            // from the hero list of its own rarity so it can no longer be drawn
                            // from there, and the unit gets a Hero name prefix and the hero
                            // minimap marker.
                            if ((int)chosenPedestrian.type > 9)
                            {
                                WorldGenerator.Instance.heroesDictionary[chosenPedestrian.rarity].Remove(chosenPedestrian);
                                newPedestrian.name = "Hero" + UnitStatsManager.GetUnitStats(chosenPedestrian.type).name;
                                GlobalStuff.AddAndAdjustMiniMapMarker(newPedestrian, GameManager.Instance.prefabs.minimap.unitHero);
                            }
                            else
                            {
                                newPedestrian.name = UnitStatsManager.GetUnitStats(chosenPedestrian.type).name;
                                GlobalStuff.AddAndAdjustMiniMapMarker(newPedestrian, GameManager.Instance.prefabs.minimap.unitMobless);
                            }

                            // Activation of the unit lowers the live pedestrian count through
                            // PedestrianCoopted, which lets SpawnPedestrians refill.
                            actorPipe.unit.OnActivate += new ActorEventHandler(PedestrianCoopted);
                            actorPipe.unit.prefabIndex = prefabIndex;
                            currentPedestrianPopulation++;
                        }
                        // Returns true after one group, however many members it had.
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds enemy groups until maxEnemyPopulation is reached or no cell is free. As with
    /// pedestrians, one group can overshoot the maximum.
    /// </summary>
    private void UbicarEnemigos()
    {
        while (currentEnemyPopulation < WorldGenerator.Instance.constructors.enemyInfo.maxEnemyPopulation && CanPlaceObjectInGrid(1, 0, 0))
        {
            while (!PlaceEnemyIfPossible())
            { }
        }
    }

    /// <summary>
    /// Picks a free cell from a random start and an enemy type by cumulative chances, then spawns
    /// amount copies there. It fills all four sub-cells, so pedestrians cannot spawn in that cell.
    /// Enemies leave logicalGrid unmarked, so later enemy placement can still choose the same cell.
    /// </summary>
    private bool PlaceEnemyIfPossible()
    {
        for (int i = UnityEngine.Random.Range(0, gridSize); i < gridSize; i++)
        {
            for (int j = UnityEngine.Random.Range(0, gridSize); j < gridSize; j++)
            {
                if (CanPlaceSubgrid(i, j, enemySize))
                {
                    float percent = UnityEngine.Random.Range(0.0f, 1.0f);
                    float acumChances = 0;
                    EnemyConstructor enemy = null;
                    foreach (EnemyConstructor item in WorldGenerator.Instance.constructors.enemyInfo.enemies)
                    {
                        acumChances += item.chances;
                        if (percent < acumChances)
                        {
                            enemy = item;
                            for (int m = 0; m < enemy.amount; m++)
                            {
                                GameObject prefab = enemy.prefabs[UnityEngine.Random.Range(0, enemy.prefabs.Length)];
                                GameObject newEnemy = (GameObject)GameObject.Instantiate(prefab);
                                newEnemy.transform.parent = gameObject.transform;
                                newEnemy.transform.rotation = prefab.transform.rotation;
                                newEnemy.transform.localRotation = prefab.transform.rotation;
                                newEnemy.transform.localScale = prefab.transform.localScale;
                                Vector3 position = new Vector3(0, 0, 0);
                                position.x = gridXOrigin + i * measurementUnit + UnityEngine.Random.Range(0.0f, measurementUnit);
                                position.z = gridZOrigin + j * measurementUnit + UnityEngine.Random.Range(0.0f, measurementUnit);
                                position.y = 0;
                                newEnemy.transform.position = position;
                                newEnemy.tag = "Enemy";
                                // Tags each direct child as Enemy as well; deeper descendants keep
                                // their tags.
                                foreach (Transform neweeeTag in newEnemy.transform)
                                    neweeeTag.gameObject.tag = "Enemy";
                                Actor actorPipe = newEnemy.GetComponent<Actor>();
                                // Death of the unit lowers the live enemy count through EnemyDied,
                                // which lets SpawnEnemies refill.
                                actorPipe.unit.OnDeath += new ActorEventHandler(EnemyDied);
                                GlobalStuff.AddAndAdjustMiniMapMarker(newEnemy, GameManager.Instance.prefabs.minimap.enemy);

                                for (int k = 0; k < subGridSize; k++)
                                    for (int l = 0; l < subGridSize; l++)
                                        logicalSubGrid[i, j, k, l] = 1;

                                currentEnemyPopulation++;
                            }
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    private void EnemyDied(Actor enemyGameObject)
    {
        currentEnemyPopulation--;
    }

    private void PedestrianCoopted(Actor enemyGameObject)
    {
        currentPedestrianPopulation--;
    }

    /// <summary>
    /// Fraction of cells blocked in logicalGrid, from 0 to 1: 256 blocked cells out of 1024 gives
    /// 0.25. Keeping count as a float stops the division from truncating.
    /// </summary>
    private float GetOccupiedPercentage()
    {
        float count = 0;
        for (int i = 0; i < gridSize; i++)
            for (int j = 0; j < gridSize; j++)
                if (logicalGrid[i, j] == 1)
                    count++;
        return count / (gridSize * gridSize);
    }

    private void CleanLogicalGrid()
    {
        for (int i = 0; i < gridSize; i++)
            for (int j = 0; j < gridSize; j++)
                logicalGrid[i, j] = 0;
    }

    /// <summary>
    /// Clears all 32 × 32 × 2 × 2 = 4096 sub-cell marks.
    /// </summary>
    private void CleanLogicalSubGrid()
    {
        for (int i = 0; i < gridSize; i++)
            for (int j = 0; j < gridSize; j++)
                for (int k = 0; k < subGridSize; k++)
                    for (int l = 0; l < subGridSize; l++)
                        logicalSubGrid[i, j, k, l] = 0;
    }

    /// <summary>
    /// Scans from startX, startY to the far corner and returns true at the first cell where a size
    /// by size square fits. Callers pass 0, 0, so it answers whether the footprint fits anywhere.
    /// Only logicalGrid is checked, so free sub-cells are not required.
    /// </summary>
    private bool CanPlaceObjectInGrid(int sizeToPlace, int startX, int startY)
    {
        // return true if the allocated size to place is free to assign
        for (int i = startX; i < gridSize; i++)
            for (int j = startY; j < gridSize; j++)
                if (CanPlaceSubgrid(i, j, sizeToPlace))
                    return true;
        return false;
    }

    /// <summary>
    /// x and z are the low corner of a square footprint. The check fails if the square would run
    /// past the grid: x 31 with size 2 reaches 33, which is more than 32. It also fails if any
    /// covered cell is blocked. Sub-cell marks are ignored.
    /// </summary>
    private bool CanPlaceSubgrid(int x, int z, int sizeToPlace)
    {
        if ((x + sizeToPlace > gridSize) || (z + sizeToPlace > gridSize))
            return false;
        for (int i = 0; i < sizeToPlace; i++)
            for (int j = 0; j < sizeToPlace; j++)
            {
                if (logicalGrid[x + i, z + j] == 1)
                    return false;
            }
        return true;
    }

    /// <summary>
    /// For each side i from 0 to 3, places gridSize / wallSize pieces along it and rotates each by
    /// 90 * i degrees. Positions use the wall's collider bounds taken before rotation, so for sides
    /// 1 and 3 the x and z sizes trade places in the offsets.
    /// </summary>
    private void PlaceWalls()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < gridSize / wallSize; j++)
            {
                GameObject theWall = (GameObject)GameObject.Instantiate(GameManager.Instance.prefabs.wall);
                GlobalStuff.AddAndAdjustMiniMapMarker(theWall, GameManager.Instance.prefabs.minimap.wall32x1);
                theWall.transform.parent = gameObject.transform;
                Vector3 position = new Vector3(0, 0, 0);
                float posX, posZ;
                // Side 0 runs along the low-z edge, side 1 along the high-x edge, side 2 along the
                // high-z edge and side 3 along the low-x edge. Each is pushed half its depth
                // outside the grid.
                if (i == 0)
                {
                    posX = j;
                    posZ = 0;
                    position.x = gridXOrigin + posX * wallSize * measurementUnit + theWall.collider.bounds.size.x / 2;
                    position.z = gridZOrigin + posZ * measurementUnit - theWall.collider.bounds.size.z / 2;
                }
                else if (i == 1)
                {
                    posX = gridSize;
                    posZ = j;
                    position.x = gridXOrigin + posX * measurementUnit + theWall.collider.bounds.size.z / 2;
                    position.z = gridZOrigin + posZ * wallSize * measurementUnit + theWall.collider.bounds.size.x / 2;
                }
                else if (i == 2)
                {
                    posX = j;
                    posZ = gridSize;
                    position.x = gridXOrigin + posX * wallSize * measurementUnit + theWall.collider.bounds.size.x / 2;
                    position.z = gridZOrigin + posZ * measurementUnit + theWall.collider.bounds.size.z / 2;
                }
                else if (i == 3)
                {
                    posX = 0;
                    posZ = j;
                    position.x = gridXOrigin + posX * measurementUnit - theWall.collider.bounds.size.z / 2;
                    position.z = gridZOrigin + posZ * wallSize * measurementUnit + theWall.collider.bounds.size.x / 2;
                }
                position.y = 0;
                theWall.transform.position = position;
                // Tagged Building, so NotifyGridPositionEntrance's overlap test picks up walls as
                // well.
                theWall.tag = "Building";
                theWall.transform.RotateAround(theWall.transform.position, Vector3.up, 90 * i);
            }
        }
    }
    
	/// <summary>
	/// Runs for the object's lifetime. Every 3 to 5 seconds, if generation is done, the count is
	/// below the maximum and some cell is free, it adds one enemy group, retrying until placement
	/// succeeds.
	/// </summary>
	IEnumerator SpawnEnemies()
    {
        while (true)
        {
            if (initialized && currentEnemyPopulation < WorldGenerator.Instance.constructors.enemyInfo.maxEnemyPopulation && CanPlaceObjectInGrid(1, 0, 0))
                do { } while (!PlaceEnemyIfPossible());
            float waitTime = Random.Range(minWaitTimeEnemySpawn, maxWaitTimeEnemySpawn);
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Tries at most one group per tick and, unlike the enemy loop, does not retry when the attempt
    /// fails.
    /// </summary>
    IEnumerator SpawnPedestrians()
    {
        while (true)
        {
            if (initialized && currentPedestrianPopulation < WorldGenerator.Instance.constructors.pedestrianInfo.maxPedestrianPopulation && CanPlaceObjectInGrid(1, 0, 0))
                PlacePedestrianIfPossible();
            // Scales the wait from 0.1 at zero population up to 1.0 at the maximum. With a maximum
            // of 20 and 10 alive, 0.9 / 20 * 10 + 0.1 = 0.55, so a 3 to 5 second draw becomes 1.65
            // to 2.75 seconds.
            float populationFactor = 0.9f / WorldGenerator.Instance.constructors.pedestrianInfo.maxPedestrianPopulation * currentPedestrianPopulation + 0.1f;
            float waitTime = Random.Range(minWaitTimePedestrianSpawn, maxWaitTimePedestrianSpawn) * populationFactor;
            yield return new WaitForSeconds(waitTime);
        }
    }
    /// <summary>
    /// Walks an outward square spiral from the cell containing point: right and forward stepCount
    /// times, then the step grows, then left and back, then it grows again. The starting cell
    /// itself is never tested. The first visited cell with no block and a free sub-cell gives a
    /// random point in that sub-cell.
    /// </summary>
    public Vector3 GetClosestFreeSpace(Vector3 point)
    {
        Vector3 newPoint = Vector3.zero;

        // Floor gives the cell index even for points past the origin's side. With origin -21.11
        // and unit 1.319, x = 5 gives floor(26.11 / 1.319) = 19.
        float rX = Mathf.Floor((point.x - gridXOrigin) / measurementUnit);
        float rZ = Mathf.Floor((point.z - gridZOrigin) / measurementUnit);

        // Fallback result if the spiral finds nothing: the starting cell's corner, with y left at
        // 0.
        newPoint.x = gridXOrigin + rX * measurementUnit;
        newPoint.z = gridZOrigin + rZ * measurementUnit;

        int stepCount = 1;
        int posX = (int)rX;
        int posZ = (int)rZ;
        bool done = true;
        do
        {
            // done resets for each ring and stays true only if no step of the ring lands inside
            // the checked bounds. That ends the search once the spiral has left the grid entirely.
            done = true;
            //Right
            for (int i = 0; i < stepCount; i++)
            {
                posX++;
                if (posX > 0 && posZ > 0 && posX < gridSize && posZ < gridSize)
                {
                    done = false;
                    if (GetClosestSubGridSpace(posX, posZ, ref newPoint))
                        return newPoint;
                }
            }

            //Forward
            for (int i = 0; i < stepCount; i++)
            {
                posZ++;
                if (posZ > 0 && posX > 0 && posX < gridSize && posZ < gridSize)
                {
                    done = false;
                    if (GetClosestSubGridSpace(posX, posZ, ref newPoint))
                        return newPoint;
                }
            }

            stepCount++;
            //Left
            for (int i = 0; i < stepCount; i++)
            {
                posX--;
                if (posX > 0 && posZ > 0 && posX < gridSize && posZ < gridSize)
                {
                    done = false;
                    if (GetClosestSubGridSpace(posX, posZ, ref newPoint))
                        return newPoint;
                }
            }

            //Back
            for (int i = 0; i < stepCount; i++)
            {
                posZ--;
                if (posX > 0 && posZ > 0 && posX < gridSize && posZ < gridSize)
                {
                    done = false;
                    if (GetClosestSubGridSpace(posX, posZ, ref newPoint))
                        return newPoint;
                }
            }

            stepCount++;
        } while (!done);

        return newPoint;
    }

    /// <summary>
    /// Succeeds only for a cell with no building or prop. It then takes the first free sub-cell in
    /// row order and writes a random point inside it into returnPos, leaving y unchanged.
    /// </summary>
    private bool GetClosestSubGridSpace(int posX, int posZ, ref Vector3 returnPos)
    {
        if (logicalGrid[posX, posZ] == 0)
        {
            for (int i = 0; i < subGridSize; i++)
            {
                for (int j = 0; j < subGridSize; j++)
                {
                    if (logicalSubGrid[posX, posZ, i, j] == 0)
                    {
                        returnPos.x = gridXOrigin + posX * measurementUnit + measurementUnit / subGridSize * i + UnityEngine.Random.Range(0.0f, measurementUnit / subGridSize);
                        returnPos.z = gridZOrigin + posZ * measurementUnit + measurementUnit / subGridSize * j + UnityEngine.Random.Range(0.0f, measurementUnit / subGridSize);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public Vector3 GetRandomFreeSpace()
    {
        // Picks a uniform random world point over the grid area and snaps it to a nearby free
        // spot. The result depends on GenerateCity having set the origin and unit.
        Vector3 point = new Vector3(UnityEngine.Random.Range(gridXOrigin, gridXOrigin + measurementUnit * gridSize), 0, UnityEngine.Random.Range(gridZOrigin, gridZOrigin + measurementUnit * gridSize));
        return GetClosestFreeSpace(point);
    }

    public Vector2 GetGridLocationFromPosition(Vector3 position)
    {
        // Rounds to the nearest cell corner rather than flooring, so a point past a cell's middle
        // maps to the next index. An offset of 2.0 with unit 1.32 gives RoundToInt(1.52) = 2.
        return new Vector2(Mathf.RoundToInt((position.x - gridXOrigin)/measurementUnit), Mathf.RoundToInt((position.z - gridZOrigin) / measurementUnit));
    }

    public Vector3 GetPositionFromGridLocation(Vector2 position)
    {
        return new Vector3(gridXOrigin + position.x * measurementUnit, gridZOrigin + position.y * measurementUnit);
    }

    public Vector3 GetPositionCenterFromGridLocation(Vector2 position)
    {
        // Centre of a cell at ground level: the corner plus half a unit on x and z.
        return new Vector3(gridXOrigin + position.x * measurementUnit + measurementUnit / 2, 0, gridZOrigin + position.y * measurementUnit + measurementUnit / 2);
    }

    public List<Building> NotifyGridPositionEntrance(Players player, Vector2 newPosition)
    {
        List<Building> buildings = new List<Building>();
        // Collects the Building component of every collider tagged Building within one cell width
        // of the given cell's centre.
        Collider[] hitColliders = Physics.OverlapSphere(GetPositionCenterFromGridLocation(newPosition), measurementUnit * 1);
        foreach (Collider col in hitColliders)
            if (col.gameObject.tag == "Building")
                buildings.Add(col.gameObject.GetComponent<Building>());
        return buildings;
    }
}
