using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    // Do not destroy this on scene change.
	private void Awake()
	{
		// Unity keeps only root objects across loads; on a child this logs a warning.
		DontDestroyOnLoad(gameObject);
	}
}
