/*
 * Static helpers for units: planar distances and heading checks, distances to collider surfaces,
 * random spots clear of buildings, portrait sprite names, and sprite flipping to face a direction.
 * GetSpriteNameFromAnimator turns an animation library name into a prefab name and hands it to
 * GetSpriteNameFromPrefabName. The other helpers stand alone and share no state.
 */
using System;

using UnityEngine;

/// <summary>
/// Integer x/z pair whose == and != compare both fields directly.
/// </summary>
public struct intPair {
	public int x;
	public int z;
	public override bool Equals(object obj) {
		return base.Equals(obj);
	}
	public override int GetHashCode() {
		return base.GetHashCode();
	}
	public static bool operator ==(intPair a, intPair b) {
		return ((a.x == b.x) && (a.z == b.z));
	}
	public static bool operator !=(intPair a, intPair b) {
		return ((a.x != b.x) || (a.z != b.z));
	}
	
}



public static class Util {
	const string ANIM_SUFFIX = "_animaciones";
	const string SPRITE_PREFIX = "portraits_";
	
	const string TYPE_PREFIX_ANIMAL = "Animales_";
	const string TYPE_PREFIX_COMMON = "Comunes_";
	const string TYPE_PREFIX_HERO = "Heroes_";
	
	/// <summary>
	/// Compares the signs of the world-space velocity's x and z with the signs of the target's x
	/// and z in this object's local space. Mathf.Sign returns 1 for zero, so a zero velocity
	/// component counts as positive. The object needs a Rigidbody.
	/// </summary>
	public static bool IsMovingTowards(GameObject myGameObject, Vector3 objetive) {
		Vector3 objetiveLocalPos = myGameObject.transform.InverseTransformPoint(objetive);
		return Mathf.Sign(myGameObject.rigidbody.velocity.x) == Mathf.Sign(objetiveLocalPos.x) && Mathf.Sign(myGameObject.rigidbody.velocity.z) == Mathf.Sign(objetiveLocalPos.z);
	}
	
	/// <summary>
	/// Ignores height, so (0,5,0) and (3,0,4) are 5 apart.
	/// </summary>
	public static float DistanceXZ(Vector3 posA, Vector3 posB) {
		return Vector2.Distance(new Vector2(posA.x, posA.z), new Vector2(posB.x, posB.z));
	}
	
	//Calculates the distance between the colliders of 2 gameObjects.
	public static float GetDistanceBetweenColliders(GameObject largeObject, GameObject smallObject) {
	    // In the box case this stays 0 when the ray hits nothing belonging to largeObject.
	    float distance= 0;
		
		//Sphere collider
		if(largeObject.GetComponent<SphereCollider>() != null){
			// Takes the center-to-center distance minus the collider's radius as stored, without
			// the transform's scale applied.
			distance = Vector3.Distance(largeObject.transform.position, smallObject.transform.position)-largeObject.GetComponent<SphereCollider>().radius;
		}
		//Cap Collider
		else if(largeObject.GetComponent<CapsuleCollider>() != null){
			distance = Vector3.Distance(largeObject.transform.position, smallObject.transform.position)-largeObject.GetComponent<CapsuleCollider>().radius;
		}else if(largeObject.GetComponent<BoxCollider>() !=null){ //largeObject box collider
			RaycastHit[] hits = null;
			// Casts an unbounded ray from the small object toward the large object's center. The
			// first hit on largeObject gives the distance to its box surface.
			hits = Physics.RaycastAll(smallObject.transform.position, largeObject.transform.position - smallObject.transform.position);
		    if (hits != null) {
				foreach(RaycastHit hit in hits) {
					if(hit.collider.gameObject == largeObject) {
						distance = hit.distance;
						break;
					}
				}
			}	
		} else {
			// With no sphere, capsule or box collider, this is the plain center-to-center
			// distance.
			distance = Vector3.Distance(largeObject.transform.position, smallObject.transform.position);
		}
		return distance;
	}
	
	/// <summary>
	/// Tries random points exactly one unit from referencePos and rejects any whose unit-radius
	/// overlap sphere touches a collider tagged Building. After 200 failures it returns the last
	/// rejected point anyway, so a point always comes back.
	/// </summary>
	public static Vector3 GetClosestFreeSpace(Vector3 referencePos) {
		bool isFree = false;
		Vector3 finalDestination = referencePos;
		float objectRadius = 1f;
		int count = 0; //as a safety device, it will only try 200 times to find a free spot
		
		do {
			finalDestination = referencePos; 
			float angle = UnityEngine.Random.Range(0f, (2f*Mathf.PI));
			finalDestination.x += Mathf.Sin(angle) * objectRadius;
			finalDestination.z += Mathf.Cos(angle) * objectRadius;
			isFree = true;
			count++;
			
			Collider[] hitColliders = Physics.OverlapSphere(finalDestination, objectRadius);
			
			foreach(Collider collider in hitColliders) {
				if(collider.gameObject.tag == "Building") {
					isFree = false;
				}
			}
			
		}while(!isFree && count < 200);
		return finalDestination;
	}
		
