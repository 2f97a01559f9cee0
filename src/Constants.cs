/*
 * Holds the game's shared settings in one static class. It has tuning numbers for units, dashes,
 * items, quests and levels, and the exact name strings for Unity layers, scene objects and tags.
 * It also has slash-separated sound event paths, music volumes and a few per-world lookup arrays.
 * The const members have no runtime state: the compiler copies their values into every place that
 * reads them, so a change takes effect only after the reading code is recompiled. The static
 * fields at the end are ordinary mutable statics shared by all callers, so any write to them is
 * seen everywhere for the rest of the session.
 */
using UnityEngine;

public static class Constants
{
	#region Game General Settings
    /// <summary>
    /// The values in this region are compile-time constants. The expressions below, such as the
    /// speed and distance products, are folded into single numbers when compiled, not computed at
    /// run time.
    /// </summary>
    public const int MOB_LIMIT = 40;
	public const int PLAYER_COUNT = 2;
	public const float MAX_DEFAULT_UNIT_SPEED = 3f;
	public const float MAX_DEFAULT_UNIT_FORCE = 10f;
	public const float UNIT_ATTACK_INTERVAL = 0.2f;
    public const int ITEM_TYPE_COUNT = 3;
	public const float DASH_TIME = 0.5f;
	public const float DASH_FORCE = 75f;
	public const float PHEIDIPPIDES_LOTTO_OF_DEATH = 1.0f;
    public const float DAEDALUS_DESTRUCTION_BONUS = 3f;
    public const float PANDORA_DROP_MODIFIER = 2f;
    public const float PANDORA_CHANCE_OF_MONSTERS = 0.1f;
    public const float MAX_LEVEL_ALTITUDE = 10.0f;
	/// <summary>
	/// This is a sentinel that marks a float as unset. It equals each component of NULL_VECTOR.
	/// Arithmetic on it does not stay finite: float.MaxValue * 2 becomes +Infinity. Test for it by
	/// equality before doing any maths on the value.
	/// </summary>
	public const float INVALID_FLOAT_VALUE = float.MaxValue;
	public const float MIN_LOADING_TIME = 2f;
	/// <summary>
	/// Derived from the unit speed cap: 3f * 0.56f = 1.68f. Changing MAX_DEFAULT_UNIT_SPEED moves
	/// this value with it.
	/// </summary>
	public const float LEADER_STARTING_SPEED = MAX_DEFAULT_UNIT_SPEED * 0.56f;	
	/// <summary>
	/// This refers to DISTANCE_FROM_DISPLACEMENT, which is declared a few lines below. C# resolves
	/// const dependencies regardless of textual order, as long as no cycle forms. With the current
	/// values it is 7.5f * 1f = 7.5f.
	/// </summary>
	public const float DISPLACEMENT_SPEED = 7.5f * DISTANCE_FROM_DISPLACEMENT;
	public const float FADE_TIME = 4f;
	public const float UNIT_DRAG = 0.1f;
	public const float BASE_COHESION_MODIFIER = 3f;
	/// <summary>
	/// This is a product of three constants: 6.0f * 1f (DISTANCE_FROM_DISPLACEMENT) * 3f
	/// (MAX_DEFAULT_UNIT_SPEED) = 18f. Raising the speed cap therefore also widens this distance,
	/// and so does raising the displacement distance.
	/// </summary>
	public const float DISTANCE_CONSIDERED_FAR_FROM_CHASEE = 6.0f * DISTANCE_FROM_DISPLACEMENT * MAX_DEFAULT_UNIT_SPEED;
	/// <summary>
	/// Two derived constants above scale linearly with this factor, DISPLACEMENT_SPEED and
	/// DISTANCE_CONSIDERED_FAR_FROM_CHASEE. Doubling it to 2f makes them 15f and 36f.
	/// </summary>
	public const float DISTANCE_FROM_DISPLACEMENT = 1f;
	public const float ANEX_JUMP_FORCE_Y = 40f;
    public const int ITEM_COUNT = 4;
    public const float ENEMY_WORLD_DIFFICULTY_ADJUSTMENT = 4f;
	public const float DEFENSE_DAMAGE_REDUCTION = 0.95f;
    #endregion
	
