/*
 * Empty tag component; VisitLocation finds it under a location to destroy that object.
 */
using UnityEngine;

public class Marker : MonoBehaviour
{
}
