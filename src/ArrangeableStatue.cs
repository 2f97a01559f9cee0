/*
 * A prop that starts shielded: while the shield flag is up, every hit becomes a miss and plays a
 * blocked-attack effect on the attacker, if there is one. SetIndestructible toggles the flag and
 * the forcefield object together. With the shield down, damage goes through the base Prop rules.
 */
using UnityEngine;

public class ArrangeableStatue : Prop
{
    public GameObject myPedestal;
    public GameObject pilarFX;
    public GameObject baseFX;
    public GameObject forcefield;
    private bool isShieldUp = true;
	// Use this for initialization
	protected override void Start()
	{
        // The base Prop drop logic checks this flag, so a statue never drops an item or spawns an
        // enemy when destroyed.
        itemHolder = false;
        isShieldUp = true;
        base.Start();
	}

    public void SetIndestructible(bool state)
    {
        isShieldUp = state;
        forcefield.SetActive(state);
    }

    void OnDestroy()
    {
        Singleton<SoundManager>.Instance.PlaySound("props/sfx_building_destroyed", this.gameObject);
        baseFX.SetActive(false);
    }
    public override AttackResult TakeDamage(Unit attacker, float damage, out float damageTaken, bool pierceDefense = false)
	{
        damageTaken = 0;
        if (isShieldUp)
        {
            if (attacker != null)
            {
                Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadAtacaBloqueado, attacker.gameObject, 0f, false);
            }
            return AttackResult.Miss;
        }

        return base.TakeDamage(attacker, damage, out damageTaken, false);
	}
}
