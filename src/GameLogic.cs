using UnityEngine;

////////////////////////////////////
//INTERFACE GAMESTATE
////////////////////////////////////

//Implementar como variable de la clase que controla el juego para poder canviar los estados como sea necesario.
public interface IGameState {

    /// <summary>
    /// Each game state gets its index once, before use. OnEnter and OnExit frame the span in which
    /// the controller keeps calling Update.
    /// </summary>
    void Initialize(int index);
    void OnEnter( );
    void OnExit();
    void Update();
}

/// <summary>
/// Holds one IGameState per phase. Copying this struct copies the references, so both copies share
/// the same state objects.
/// </summary>
public struct GameStates
{
    public IGameState initial;
    public IGameState actionPhase;
    public IGameState pause;
    public IGameState victory;
    public IGameState defeat;
    public IGameState market;
    public IGameState fadeIn;
    public IGameState fadeOut;
    public IGameState loading;
    public IGameState intro;
}
public enum AttackModes
{
	Once,
	Loop
};

public enum DeathModes
{
	Regular,
	Falling,
	Quick
}

public enum BuildingTypes
{
    normal,
    frail,
    superFrail,
    sturdy,
    superSturdy
}

public enum HeroSubTypes
{
    StatBooster,    // si prende, si da Boosteo de stats.
    SuperPhilosopher,   // si prende, da escoger si mejorar an Artemis o Hermes.
    King,         // si prende, da la posibilidad de Spawnear Ligeros.
    SpecialAbility, // si prende, activa el botón de Habilidad Especial.
    Healer          // si prende, cura al futuro Combatiente.
};


/// <summary>
/// Listeners get playEffect as true unless the caller passes false.
/// </summary>
public delegate void ActorEffectEventHandler(Actor actor, bool playEffect = true);
public delegate void BoolEventHandler(bool value);
public delegate void GUIDisplayedEventHandler();
/// <summary>
/// eventInfo is the tag given when the trigger was registered. PlaySoundOnAnimTrigger, for example,
/// matches on "sound".
/// </summary>
public delegate void AnimationTriggerEventHandler(int clipID, int currentFrame, string eventInfo);


public enum ArtemisStates
{
    start,
    idle,
    moving,
    firingArrows,
    placingTraps,
    placingVines
}

public enum ApolloStates
{
    idle,
    intro,
    shootingArrows,     // RANGED
    meleeAttack,
    specialAttack,
    moving,
    movingToStartPos
}

public enum HallucionationState
{
    none,
    intro,
    effect,
    outro
}

public enum CamStates
{
    Normal,
    Defeat,
    NewLeader,
    Cinematic
}

public enum ChunkEntrance
{
    None,
    North,
    South,
    East,
    West
}

/// <summary>
/// None is last, so its underlying value is 3, after One, Two and Three.
/// </summary>
public enum HeroPrizeLevel
{
    One,
    Two,
    Three,
    None
}

public enum DiplacementBannerModes
{
    move,
    attack,
    defend
}

public enum GriffonStates
{
    idle,
    diving,
    snatching,
    attacking,
    flyingIn,
    flyingAway,
    nostate,
};
