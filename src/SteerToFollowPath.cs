using UnityEngine;
using UnitySteer;
using UnitySteer.Helpers;

/// <summary>
/// Tell vehicle to follow the path.
/// </summary>
public class SteerToFollowPath : Steering
{
	private UnitySteer.Pathway _path;
	private FollowDirection _direction = FollowDirection.Forward;
	/// <summary>
	/// Look-ahead time, used both for the predicted position and for how far along the path to aim.
	/// </summary>
	private float _predictionTime = 2;
	
	public FollowDirection Direction { get { return _direction; } set { _direction = value; } }
	public float PredictionTime { get { return _predictionTime; } set { _predictionTime = value; } }
	public UnitySteer.Pathway Path { get { return _path; } set { _path = value; } }
	
	protected override Vector3 CalculateForce()
	{
		// Without a Path the component adds no force.
		if (_path == null)
		{
			return Vector3.zero;
		}
		
		// determine prediction offset in direction and based on our speed
		float predictionOffset = (int)_direction * _predictionTime * Vehicle.Speed;
		// determine current vehicle position and predict forward position on track
		Vector3 predictedPosition = Vehicle.PredictFuturePosition(_predictionTime);
		
		// find path offsets for both the current position, and the prediction
		float positionOffset 				= _path.mapPointToPathDistance(Vehicle.Position),
			  predictionPathOffset 			= _path.mapPointToPathDistance(predictedPosition);
		
		// are we currently moving forward along the path?
		bool directionForward 				= (predictionOffset > 0) ? (positionOffset < predictionPathOffset) : (positionOffset > predictionPathOffset);
		
		// are we currently outside the path? if so are we heading in the right direction to get back inside?
		mapReturnStruct map_return_struct;
		// mapPointToPath fills this struct through ref, including the outside value tested below.
		map_return_struct 					= new mapReturnStruct();
		_path.mapPointToPath(predictedPosition, ref map_return_struct);
		
		// if "outside" is less than 0 the "predictedPosition" is outside the boundaries of the current segment
		if (map_return_struct.outside < 0)
		{
			// if the direction is forward, then we are heading the right direction to get back on the track
			if (directionForward)
			{
				// No correction is applied when the prediction is off the segment but progress
				// already runs in the chosen direction. In every other case, inside or outside,
				// the vehicle seeks ahead.
				return Vector3.zero;
			}
		}
		
		// determine updated path offset
		float updatedPathOffset		= positionOffset + predictionOffset;
		// map updatedPathOffset to a position point on the path
		Vector3 updatedPosOnPath    = _path.mapPathDistanceToPoint(updatedPathOffset);
		
		// Aims predictionOffset along the path from the current offset. At offset 10, speed 3, a 2
		// second prediction and a Direction value of 1, the target point is at distance 16.
		return Vehicle.GetSeekVector(updatedPosOnPath, 1.0f);
	}
}
