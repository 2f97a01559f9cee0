/*
 * Contract for damageable objects exposing their GameObject and destroyed state.
 */
using UnityEngine;

public interface IDestroyable
{
    AttackResult TakeDamage(float damage);

    GameObject GetGameObject();

    bool isDestroyed();
}
