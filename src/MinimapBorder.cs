/*
 * Empty component whose type alone tags the minimap border object.
 */
using UnityEngine;

public class MinimapBorder : MonoBehaviour {
}