	/// <summary>
	/// These settings sit outside the region above but are compiled the same way as plain
	/// constants.
	/// </summary>
	public const float BOSS_INTRO_TIME = 5f;	
	/// <summary>
	/// This matches the layout of BOSS_NAMES_PER_WORLD, where index 0 is "TUTORIAL" and index 1 is
	/// the first named boss.
	/// </summary>
	public const int FIRST_NON_TUTORIAL_WORLD = 1;
	public const float LEVEL_SIZE = 2f;	
    public const float MARGIN_SIZE = 1f;
	public const float MEASUREMENT_UNIT = 12f;
	public const int ROW_COUNT = 2;
	public const int COLUMN_COUNT = 2;
	public const int MAX_QUEST_PER_TYPE = 1;
	public const int ACTIVE_QUEST_COUNT = 3;
    public const int TOTAL_QUEST_COUNT = 32;
    public const int TOTAL_UNIT_COUNT = 9;
    public const int TOTAL_HERO_COUNT = 57;
    public const int TOTAL_ENEMY_COUNT = 40;
	
	#region Layer
	/// <summary>
	/// Layer names are given as strings. A layer can be resolved by name only if a layer with
	/// exactly this spelling exists in the project's layer list. "Default" is Unity's built-in
	/// layer; the others are project-defined.
	/// </summary>
	public const string LAYER_DEFAULT = "Default";
	public const string LAYER_MINIMAP = "Minimap";
	public const string LAYER_GHOST = "Ghost";
	public const string LAYER_SHARED_GUI = "SharedGUI";
	public const string LAYER_PRIMARY_GUI = "PrimaryGUI";
	public const string LAYER_SECONDARY_GUI = "SecondaryGUI";
	/// <summary>
	/// Several layer names here share their text with tags below, such as "Enemy", "Ground" and
	/// "Pedestrian". Unity keeps layers and tags in separate lists, so each pair names two
	/// independent settings. Renaming one does not rename the other.
	/// </summary>
	public const string LAYER_PUZZLE = "Puzzle";
    public const string LAYER_BOSS = "Boss";
	public const string LAYER_MOB = "Mob";
	public const string LAYER_PEDESTRIAN = "Pedestrian";
	public const string LAYER_PHILOSOPHER = "Philosopher";
	public const string LAYER_GROUND = "Ground";
	public const string LAYER_ENEMY = "Enemy";
	public const string LAYER_OBSTACLES = "Obstacles";
	#endregion
	
	#region Label
	/// <summary>
	/// These are names of holder objects, not tags or layers. Name lookups in Unity compare the
	/// full string case-sensitively, so any edit here must match the object's name exactly.
	/// </summary>
	public const string LABEL_ENEMY_HOLDER = "EnemyHolder";
	public const string LABEL_PEDESTRIAN_HOLDER = "PedestrianHolder";
	public const string LABEL_LEVEL_HOLDER = "LevelHolder";
	public const string LABEL_PLATEAU_HOLDER = "PlateauHolder";
	public const string LABEL_GROUND_HOLDER = "GroundHolder";
	/// <summary>
	/// The string text differs from the member's short name. Code that uses the constant gets the
	/// longer text shown here.
	/// </summary>
	public const string LABEL_DEAD_HOLDER = "BringOutYourDeadHolder";
    #endregion
	
	#region Tag
	/// <summary>
	/// Tag strings must exist in the project's tag list. Unity raises an error when a tag that was
	/// never defined is used in a tag comparison.
	/// </summary>
	public const string TAG_MOBSTER = "Mobster";
	/// <summary>
	/// "MainCamera", "Player", "GameController" and "Untagged" are among Unity's built-in tags. The
	/// rest here are project-defined.
	/// </summary>
	public const string TAG_MAIN_CAMERA = "MainCamera";
	public const string TAG_MINIMAP_CAMERA = "MinimapCamera";	
	public const string TAG_PLAYER = "Player";
	/// <summary>
	/// The member name is spelled with one L, but the string holds Unity's built-in
	/// "GameController" tag. TAG_CONTROLLER below is a separate tag, "Controller".
	/// </summary>
	public const string TAG_GAME_CONTROLER = "GameController";
	public const string TAG_ENEMY = "Enemy";
	public const string TAG_PEDESTRIAN = "Pedestrian";
    public const string TAG_CONTROLLER = "Controller";
 	public const string TAG_MAP = "Map";
 	public const string TAG_BUILDING = "Building";
    public const string TAG_LEADER = "Leader";
    public const string TAG_PROP = "Prop";
	public const string TAG_MAIN_GUI_PANEL = "MainGUIPanel";
	public const string TAG_MAIN_GUI_ROOT = "MainGUIRoot";
	public const string TAG_PLAYER_GUI_PANEL = "PlayerGUIPanel";
	public const string TAG_ITEM = "Item";
	public const string TAG_SPAWN_POINT = "SpawnPoint";
	/// <summary>
	/// "Untagged" is the tag Unity gives objects that have no other tag, so a comparison against it
	/// matches every such object.
	/// </summary>
	public const string TAG_UNTAGGED = "Untagged";
	public const string TAG_WAYPOINT = "WayPoint";
	public const string TAG_INVISIBLE_WALL = "InvisibleWall";
	public const string TAG_NO_SPAWN_ZONE = "NoSpawnZone";
	public const string TAG_GROUND = "Ground";
	public const string TAG_FOLIAGE_AREA = "FoliageArea";
	public const string TAG_LOADING = "Loading";
	public const string TAG_TREE = "Tree";
	public const string TAG_PROJECTILE = "Projectile";
	public const string TAG_FMOD_LISTENER = "FMODListener";
	public const string TAG_LIGHT = "Light";	
	#endregion
	
