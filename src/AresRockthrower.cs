/*
 * Enemy that loads rock-thrower stats and adds a SpecialAttacking state at Start. Its special
 * attack spawns a rock projectile and throws it at its current target.
 */
using UnityEngine;

public class AresRockthrower : Enemy 
{
	private float force = 35.0f;
	private float yforce = 100.0f;
	
	private void Start()
	{
		SetBasicStats(UnitTypes.AresMinionRockThrower);
		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking>() as SpecialAttacking;
	}
	
    public override void SpecialAttack(int index)
	{
		GameObject go;
		Vector3 launchDir;
		
		go =  (GameObject)Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.rock);
		
		// Stops the new rock from colliding with its thrower when it spawns inside or near the
		// thrower's collider.
		Physics.IgnoreCollision(gameObject.collider, go.collider);
		
		// Spawns the rock at 4/3 of the collider's half height above its center; for example,
		// extents.y 1.5 puts it 2 units up.
		go.transform.position = new Vector3(transform.position.x,
		                                    transform.position.y + ((gameObject.collider.bounds.extents.y*4) / 3),
		                                    transform.position.z);
		
		var tg   = myTarget.GetGameObject().transform.position;
		// The offset is not normalized, so the throw force grows with distance: a target 10 units
		// away gets a force of 350.
		launchDir = new Vector3((tg-go.transform.position).x, (tg-go.transform.position).y, (tg-go.transform.position).z);
		
		go.rigidbody.AddForce(launchDir * force);
		
		go.rigidbody.AddForce(Vector3.up * yforce);
		go.rigidbody.AddTorque(new Vector3(1,1,0) * yforce);
	}
}
