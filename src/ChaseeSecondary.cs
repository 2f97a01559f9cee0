/*
 * Lets flocks chase this object through IChasee, by position and GameObject.
 */
using UnityEngine;

public class ChaseeSecondary : MonoBehaviour, IChasee {
    public Vector3 GetPosition() { return transform.position; }
    public GameObject GetGameObject() { return gameObject; }
}
