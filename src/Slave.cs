using UnityEngine;

/// <summary>
/// Regular unit that can carry one item, swapping in item-carrying idle and run states and
/// enlarging its collider while it carries.
/// </summary>
public class Slave : RegularUnit {

	// regular unit that can carry one item
	private Item carriedItem;
	private IGameState savedRunningState;
	private IGameState savedIdleState;
	private BoxCollider myBoxCollider;
	private float colliderAdjustment = 1f;
	
	void Start () {
		SetBasicStats (UnitTypes.Slave, false);

		// Slave reacts to ordering an item differently
		unitStates.idleItem = gameObject.AddComponent<IdleItem>();
		unitStates.runningItem = gameObject.AddComponent<RunningItem>();
		myBoxCollider = GetComponent<BoxCollider>();
		// disband while carrying an item:
		OnDeactivate += TodayIDeactivate;
	} // Start ()
	
	/// <summary>
	/// Removes the two item-state components added in Start before the base cleanup.
	/// </summary>
	protected override void OnDestroy (){
		Destroy(unitStates.idleItem);
		Destroy(unitStates.runningItem);
		base.OnDestroy();
	} // OnDestroy()
	
	public bool PickUpItem (Item item){
		// Refused while already carrying or while bureaucratized; it then returns false and
		// changes nothing.
		if (carriedItem == null && !isBureaucratized) {
			// manage item
			Singleton<ItemManager>.Instance.AddItem(item);
			// item position:
			item.gameObject.transform.parent = gameObject.transform;
			// the item is placed at the Unit's collider extents
			item.gameObject.transform.localPosition = new Vector3(0, gameObject.collider.bounds.extents.y, gameObject.collider.bounds.extents.z);
			// disable item physics while carried
			item.rigidbody.isKinematic = true;
			carriedItem = item;
			// wait until item activation to drop it
			item.OnActivation += ItemActivated;
			// grow Slave's collider:
			colliderAdjustment = item.GetPhysicsCollider().bounds.size.y - myBoxCollider.bounds.size.y;
				// Example: item 1.5 high, Slave 1 high gives an adjustment of 0.5. Size.y grows by
				// 0.5 and center.y rises by 0.25, so the bottom edge stays put.
				myBoxCollider.size = new Vector3(myBoxCollider.size.x, myBoxCollider.size.y + colliderAdjustment, myBoxCollider.size.z);
				myBoxCollider.center = new Vector3(
					myBoxCollider.center.x, 
					myBoxCollider.center.y + colliderAdjustment/2, 
					myBoxCollider.center.z);
				// The item collider is a trigger only while carried; DropItem and ItemActivated
				// set it back.
				item.GetPhysicsCollider().isTrigger = true;
			// save running and idle states :
			savedRunningState = unitStates.running;
			// The normal states are kept so that activation, deactivation and disbanding can
			// restore them.
			savedIdleState = unitStates.idle;
			// set new behaviour states:
			unitStates.running = unitStates.runningItem;
			unitStates.idle = unitStates.idleItem;
			@SetState(unitStates.idle);
			
			SetAttackMode(false);
			
			return true;
		} else {
			return false;
		} // check if Slave can carry the item
	} // PickUpItem()
	
	/// <summary>
	/// Activation ends the carrying. States, attack mode and collider size go back, using the same
	/// colliderAdjustment as on pick-up.
	/// </summary>
	private void ItemActivated (Item item){
		// reset running and idle states to regular Slave:
		carriedItem = null;
		unitStates.running = savedRunningState;
		unitStates.idle = savedIdleState;
		@SetState(unitStates.idle);
		SetAttackMode(true);
		// return Slave collider to original size:
		myBoxCollider.size = new Vector3(myBoxCollider.size.x, myBoxCollider.size.y - colliderAdjustment, myBoxCollider.size.z);
		myBoxCollider.center = new Vector3(
			myBoxCollider.center.x, 
			myBoxCollider.center.y - colliderAdjustment/2, 
			myBoxCollider.center.z);
		// turn off Item triger as we already returned its size to normal
		item.GetPhysicsCollider().isTrigger = false; 
	} // ItemActivated()
	
