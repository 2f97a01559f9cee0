/*
 * Static helpers shared across the game: Roman numeral formatting, mapping enum values to types
 * and animation names, walking a GameObject's transform hierarchy by layer, reading button input,
 * and physics queries that pick spawn spots and ground heights. The three hierarchy helpers share
 * one pattern: an explicit stack of Transforms visited depth-first, so deep hierarchies need no
 * recursion. The physics helpers depend on colliders carrying scene tags such as "Ground",
 * "Building" and "Enemy". The file also declares the game-wide enums these and other classes
 * switch on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;


public static class GlobalStuff
{

  #region utility methods
  /// <summary>
  /// Builds the numeral greedily: each call emits the largest symbol or subtractive pair that fits
  /// and recurses on the remainder, e.g. 1994 gives M, then CM for 994, XC for 94 and IV for 4, so
  /// "MCMXCIV".
  /// </summary>
  public static string IntToRoman( int number )
  {
    // Values outside 0..3999 give an empty string because no symbol above M exists; zero also ends
    // up empty through the next check.
    if ( number < 0 || number > 3999 )
      return string.Empty;
    
    if ( number < 1 ) 
      return string.Empty; 
    if ( number >= 1000 ) 
      return "M" + IntToRoman( number - 1000 ); 
    if ( number >= 900 ) 
      return "CM" + IntToRoman( number - 900 ); 
    if ( number >= 500 ) 
      return "D" + IntToRoman( number - 500 );  
    if ( number >= 400 ) 
      return "CD" + IntToRoman( number - 400 ); 
    if ( number >= 100 ) 
      return "C" + IntToRoman( number - 100 );       
    if ( number >= 90 ) 
      return "XC" + IntToRoman( number - 90 ); 
    if ( number >= 50 ) 
      return "L" + IntToRoman( number - 50 );  
    if ( number >= 40 ) 
      return "XL" + IntToRoman( number - 40 ); 
    if ( number >= 10 )  
      return "X" + IntToRoman( number - 10 );       
    if ( number >= 9 ) 
      return "IX" + IntToRoman( number - 9 ); 
    if ( number >= 5 ) 
      return "V" + IntToRoman( number - 5 ); 
    if ( number >= 4 ) 
      return "IV" + IntToRoman( number - 4 ); 
    if ( number >= 1 ) 
      return "I" + IntToRoman( number - 1 ); 
    
    return string.Empty; 
  }


  /// <summary>
  /// Maps a unit enum value to its component type; any value other than Ares or Apollo gives null,
  /// so callers must handle that.
  /// </summary>
  public static Type GetTypeFromUnitType(UnitTypes unitType)
  {
    switch (unitType)
    {
      case UnitTypes.Ares:
        return typeof(Ares);
      case UnitTypes.Apollo:
        return typeof(Apollo);
      default:
        return null;
    }
  }
  #region change game object layer
  /// <summary>
  /// Pops one transform at a time, sets its layer, then pushes its children, so go and every
  /// descendant end up on the given layer.
  /// </summary>
  public static void SetLayerToObjectAndChildren(GameObject go, int layer)
  {
    //iterative tree traversal, using a stack
    Stack<Transform> trav = new Stack<Transform>();
    trav.Push(go.transform);
    while (trav.Count != 0)
    {
      var curr = trav.Pop();
      curr.gameObject.layer = layer; 
      foreach(Transform tr in curr)
      {
        trav.Push(tr);
      }
    }
  }

  /// <summary>
  /// Children are pushed before the current node is tested, so descendants of a destroyed object
  /// are still visited; Unity defers Destroy until the end of the frame, which keeps these
  /// transforms walkable during the loop.
  /// </summary>
  public static void RemoveChildrenFromLayer(GameObject go, int layer)
  {
    //iterative tree traversal, using a stack
    Stack<Transform> trav = new Stack<Transform>();
    trav.Push(go.transform);
    while (trav.Count != 0)
    {
      var curr = trav.Pop();
      foreach (Transform tr in curr)
      {
        trav.Push(tr);
      }
      if (curr.gameObject.layer == layer)
        UnityEngine.Object.Destroy(curr.gameObject);

    }
  }
  #endregion change game object layer

  /// <summary>
  /// Returns the first match in stack order: go itself first, then the subtree of its last child;
  /// null when nothing in the tree is on the layer.
  /// </summary>
  public static GameObject GetChildFromLayer(GameObject go, int layer)
  {
    //iterative tree traversal, using a stack
    Stack<Transform> trav = new Stack<Transform>();
    trav.Push(go.transform);
    while (trav.Count != 0)
    {
      var curr = trav.Pop();
      foreach (Transform tr in curr)
      {
        trav.Push(tr);
      }
      if (curr.gameObject.layer == layer)
        return curr.gameObject;
    }
    return null;
  }

  /// <summary>
  /// Parents a copy of prefab under parent and reuses the prefab's own position and rotation as
  /// local offsets, so the marker keeps its authored placement relative to the parent.
  /// </summary>
  public static void AddAndAdjustMiniMapMarker(GameObject parent, GameObject prefab)
  {
    GameObject instance = (GameObject)MonoBehaviour.Instantiate(prefab);
    instance.transform.parent = parent.transform.transform;
    Vector3 markerPos = prefab.transform.position;
    instance.transform.localPosition = markerPos;
    instance.transform.localRotation = prefab.transform.rotation;
  }

  /// <summary>
  /// Only the first entry of keys is read, and only B, X and Y are handled, each through the cInput
  /// binding or the raw keyboard key; an empty list throws and any other combo gives false.
  /// </summary>
  public static bool GetButtonFromKeys(List<KeyCombo> keys)
  {
    KeyCombo key = keys[0];
    if (key == KeyCombo.B)
    {
      return (cInput.GetButton("B") || Input.GetKey(KeyCode.B));
    }
    else if (key == KeyCombo.X)
    {
      return (cInput.GetButton("X") || Input.GetKey(KeyCode.X));
    }
    else if (key == KeyCombo.Y)
    {
      return (cInput.GetButton("Y") || Input.GetKey(KeyCode.Y));
    }
    return false;
  }

  /// <summary>
  /// Candidates lie in a square ring around position: each axis is shifted 1 to 3 units to a random
  /// side, e.g. x = 10 gives x in 7..9 or 11..13, while y stays unchanged.
  /// </summary>
  public static Vector3 GetClosestFreeSpaceOutsideScreen(Vector3 position)
  {
    bool bLocationIsInvalid;
    //I want a new radius around the ship that is displaced by 0.5-1.5 in x axis positive AND negative
    //and the same on z, after this find a place where CHARACTER will spawn, perform a raycast from up to down
    //to find ground and where it hits that will be the location that I will spawn character on
    float radios = 1.0f;
    float displaceRadius = 2.0f;
    float characterRadius = 0.25f;
    Vector3 possibleSpawnPos;
    int numberOfTries = 0;
    do
    {
      numberOfTries++;
      bLocationIsInvalid = false;
      possibleSpawnPos.y = position.y;
      if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        possibleSpawnPos.x = UnityEngine.Random.Range(position.x - radios - displaceRadius, position.x - radios);
      else
        possibleSpawnPos.x = UnityEngine.Random.Range(position.x + radios, position.x + radios + displaceRadius);

      if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        possibleSpawnPos.z = UnityEngine.Random.Range(position.z - radios - displaceRadius, position.z - radios);
      else
        possibleSpawnPos.z = UnityEngine.Random.Range(position.z + radios, position.z + radios + displaceRadius);


      // A 0.25-radius sphere touching any Building, NoSpawnZone, InvisibleWall or Enemy collider
      // rejects the candidate before the costlier ground test runs.
      Collider[] colliders=Physics.OverlapSphere(possibleSpawnPos, characterRadius);
      foreach(Collider col in colliders)
      {
        if(col.gameObject.tag == "Building" || col.gameObject.tag=="NoSpawnZone" || col.gameObject.tag=="InvisibleWall" || col.gameObject.tag=="Enemy")
        {
          bLocationIsInvalid = true;
          break;
        }
      }

      //There are no colliders around, now find actual ground position
      if(!bLocationIsInvalid)
      {
        float maxHeight = 2.0f;
        RaycastHit[] hits;
        // A free spot still needs a Ground collider within 2 units below it; otherwise the loop
        // draws again.
        hits = Physics.RaycastAll(possibleSpawnPos, new Vector3(0, -1, 0), maxHeight);
        foreach(RaycastHit hit in hits)
        {
          if(hit.collider.tag=="Ground")
          {            
            return possibleSpawnPos;            
          }
        }
        bLocationIsInvalid = true;
      }

    } while (bLocationIsInvalid && numberOfTries < 5000);//after 5k tries just spawn him exactly where original position lies

    // Reached only after 5000 rejected candidates, so the caller gets the unchanged input
    // position.
    return position;
  }

  /// <summary>
  /// Casts 10 units down from 5 above position, so ground is found only within 5 units above or
  /// below it; x and z are kept as given.
  /// </summary>
  public static Vector3 GetGroundPos(Vector3 position)
  {
    Vector3 possibleSpawnPos = position;
    Vector3 workingFromPos = position;
    workingFromPos.y = workingFromPos.y + 5; // avoid bumping into things

    // find the ground in the level
    int maxHeight = 10;
    RaycastHit[] hits;
    hits = Physics.RaycastAll(workingFromPos, new Vector3(0, -1, 0), maxHeight);
    foreach (RaycastHit hit in hits)
    {
      if (hit.collider.tag == "Ground")
      {
        possibleSpawnPos.y = hit.point.y;
        return possibleSpawnPos;
      }
    }
    // With no Ground hit in that span, y becomes float.MaxValue, which callers can test to detect
    // a miss.
    possibleSpawnPos.y = float.MaxValue; // set above the sky
    return possibleSpawnPos;
  }

  /// <summary>
  /// True when target's collider is among those overlapping a sphere of radius range around
  /// myPosition, so range reaches the collider's surface rather than the target's centre.
  /// </summary>
  public static bool IsTargetWithinRange(Vector3 myPosition, GameObject target, float range)
  {

   
    Collider[] colliders = Physics.OverlapSphere(myPosition, range);
    foreach (Collider col in colliders)
    {
      if(col==target.collider)
      {
        return true;
      }
    }

    return false;
  }
  /// <summary>
  /// Returns the animation name matching each value; CameraNone and any other value give an empty
  /// string.
  /// </summary>
  public static string GetCameraAnimNameFromIndex( CameraAnims anim)
  {
    switch( anim)
    {
      case CameraAnims.CameraShakeWeak:
        return "CameraShakeWeak";
      case CameraAnims.CameraShakeStrong:
        return "CameraShakeStrong";
      case CameraAnims.ApolloEnters:
        return "ApolloEnters";
      case CameraAnims.OracleDefeated:
        return "OracleDefeated";
      default:
        return string.Empty;
    }
  }

  #endregion utility methods

}


// enums

public enum UnitState
{
  he,
  hot,
  estan
}

public enum SpawnPoolState
{
  notActive,
  warning,
  active,
  lastStand,
  end
}

public enum CameraAnims
{
  CameraShakeWeak,
  CameraShakeStrong,
  ApolloEnters,
  OracleDefeated,
  CameraNone
}

public enum SpawnAnimType
{
  none,
  spin,
  spinUpGrow,
  spinDownShrink,
  explode,
  implode,
  poofAway
}

public enum RestoreHealthType
{
  heroHeart,
  heart,
  fairyHeart,
  medicinalHerb
}

public enum ResourceBarType
{
  none,
  fury,
  faith,
  mana
}

public enum ResourceType
{
  none,
  meat,
  wood,
  stone,
  marble
}

public enum MobState
{
  none,
  patrolling,
  attackingEnemy,
  runningToAltar,
  runningBackWithResource,
  runningToSpawnPool,
  recruitingHeroes,
  killingFromSpawnPool
}

public enum TMPSet
{
  fontSpacing, 
  fontSize,
  fontMaterial, //shader Diffuse or any other to fade 
}

public enum TMPHeroText
{
  mapUnitStatus,
}

/// <summary>
/// GetButtonFromKeys acts on only three of these values: B, X and Y.
/// </summary>
public enum KeyCombo
{
  A,
  B,
  X,
  Y,
  LB,
  RB,
  RT,
  LT,
  BACK,
  START,
  DPADDOWN,
  DPADLEFT,
  DPADRIGHT,
  DPADUP
}

public enum TextStyle
{
  None,
  Header,
  Objetives,
  Special,
  ButtonOn, 
  ButtonOff, 
  Map,
  InfoLeft, 
  InfoRight, 
  TopScore,
  Prices
}



public enum CoinType
{
  silver,
  gold,
  none
}

#region inventory

public enum ArmourType
{
  none,
  WoodArmour,
}

public enum WeaponType
{
  none,
  Sword,
  fBall,
  TwoSword,
  hBalls,
}
public enum ShieldType
{
  none,
}

public enum ModifierType
{
  none,
  FireDamage,
}
public enum FontStyle
{
  PirulenRegular,
  ArebyArab, 
  Trajan, 
  MeliusScriptT, 
  CinnamonCake
}
#endregion inventory
