/*
 * Declares an Enemy subtype that adds nothing of its own to the Enemy behaviour.
 */
using UnityEngine;

public class CyclopsBasic : Enemy
{
}
