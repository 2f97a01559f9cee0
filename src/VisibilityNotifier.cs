using UnityEngine;

using Pathfinding.RVO;


// It calls a delegate when the object becomes visible or otherwise


public class VisibilityNotifier : MonoBehaviour {
	/// <summary>
	/// Receives true on becoming visible, false on becoming invisible.
	/// </summary>
	public BoolEventHandler OnVisibilityChanged;
	//Called by Unity when the object becomes visible
	void OnBecameVisible() {
		// Skipped when nothing has subscribed.
		if (OnVisibilityChanged != null) {
			OnVisibilityChanged(true);
		}
	}
	
	//Called by Unity when the object becomes not visible
	void OnBecameInvisible () {
		if (OnVisibilityChanged != null) {
			OnVisibilityChanged(false);
		}
	}
}
