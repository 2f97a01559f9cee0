/*
 * Holds one enemy group; the drop trigger randomly picks a group and spawns every prefab in it.
 */
using UnityEngine;
using System;

[Serializable]
public class GroupsOfEnemiesToSpawn
{
	public GameObject[] group;

	public GroupsOfEnemiesToSpawn(){}
}