	#region SFX
	/// <summary>
	/// Sound paths are relative and slash-separated, starting with a category folder. They carry no
	/// scheme prefix, so any prefix the audio system needs must be added by whatever plays them.
	/// </summary>
	public const string SFX_CROWD_BLOCK = "Crowd/sfx_crowd_block";
	public const string SFX_CROWD_DASH = "Crowd/sfx_crowd_dash";
	public const string SFX_CROWD_FEET = "Crowd/sfx_crowd_feet";
	public const string SFX_CROWD_POISONED = "Crowd/sfx_crowd_poisoned";
	
	public const string SFX_PROP_TAKES_DAMAGE = "props/sfx_prop_wood_receivesdamage";
	public const string SFX_PROP_BUILDING_DESTROYED = "props/sfx_building_destroyed";
	public const string SFX_PROP_FOUNTAIN_DESTROYED = "props/sfx_fountain_destroyed";
	public const string SFX_PROP_STATUE_DESTROYED = "props/sfx_statue_destroyed";
	/// <summary>
	/// Folder names such as "UI &amp; HUD" contain spaces and an ampersand. These characters are
	/// part of the path and must be kept verbatim.
	/// </summary>
	public const string SFX_AREA_FINISHED = "UI & HUD/sfx_area_finished";
	/// <summary>
	/// The pickup paths in this group end in the same file names as some in the "Items" group below
	/// but sit under a different folder. They are distinct paths, not aliases.
	/// </summary>
	public const string SFX_PICKUP_BOMB 	= "UI & HUD/sfx_item_pickup_bomb";
	public const string SFX_PICKUP_SHIELD 	= "UI & HUD/sfx_item_pickup_gold";
	public const string SFX_PICKUP_HEALING 	= "UI & HUD/sfx_item_pickup_meat";
	
	
	public const string SFX_UNIT_ADDED = "UI & HUD/sfx_unit_acquire_gen_1";
	public const string SFX_UI_CLICK = "UI & HUD/ui_click";
    /// <summary>
    /// The file segment here uses different capitalisation from its siblings in the same folder.
    /// Whether the mismatch matters depends on how the audio system compares paths, so copy these
    /// paths exactly.
    /// </summary>
    public const string SFX_UI_MOBUP_COOL = "UI & HUD/mob_status/sfx_HUD_mobUp_cool";
    public const string SFX_UI_MOBUP_FRENETIC = "UI & HUD/mob_status/sfx_hud_mobup_frenetic";
    public const string SFX_UI_MOBUP_RECKLESS = "UI & HUD/mob_status/sfx_hud_mobup_reckless";
    public const string SFX_UI_MOBUP_MEGACHAOTIC = "UI & HUD/mob_status/sfx_hud_mobup_mechachaotic";
    public const string SFX_UI_MOBUP_MOBDOWN = "UI & HUD/mob_status/sfx_hud_mobdown";
	
	public const string SFX_ITEM_PICKUP_BOMB = "Items/sfx_item_pickup_bomb";
	public const string SFX_ITEM_PICKUP_MEAT = "Items/sfx_item_pickup_meat";
	public const string SFX_ITEM_USE_BOMB = "Items/sfx_item_usebomb";
	public const string SFX_ITEM_USE_MEAT = "Items/sfx_item_usemeat";
	
