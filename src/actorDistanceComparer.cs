/*
 * Compares two Actors by returning the distance between them, truncated to an int.
 */
using UnityEngine;
using System.Collections;

public class actorDistanceComparer : IComparer
{
  public actorDistanceComparer()
  {
  }
  public int Compare(object a, object b)
  {
    
    return
       (int)(
       Vector3.Distance((((Actor)a).gameObject).transform.position, (((Actor)b).gameObject).transform.position));

  }
}
