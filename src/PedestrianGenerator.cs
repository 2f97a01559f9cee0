using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// The PedestrianInfo stuff is just for declaring how many pedestrians there are in the game an how many of what type.
/// This object is what actually spawns and manages your pedestrians, and controls the max concurrent.
/// </summary>
public class PedestrianGenerator : MonoBehaviour 
{
		public PedestrianInfo 	pedestrianInfo;
		public UnitTypes 		type = UnitTypes.RandomType;			//different types provide different types of pedestrians, random = completely random
		public int 				maxConcurrentPopulation;				//amount of pedestrians present at any given time
		public int 				maxPopulation;							//total amount of pedestrians this generator will spawn
		public float 			generationWaitTime;						//time between spawning new pedestrians (if max concurrent hasn't been reached yet)
		private int				totalPopulation;						//will be incremented until max total population has been reached; then nothing will get spawned
		private int				currentPopulation;						//will go up and down
		private GameObject pedestrianHolder;
	
	
		void Start()
		{
				pedestrianHolder = GameObject.Find("PedestrianHolder");
				if(pedestrianHolder == null)
		 		{
						pedestrianHolder = new GameObject("PedestrianHolder");
						pedestrianHolder.transform.position = Vector3.zero;
				}
				StartCoroutine(GeneratePedestrians());
		}
	
		/// <summary>
		/// Runs for the generator's lifetime. Every generationWaitTime seconds it spawns at most
		/// one pedestrian, and only while both caps allow it.
		/// </summary>
		IEnumerator GeneratePedestrians()
		{
				while(true)
				{
						if(currentPopulation < maxConcurrentPopulation && totalPopulation < maxPopulation)
						{
								PedestrianConstructor pedestrianConstructor = null;
								if(type == UnitTypes.RandomType)
								{
										// Random type picks any constructor with equal odds.
										pedestrianConstructor = pedestrianInfo.pedestrians[Random.Range(0, pedestrianInfo.pedestrians.Length)];
								}
								else
								{
										// The first constructor whose type matches is used, so one
										// must exist for the prefab lookup below.
										foreach(PedestrianConstructor constructor in pedestrianInfo.pedestrians)
										{
												if(constructor.type == type)
												{
														pedestrianConstructor = constructor;
														break;
												}
										}
								}
								GameObject[] prefabs = pedestrianConstructor.prefabs;
								GameObject pedestrianToInstantiate = prefabs[Random.Range(0, prefabs.Length)];
								GameObject newPedestrian = (GameObject) Instantiate(pedestrianToInstantiate);
								newPedestrian.transform.rotation = pedestrianToInstantiate.transform.rotation;
								newPedestrian.transform.localRotation = pedestrianToInstantiate.transform.rotation;
								newPedestrian.transform.localScale = pedestrianToInstantiate.transform.localScale;
								newPedestrian.transform.parent = pedestrianHolder.transform;
								newPedestrian.rigidbody.velocity = Vector3.zero;
								Actor newPedestrianActor = newPedestrian.gameObject.GetComponent<Actor>();
								newPedestrian.transform.position = transform.position;
								// Coopting frees a concurrent slot but never returns a total one,
								// so no more than maxPopulation pedestrians ever spawn.
								newPedestrianActor.unit.OnActivate += new ActorEventHandler(PedestrianCoopted);
								newPedestrianActor.sprite.color = Color.grey;
								StartCoroutine(SetRegularUnit(newPedestrianActor));
								currentPopulation++;
								totalPopulation++;
						}
			yield return new WaitForSeconds(generationWaitTime);
				}
		}
	
		void PedestrianCoopted(Actor actor)
		{
				currentPopulation--;
		}
	
		IEnumerator SetRegularUnit(Actor newPedestrianActor)
		{
				// Waits one frame so the new instance's Start methods have run before its tag,
				// behaviour and name are set.
				yield return null;
				newPedestrianActor.tag = "Pedestrian";
				newPedestrianActor.aiBehaviour = newPedestrianActor.gameObject.AddComponent<Wandering>();
				newPedestrianActor.gameObject.name = UnitStatsManager.GetUnitStats(newPedestrianActor.unit.unitClass).name;
				// Bosses get no minimap marker.
				if(newPedestrianActor.unit.unitClass != UnitTypes.Boss)
				{
			GlobalStuff.AddAndAdjustMiniMapMarker(newPedestrianActor.gameObject, GameManager.Instance.prefabs.minimap.unitMobless);
				}
		}
}
