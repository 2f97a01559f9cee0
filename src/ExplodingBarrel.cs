/*
 * A destructible prop that explodes when its health reaches zero. Hits are scaled down by defense.
 * The lethal hit plays the barrel effect, deals 10 damage to each Enemy, Mobster, Leader or
 * undestroyed Prop collider within 2 units, shakes the camera and schedules the barrel's own
 * removal.
 */
using UnityEngine;

public class ExplodingBarrel : Prop, IDestructible 
{
    private float explosionRadious = 2.0f;
    private float explosionDamage = 10.0f;

    public override AttackResult TakeDamage( Unit attacker, float damageDealt, bool pierceDefense = false )
    {
        float damageTaken;
        // Routes through the out-parameter overload and throws away the damage taken.
        return TakeDamage( attacker, damageDealt, out damageTaken, pierceDefense );
    }

    public override AttackResult TakeDamage( Unit attacker, float damage, out float damageTaken, bool pierceDefense = false )
    {
        damageTaken = 0.0f;

        // Health at or below zero counts as already exploded, so further hits miss.
        if( currentHealth <= 0.0f )
            return AttackResult.Miss;

        // Defense divides the hit. With defense 5, a 10 point hit becomes 10 / 1 = 10; with
        // defense 10 it becomes 10 / 2 = 5.
        damageTaken = damage / ( this.defense * 0.2f );

        currentHealth -= damageTaken;

        if( currentHealth <= 0.0f )
        {
            float destroyTime = 0.5f;

            // The removal delay is a fifth of the value the effect call returns, and it replaces
            // the 0.5 default.
            destroyTime = Singleton<EffectsManager>.Instance.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxs.hazardBarril, gameObject.transform.position)*0.2f;
            

            Collider[] collidersInradius = Physics.OverlapSphere(gameObject.transform.position, explosionRadious);

            foreach(Collider c in collidersInradius)
            {
                if(c.tag == "Enemy")
                {
                    c.gameObject.GetComponent<Unit>().TakeDamage(null, explosionDamage);
                }
                else if( c.tag == "Prop" )
                {
                    Prop hitProp = c.gameObject.GetComponent<Prop>();
                    if ( hitProp != null && !hitProp.isDestroyed() )
                    {
                        // If this barrel's own collider is tagged Prop and lands here, its health
                        // is already at or below zero, so the guard at the top returns Miss and
                        // the explosion does not repeat.
                        hitProp.TakeDamage(null, explosionDamage);
                    }
                }
                else if( c.tag == "Mobster" || c.tag == "Leader" )
                {
                    c.gameObject.GetComponent<Unit>().TakeDamage(null, explosionDamage);
                }
            }

            Singleton<GameManager>.Instance.GetCameraController().PlayAnim(CameraAnims.CameraShakeStrong);

            Destroy(gameObject, destroyTime);
            
            return AttackResult.Kill;
        }
        else if( !Singleton<EffectsManager>.Instance.IsEffectPlaying( Singleton<GameManager>.Instance.prefabs.fxs.propRecibeDanio, gameObject ) )
            Singleton<EffectsManager>.Instance.PlayUnparentedEffect( Singleton<GameManager>.Instance.prefabs.fxs.propRecibeDanio, gameObject );

        return AttackResult.Hit;
    }
}
