/*
 * An Enemy that drives the shared boss life meter on the player GUI instead of its own health bar.
 * It fills that meter in Awake, rescales it whenever health changes, and on death fades its sprite
 * out before destroying the actor's object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : Enemy
{
	private const int MAX_HEALTH_SCALE_BOSS = 42;
	
	private float deathWaitTime = 5.1f;
	private float fadeInterval = 10.0f;

	private GUIBossLifeMeter myBossLifeMeter;
		
	protected override void TodayIDied(Actor actorToDie)
	{
		StartCoroutine(DeathFadeOut());		
	}
	
	private IEnumerator DeathFadeOut()
	{
		do
		{
			Color tmpColor = myActor.sprite.color;
			tmpColor.a -= 0.1f;
			myActor.sprite.color = tmpColor;
			// Each step lowers alpha by 0.1 and waits 5.1/10 = 0.51 s, so a fully opaque sprite
			// takes about ten steps, roughly 5.1 s, to reach zero.
			yield return new WaitForSeconds(this.deathWaitTime/fadeInterval);	
		}while (myActor.sprite.color.a > 0);			
			
		Destroy(this.myActor.gameObject);
	}

	protected override void Awake()
	{	
		myBossLifeMeter = Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().GetPlayerGUIInstance().bossLifeMeter;
		// The meter is set to full before base.Awake runs.
		myBossLifeMeter.lifeBar.width = myBossLifeMeter.MAX_SCALE_X;	
		base.Awake();	
	}
	
	protected override void UpdateHealthBar()
	{
		// Width is linear in the health ratio; for example, half health gives half of MAX_SCALE_X,
		// rounded to an int.
		myBossLifeMeter.lifeBar.width = Mathf.RoundToInt((currentHealth/GetMaxHealth())*(myBossLifeMeter.MAX_SCALE_X));
	}
}
