using UnityEngine;
using UnitySteer;

/// <summary>
/// Base class for steerings. Stores weight of steering, target, handles data updates in desired time interlvals.
/// Calculates our moving force influenced by this steering including it's weight.
/// </summary>
public class Steering : MonoBehaviour, UnitySteer.Helpers.ITick
{
	private Vehicle _vehicle;
	[SerializeField] private UnitySteer.Helpers.Tick _tick;
    private const float DEFAULT_TICK = 0.2f; //5 per second
    private const float TORTOISE_TICK = 0.1f; //10 per second
    private const float SNAKE_TICK = 0.0333f; //30 per second
    private SteeringSettings steeringSettings = SteeringSettings.None;

	/// <summary>
	/// Target of follow and others.
	/// </summary>
	public Transform Target;  
	
	/// <summary>
	/// Last computed force. It is returned unchanged between ticks.
	/// </summary>
	private Vector3 _force = Vector3.zero;
	
	/// <summary>
    /// Weight of steering influence on body
	/// </summary>
    [SerializeField] 
	private float _weight = 1;

    [HideInInspector] //independant mob.cs script setting toggle mode per steering script
    public bool isActive;
    protected Mob _mob = null;

	/// <summary>
	/// Calculated steering force. Be careful calling this property when it's not your tick as it will take considerable time for calculation
	/// </summary>
	public Vector3 Force
	{
		get
		{
			// Recalculated only when the tick allows, so changes to target or weight appear at the
			// next tick.
			if (Tick.ShouldTick())
			{
				_force = CalculateForce();
			}
			return _force;
		}
	}
	
	/// <summary>
	/// Steering force multiplied by weight value. Useful when multiple steerings are used by agent and they need to be weighed.
	/// </summary>
	public Vector3 WeighedForce 
	{ 
		get 
		{ 
			// Weight multiplies whatever CalculateForce returns.
			return Force * _weight; 
		} 
	}
	
	/// <summary>
	/// Tick provider of steering class. If you need to provide different update frequency, store this instance, and modify it's TickDelay.
	/// </summary>
	public UnitySteer.Helpers.Tick Tick { get { return _tick; } }
	
	/// <summary>
	/// Container vehicle of this steering
	/// </summary>
	public Vehicle Vehicle { get { return _vehicle; } }
	
	/// <summary>
	/// Steering weight
	/// </summary>
	public float Weight { get { return _weight; } set { _weight = value; } }
	
	/// <summary>
	/// Sets up the vehicle radius and the tick rate according to the steering settings.
	/// </summary>
	protected void Start()
	{
		// A Vehicle must be on the same GameObject. Start runs after every Awake, so settings
		// chosen in a subclass's Awake are already in place here.
		_vehicle = GetComponent<Vehicle>();
        _vehicle.SetSteering();

        // Each profile replaces the serialized tick: Snake and Bureaucrat use radius 0.35 at 30
        // per second, Tortoise radius 0.35 at 10 per second, None radius 1 at 5 per second.
        if (steeringSettings == SteeringSettings.Snake)
        {
            _vehicle.Radius = 0.35f;
            _tick = new UnitySteer.Helpers.Tick(SNAKE_TICK);
        }
        if (steeringSettings == SteeringSettings.Tortoise)
        {
            _vehicle.Radius = 0.35f;
            _tick = new UnitySteer.Helpers.Tick(TORTOISE_TICK);
        }
        else if (steeringSettings == SteeringSettings.Bureaucrat)
        {
            _vehicle.Radius = 0.35f;
            _tick = new UnitySteer.Helpers.Tick(SNAKE_TICK);
        }
        else if (steeringSettings== SteeringSettings.None)
        {
            _vehicle.Radius = 1f;
            _tick = new UnitySteer.Helpers.Tick(DEFAULT_TICK);
        }
        else if (steeringSettings == SteeringSettings.None)
        {
                _tick = new UnitySteer.Helpers.Tick(DEFAULT_TICK);
        }
	}

    void SetTick()
    {
        _tick = new UnitySteer.Helpers.Tick(DEFAULT_TICK);
    }

    /// <summary>
    /// Acutal force calculation method. It should ALWAYS be overriden.
    /// </summary>
    /// <returns>The steering force</returns>
    protected virtual Vector3 CalculateForce()
	{
		return Vector3.zero;	
	}

    public void IncreaseWeight(float increment)
    {
        // Weight, MaxSpeed and MaxForce scale together. DecreaseWeight with the same value undoes
        // this, up to float rounding. Its decrement must not be zero.
        _weight = _weight * increment;
        _vehicle.MaxSpeed = _vehicle.MaxSpeed * increment;
        _vehicle.MaxForce = _vehicle.MaxForce * increment;
    }
    public void DecreaseWeight(float decrement)
    {
        _weight = _weight / decrement;
        _vehicle.MaxSpeed = _vehicle.MaxSpeed / decrement;
        _vehicle.MaxForce = _vehicle.MaxForce / decrement;
    }
    /// <summary>
    /// Changes speed only; weight and force limits stay as they are.
    /// </summary>
    public void AdujstMaxSpeed(float factor)
    {
        _vehicle.MaxSpeed = _vehicle.MaxSpeed * factor;
    }

    /// <summary>
    /// target must not be null.
    /// </summary>
    public void SetTarget(GameObject target)
    {
        Target = target.transform;
    }
    public void SetMob(Mob mob)
    {
        _mob = mob;
    }

    /// <summary>
    /// Only takes effect if called before Start, as the subclasses do in Awake. Later calls do not
    /// change tick or radius.
    /// </summary>
    public void SetSteeringSettings(SteeringSettings settings)
    {
        steeringSettings = settings;
    }

    public Vector3 GetVehicleDirection()
    {
        return _vehicle._moveDir;
    }
    /// <summary>
    /// Target must be set.
    /// </summary>
    public Vector3 GetTargetDirection()
    {
        return Target.position - transform.position;
    }
    public void SetVehicleRadius(float radius)
    {
        _vehicle.Radius = radius;
    }
}
