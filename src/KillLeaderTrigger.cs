/*
 * The first time a Leader enters while the mob has a Philosopher, one arrow spawns two units above
 * the chasee; triggered blocks repeats.
 */
using UnityEngine;

public class KillLeaderTrigger : MonoBehaviour 
{
		public GameObject arrowPrefab;
		bool triggered;
		const float arrowAltitude = 2.0f;
		void OnTriggerEnter(Collider other)
		{
				if(!triggered && other.gameObject.tag == "Leader" && GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.Philosopher) > 0)
					{
							GameObject arrow = (GameObject)Instantiate(arrowPrefab);
							arrow.transform.position = GameManager.Instance.GetMob().GetChaseePos() + new Vector3(0, arrowAltitude, 0);
							triggered = true;
				}
		}
}
