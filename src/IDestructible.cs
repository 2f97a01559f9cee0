using UnityEngine;

/// <summary>
/// TakeDamage does not pierce defense unless asked. The out overload also reports the damage
/// actually taken.
/// </summary>
public interface IDestructible
{
    AttackResult TakeDamage(Unit attacker, float damageDealt, bool pierceDefense = false);
    AttackResult TakeDamage(Unit attacker, float damageDealt, out float damageTaken, bool pierceDefense = false);
    GameObject GetGameObject();
    Vector3 GetPos();
    bool isDestroyed();
    bool IsIndestructible();
    void SetParalizedState(float stunTime);
    void SetStunState(float stunTime, GameObject fx);
    void SetInvulnerableState(float invulnerableTime, GameObject fx);
}
