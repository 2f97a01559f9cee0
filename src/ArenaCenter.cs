/*
 * Empty MonoBehaviour; only its type marks the GameObject it sits on.
 */
using UnityEngine;

public class ArenaCenter : MonoBehaviour
{
}
