using UnityEngine;
using System.Collections;

/// <summary>
/// Sorts GameObjects nearest first to basePos; equal distances return 0.
/// </summary>
public class gameObjectDistanceComparer : IComparer
{
  Vector3 basePos;
  public gameObjectDistanceComparer(Vector3 basePos)
  {
    this.basePos = basePos;
  }
  public int Compare(object a, object b)
  {
    return Vector3.Distance(  ((GameObject)a).transform.position, basePos).CompareTo(
       Vector3.Distance(((GameObject)b).transform.position, basePos));
  }
}
