// Stand-in for UnitySteer (Radar: neighbour detection), written from this game's calls.
using UnityEngine;
using UnitySteer.Helpers;

// Detects colliders around its Vehicle on each tick and keeps the other Vehicles among them.
public class Radar : MonoBehaviour, ITick
{
	[SerializeField] protected LayerMask _layersChecked = new LayerMask { value = -1 };
	[SerializeField] protected float _detectionRange = 5;
	[SerializeField] private Tick _tick = new Tick(0.1f);
	private Vehicle _vehicle;
	private C5.ArrayList<Vehicle> _vehicles = new C5.ArrayList<Vehicle>();

	public Tick Tick { get { return _tick; } }
	public C5.IList<Vehicle> Vehicles { get { return _vehicles; } }

	public Vehicle Vehicle
	{
		get
		{
			if (_vehicle == null)
			{
				_vehicle = GetComponent<Vehicle>();
			}
			return _vehicle;
		}
	}

	protected void Update()
	{
		if (_tick == null)
		{
			_tick = new Tick(0.1f);
		}
		if (Vehicle != null && _tick.ShouldTick())
		{
			Refresh();
		}
	}

	// Detects now, outside the tick.
	public void Refresh()
	{
		_vehicles.Clear();
		foreach (Collider c in Detect())
		{
			Vehicle v = c != null ? c.GetComponentInParent<Vehicle>() : null;
			if (v != null && v != Vehicle && v.enabled && !_vehicles.Contains(v))
			{
				_vehicles.Add(v);
			}
		}
	}

	protected virtual C5.IList<Collider> Detect()
	{
		C5.ArrayList<Collider> list = new C5.ArrayList<Collider>();
		list.AddAll(Physics.OverlapSphere(Vehicle.Position, _detectionRange, _layersChecked));
		return list;
	}
}