	public const string SFX_HAZARD_BEARTRAP = "Hazards/sfx_hazard_beartrap";
	public const string SFX_HAZARD_FIRE_BURNUNIT = "Hazards/sfx_hazard_fire_burnunit";
	public const string SFX_HAZARD_FIRE_LOOP = "Hazards/sfx_hazard_fire_loop";
	public const string SFX_HAZARD_SPIKES_RETRACT = "Hazards/sfx_hazard_spikes_Retract";
	public const string SFX_HAZARD_SPIKES_SPRING_UP = "Hazards/sfx_hazard_spikes_SpringUp";
	
	/// <summary>
	/// The enemy sounds are grouped by folder per enemy kind. Each constant's prefix follows the
	/// enemy name, while its path follows the folder.
	/// </summary>
	public const string SFX_ENEMY_TAKES_DAMAGE = "Enemies/sfx_enemy_receivedamage_gen";
	public const string SFX_MEDIUM_GENERIC_DIES = "Enemies/sfx_MediumEnemy_generic/sfx_MediumEnemy_dies_bodyfall";
	public const string SFX_MEDIUM_GENERIC_FOOTSTEP = "Enemies/sfx_MediumEnemy_generic/sfx_MediumEnemy_Footstep";
	public const string SFX_HOSIOI_FIRES = "Enemies/firethrower/sfx_enemy_firethrower_throw";
	public const string SFX_HOSIOI_HITS = "Enemies/firethrower/sfx_enemy_firethrower_hit";
	public const string SFX_HOSIOI_DEATH = "Enemies/firethrower/sfx_enemy_firethrower_death";
	/// <summary>
	/// This path sits under the "firethrower" folder even though its constant prefix differs from
	/// the three entries above. The string is what gets used, not the name.
	/// </summary>
	public const string SFX_PROPHETAI_SUMMON = "Enemies/firethrower/sfx_enemy_firethrower_summon";
	public const string SFX_SOLDIER_ATTACK = "Enemies/soldierbasico/sfx_smallenemy_soldierbasico_attack";
	public const string SFX_SOLDIER_DEATH = "Enemies/soldierbasico/sfx_smallenemy_soldierbasico_death";
	public const string SFX_GRIPHON_ATTACK = "Enemies/Griphon/sfx_smallenemy_griphon_attack";
	public const string SFX_GRIPHON_DEATH = "Enemies/Griphon/sfx_smallenemy_griphon_death";
	public const string SFX_GRIPHON_LAND = "Enemies/Griphon/sfx_smallenemy_griphon_land";
	public const string SFX_GRIPHON_TAKEOFF = "Enemies/Griphon/sfx_smallenemy_griphon_takeoff";
	public const string SFX_GRIPHON_VOCAL = "Enemies/Griphon/sfx_smallenemy_griphon_vocal";
	public const string SFX_ROCKTHROWER_ATTACK = "Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_attack";
	public const string SFX_ROCKTHROWER_DEATH = "Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_death";
	public const string SFX_ROCKTHROWER_DIG = "Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_dig";
	public const string SFX_ROCKTHROWER_FOOTSTEP = "Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_footstep";
	public const string SFX_ROCKTHROWER_HURT = "Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_hurt";
	public const string SFX_ROCKTHROWER_ROCK_BOUNCE = "Enemies/OlympianRockThrower/sfx_enemy_OlympianRockThrower_rockBounce";
	public const string SFX_GIGANTES_ATTACK = "Enemies/savageGigantes/sfx_enemy_SavageGigantes_attack";
	public const string SFX_GIGANTES_DEATH = "Enemies/savageGigantes/sfx_enemy_SavageGigantes_death";
	public const string SFX_GIGANTES_FOOTSTEP = "Enemies/savageGigantes/sfx_enemy_SavageGigantes_footstep";
	public const string SFX_GIGANTES_HURT = "Enemies/savageGigantes/sfx_enemy_SavageGigantes_hurt";
	
