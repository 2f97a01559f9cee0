/*
 * Orders Actors by distance from a point fixed in the constructor, nearest first, for non-generic
 * sorts. Both arguments must be Actors, and equal distances compare as 0.
 */
using UnityEngine;
using System.Collections;

public class ActorDistanceToPointComparer : IComparer
{
  Vector3 myPoint;
  public ActorDistanceToPointComparer(Vector3 point)
  {
    myPoint = point;
  }
  public int Compare(object a, object b)
  {
    if (Vector3.Distance(((Actor)a).gameObject.transform.position, myPoint) < Vector3.Distance(((Actor)b).gameObject.transform.position, myPoint))
      return -1;
    else if (Vector3.Distance(((Actor)a).gameObject.transform.position, myPoint) > Vector3.Distance(((Actor)b).gameObject.transform.position, myPoint))
      return 1;
    else
      return 0;

  }



}
