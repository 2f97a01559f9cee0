/*
 * Abstract base for a flock controller. Subclasses manage membership, the chasee and actor
 * queries. The base stores the owning player index and exposes events for mob count changes,
 * defeated enemies and destroyed props. Its protected helpers update StatsManager before raising
 * those events. Behaviour hooks such as dash, rage and collision toggling are empty virtuals, so a
 * subclass that does not override one makes that call do nothing.
 */
using UnityEngine;

public abstract class BoidController:MonoBehaviour {
	public int flockSize;
    public Actor prefab = null;
    public GameObject chasee;
	public IChasee ichasee = null;

    protected Players myPlayerIndex;
    protected Actor chaseeActor;

	public abstract void AddBoid(Actor boidTemplate = null);
	public abstract void RemoveBoid(Actor boidToRemove);
    public abstract void SetNewBoid(Actor newBoid);
	public abstract void UpdateChasee(Actor newChaseeActor, GameObject newChaseeGameObject);
	public abstract Actor[] GetAllActors ();
	public abstract Actor GetTopBoid ();
	public abstract Actor GetChaseeActor ();
	public abstract GameObject GetChaseeGameObject ();
    public abstract void KillSomeMobsters(int count);
    

    public event MobCountEventHandler OnMobCountChanged;
    public event UnitEventHandler OnEnemyDefeated;
    public event PropEventHandler OnPropDestroyed;

    public void SetPlayerIndex(Players newIndex){
        myPlayerIndex = newIndex;
    }
    public Players GetPlayerIndex() {
        return myPlayerIndex;
    }

    /// <summary>
    /// Only newCount reaches subscribers; the player argument is not passed on.
    /// </summary>
    protected void MyMobCountChanged(Players player, int newCount){
        if(OnMobCountChanged != null) OnMobCountChanged(newCount);
    }

    /// <summary>
    /// Records the defeat and credits one kill to the unit's class in StatsManager before
    /// subscribers hear of it, so stats are updated even when nobody is subscribed.
    /// </summary>
    protected void MyEnemyDefeated(Unit myUnit) {
        Singleton<StatsManager>.Instance.EnemyDefeated();
        Singleton<StatsManager>.Instance.FavoredEnemy(myUnit.unitClass, 1);
        
        if(OnEnemyDefeated != null) OnEnemyDefeated(myUnit);
    }

    protected void MyPropDestroyed(Prop prop) {
		Singleton<StatsManager>.Instance.PropDestroyed();
        if(OnPropDestroyed != null) OnPropDestroyed(prop);
    }

    /// <summary>
    /// Copies only flockSize; the player index, chasee and prefab keep their current values.
    /// </summary>
    public void CustomClone(BoidController boidControllerToClone) {
        flockSize = boidControllerToClone.flockSize;
    }
    
	public virtual void Dash (){}
	public virtual void SpeedUp (float increment){}
	public virtual void SpeedDown (float decrement){}
    public virtual void StartRage() {}
    public virtual void EndRage() { }
	public virtual void CollapseContract() { }

    public virtual void IgnoreCollisionWithLeader() { }
    public virtual void RestoreCollisionWithLeader() { }
    public virtual void IgnoreCollisionAmongMob() { }
    public virtual void RestoreCollisionAmongMob() { }
    public virtual void KillSomeMobsters(int count, UnitTypes unitType) { }
    public virtual void RemoveSomeMobsters(int count, UnitTypes unitType) { }

    /// <summary>
    /// Both queries return null unless a subclass overrides them, so callers must handle null.
    /// </summary>
    public virtual Actor[] GetAllActorsAndLeader() { return null; }
    public virtual Actor[] GetAllRegularActors() { return null; }
}