	/// <summary>
	/// The boss entries add one folder level, Enemies/Bosses/&lt;name&gt;/. The head, loop and tail
	/// triples split one sound into a start, a repeating middle and an end.
	/// </summary>
	public const string SFX_APOLLO_ARROW_DRAW = "Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_draw";
	public const string SFX_APOLLO_ARROW_FIRE = "Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_fire";
	public const string SFX_APOLLO_ARROW_FLY = "Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_fly";
	public const string SFX_APOLLO_ARROW_IMPACT = "Enemies/Bosses/Apollo/sfx_boss_apollo_arrow_impact";
	public const string SFX_APOLLO_BOWUP = "Enemies/Bosses/Apollo/sfx_boss_apollo_bowup";
	public const string SFX_APOLLO_CHARGE_HEAD = "Enemies/Bosses/Apollo/sfx_boss_apollo_charge_head";
	public const string SFX_APOLLO_CHARGE_LOOP = "Enemies/Bosses/Apollo/sfx_boss_apollo_charge_loop";
	public const string SFX_APOLLO_CHARGE_TAIL = "Enemies/Bosses/Apollo/sfx_boss_apollo_charge_tail";
	public const string SFX_APOLLO_LEGUP = "Enemies/Bosses/Apollo/sfx_boss_apollo_legup";
	public const string SFX_APOLLO_KNOCK = "Enemies/Bosses/Apollo/sfx_boss_apollo_knock";
	public const string SFX_APOLLO_STOMP_BOOM = "Enemies/Bosses/Apollo/sfx_boss_apollo_stomp_boom";
	public const string SFX_APOLLO_STOMP_RUMBLE = "Enemies/Bosses/Apollo/sfx_boss_apollo_stomp_rumble";
	public const string SFX_APOLLO_TAUNT_HEAD = "Enemies/Bosses/Apollo/sfx_boss_apollo_taunt_head";
	public const string SFX_APOLLO_TAUNT_LOOP = "Enemies/Bosses/Apollo/sfx_boss_apollo_taunt_loop";
	public const string SFX_APOLLO_TAUNT_TAIL = "Enemies/Bosses/Apollo/sfx_boss_apollo_taunt_tail";
	
	
	public const string SFX_BOSS_ARES_JUMP = "Enemies/Bosses/Ares/sfx_boss_Ares_jump";
	public const string SFX_BOSS_ARES_TAUNT = "Enemies/Bosses/Ares/sfx_boss_Ares_taunt";
	public const string SFX_BOSS_ARES_LANDLIGHT = "Enemies/Bosses/Ares/sfx_boss_Ares_landlight";
	public const string SFX_BOSS_ARES_LANDHEAVY = "Enemies/Bosses/Ares/sfx_boss_Ares_landheavy";
	public const string SFX_BOSS_ARES_DEATH = "Enemies/Bosses/Ares/sfx_boss_Ares_death";
	
	/// <summary>
	/// The mini-boss folders carry a "miniboss_" prefix and the file names use "sfx_miniboss_".
	/// This differs from the constants' SFX_BOSS_ prefix.
	/// </summary>
	public const string SFX_BOSS_DEIMOS_MOVE = "Enemies/Bosses/miniboss_Deimos/sfx_miniboss_Deimos_move";
	public const string SFX_BOSS_DEIMOS_ATTACK = "Enemies/Bosses/miniboss_Deimos/sfx_miniboss_Deimos_attack";
	public const string SFX_BOSS_DEIMOS_DEATH = "Enemies/Bosses/miniboss_Deimos/sfx_miniboss_Deimos_death";
	
	public const string SFX_BOSS_PHOBOS_ATTACK = "Enemies/Bosses/miniboss_Phobos/sfx_miniboss_Phobos_attack";
	public const string SFX_BOSS_PHOBOS_DEATH = "Enemies/Bosses/miniboss_Phobos/sfx_miniboss_Phobos_death";
	
	/// <summary>
	/// The cutscene paths mix sound effects with music entries (mus_…). All of them live under one
	/// "Cutscene" folder.
	/// </summary>
	public const string SFX_INTRO_LIGHTNING = "Cutscene/sfx_cutscene_intro_lightning";
	public const string SFX_INTRO_STOMP = "Cutscene/sfx_cutscene_intro_stomp";
	public const string SFX_INTRO_LIFTFOOT = "Cutscene/sfx_cutscene_intro_liftfoot";
	public const string SFX_INTRO_WIND = "Cutscene/sfx_intro_cutscene_wind";
	/// <summary>
	/// The second scene's music is split into three consecutive parts, a, b and c.
	/// </summary>
	public const string SFX_INTRO_MUSIC_SCENE_1 = "Cutscene/mus_Scn1";
	public const string SFX_INTRO_MUSIC_SCENE_2A = "Cutscene/mus_Scn2_a";
	public const string SFX_INTRO_MUSIC_SCENE_2B = "Cutscene/mus_Scn2_b";
	public const string SFX_INTRO_MUSIC_SCENE_2C = "Cutscene/mus_Scn2_c";	
	#endregion
	
