/*
 * Holds the references for one character's components; CustomClone passes the clone's unit on to
 * this unit, and does nothing when unit is unset.
 */
using UnityEngine;

public class Actor : MonoBehaviour {
 
    public Steering flockingBehaviour;
    public Mob myMob;
    public Unit unit;
    public Billboard billboard;
    public AIBehaviour aiBehaviour;
 
    public tk2dSprite sprite;
    public tk2dSprite[] secondaySprite;
 
 
    public void CustomClone(Actor clonedActor) {
        if (unit != null) {
            unit.CustomClone(clonedActor.unit);
        }
 
    }
}
