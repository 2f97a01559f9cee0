using UnityEngine;
using System.Collections;

/// <summary>
/// Se encarga de la habilidad del héroe fantasma: durar 60 segundos en tu turba.
/// </summary>
public class Phantom : MonoBehaviour 
{
	private const float LIFESPAN = 60f;

	private Actor phantomActor;

	// Use this for initialization
	void Start () 
	{
		phantomActor = GetComponent<Actor>();
		Color phantomColor = Color.cyan;

		phantomColor.a = 0.4f;
		phantomActor.sprite.color = phantomColor;
		phantomActor.unit.SetBaseColor(phantomColor);

		StartCoroutine(TimeToLive());
	}
	
	/// <summary>
	/// Se encarga de llevar el timer de la duración
	/// </summary>
	IEnumerator TimeToLive()
	{
		// After 60 seconds, the phantom is removed from the mob before its object is destroyed, so
		// the mob stops counting it first.
		yield return new WaitForSeconds(LIFESPAN);
		Singleton<GameManager>.Instance.GetMob().RemoveUnit(phantomActor);
		Destroy(gameObject);
	}
}
