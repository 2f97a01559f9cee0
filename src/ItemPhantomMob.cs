/*
 * When activated, the item records its use and logs a design event, then adds ten phantom units to
 * the mob near the closest free space to the item. Each unit's actor comes from a random
 * pedestrian type, and a random prefab of that type, taken from the world generator's pedestrian
 * info.
 */
using UnityEngine;

public class ItemPhantomMob : Item {
    const int PHANTOM_UNIT_COUNT = 10;

    public override void Activate()
	{
		Singleton<StatsManager>.Instance.PhantomMobUse();
		GA.API.Design.NewEvent("Item:PhantomMob");
		// One free spot is found for all ten units, and each is offset from it by up to 0.15 on x
		// and z.
		Vector3 worldPos = Util.GetClosestFreeSpace(transform.position);
        for (int i = 0; i < PHANTOM_UNIT_COUNT; i++)
        {
            PedestrianConstructor[] pedestrians = Singleton<WorldGenerator>.Instance.constructors.pedestrianInfo.pedestrians;
            PedestrianConstructor phantomType = pedestrians[Random.Range(0, pedestrians.Length)];
            Actor pedestrian = phantomType.prefabs[Random.Range(0, phantomType.prefabs.Length)].GetComponent<Actor>();
            Vector3 pos = worldPos + new Vector3(Random.Range(-0.15f, 0.15f), 0f, Random.Range(-0.15f, 0.15f));
            Singleton<GameManager>.Instance.GetMob().AddPhantomUnit(pedestrian, pos);
        }
        
        base.Activate ();
    }
    
    protected override void PlayPickUpSound()
    {
        Singleton<SoundManager>.Instance.PlaySound("UI & HUD/sfx_item_pickup_gold", this.gameObject);
    }
}
