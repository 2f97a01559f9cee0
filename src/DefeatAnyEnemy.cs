/*
 * Quest that counts enemy deaths until it reaches a target number. Activate hooks UpdateProgress
 * to the OnDeath event of each enemy tagged "Enemy" and resets the count. Deaths of summoned
 * enemies are ignored. Every other death raises either an update event or, once the target is
 * reached, the completed event, and then Deactivate unhooks the enemies that remain.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

public class DefeatAnyEnemy : Quest
{
    protected int currentEnemyCount;
    protected int targetEnemyCount;

    string descriptionSingular = "Defeat {0} enemy";
    string descriptionPlural = "Defeat {0} enemies";

    Mob myActiveMob;

	public DefeatAnyEnemy(int targetEnemyCount)
	{
        this.targetEnemyCount = targetEnemyCount;
	}

    public override void Activate()
    {
        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        int enemyCounter = 0;
        for (int i = 0; i < allEnemies.Length; i++) {
            Enemy enemy = allEnemies[i].GetComponent<Enemy>();
            if (!enemy.isDestroyed() || !enemy.unitInformationSet) {
                // Removing the handler before adding it keeps an enemy from being counted twice if
                // Activate runs again.
                enemy.OnDeath -= UpdateProgress;
                enemy.OnDeath += UpdateProgress;
                enemyCounter += 1;
            }
        }
        this.currentEnemyCount = 0;
    }

    public override void Deactivate()
    {
        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < allEnemies.Length; i++) {
            Enemy enemy = allEnemies[i].GetComponent<Enemy>();
            if (!enemy.isDestroyed()) {
                enemy.OnDeath -= UpdateProgress;
            }
        }
    }

    public void UpdateProgress(Actor enemyActor)
    {
        // Summoned enemies never add to progress.
        if(!enemyActor.gameObject.GetComponent<Enemy>().summoned )
        {
            currentEnemyCount += 1;

            if (currentEnemyCount >= targetEnemyCount)
            {
                MyQuestCompleted(this);
                Deactivate();
            }
            else
            {
                MyQuestUpdated(this);
            }
        }
    }

    public override string GetDescription()
    {
        // Targets of 0 or 1 use the singular text.
        if (targetEnemyCount > 1)
        {
            return string.Format(descriptionPlural, targetEnemyCount);
        }
        else
        {
            return string.Format(descriptionSingular, targetEnemyCount);
        }
    }

    public override float GetProgress()
    {
        // Example: 3 kills of 4 gives 0.75.
        return (float)currentEnemyCount / targetEnemyCount;
    }

    public override void ForceProgress(float forcedProgress)
    {
        progress = forcedProgress;
        // Example: 0.5 with a target of 5 gives 2.5, which Mathf.RoundToInt rounds to 2, the even
        // neighbour.
        currentEnemyCount = Mathf.RoundToInt(progress * targetEnemyCount);
    }
}
