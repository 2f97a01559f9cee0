/*
 * At Start, detaches this object from its parent, making it root-level.
 */
using UnityEngine;

public class UnparentGameObject : MonoBehaviour {
	void Start() {
		transform.parent = null;
	}
}
