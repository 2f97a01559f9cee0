/*
 * Component exposing one prefab reference, which Awake tests against null.
 */
using UnityEngine;

public class PrefabAutoInstantiate : MonoBehaviour {

  public GameObject prefab;

  


  void Awake()
  {
    if (prefab != null)
    {
    }
  }

}
