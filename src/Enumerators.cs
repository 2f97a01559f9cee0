/*
 * Declares the enums that classify buildings, hazards, foliage, props, enemies and roads. No
 * member has an explicit value, so each one is numbered from zero in declaration order, and
 * inserting or reordering members shifts the numbers of every later member.
 */
using UnityEngine;

public enum GenericBuildingType
{
	_1x1,
	_1x2,
	_1x3,
	_1x4,
	_1x5,
	_1x7,
	_2x1,
	_2x2,
	_2x3,
	_2x4,
	_3x1,
	_3x2,
	_3x3,
	_3x4,
	_4x1,
	_5x1,
	_5x5,
	_7x1,
	_7x5
}

public enum GenericHazardType
{
    _Hinder,
    _Harm,  // Daña por tiempo
    _Kill

}

public enum GenericFoliageType
{
    _AtlasFoliage
}

public enum GenericPropType
{
	_PropChico,			//0
	_EstatuaChica,		//1	
	_EstatuaGrande,		//2
	_Antorcha,			//3
	_Arbol,				//4
	_CartelInicioMundo,	//5
	_CartelCamino,		//6
	_CartelCalle,		//7
	_CajasChunk,		//8
	_CercaMadera,		//9
	_CarretillaHorizontal, //10
	_CarretillaVertical,   // 11
	/// <summary>
	/// Members without a number comment carry on the sequence, so _MesaChica is 12 and
	/// _TenderGrande is 15.
	/// </summary>
	_MesaChica,
	_MesaMedia,
	_TenderChico,
	_TenderGrande,
}

public enum GenericEnemyType
{
	_Melee,
	_Distancia,
	_Especial
}

public enum GenericRoadType
{
	_AnexoPasto,
	_Calle,
	_CalleCentro,
	_CalleCierre,
	_CalleCostado,
	_CalleEsquina,
	_CalleEsquinaInvertida,
	_CalleTransicion,
	_CalleVertical,
	_CalleVerticalCierre,
	_CalleVerticalTransicion,
	_Camino,
	_CaminoCierre,
	_CaminoEsquina,
	_CaminoT
}
