/*
 * On start, raises the main camera 3 units and pulls it 6 units back along z.
 */
using UnityEngine;

public class AdjustCameraActivable : Activable {
	void Start () {
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y+3 ,Camera.main.transform.position.z-6);
	}
}
