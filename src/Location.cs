/*
 * Reports this location to the game manager whenever an object tagged Leader enters its trigger
 * collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Location : MonoBehaviour {

    public Locations location;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Leader")
        {
            Singleton<GameManager>.Instance.NotifyLocationVisited(location);
        }
    }
}
