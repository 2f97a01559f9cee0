/*
 * Runs an enemy with its own AI loop that repeats every 0.5 s until the unit is dying. During the
 * action phase it attacks in melee within 1 unit. Between 1 and 4 units it throws a rock, but only
 * once 2.5 s have passed since the last throw. Throwing pushes the specialAttacking state, which
 * Start creates by adding a SpecialAttacking component, and SpecialAttack then launches a rock
 * with physics forces. The loop also retargets to the nearest visible player unit and remembers
 * that unit's position as a fallback aim point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CyclopsRockThrower : Enemy
{
	
	// Ranged Attacking
	private const float WAIT_TIME = 0.5f;
	private const float FIND_NEW_TARGET_TIME = 0.5f;
	private const float MIN_TIME_BETWEEN_RANGED_ATTACKS = 2.5f;
	public GameObject projectilePrefab;
	private Vector3 lastTargetPos;
	private float rangedAttackTimer;
	private float elapsedTime;
	private float rangeThreatRadius = 4f;
	private float rangeAttackRange = 4f;
	private float meleeAttackRange = 1f;
	private float FORCE = 30;
	private float Y_FORCE = 90;
	
	void Start()
	{
		// Must run before the AI loop, since RangeAttack pushes this state.
		unitStates.specialAttacking = gameObject.AddComponent<SpecialAttacking>() as SpecialAttacking;
		StartCoroutine("RockThrowerAI");
	}
	
	IEnumerator RockThrowerAI()
	{
		while (GetCurrentState() != unitStates.dying) 
		{
			// Attack
			if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase && myTarget != null) 
			{
				float distanceToTarget = Vector3.Distance (myTarget.GetPos (), transform.position);
				if (distanceToTarget < meleeAttackRange) {
					Attack ();
				} else if (distanceToTarget < rangeAttackRange && rangedAttackTimer >= MIN_TIME_BETWEEN_RANGED_ATTACKS) {
					RangeAttack ();
					// After a throw the timer reads 0.5 by the next check and reaches 2.5 five
					// passes later, which is 2.5 s.
					rangedAttackTimer = 0f;
				}
			}
			
			// Find target
			if (elapsedTime > FIND_NEW_TARGET_TIME)
			{
				myTarget = FindTarget();
				elapsedTime = 0f;
				if (myTarget != null)
				{
					Util.SetSpriteOrientation (myActor, myTarget.GetPos() - transform.position);
				}
			}
			elapsedTime += FIND_NEW_TARGET_TIME;
			rangedAttackTimer+=FIND_NEW_TARGET_TIME;
			
			yield return new WaitForSeconds(WAIT_TIME);
		}
		
		
	}
	
	public override IDestructible FindTarget ()
	{
		ArrayList temp = new ArrayList();
		Collider[] objs = Physics.OverlapSphere(this.gameObject.transform.position, rangeThreatRadius);
		
		foreach(Collider obj in objs)
		{
			if(obj.gameObject.tag == "Mobster" || obj.gameObject.tag == "Leader")
			{
				Unit playerUnit = obj.gameObject.GetComponent<Unit>();
				if(!playerUnit.IsStealthModeActive() && !isBlinded)
				{
					temp.Add(obj.gameObject);
				}
			}
		}
		
		if(temp.Count > 0)
		{
			temp.Sort(new gameObjectDistanceComparer(transform.position));
			// Saved so a throw still has an aim point if the target is lost before SpecialAttack
			// runs.
			lastTargetPos = ((GameObject)temp[0]).transform.position;
			return ((GameObject)temp[0]).GetComponent<Unit>();
			
		}
		return null;
	}
	
	private void Attack()
	{
		if(GetCurrentState() != unitStates.attacking)
		{
			PushState(unitStates.attacking);
		}
	}
	
	private void RangeAttack()
	{
		
		if(GetCurrentState() != unitStates.specialAttacking)
		{
			PushState(unitStates.specialAttacking);
		}
	}
	
	public override void SpecialAttack (int index)
	{
		// Attack
		
		GameObject rock = (GameObject)Instantiate(Singleton<GameManager>.Instance.prefabs.projectiles.rock);
		
		// Stops the rock from colliding with the thrower that spawned it.
		Physics.IgnoreCollision(gameObject.collider, rock.collider);
		// Spawns the rock above the centre by 4/3 of the collider's half-height; a half-height of
		// 0.75 puts it 1.0 higher.
		rock.transform.position = new Vector3(transform.position.x, transform.position.y + gameObject.collider.bounds.extents.y * 4 / 3f, transform.position.z);
		Vector3 myTargetPos;
		if(myTarget != null)
		{
			myTargetPos = myTarget.GetPos ();
		}
		else 
		{
			myTargetPos = lastTargetPos;
		}
		// The direction is not normalised, so the push grows with distance: a target 3 units away
		// gets 3 × 30 = 90 along the aim, plus a fixed 90 upward and a spin around z.
		Vector3 direction = new Vector3(myTargetPos.x - rock.transform.position.x, myTargetPos.y - rock.transform.position.y, myTargetPos.z - rock.transform.position.z) ;
		rock.rigidbody.AddForce(direction * FORCE);
		rock.rigidbody.AddForce(Vector3.up * Y_FORCE);
		rock.rigidbody.AddTorque(new Vector3(0,0,1)*Y_FORCE);
	}
	
	protected override void PlayDeathSound ()
	{
		Singleton<SoundManager>.Instance.PlaySound("Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_death",gameObject);
	}
	
	
	protected override void TakeDamageState ()
	{
		Singleton<SoundManager>.Instance.PlaySound("Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_hurt",gameObject);
		// Being hit clears blindness so this enemy can find targets again. The red flash starts
		// only if no colour animation is already playing.
		isBlinded = false;
		if(!isPlayingColorAnim)
		{
			StartCoroutine(PlayColorAnim(Color.red));
		}
	}
}
