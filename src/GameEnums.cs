public enum CameraModes {Near, Far};

public enum ControlScheme {Keyboard, KeyboardAlt, Joystick, JoystickAlt};

public enum Locations {OracleLair, ApolloTemple};

/// <summary>
/// Order matters: ApolloArrowShooter only fires on Do.
/// </summary>
public enum Notes {Do, Re};

public enum Players {One, Two};

/// <summary>
/// Screen regions that SpawnArea turns into offsets from the leader.
/// </summary>
public enum ScreenPos {LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom};

public enum SquadDirection {forward, left, right, backwards}; //All the possible directions for a enemy squad are specified here

public enum SquadMessage {attack, move, stop, goForward,goBackwards}; //All the messages a squad can receive are specified here

public enum SquadStates {idle, walking, attacking}; //All the posible states of a soldier squad
