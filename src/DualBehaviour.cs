/*
 * Switches between two behaviours: when the primary one raises its request-focus event, it becomes
 * active and the secondary becomes inactive; the reverse happens when it relinquishes focus.
 */
using UnityEngine;

public class DualBehaviour : MonoBehaviour
{
	public AIBehaviour primaryBehaviour;
	public AIBehaviour secondaryBehaviour;
		
  	// Use this for initialization
  	void Start ()
  	{
  		primaryBehaviour.OnRequestFocus += new AIBehaviourEventHandler(PrimaryBehaviourRequestedFocus);
  	    primaryBehaviour.OnRelinquishFocus += new AIBehaviourEventHandler(PrimaryBehaviourRelinquishedFocus);
  	}
  	
  	private void PrimaryBehaviourRequestedFocus()
  	{
  		primaryBehaviour.SetActive(true);
  		secondaryBehaviour.SetActive(false);
  	}
  	
  	private void PrimaryBehaviourRelinquishedFocus()
  	{
  		primaryBehaviour.SetActive(false);
  		secondaryBehaviour.SetActive(true);
  	}

}
