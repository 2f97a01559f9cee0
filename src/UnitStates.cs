/// <summary>
/// Holds one state component per unit phase, as GameStates does for the game. idle and running are
/// IGameState because they are re-pointed at run time (item carrying, leader orders). Unit fills the
/// common slots; subclasses fill their own (flyingAway, healing, specialAttacking...), the rest stay
/// null.
/// </summary>
public struct UnitStates
{
	public IGameState idle;
	public IGameState running;
	public Attacking attacking;
	public Dying dying;
	public TakingDamage takingDamage;
	public Paralyzed paralyzed;
	public Stunned stunned;
	public Hidden hidden;
	public TurningAround turningAround;
	public FlyingAway flyingAway;
	public Helpless helpless;
	public Defending defending;
	public Dashing dashing;
	public Healing healing;
	public IdleItem idleItem;
	public RunningItem runningItem;
	public OrderingAttack orderingAttack;
	public OrderingAttackRunning orderingAttackRunning;
	public OrderingSpread orderingSpread;
	public OrderingSpreadRunning orderingSpreadRunning;
	public SpecialAttacking specialAttacking;
	public SpecialAttacking specialAttackingTwo;
}
