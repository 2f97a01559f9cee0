/*
 * Base component for AI behaviours: it holds an active flag and three events that subclasses raise
 * through protected helpers. Each helper checks for null first, so raising an event with no
 * subscribers does nothing; Activate is empty unless overridden.
 */
using UnityEngine;

public class AIBehaviour : MonoBehaviour {
    public event AIBehaviourEventHandler OnRequestFocus;
    public event AIBehaviourEventHandler OnRelinquishFocus;

    public event OnCollisionEventHandler OnCollisionEvent;

    protected bool isActive = true;
    
    public bool IsActive () {
        return isActive;
    }

    /// <summary>
    /// Virtual so subclasses can react when toggled; the base only stores the flag that subclasses
    /// check.
    /// </summary>
    public virtual void SetActive (bool active) {
        isActive = active;
    }
    
    protected virtual void FocusRequested () {
        if (OnRequestFocus != null)
            OnRequestFocus();
    }

    protected virtual void FocusRelinquished () {
        if (OnRelinquishFocus != null)
            OnRelinquishFocus();
    }

    protected virtual void CollisionEvent (Collision collision) {
        if (OnCollisionEvent != null)
            OnCollisionEvent(collision);
    }

    public virtual void Activate () {}
}
