using UnityEngine;

/// <summary>
/// The spin speed grows each frame with no cap, and a sideways force is added every frame.
/// </summary>
public class Rotator : MonoBehaviour {

    float bla = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        bla += 0.00125f;
        gameObject.transform.Rotate(gameObject.transform.up*bla);
       
    gameObject.transform.rigidbody.AddRelativeForce(gameObject.transform.right);
        Debug.Log("My right " + gameObject.transform.right); 

	}
}
