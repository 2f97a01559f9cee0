/*
 * Moves a unit in a fixed direction away from the mob's chasee position as it was in Start, and
 * destroys the object after 20 seconds of action-phase time. A coroutine ticks every 0.1 to 0.2
 * seconds. While the behaviour is active, it pushes the rigidbody along the stored direction and
 * switches the unit between idle and running by its speed. SetSpriteOrientation runs once, at
 * start, to flip the sprites toward that direction.
 */
using UnityEngine;
using System.Collections;

public class Fleeing : AIBehaviour
{	
	const float MIN_FORCE_THRESHOLD = 0.05f;
	/// <summary>
	/// Only waits that pass during the action phase count toward this.
	/// </summary>
	const float TIME_TO_DISAPPEAR = 20f;
	const float minTimeWait = 0.1f;
	const float maxTimeWait = 0.2f;
	
	private float maxVelocity = 1f;
	private float chaseSpeed = 20f;
	/// <summary>
	/// Computed once in Start and never updated, so the flight is a straight line.
	/// </summary>
	private Vector3 targetDir;
	
  	private float elapsedTime;

	private Actor myActor;
	
	private Actor MyActor
	{
		get
		{
			if(myActor == null)
				myActor = GetComponent<Actor>();
			return myActor;
		}
		set
		{
			myActor = value;
		}
	}
	
 	// Use this for initialization
 	void Start ()
 	{
 		MyActor = GetComponent<Actor>();
 		
		StartCoroutine("FleeingAI");
		targetDir = transform.position - Singleton<GameManager>.Instance.GetMob().GetChaseePos();
		SetSpriteOrientation();
 	}
 	
 	void OnDestroy()
 	{
		StopCoroutine("FleeingAI");
 	}
 	
	private IEnumerator FleeingAI()
 	{
		while (MyActor.unit.GetCurrentState() != MyActor.unit.unitStates.dying && elapsedTime < TIME_TO_DISAPPEAR)
		{
			// Without a GameManager or mob, the coroutine waits 1 to 1.2 seconds and adds nothing
			// to elapsedTime.
			if(Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetMob() != null)
			{
				if( isActive )
					Move();
				
		  		float waitTime = Random.Range(minTimeWait, maxTimeWait);
		  		if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
			  		elapsedTime += waitTime;
		  		yield return new WaitForSeconds(waitTime);
			}
			else
		  		yield return new WaitForSeconds(Random.Range(1f,1.2f));
		}
		// A loop that ends because the unit is dying leaves elapsedTime below 20, so only a
		// timeout destroys the object here.
		if(elapsedTime > TIME_TO_DISAPPEAR)
		{
			Object.Destroy(gameObject);
		}
	}

 	private void Move ()
 	{
 		// A zero direction, fleeing from exactly the chasee's position, keeps the body still.
 		if(targetDir == Vector3.zero)
	  		rigidbody.velocity = Vector3.zero;
		else
		{
	  		rigidbody.AddForce(targetDir.normalized * chaseSpeed);
			if(rigidbody.velocity.magnitude > maxVelocity)
			{
				rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
			}
			// Y is zeroed after the speed clamp, so the body stays level.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
		}

		// Below 0.05 the body snaps to zero and goes idle; above it, an idle unit starts running.
		if(rigidbody.velocity.magnitude < MIN_FORCE_THRESHOLD)
		{
			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running)
				MyActor.unit.SetState(MyActor.unit.unitStates.idle);
			rigidbody.velocity = Vector3.zero;
		}
		else if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
 			MyActor.unit.SetState(MyActor.unit.unitStates.running);	
 	}
 	
  	private void SetSpriteOrientation()
  	{
  		if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.idle)
  			MyActor.unit.SetState(MyActor.unit.unitStates.running);
  		
  		if(MyActor.sprite != null)
  		{
  			// Flips the main and secondary sprites when the horizontal facing disagrees with the
  			// sign of targetDir.x; an x of exactly 0 causes no flip.
  			if(targetDir.x > 0 && MyActor.unit.horizontalFacing == HorizontalFacingDirection.Left)
  			{
  				MyActor.sprite.FlipX = !MyActor.sprite.FlipX;
  				if(myActor.secondaySprite != null)
  				{
  					for(int i = 0; i < myActor.secondaySprite.Length; i++)
  						myActor.secondaySprite[i].FlipX = !myActor.secondaySprite[i].FlipX;
  				}
	  			MyActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Right);
  			}
  			else if(targetDir.x < 0 && MyActor.unit.horizontalFacing == HorizontalFacingDirection.Right)
  			{
  				MyActor.sprite.FlipX = !MyActor.sprite.FlipX;
  				if(myActor.secondaySprite != null)
  				{
  					for(int i = 0; i < myActor.secondaySprite.Length; i++)
  						myActor.secondaySprite[i].FlipX = !myActor.secondaySprite[i].FlipX;
  				}
  				MyActor.unit.SetHorizontalFacing(HorizontalFacingDirection.Left);
  			}
  		}
  		
  		// Vertical flipping happens only for units with a back-running clip. Example: targetDir
  		// (-2, 0, 3) on a unit facing Right and Front flips once to Left, then again to Back, so
  		// FlipX ends unchanged and the running animation is replayed.
  		if(MyActor.sprite != null && MyActor.unit.HasAnim(UnitAnimationClip.CORRE_ATRAS))
  		{
  			bool needAnimation = false;
  			if(targetDir.z <= 0 && MyActor.unit.verticalFacing == VerticalFacingDirection.Back)
  			{
  				
  				MyActor.sprite.FlipX = !MyActor.sprite.FlipX; 
  				if(myActor.secondaySprite != null)
  				{
  					for(int i = 0; i < myActor.secondaySprite.Length; i++)
  						myActor.secondaySprite[i].FlipX = !myActor.secondaySprite[i].FlipX;
  				}
  				MyActor.unit.SetVerticalFacing(VerticalFacingDirection.Front);
  				needAnimation = true;
  			}
  			else if(targetDir.z > 0 && MyActor.unit.verticalFacing == VerticalFacingDirection.Front)
  			{
  				MyActor.sprite.FlipX = !MyActor.sprite.FlipX;
  				if(myActor.secondaySprite != null)
  				{
  					for(int i = 0; i < myActor.secondaySprite.Length; i++)
  						myActor.secondaySprite[i].FlipX = !myActor.secondaySprite[i].FlipX;
  				}
  				MyActor.unit.SetVerticalFacing(VerticalFacingDirection.Back);
  				needAnimation = true;
  			}
  			
  			if(MyActor.unit.GetCurrentState() == MyActor.unit.unitStates.running && needAnimation)
  			{
  				MyActor.unit.PlayAnimFacing(UnitAnimationClip.CORRE, UnitAnimationClip.CORRE_ATRAS);
  			}
  		}
  	}
}
