using UnityEngine;

/// <summary>
/// A pick-up item. A mob Slave that touches it carries it; ItemManager activates it from the HUD,
/// which raises OnActivation (the Slave lets go) and removes the item.
/// </summary>
public class Item : MonoBehaviour
{
	private const float PICK_UP_DELAY = 1f;

	public itemType itemType;
	public event ItemEventHandler OnActivation;

	private Collider physicsCollider;
	private bool isCarried;
	private float pickUpAllowedTime;

	private void Awake()
	{
		foreach (Collider itemCollider in GetComponents<Collider>())
		{
			if (!itemCollider.isTrigger)
			{
				physicsCollider = itemCollider;
				break;
			}
		}
	}

	/// <summary>
	/// The solid collider (the Slave makes it a trigger while carrying).
	/// </summary>
	public Collider GetPhysicsCollider()
	{
		return physicsCollider != null ? physicsCollider : collider;
	}

	/// <summary>
	/// Subclasses apply their effect and then call this.
	/// </summary>
	public virtual void Activate()
	{
		isCarried = false;
		if (OnActivation != null)
		{
			OnActivation(this);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// The carrier let go: the item leaves the inventory and can be picked up again after a moment.
	/// </summary>
	public void Drop()
	{
		isCarried = false;
		pickUpAllowedTime = Time.time + PICK_UP_DELAY;
		if (Singleton<ItemManager>.Instance != null)
		{
			Singleton<ItemManager>.Instance.DropItem(this);
		}
	}

	protected virtual void PlayPickUpSound()
	{
	}

	private void OnCollisionEnter(Collision collision)
	{
		TryPickUp(collision.gameObject);
	}

	private void OnTriggerEnter(Collider other)
	{
		TryPickUp(other.gameObject);
	}

	private void TryPickUp(GameObject other)
	{
		if (isCarried || Time.time < pickUpAllowedTime || (other.tag != "Mobster" && other.tag != "Leader"))
		{
			return;
		}
		Slave slave = other.GetComponent<Slave>();
		if (slave != null && !slave.isDestroyed() && slave.PickUpItem(this))
		{
			isCarried = true;
			PlayPickUpSound();
		}
	}
}
