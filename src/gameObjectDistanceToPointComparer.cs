/*
 * Sorts GameObjects nearest first to a point fixed at construction; each call measures both
 * distances afresh, up to twice, and equal distances compare as 0.
 */
using UnityEngine;
using System.Collections;

public class gameObjectDistanceToPointComparer : IComparer
{
  Vector3 myPoint;
  public gameObjectDistanceToPointComparer(Vector3 point)
  {
    myPoint = point;
  }
  public int Compare(object a, object b)
  {
    if (Vector3.Distance(((GameObject)a).transform.position, myPoint) < Vector3.Distance(((GameObject)b).transform.position, myPoint))
      return -1;
    else if (Vector3.Distance(((GameObject)a).transform.position, myPoint) > Vector3.Distance(((GameObject)b).transform.position, myPoint))
      return 1;
    else
      return 0;

  }
}
