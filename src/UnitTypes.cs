/// <summary>
/// The unit classes. The order is a rule the code relies on: common units 0-9 with Philosopher = 9
/// (Clonatoros duplicates below 9, Bureaucrat converts up to 9), heroes 10-65 in UnitStatsManager's
/// order (OracleTent draws Random.Range(10, 66), ReachHeroCount counts above 9, unitTypeSprite has 66
/// entries) and HeroUnitCount = 66 after them, so "before HeroUnitCount" means a mob or pedestrian
/// unit; then enemies and gods, then markers. No aliases: StatsManager keys by Enum.GetValues.
/// </summary>
public enum UnitTypes
{
	Bureaucrat, Citizen, Defender, Fighter, Healer, LargeAnimal, MediumAnimal, Slave, SmallAnimal, Philosopher,

	HeroAnaximandros, HeroAristotle, HeroArquimedes, HeroAsclepius, HeroLeonidas, HeroPerseus, HeroEpicurus,
	HeroHeracles, HeroHeraclitus, HeroHipocrates, HeroKingLycaon, HeroKingMidas, HeroKingMinos, HeroKingOrestes,
	HeroKingRhadamanthus, HeroNoah, HeroOdysseus, HeroParmenides, HeroPheidippides, HeroPlato, HeroPlotinus,
	HeroPatanjali, HeroSnake, HeroSocrates, HeroSpartacus, HeroThales, HeroOrpheus, HeroAchilles, HeroHector,
	HeroJason, HeroElvirosPresliros, HeroTheseus, HeroBellerophon, HeroDrakularos, HeroPirithous, HeroPandora,
	HeroAndromeda, HeroAntigone, HeroAtalanta, HeroCastorYPollux, HeroElectra, HeroHelen, HeroParis, HeroPericles,
	HeroKingAlexanderTheGreat, HeroMeleager, HeroPenelope, HeroCadmus, HeroPatroclus, HeroDaedalus, HeroHippolyta,
	HeroMedea, HeroNarcissus, HeroGaspode, HeroGalen, HeroOedipus,
	HeroUnitCount,

	CyclopsLeaderKiller, CyclopsLeaderKillerArtemis, ForestGiant, OlympianGiant, AresMiniMinion, CyclopsBasic,
	CyclopsRockThrower, SavageCyclopsRockThrower, AtlanteanCyclops, Cyclops, Griffon, Hosioi, Prophetai,
	RhythmicAdonis, Soldier, SoldierTutorial, SoldierCoward, MinionProphetai, SeaGiant, Triton, ShieldBearer, Nymph,
	Centaur, Witch, Automaton, Saint, SoldierSkeleton, Lamnia, Medusa, SatyrWarrior, SatyrMystic, Harpy,
	AresMinion, AresMinionRockThrower,
	Apollo, Ares, Deimos, Phobos, Artemis, Posidon, Hermes,

	NoType, RandomType, None, Undefined, Boss
}
