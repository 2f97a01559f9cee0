/*
 * Relays awoken enemies to OnEnemyAwoken listeners, doing nothing when none subscribe.
 */
using UnityEngine;

public class EnemyManager : Singleton<EnemyManager> {
  public UnitEventHandler OnEnemyAwoken;

  public void RegisterAwokenEnemy(Unit enemy) {
    if (OnEnemyAwoken != null) {
      OnEnemyAwoken(enemy);
    }
  }
}