	#region Unit SFX
	/// <summary>
	/// Each unit voice defines the same seven actions: attack, celebrate, death, heal, hurt, join
	/// and leave. Attack files use the short "atk" suffix. Eleven voices are listed, each in its
	/// own Units/&lt;voice&gt;/ folder.
	/// </summary>
	public const string SFX_BUREAUCRAT_01_ATTACK = "Units/burocrat_1/sfx_burocrat_1_atk"; 
	public const string SFX_BUREAUCRAT_01_CELEBRATE = "Units/burocrat_1/sfx_burocrat_1_celebrate";
	public const string SFX_BUREAUCRAT_01_DEATH = "Units/burocrat_1/sfx_burocrat_1_death"; 
	public const string SFX_BUREAUCRAT_01_HEAL = "Units/burocrat_1/sfx_burocrat_1_heal"; 
	public const string SFX_BUREAUCRAT_01_HURT = "Units/burocrat_1/sfx_burocrat_1_hurt"; 
	public const string SFX_BUREAUCRAT_01_JOIN = "Units/burocrat_1/sfx_burocrat_1_join"; 
	public const string SFX_BUREAUCRAT_01_LEAVE = "Units/burocrat_1/sfx_burocrat_1_leave";
	
	public const string SFX_SOLDIER_01_ATTACK = "Units/soldier_1/sfx_soldier_1_atk";
	public const string SFX_SOLDIER_01_CELEBRATE = "Units/soldier_1/sfx_soldier_1_celebrate";
	public const string SFX_SOLDIER_01_DEATH = "Units/soldier_1/sfx_soldier_1_death"; 
	public const string SFX_SOLDIER_01_HEAL = "Units/soldier_1/sfx_soldier_1_heal"; 
	public const string SFX_SOLDIER_01_HURT = "Units/soldier_1/sfx_soldier_1_hurt"; 
	public const string SFX_SOLDIER_01_JOIN = "Units/soldier_1/sfx_soldier_1_join"; 
	public const string SFX_SOLDIER_01_LEAVE = "Units/soldier_1/sfx_soldier_1_leave";
	
	public const string SFX_SOLDIER_02_ATTACK = "Units/soldier_2/sfx_soldier_2_atk";
	public const string SFX_SOLDIER_02_CELEBRATE = "Units/soldier_2/sfx_soldier_2_celebrate";
	public const string SFX_SOLDIER_02_DEATH = "Units/soldier_2/sfx_soldier_2_death"; 
	public const string SFX_SOLDIER_02_HEAL = "Units/soldier_2/sfx_soldier_2_heal"; 
	public const string SFX_SOLDIER_02_HURT = "Units/soldier_2/sfx_soldier_2_hurt"; 
	public const string SFX_SOLDIER_02_JOIN = "Units/soldier_2/sfx_soldier_2_join"; 
	public const string SFX_SOLDIER_02_LEAVE = "Units/soldier_2/sfx_soldier_2_leave";
	
	public const string SFX_PHILOSOPHER_01_ATTACK = "Units/philosopher_1/sfx_philosopher_1_atk";
	public const string SFX_PHILOSOPHER_01_CELEBRATE = "Units/philosopher_1/sfx_philosopher_1_celebrate";
	public const string SFX_PHILOSOPHER_01_DEATH = "Units/philosopher_1/sfx_philosopher_1_death"; 
	public const string SFX_PHILOSOPHER_01_HEAL = "Units/philosopher_1/sfx_philosopher_1_heal"; 
	public const string SFX_PHILOSOPHER_01_HURT = "Units/philosopher_1/sfx_philosopher_1_hurt"; 
	public const string SFX_PHILOSOPHER_01_JOIN = "Units/philosopher_1/sfx_philosopher_1_join"; 
	public const string SFX_PHILOSOPHER_01_LEAVE = "Units/philosopher_1/sfx_philosopher_1_leave";

