// Another game's UnitTypes, moved aside from GlobalStuff.cs and left out of the build: it clashes with this game's UnitTypes.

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
