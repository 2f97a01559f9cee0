/*
 * Exposes the owning GameObject and its world position through IChasee.
 */
using UnityEngine;

public class ChaseePrimary : MonoBehaviour, IChasee {
	
	
	public Vector3 GetPosition() {
		return this.transform.position;
	}
	public GameObject GetGameObject() {
		return this.gameObject;
	}
}