	/// <summary>
	/// The citizen voices use "citizen_" folders. The first two male sets keep the "sfx_" file
	/// prefix.
	/// </summary>
	public const string SFX_MALE_01_ATTACK = "Units/citizen_male_1/sfx_citizen_male_1_atk";
	public const string SFX_MALE_01_CELEBRATE = "Units/citizen_male_1/sfx_citizen_male_1_celebrate";
	public const string SFX_MALE_01_DEATH = "Units/citizen_male_1/sfx_citizen_male_1_death"; 
	public const string SFX_MALE_01_HEAL = "Units/citizen_male_1/sfx_citizen_male_1_heal"; 
	public const string SFX_MALE_01_HURT = "Units/citizen_male_1/sfx_citizen_male_1_hurt"; 
	public const string SFX_MALE_01_JOIN = "Units/citizen_male_1/sfx_citizen_male_1_join"; 
	public const string SFX_MALE_01_LEAVE = "Units/citizen_male_1/sfx_citizen_male_1_leave";

	public const string SFX_MALE_02_ATTACK = "Units/citizen_male_2/sfx_citizen_male_2_atk";
	public const string SFX_MALE_02_CELEBRATE = "Units/citizen_male_2/sfx_citizen_male_2_celebrate";
	public const string SFX_MALE_02_DEATH = "Units/citizen_male_2/sfx_citizen_male_2_death"; 
	public const string SFX_MALE_02_HEAL = "Units/citizen_male_2/sfx_citizen_male_2_heal"; 
	public const string SFX_MALE_02_HURT = "Units/citizen_male_2/sfx_citizen_male_2_hurt"; 
	public const string SFX_MALE_02_JOIN = "Units/citizen_male_2/sfx_citizen_male_2_join"; 
	public const string SFX_MALE_02_LEAVE = "Units/citizen_male_2/sfx_citizen_male_2_leave";
	
	/// <summary>
	/// From this set on, the file segment drops the "sfx_" prefix used by the voices above. The
	/// paths therefore cannot be produced from one shared pattern, and each must be written out in
	/// full.
	/// </summary>
	public const string SFX_MALE_OLD_01_ATTACK = "Units/citizen_male_old_1/citizen_male_old_1_atk";
	public const string SFX_MALE_OLD_01_CELEBRATE = "Units/citizen_male_old_1/citizen_male_old_1_celebrate";
	public const string SFX_MALE_OLD_01_DEATH = "Units/citizen_male_old_1/citizen_male_old_1_death";
	public const string SFX_MALE_OLD_01_HEAL = "Units/citizen_male_old_1/citizen_male_old_1_heal";
	public const string SFX_MALE_OLD_01_HURT = "Units/citizen_male_old_1/citizen_male_old_1_hurt";
	public const string SFX_MALE_OLD_01_JOIN = "Units/citizen_male_old_1/citizen_male_old_1_join";
	public const string SFX_MALE_OLD_01_LEAVE = "Units/citizen_male_old_1/citizen_male_old_1_leave";
	
	
	public const string SFX_FEMALE_01_ATTACK = "Units/citizen_female_1/citizen_female_1_atk";
	public const string SFX_FEMALE_01_CELEBRATE = "Units/citizen_female_1/citizen_female_1_celebrate";
	public const string SFX_FEMALE_01_DEATH = "Units/citizen_female_1/citizen_female_1_death";
	public const string SFX_FEMALE_01_HEAL = "Units/citizen_female_1/citizen_female_1_heal";
	public const string SFX_FEMALE_01_HURT = "Units/citizen_female_1/citizen_female_1_hurt";
	public const string SFX_FEMALE_01_JOIN = "Units/citizen_female_1/citizen_female_1_join";
	public const string SFX_FEMALE_01_LEAVE = "Units/citizen_female_1/citizen_female_1_leave";
	
	public const string SFX_FEMALE_02_ATTACK = "Units/citizen_female_2/citizen_female_2_atk";
	public const string SFX_FEMALE_02_CELEBRATE = "Units/citizen_female_2/citizen_female_2_celebrate";
	public const string SFX_FEMALE_02_DEATH = "Units/citizen_female_2/citizen_female_2_death";
	public const string SFX_FEMALE_02_HEAL = "Units/citizen_female_2/citizen_female_2_heal";
	public const string SFX_FEMALE_02_HURT = "Units/citizen_female_2/citizen_female_2_hurt";
	public const string SFX_FEMALE_02_JOIN = "Units/citizen_female_2/citizen_female_2_join";
	public const string SFX_FEMALE_02_LEAVE = "Units/citizen_female_2/citizen_female_2_leave";
	
