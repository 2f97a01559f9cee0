/*
 * Pans the minimap camera 36 units along direction while the leader walks 12 units past the
 * trigger. The first entry by the Leader starts a coroutine that, each frame, turns the leader's
 * progress along x, or along z when direction.x is zero, into a lerp fraction. The trigger fires
 * only once, and never when direction is zero.
 */
using UnityEngine;
using System.Collections;

public class MinimapTrigger : MonoBehaviour {
	/// <summary>
	/// Set on the first valid entry so later entries are ignored.
	/// </summary>
	private bool hasBeenTriggered;
	
	public Vector3 direction;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Leader" && hasBeenTriggered == false && direction != Vector3.zero)
		{
			StartCoroutine(InterpolateMinimapCamPos());
			hasBeenTriggered = true;
		}
	}
	
	IEnumerator InterpolateMinimapCamPos()
	{
		Vector3 startPos = Singleton<GameManager>.Instance.GetCameraController().myMinimapCamera.transform.position;
		Vector3 endPos = startPos + direction*36f;
		
		Vector3 startLeaderPos = Singleton<GameManager>.Instance.GetMob().GetLeaderPos();
		Vector3 endLeaderPos = startLeaderPos + direction*12f;
		
		float lerpDistance = 0;
		do
		{
			Vector3 currentLeaderPos = Singleton<GameManager>.Instance.GetMob().GetLeaderPos();
			// For example, with direction (1,0,0) the end point is 12 further on x; a leader 6
			// units past the start gives 0.5, which places the camera 18 units along.
			if(direction.x != 0) lerpDistance = (currentLeaderPos.x-startLeaderPos.x)/((endLeaderPos - startLeaderPos).x);
			else lerpDistance = (currentLeaderPos.z-startLeaderPos.z)/((endLeaderPos - startLeaderPos).z);
			
			// Vector3.Lerp clamps the fraction to 0..1, so backing up leaves the camera at its
			// start; the loop ends once the leader has covered 12 units.
			Singleton<GameManager>.Instance.GetCameraController().myMinimapCamera.transform.position = Vector3.Lerp(startPos, endPos, lerpDistance);
			yield return null;
		}while(lerpDistance < 1);
		
	}
}
