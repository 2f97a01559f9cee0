using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Pathfinding;

/// <summary>
/// Contructors. Like Prop constructors, store references to prop prefabs for each biome.
/// </summary>
[Serializable]
public class Constructors
{
	public BuildingDictionary buildingDictionary;
	public PropDictionary propDictionary;
	public EnemyDictionary enemyDictionary;
	public HazardDictionary hazardDictionary;
  public RoadDictionary roadDictionary;
  public FoliageDictionary foliageDictionary;
	public MarketDictionary marketDictionary;	
	public PedestrianInfo pedestrianInfo;
	public ItemInfo itemInfo;
    public FoliageInfo foliageInfo;
	public PropInfo propInfo;
};

public class WorldGenerator : Singleton<WorldGenerator> 
{	
	public Constructors 			constructors;
  public GameObject[] 			pandorasSpawnedEnemiesPerLevel;    
  public Dictionary<UnitTypes, GameObject> heroConstructorDictionary;
	
	public int randomSeed;
    private bool scanTutorial;
	
	void Awake()
	{		
		StartCoroutine(GenerateWorld());	
	}	
	
	IEnumerator GenerateWorld()
	{
		// Later steps use GameManager.instance (its AstarPath and obstaclesLayer), so wait frame
		// by frame until it exists.
		do
		{
			yield return null;
		}
		while(GameManager.instance == null);
		
		heroConstructorDictionary = new Dictionary<UnitTypes, GameObject>();
		
		foreach(GameObject heroContructor in constructors.pedestrianInfo.heroes)
		{
			// Dictionary.Add throws on a repeated key, so each hero prefab needs a Unit with a
			// distinct unitClass.
			heroConstructorDictionary.Add(heroContructor.GetComponent<Unit>().unitClass, heroContructor);
		}
		
		if(AstarPath.activeInstance)
		{
			//Deletes A* path instance that was already in the scene and adds a new one. This is necessary for A* to properly calculate a newly generated set of tiles/colliders as obstacles.
			//If this isn't done than the mobless will sometimes think there isn't a path even though there is. 
			Radical.RemoveComponent(GameManager.instance.gameObject, typeof(AstarPath));
			GameManager.instance.gameObject.AddComponent<AstarPath>();
            yield return null;
		}
		

		//Controls the random elements of the level generation like mobs and props
		randomSeed = (int)DateTime.Now.Ticks;
		// The cast keeps only the low 32 bits of the tick count, so the seed may be negative.
		UnityEngine.Random.seed = randomSeed;

		//keeps all my floor tiles organized
		GameObject groundHolder = new GameObject();
		groundHolder.name = "GroundHolder";
		groundHolder.transform.position = Vector3.zero;
	
		//let's do a level generation! probably the most informative part of this whole project
		Singleton<LevelGenerator>.Instance.Initialize();	
			
		//levelCount is set in the inspector...
		if(Singleton<LevelGenerator>.Instance.levelCount > 0)
		{	
			
			//make holders for all my levels and plateaus
			for(int i = 0; i < Singleton<LevelGenerator>.Instance.levelCount; i++)
			{
				GameObject levelHolder = new GameObject("LevelHolder" + i);
				levelHolder.transform.position = Vector3.zero;
				
				//makes a level holder script to hold the levels
				levelHolder.AddComponent<LevelHolder>();
				
				GameObject plateauHolder = new GameObject();
				plateauHolder.name = "PlateauHolder" + i;
				plateauHolder.transform.position = Vector3.zero;
			}
			
			//start point for the generation
			Vector3 startPoint = new Vector3(0f,0f,0f);
			
			//the start point is where we're going to be on a level by level basis for chunk generation and stuff
			Vector3 currentPos = startPoint;
			
			//direction of the last level we generated
			Vector3 lastDir = Vector3.zero;
			
			//direction of the next level to the current level - initialize
			Vector3 nextLevelDir = Vector3.zero;
			
			//keeps track of the directions of each level
			var dirList = new List<Vector3>();

			//this matrix keeps track of the levels. once we know a level is populated in a position, we won't populate the same position with a new level.
			
			//this is the start position of the matrix. it will require some translation later on.
			int matrixStartX = Singleton<LevelGenerator>.Instance.levelCount;
			int matrixStartZ = Singleton<LevelGenerator>.Instance.levelCount;
			
			// The grid is 2*levelCount cells per side and the walk starts in the centre. At most
			// levelCount-1 moves are non-zero, so indices stay in range. For example, levelCount 5
			// gives a 10x10 grid, a start of (5,5) and reachable indices 1..9.
			int[,] worldMatrix = new int[Singleton<LevelGenerator>.Instance.levelCount*2,Singleton<LevelGenerator>.Instance.levelCount*2];
			
			//reset the world matrix 
			for(int i = 0; i < Singleton<LevelGenerator>.Instance.levelCount*2; i++)
			{
				for(int j = 0; j < Singleton<LevelGenerator>.Instance.levelCount*2; j++)
				{
					worldMatrix[i,j] = 0;
				}
			}
			
			//put the very first level into the matrix
			worldMatrix[matrixStartX,matrixStartZ] = 1;
			
			bool isDirValid = false;
			
			// Build all directions, starting again from a cleared matrix whenever one level cannot
			// find a free neighbour.
			do
			{
				isDirValid = true;
				
				//here we're figuring out what direction we're going to go
				int dirSafeCount = 0;
				
				//start from the middle of the matrix
				matrixStartX = Singleton<LevelGenerator>.Instance.levelCount;
				matrixStartZ = Singleton<LevelGenerator>.Instance.levelCount;
				
				//start at the last level (Singleton<LevelGenerator>.Instance.levelCount-1) and go down to 0 which is the first level and the very first direction we don't care about
				for(int i = Singleton<LevelGenerator>.Instance.levelCount-1; i >=0 && isDirValid; i--)
				{
					//remember, the last level always has a 0 direction because we're going to build the exit to the next set of levels
					if(Singleton<LevelGenerator>.Instance.levelCount > 0 && i == Singleton<LevelGenerator>.Instance.levelCount-1)
					{
						// This zero step re-marks the centre cell, which a restart clears.
						nextLevelDir = Vector3.zero;
					}
					else if(Singleton<LevelGenerator>.Instance.levelCount > 1 && i == Singleton<LevelGenerator>.Instance.levelCount-2)
					{
						//the level before the last level needs to lead to the boss arena
						Vector3 bossDir = Singleton<LevelGenerator>.Instance.GetBossDir(i);
						nextLevelDir = bossDir;
					}
					else if(Singleton<LevelGenerator>.Instance.levelCount > 2 && i == Singleton<LevelGenerator>.Instance.levelCount-3)
					{
						//we need to set this level up in context of the boss arena
						Vector3 bossDir = Singleton<LevelGenerator>.Instance.GetBossDir(i);
						
						//reset the check count for 50 exits
						dirSafeCount = 0;
						
						do
						{
							nextLevelDir = Vector3.zero;
							//random chace of either an x or z direction
							if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
							{
								// Yields -1, 0 or 1 on one axis only. A 0 draw is rejected below
								// and still uses up one of the 50 tries.
								nextLevelDir.x = UnityEngine.Random.Range(-1, 2); //Random.Range is exclusive of max so we need to add 1
							}
							else
							{
								nextLevelDir.z = UnityEngine.Random.Range(-1, 2);
							}
							
							dirSafeCount++;
							
							//we need a different check here
							//this level cannot go in the opposite direction of the boss or itself (0,0,0)
							if(nextLevelDir != Vector3.zero && worldMatrix[matrixStartX + (int)nextLevelDir.x, matrixStartZ + (int)nextLevelDir.z] != 1 && nextLevelDir != bossDir*-1.0f)
							{							
								break;
							} 
						}
						while(dirSafeCount < 50);
					}
					else
					{
						dirSafeCount = 0;
						
						do
						{
							nextLevelDir = Vector3.zero;
							//random chace of either an x or z direction
							if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
							{
								nextLevelDir.x = UnityEngine.Random.Range(-1, 2); //Random.Range is exclusive of max so we need to add 1
							}
							else
							{
								nextLevelDir.z = UnityEngine.Random.Range(-1, 2);
							}
							
							dirSafeCount++;
							
							//we need to see if this direction is valid compared to the current level status in this context
							if(nextLevelDir != Vector3.zero && worldMatrix[matrixStartX + (int)nextLevelDir.x, matrixStartZ + (int)nextLevelDir.z] != 1)
							{							
								break;
							} 
						}
						while(dirSafeCount < 50);
					}
					
					//add direction to the list
					lastDir = nextLevelDir; //this doesn't really matter because it will only apply to the boss level. 
					
					//we need to always increment the matrix positions. it doesn't matter if the direction is (0,0,0) because a level would still be populated there
					matrixStartX += (int)nextLevelDir.x;
					matrixStartZ += (int)nextLevelDir.z;
					
					//this will be the finally direction generated for the matrix. it will pass in the test condition for the first while statement because it is not (0,0,0)
					worldMatrix[matrixStartX, matrixStartZ] = 1;
					
					dirList.Add(nextLevelDir);

					//do the check for the 50...
					if(dirSafeCount >= 50)
					{
						isDirValid = false;
						
						//reset the world matrix 
						dirList.Clear();
						for(int x = 0; x < Singleton<LevelGenerator>.Instance.levelCount*2; x++)
						{
							for(int z = 0; z < Singleton<LevelGenerator>.Instance.levelCount*2; z++)
							{
								worldMatrix[x,z] = 0;
							}
						}
					}
				}
			}
			while(!isDirValid);
			
			//make sure to reverse the list so the directions line up with the correct levels
			dirList.Reverse();
			
			//reset last dir for the first level generation
			lastDir = Vector3.zero;
			for(int currentLevelIndex = 0; currentLevelIndex < Singleton<LevelGenerator>.Instance.levelCount; currentLevelIndex++)
			{
				//check to see if it is the last level and generate the boss arena if it is
				if(Singleton<LevelGenerator>.Instance.levelCount > 0 && currentLevelIndex == Singleton<LevelGenerator>.Instance.levelCount-1)
				{	
					// Only the final level is generated as the boss arena.
					Singleton<LevelGenerator>.Instance.GenerateLevel(currentPos, true, currentLevelIndex, dirList[currentLevelIndex], lastDir);
				}
				else
				{
					Singleton<LevelGenerator>.Instance.GenerateLevel(currentPos, false, currentLevelIndex, dirList[currentLevelIndex], lastDir);
				}

				//now to populate the level with pedestrians - the populate level code should cover the boss arena level generation as well
				int pedestrianCount = UnityEngine.Random.Range(Singleton<LevelGenerator>.Instance.minPedestrianPerLevel[currentLevelIndex], Singleton<LevelGenerator>.Instance.maxPedestrianPerLevel[currentLevelIndex]+1);
				Singleton<LevelGenerator>.Instance.PopulateLevel(pedestrianCount, currentPos, currentLevelIndex);
				
				//create a new pathfinding grid for this level

				GridGraph newGridGraph = AstarPath.activeInstance.astarData.AddGraph(typeof(GridGraph)) as GridGraph;
				newGridGraph.Width = 26;  //#BUTCHERED THE GRIDSIZE
				newGridGraph.Depth = 26;
				newGridGraph.center = currentPos + new Vector3(0.0f, -0.1f, 0.0f); //incorporates the ground layer with the new grid graph.
				newGridGraph.name = "GridGraph" + currentLevelIndex;
				newGridGraph.collision.type = ColliderType.Sphere;
				newGridGraph.collision.mask = GameManager.instance.obstaclesLayer;
				newGridGraph.collision.heightCheck = false; //deactivate the height so that it will include the ground tile - super essential
				newGridGraph.UpdateSizeFromWidthDepth();
				
				//It's very important to activate the level we want and deactivate the other levels
				//We activate only the first level. We're going to always do it this way!
				if(currentLevelIndex > 0)
				{
					//deactivate all the levels except the first one
					Singleton<LevelGenerator>.Instance.SetPlacedChuksActive(currentLevelIndex, false);
				}

				//this modifies the current position by the different directions
				currentPos += (36.0f * dirList[currentLevelIndex]);
				
				lastDir = dirList[currentLevelIndex];
				
				//wait a frame before we do the next level
				yield return null;
			}
			
			//for some reason, the hero's aren't colliding properly BUT I fixed it by making sure Scan() is called after all the objects are instantiated and everything is set up!
			AstarPath.activeInstance.Scan();
		}

		//LEVELCOUNT = 0 - in other words, this is the tutorial
		else
		{
			PropInstantiator[] allPropInstantiator = (PropInstantiator[])FindObjectsOfType(typeof(PropInstantiator));
			for (int i = 0; i < allPropInstantiator.Length; i++)
			{
				allPropInstantiator[i].Instantiate();
			}
			
			BuildingInstantiator[] allBuildingInstantiator = (BuildingInstantiator[])FindObjectsOfType(typeof(BuildingInstantiator));
			for (int i = 0; i < allBuildingInstantiator.Length; i++)
			{
				allBuildingInstantiator[i].Instantiate();
			}
			
			// The tutorial graph is added and scanned only after the quest delay below.
			scanTutorial = true;

			Singleton<QuestManager>.Instance.AddDefeatEnemiesQuest(1);
		}
/////////////////////////////////////////////////////////
		
		//make sure we wait before we set quests
		yield return new WaitForSeconds(3.0f);
		Singleton<QuestManager>.Instance.SetCurrentQuest();
        if(scanTutorial)
        {
            GridGraph newGridGraph = AstarPath.activeInstance.astarData.AddGraph(typeof(GridGraph)) as GridGraph;
            newGridGraph.Width = 26;  //#BUTCHERED THE GRIDSIZE
            newGridGraph.Depth = 26;
            // Uses a fixed centre, since no level positions are generated for the tutorial.
            newGridGraph.center = new Vector3(36.0f, -0.1f, 0.0f); //incorporates the ground layer with the new grid graph.
            newGridGraph.name = "GridGraphTutorial";
            newGridGraph.collision.type = ColliderType.Sphere;
            newGridGraph.collision.mask = GameManager.instance.obstaclesLayer;
            newGridGraph.collision.heightCheck = false; //deactivate the height so that it will include the ground tile - super essential
            newGridGraph.UpdateSizeFromWidthDepth();
            AstarPath.activeInstance.Scan();
        }
        
        
	}//end of generate world
	
	//we need a way to get the next level
	public GameObject GetLevelExit(int levelIndex)
	{
        // Relies on the name given to each holder when it is created. GameObject.Find returns only
        // active objects, and a missing holder or LevelTrigger makes this throw.
        GameObject levelHolder = GameObject.Find("LevelHolder" + levelIndex);
        return levelHolder.GetComponent<LevelHolder>().levelExit.GetComponentInChildren<LevelTrigger>().gameObject;
	}
}
