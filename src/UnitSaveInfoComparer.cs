/*
 * Orders UnitSaveInfo objects ascending by mobOrder for non-generic sorts; equal mobOrder values
 * compare as 0, so their relative order is not kept.
 */
using UnityEngine;
using System.Collections;

public class UnitSaveInfoComparer: IComparer
{
  public UnitSaveInfoComparer()
  { }
  public int Compare( object a, object b)
  {
    UnitSaveInfo aUnit = ( UnitSaveInfo)a;
    UnitSaveInfo bUnit = ( UnitSaveInfo)b;

    if ( aUnit.mobOrder < bUnit.mobOrder)
      return -1;
    else if ( aUnit.mobOrder > bUnit.mobOrder)
      return 1;
    else
      return 0; 
  }

}
