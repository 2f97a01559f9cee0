/*
 * Generic base whose Instance caches the first scene object of type T found on demand, returning
 * null while none exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
  protected static T instance;
  public static T Instance
  {
    get
    {
      if (instance == null)
      {
        instance = (T)FindObjectOfType(typeof(T));

        if (instance == null)
        {
          return null;
        }
      }
      return instance;
    }
  }
}