	/// <summary>
	/// Strips the animation suffix and capitalises the first letter, so a library named
	/// soldado_animaciones becomes Soldado. At least one character must remain after stripping, or
	/// Substring throws.
	/// </summary>
	public static string GetSpriteNameFromAnimator(tk2dSpriteAnimator animator, UnitTypes unitClass) {
		string str = animator.Library.name;
		
		str = str.Replace(ANIM_SUFFIX, string.Empty);
		string firstLetter = str.Substring(0,1);
		firstLetter = firstLetter.ToUpper();
		string remainder = str.Substring(1,str.Length-1);
		string prefabName = firstLetter + remainder;
		return GetSpriteNameFromPrefabName(prefabName, unitClass);
	}
	
	public static string GetSpriteNameFromPrefabName(string prefabName, UnitTypes unitClass) {
		string spriteName = SPRITE_PREFIX;
		// LargeAnimal and None map to animals, other values below HeroAnaximandros to common
		// units, and the rest to heroes. For example, a common unit named Soldado yields
		// portraits_Comunes_Soldado.
		if(unitClass == UnitTypes.LargeAnimal || unitClass == UnitTypes.None) {
			spriteName += TYPE_PREFIX_ANIMAL;
		} else if(unitClass < UnitTypes.HeroAnaximandros){
			spriteName += TYPE_PREFIX_COMMON;
		} else {
			spriteName += TYPE_PREFIX_HERO;
		}
		
		spriteName += prefabName;
		return spriteName;
	}
	
	/// <summary>
	/// Does nothing while paralyzed. The sprite turns only when the sign of the target's x opposes
	/// the current horizontal facing; an x of zero changes nothing.
	/// </summary>
	public static void SetSpriteOrientation(Actor actorWithSprite, Vector3 targetDir) {
		if(actorWithSprite.unit.GetCurrentState() != actorWithSprite.unit.unitStates.paralyzed) {
			if(targetDir.x > 0 && actorWithSprite.unit.horizontalFacing == HorizontalFacingDirection.Left) {
				actorWithSprite.sprite.FlipX = !actorWithSprite.sprite.FlipX;
				actorWithSprite.unit.SetHorizontalFacing(HorizontalFacingDirection.Right);
			} else if(targetDir.x < 0 && actorWithSprite.unit.horizontalFacing == HorizontalFacingDirection.Right) {
				actorWithSprite.sprite.FlipX = !actorWithSprite.sprite.FlipX;
				actorWithSprite.unit.SetHorizontalFacing(HorizontalFacingDirection.Left);
			}
			
			// Only units with a back-running clip track vertical facing. This branch also toggles
			// FlipX, so a turn that changes both facings toggles it twice and leaves it unchanged.
			if(actorWithSprite.unit.HasAnim(UnitAnimationClip.CORRE_ATRAS)) {
				bool hasFacingChanged = false;
				if(targetDir.z <= 0 && actorWithSprite.unit.verticalFacing == VerticalFacingDirection.Back) {
					actorWithSprite.sprite.FlipX = !actorWithSprite.sprite.FlipX;
					actorWithSprite.unit.SetVerticalFacing(VerticalFacingDirection.Front);
					hasFacingChanged = true;
				} else if(targetDir.z > 0 && actorWithSprite.unit.verticalFacing == VerticalFacingDirection.Front) {
					actorWithSprite.sprite.FlipX = !actorWithSprite.sprite.FlipX;
					actorWithSprite.unit.SetVerticalFacing(VerticalFacingDirection.Back);
					hasFacingChanged = true;
				}
				
				// Restarts the run animation, passing the front and back run clips, only when the
				// vertical facing changed while running.
				if(actorWithSprite.unit.GetCurrentState() == actorWithSprite.unit.unitStates.running && hasFacingChanged) {
					actorWithSprite.unit.PlayAnimFacing(UnitAnimationClip.CORRE, UnitAnimationClip.CORRE_ATRAS);
					
				}
				
			}
			
		}
	}
}
