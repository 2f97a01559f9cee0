/*
 * On Awake, keeps one randomly chosen object from the array active, including its children, and
 * deactivates all the others.
 */
using UnityEngine;

public class RandomlyActivate : MonoBehaviour
{
	public GameObject[] thingsToDeactivate;
	// Use this for initialization
	void Awake()
    {
        // The integer Range excludes the length, so the index is always valid.
        int randomIndex = Random.Range(0, thingsToDeactivate.Length);
        for (int i = 0; i < thingsToDeactivate.Length; i++)
        {
            if (i == randomIndex)
                thingsToDeactivate[i].SetActiveRecursively(true);
            else
                thingsToDeactivate[i].SetActiveRecursively(false);
        }
	}
}
