// Enums of another game, moved aside from GlobalStuff.cs and left out of the build: unused here; its UnitTypes and FontStyle clash with this game's.

// enums

public enum UnitTypes
{
  Leader,
  Soldier,
  //leaders
  Apollo,
  Ares,
  Graeae1,
  Graeae2,
  Graeae3,
  Bellerophon,
  Amazon,
  Secret,
  Circe,
  Penelope,
  Kythera,
  
  //end leaders
  //common
  Amazon_melee,
  Amazon_range,
  Athlete_melee,
  Athlete_spear,
  Cyclops, //cyclops melee
  Cyclops_range, //cyclops range
  FireBoat_enemy,
  Gorgon_melee,
  Gorgon_cannon,
  Gorgon_range,
  Gorgon_swiper,
  Loyalist_melee,
  Loyalist_spear,
  Manticore_melee,
  Manticore_range,
  Ophiotaury_melee,
  Ophiotaury_range,
  SkeletonBombUltraSOLID,
  SkeletonBuilder_enemy,
                          
  Medusa,                 
}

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
