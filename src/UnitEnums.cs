/// <summary>
/// Undefined is 0 and the items 1-4: ItemManager shows item type n in HUD slot n - 1.
/// </summary>
public enum itemType {Undefined, Bomb, Shield, Healing, PhantomMob};

public enum MobMeterState {Normal, Paused, Disbanding};

public enum MobMeterBonus {Negative, Neutral, PositiveOne, PositiveTwo, PositiveThree};

/// <summary>
/// Medea rolls one of these four in this order.
/// </summary>
public enum MobStats {attack, defense, speed, maxHitpoins};

/// <summary>
/// Radius and tick rate presets of a Steering component.
/// </summary>
public enum SteeringSettings {None, Snake, Tortoise, Bureaucrat};

/// <summary>
/// How the mob steers its members.
/// </summary>
public enum SteerMode {normal, snake};

/// <summary>
/// Companion of HorizontalFacingDirection. None is "not set yet"; TurningAround steps None to Front
/// and Front to Back.
/// </summary>
public enum VerticalFacingDirection {Front, Back, None};
