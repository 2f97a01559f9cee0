using C5;
using UnityEngine;

/// <summary>
/// Detect other vehicles around the entity.
/// </summary>
public class RadarPing : Radar
{
	/// <summary>
	/// Draw the detection radius in Unity's Scene view.
	/// </summary>
	[SerializeField]
	private bool _drawGizmos;

	/// <summary>
	/// The detection radius in world units.
	/// </summary>
	private float _detectionRadius = 1;

	//-------------------------------------------------------------------

	public float DetectionRadius
	{
		get
		{
			return _detectionRadius;
		}

		set
		{
			_detectionRadius = value;
		}
	}

	//-------------------------------------------------------------------

	private void OnDrawGizmos()
	{
		if (_drawGizmos)
		{
			// Falls back to the transform when no vehicle is set, so the sphere still draws.
			Vector3 position = (Vehicle == null) ? transform.position : Vehicle.Position;
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere(position, _detectionRadius);
		}
	}

	//-------------------------------------------------------------------

	protected override IList<Collider> Detect()
	{
		// Only colliders on the checked layers within the radius around the vehicle are returned.
		Collider[] colliders = Physics.OverlapSphere(Vehicle.Position, _detectionRadius, _layersChecked);
		ArrayList<Collider> list = new ArrayList<Collider>();
		// Copied into a C5 list to match the Radar return type.
		list.AddAll(colliders);

		return list;
	}
}
