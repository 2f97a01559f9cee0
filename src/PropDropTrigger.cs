/*
 * Drops a randomly chosen group of prop prefabs at a spot while an object tagged Leader stands
 * inside this trigger. Entering and leaving the trigger swap the two sprites and toggle the
 * activated flag. Update counts time and, once no tracked props remain, instantiates the group in
 * a square spiral around the spot. PropManager's destroy event removes props from the list and
 * restarts the timer, so a new group only appears after the last one is gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GroupsOfPropsToSpawn
{
	public GameObject[] group;
}

public class PropDropTrigger : MonoBehaviour
{
	private const float PROP_SPAWN_TIME = 1.5f;

	public tk2dSprite spriteInactivo;
	public tk2dSprite spriteActivado;
	public GroupsOfPropsToSpawn[] propsToSpawnPrefabs;
	public GameObject propDropSpot;
	
	private List<Prop> currentProps;
	private float propDropTimer;
	private bool activated;

	private void Start()
	{
		spriteInactivo.gameObject.SetActive(true);
		spriteActivado.gameObject.SetActive(false);

		currentProps = new List<Prop>();
		Singleton<PropManager>.Instance.OnPropDestroyed += HandleOnPropDestroyed;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Leader")
		{
			spriteInactivo.gameObject.SetActive(false);
			spriteActivado.gameObject.SetActive(true);
			activated = true;
			// Starting at 1 rather than 0 makes the first drop come 0.5 seconds after entry
			// instead of the full 1.5.
			propDropTimer = 1f;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Leader")
		{
			spriteInactivo.gameObject.SetActive(true);
			spriteActivado.gameObject.SetActive(false);
			activated = false;
		}
	}

	private void Update()
	{
		// Time only builds up while every prop of the previous group is destroyed, so groups never
		// overlap.
		if (activated && currentProps.Count == 0)
		{
			propDropTimer += Time.deltaTime;

			if (propDropTimer >= PROP_SPAWN_TIME)
			{
				propDropTimer = 0f;

				int randomGroup = UnityEngine.Random.Range(0, propsToSpawnPrefabs.Length);

				Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.diosHumoCaida, propDropSpot, 0f, false);
				Singleton<SoundManager>.Instance.PlaySound("Items/sfx_item_usebomb", this.gameObject);

				Vector3 propSpawnCenter = propDropSpot.transform.position;
				float distance = 0.5f;
				int dx;
				int x, z;
				x = z = dx = 0;
				int dz = -1;

				// Example: 4 props give Sqrt 2, so squareSize 2 and offsets stay within ±1 cell; 3
				// props also round to 2.
				int squareSize = Mathf.RoundToInt(Mathf.Sqrt(propsToSpawnPrefabs[randomGroup].group.Length));
				int squareArea = propsToSpawnPrefabs[randomGroup].group.Length;

				// The bounds are copied here because squareSize is reused below as a swap variable
				// when the spiral turns.
				float maxX = squareSize;
				float maxZ = squareSize;

				for (int i = 0; i < squareArea; ++i) // Iteration of a square spiral (from spawn center)
				{
					// A spiral cell outside the bounds skips the prefab at index i rather than
					// placing it elsewhere.
					if (-maxX / 2f <= x && x <= maxX / 2f && -maxZ / 2f <= z && z <= maxZ / 2f)
					{
						GameObject prefabToSpawn = propsToSpawnPrefabs[randomGroup].group[i];
						GameObject newProp = (GameObject)Instantiate(prefabToSpawn);

						newProp.transform.rotation = prefabToSpawn.transform.rotation;
						newProp.transform.localRotation = prefabToSpawn.transform.rotation;
						newProp.transform.localScale = prefabToSpawn.transform.localScale;
						newProp.transform.position = propSpawnCenter + new Vector3(x * distance, 0.0f, z * distance);

						newProp.tag = "Prop";

						currentProps.Add(newProp.GetComponent<Prop>());
					}
					
					// Corner test for the spiral turn: from (0,0) the walk visits (1,0), (1,1),
					// (0,1), (-1,1), (-1,0), (-1,-1).
					if (x == z || (x < 0 && x == -z) || (x > 0 && x == 1 - z))
					{
						squareSize = dx;
						dx = -dz;
						dz = squareSize;
					}

					x += dx;
					z += dz;
				}
			}
		}
	}

	private void HandleOnPropDestroyed(Prop prop)
	{
		// Resetting on each removal makes the 1.5-second wait count from when the last prop was
		// destroyed.
		propDropTimer = 0f;
		currentProps.Remove(prop);
	}
}