	/// <summary>
	/// On death the item is only dropped; states and collider stay as they are.
	/// </summary>
	protected override void TodayIDied (Actor actorToDie){
		// stop listening for deactivation
		OnDeactivate -= TodayIDeactivate;
		
		// if Slave is carrying and item, throw it away
		if (carriedItem != null) {
			// Drop() has all the sound effects and colliders and physics handling
			DropItem();
		} // if Slave is carrying an item
		base.TodayIDied (actorToDie);
	} // TodayIDied()
	
	/// <summary>
	/// Removes itself first, so this runs at most once; death and disband remove it too.
	/// </summary>
	private void TodayIDeactivate (Actor actorToDeactivate){
		// stop listening for deactivation
		OnDeactivate -= TodayIDeactivate;
		
		// if Slave is carrying and item, drop it
		if (carriedItem != null) {
			// Drop() has all the sound effects and colliders and physics handling
			DropItem();
			// reset running and idle states to regular Slave:
			unitStates.running = savedRunningState;
			unitStates.idle = savedIdleState;
			@SetState(unitStates.idle);
			SetAttackMode(true);
			// return Slave collider to original size:
			myBoxCollider.size = new Vector3(myBoxCollider.size.x, myBoxCollider.size.y - colliderAdjustment, myBoxCollider.size.z);
			// Undoes the growth from PickUpItem with the same colliderAdjustment.
			myBoxCollider.center = new Vector3(
				myBoxCollider.center.x, 
				myBoxCollider.center.y - colliderAdjustment/2, 
				myBoxCollider.center.z);
		} // if Slave is carrying an item
	} // TodayIDeactivate()
	
	protected override void TodayIDisbanded (Actor actorToDisband, bool playEffect){
		// stop listening for deactivation
		OnDeactivate -= TodayIDeactivate;
		
		// if Slave is carrying and item, drop it
		if (carriedItem != null) {
			// Drop() has all the sound effects and colliders and physics handling
			DropItem();
			// reset running and idle states to regular Slave:
			unitStates.running = savedRunningState;
			unitStates.idle = savedIdleState;
			@SetState(unitStates.idle);
			SetAttackMode(true);
			// return Slave collider to original size:
			myBoxCollider.size = new Vector3(myBoxCollider.size.x, myBoxCollider.size.y - colliderAdjustment, myBoxCollider.size.z);
			myBoxCollider.center = new Vector3(
				myBoxCollider.center.x, 
				myBoxCollider.center.y - colliderAdjustment/2, 
				myBoxCollider.center.z);
		} // if Slave is carrying an item
		// The RegularUnit version is empty.
		base.TodayIDisbanded (actorToDisband, playEffect);
	} // TodayIDisbanded()
	
	// to use in unitstate classes only
	public bool IsCarryingItem(){
		return carriedItem!=null;
	} // IsCarryingItem()

	// to use in unitstate classes only
	public void FlipItem(){
		// Precondition: an item is carried, since carriedItem is used without a check.
		tk2dSprite itemSprite = carriedItem.gameObject.GetComponentInChildren<tk2dSprite>();
		itemSprite.FlipX = !itemSprite.FlipX;
	}

	private void DropItem (){
		// if you are carrying an item, stop listening to it
		carriedItem.OnActivation -= ItemActivated;
		// item helper methods do all the 'dropping'
		carriedItem.Drop();
		carriedItem.transform.parent = null;
		carriedItem.transform.position = gameObject.transform.position;
		carriedItem.GetPhysicsCollider().isTrigger = false;
		carriedItem.rigidbody.isKinematic = false;
		// stop having the item:
		carriedItem = null;
	} // DropItem()
	
	// Bureaucratization Methods:
	public override void StartBureaucratization (){
		base.StartBureaucratization ();
		// the Slave would drop the item
		if (IsCarryingItem ()) {
			Item item = carriedItem;
			// A bureaucratized Slave lets go of its item, matching the refusal in PickUpItem.
			DropItem();
			// ends the carrying as an activation does: states, attack mode and collider size go back
			ItemActivated(item);
		}
	} // StartBureaucratization()
	
} // Slave
