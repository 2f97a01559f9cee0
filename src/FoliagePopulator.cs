/*
 * Scatters foliage prefabs at random points inside foliage areas, which are collider-bounded
 * objects either listed in foliageContainersSelection or found by the FoliageArea tag. For each
 * area it draws random x/z points within the collider bounds and keeps those whose small overlap
 * sphere touches a FoliageArea collider. Each kept point is snapped to the ground, and a prefab is
 * picked by cumulative chance from foliageInfo. All spawned plants go under one holder object,
 * found or created by name. Placement in an area stops once the computed density reaches
 * densityPerGrid, or after 5000 attempts.
 */
using UnityEngine;

public class FoliagePopulator : MonoBehaviour
{
    private const float BASE_GRID_SIZE = 0.6f;
    private const float BASE_GRID_AREA = 0.36f; // 0.6 * 0.6
    /// <summary>
    /// Radius of the overlap sphere used to test each candidate point.
    /// </summary>
    private const float FOLIAGE_COLLIDER_SIZE = 0.25f;

    /// <summary>
    /// Parent of every spawned plant; reused across calls when the named object already exists.
    /// </summary>
    private GameObject foliageHolder;

	[SerializeField]
    public FoliageInfo foliageInfo;

	[SerializeField]
	public int elementsSize;

    [SerializeField]
    public float densityPerGrid = 3f;

	[SerializeField]
	public bool elementsExpand = true;

	[SerializeField]
	public GameObject[] foliageContainersSelection = new GameObject[0];

	[ExecuteInEditMode]
    public void PlaceFoliage()
	{
		// Looking the holder up by name lets repeated runs add to the same parent instead of
		// creating a new one.
		foliageHolder = GameObject.Find("CHUNK_DE_PLANTAS");
		if (foliageHolder == null)
        {
            foliageHolder = new GameObject();
            foliageHolder.name = "CHUNK_DE_PLANTAS";
            foliageHolder.transform.position = Vector3.zero;
        }

		GameObject[] foliageAreas;
		if (foliageContainersSelection.Length > 0)
			foliageAreas = foliageContainersSelection;
		else
			foliageAreas = GameObject.FindGameObjectsWithTag("FoliageArea");

		foreach (GameObject plantArea in foliageAreas)
        {
			// Horizontal footprint of the collider bounds; for example, bounds 3 by 2 on x and z
			// give 6.
			float areaSize = plantArea.collider.bounds.size.x * plantArea.collider.bounds.size.z;
			float areaSizeInGridSizes = 0;
			float densityInArea = 0;
			int cutoff = 0; // for protection in whiles

			// Minimum corner of the bounds; random offsets up to the bounds size are added from
			// here, so candidates cover the whole box.
			Vector3 start = plantArea.collider.bounds.center - plantArea.collider.bounds.extents;
			do
			{
				// for now, just one big foliage per grids
				Vector3 pos = start;
				pos.x += Random.Range(0f, plantArea.collider.bounds.size.x);
				pos.z += Random.Range(0f, plantArea.collider.bounds.size.z);

				// The candidate is accepted when any overlapping collider is tagged FoliageArea,
				// not only the area being filled; colliders with other tags do not reject it.
				Collider[] colliders = Physics.OverlapSphere(pos, FOLIAGE_COLLIDER_SIZE);
				// check to see if there is an empty space for this foliage
				bool emptySpace = false;
				foreach(Collider col in colliders)
				{
					if(col.gameObject.tag == "FoliageArea")
					{
						emptySpace = true;
					}
				}

				if (emptySpace)
				{
					// now take off the y coordenate by taking into account the terrain/ground (raycast)
					pos = GlobalStuff.GetGroundPos(pos);
					
					// Weighted pick: chances are summed in order until the sum reaches randomGoal.
					// For chances 0.5, 0.3, 0.2 and a goal of 0.7, the sums are 0.5 and then 0.8,
					// so the loop stops with the index at 2 and the second prefab is used.
					float randomGoal = Random.Range(0f, 1f);
					float currentAdd = 0;
					
					int foiliageIndex = 0;
					do
					{
						// If the chances sum to less than randomGoal, the loop reaches the end of
						// the list, logs a message and breaks, and the last entry is used.
						if(foiliageIndex >= foliageInfo.foliage.Length)
						{
							Debug.Log("Hay un problema con el foliage Info");
							break;
						}
						else
						{
							currentAdd += foliageInfo.foliage[foiliageIndex].chances;
							foiliageIndex ++;
						}
					}while(randomGoal > currentAdd);
					
					GameObject goFoliage = foliageInfo.foliage[foiliageIndex-1].prefab;
					GameObject myFoliage = (GameObject)GameObject.Instantiate(goFoliage);
					myFoliage.transform.parent = foliageHolder.transform;
					myFoliage.transform.position = pos;

					areaSizeInGridSizes++;

					// Plants placed, divided by area, times one grid cell's area. For example, 10
					// plants in an area of 6 give 10 / 6 * 0.36 = 0.6.
					densityInArea = areaSizeInGridSizes / areaSize * BASE_GRID_AREA;
				}
				// Every attempt counts toward the 5000 cap.
				cutoff++;
			}while(densityInArea < densityPerGrid && cutoff < 5000);
		}
	}
}
