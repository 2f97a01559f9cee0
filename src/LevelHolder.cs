/*
 * Component holding inspector references to a level's entrance and exit objects.
 */
using UnityEngine;

public class LevelHolder : MonoBehaviour {

  public GameObject levelEntrance;
  public GameObject levelExit;
}
