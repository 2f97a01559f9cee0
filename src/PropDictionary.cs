/*
 * Same per-world layout as the other dictionaries, keyed by prop type. PropDictionary holds one
 * PropPairsPerLevel per world index, and each of those holds one PropTypePrefabsPair per prop
 * type. PropInstantiator picks a random prefab from the matching pair at the current world index.
 */
using UnityEngine;

[System.Serializable]
public class PropTypePrefabsPair
{
	/// <summary>
	/// Key matched by PropInstantiator's linear search; if two pairs share a type, the later one
	/// wins.
	/// </summary>
	public GenericPropType propType;
	/// <summary>
	/// Candidate prefabs for this prop type; an empty or null array makes PropInstantiator log a
	/// warning instead of spawning.
	/// </summary>
	public GameObject[] prefabs;
	
	public PropTypePrefabsPair (GenericPropType propType, GameObject[] prefabs)
	{
		this.propType = propType;
		this.prefabs = prefabs;
	}
}

[System.Serializable]
public class PropPairsPerLevel
{
	/// <summary>
	/// Sixteen default pairs, one per listed prop type, each with null prefabs until assigned in
	/// the editor. A prop type not listed here is never matched.
	/// </summary>
	public PropTypePrefabsPair[] propTypePrefabsPair = new PropTypePrefabsPair[]
	{
		new PropTypePrefabsPair(GenericPropType._PropChico, null),
		new PropTypePrefabsPair(GenericPropType._EstatuaChica, null),
		new PropTypePrefabsPair(GenericPropType._EstatuaGrande, null),
		new PropTypePrefabsPair(GenericPropType._Antorcha, null),
		new PropTypePrefabsPair(GenericPropType._Arbol, null),
		new PropTypePrefabsPair(GenericPropType._CartelInicioMundo, null),
		new PropTypePrefabsPair(GenericPropType._CartelCamino, null),
		new PropTypePrefabsPair(GenericPropType._CartelCalle, null),
		new PropTypePrefabsPair(GenericPropType._CajasChunk, null),
		new PropTypePrefabsPair(GenericPropType._CercaMadera, null),
		new PropTypePrefabsPair(GenericPropType._CarretillaHorizontal, null),
		new PropTypePrefabsPair(GenericPropType._CarretillaVertical, null),
        new PropTypePrefabsPair(GenericPropType._MesaChica, null),
        new PropTypePrefabsPair(GenericPropType._MesaMedia, null),
        new PropTypePrefabsPair(GenericPropType._TenderChico, null),
        new PropTypePrefabsPair(GenericPropType._TenderGrande, null),

	};
}
public class PropDictionary : MonoBehaviour {

	/// <summary>
	/// Thirteen per-world entries by default, indexed by GameManager's current world index, so each
	/// world can use its own prop art.
	/// </summary>
	public PropPairsPerLevel[] propPairsPerLevel = new PropPairsPerLevel[]
	{
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel(),
		new PropPairsPerLevel()
	};

}