	public const string SFX_FEMALE_03_ATTACK = "Units/citizen_female_3/citizen_female_3_atk";
	public const string SFX_FEMALE_03_CELEBRATE = "Units/citizen_female_3/citizen_female_3_celebrate";
	public const string SFX_FEMALE_03_DEATH = "Units/citizen_female_3/citizen_female_3_death";
	public const string SFX_FEMALE_03_HEAL = "Units/citizen_female_3/citizen_female_3_heal";
	public const string SFX_FEMALE_03_HURT = "Units/citizen_female_3/citizen_female_3_hurt";
	public const string SFX_FEMALE_03_JOIN = "Units/citizen_female_3/citizen_female_3_join";
	public const string SFX_FEMALE_03_LEAVE = "Units/citizen_female_3/citizen_female_3_leave";
	
	public const string SFX_FEMALE_OLD_01_ATTACK = "Units/citizen_female_old_1/citizen_female_old_1_atk";
	public const string SFX_FEMALE_OLD_01_CELEBRATE = "Units/citizen_female_old_1/citizen_female_old_1_celebrate";
	public const string SFX_FEMALE_OLD_01_DEATH = "Units/citizen_female_old_1/citizen_female_old_1_death";
	public const string SFX_FEMALE_OLD_01_HEAL = "Units/citizen_female_old_1/citizen_female_old_1_heal";
	public const string SFX_FEMALE_OLD_01_HURT = "Units/citizen_female_old_1/citizen_female_old_1_hurt";
	public const string SFX_FEMALE_OLD_01_JOIN = "Units/citizen_female_old_1/citizen_female_old_1_join";
	public const string SFX_FEMALE_OLD_01_LEAVE = "Units/citizen_female_old_1/citizen_female_old_1_leave";
	#endregion

	
	#region Background Music
	/// <summary>
	/// The member name and the path text differ: the path names a different track label from the
	/// member's suffix.
	/// </summary>
	public const string BGM_DEPLHI = "Music/BGM_Apollo_Track01";
	public const string BGM_SPARTA = "Music/BGM_Sparta";
	#endregion
		
	#region Music
	/// <summary>
	/// This is a plain key string. Its meaning depends on the code that reads it.
	/// </summary>
	public const string SOUND_EVENT_INFO = "sound";
	public const int DEATH_SOUND_COUNT = 12;
	/// <summary>
	/// The volumes are fractions on a 0 to 1 scale. Full volume is 1f, the toned-down level is a
	/// tenth of it (0.10f), and the market level is 0.24f.
	/// </summary>
	public const float MUSIC_VOLUME = 1f;
	public const float TONED_DOWN_MUSIC_VOLUME = 0.10f;
	public const float MARKET_MUSIC_VOLUME = 0.24f;
	#endregion
	
	#region Color
	/// <summary>
	/// This is a sentinel position with every component set to float.MaxValue, the same value as
	/// INVALID_FLOAT_VALUE. It is a mutable static, not a const, because Vector3 cannot be const.
	/// Reading it copies the struct, but assigning the field changes it for every reader.
	/// </summary>
	public static Vector3 NULL_VECTOR = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
	/// <summary>
	/// Unity's three-argument Color constructor sets alpha to 1. The result is an opaque green: red
	/// 0, green 0.625, blue 0.
	/// </summary>
	public static Color CUSTOM_GREEN = new Color(0f, 0.625f, 0f);
	#endregion
	
	/// <summary>
	/// This array has one entry per world, five in total, so the valid indices are 0 to 4. Any
	/// other index throws IndexOutOfRangeException. The array is static and not readonly, so both
	/// the reference and its elements can be changed at run time.
	/// </summary>
	public static float[] MOB_METER_ADJUSTMENT_PER_WORLD = {0.33f, 0.33f, 0.66f, 1f, 1f};
	
	#region Boss/Hero Names
	/// <summary>
	/// The per-world boss names follow the same five-entry indexing as
	/// MOB_METER_ADJUSTMENT_PER_WORLD, with index 0 holding "TUTORIAL". The strings are upper-case,
	/// and any display or comparison gets them exactly as written here.
	/// </summary>
	public static string[] BOSS_NAMES_PER_WORLD = {"TUTORIAL", "APOLLO", "ARES", "ARTEMIS", "POSIDON"};
	#endregion
}
