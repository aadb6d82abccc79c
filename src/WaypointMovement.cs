/*
 * Moves an object from where it stands when enabled toward wayPoint over movementSeconds, then
 * disables itself and raises waypointReached with its game object. A nonzero acceleration grows a
 * multiplier each frame that scales the progress.
 */
using UnityEngine;
public delegate void WaypointReachedHandler (GameObject waypointGameObject);

public class WaypointMovement : MonoBehaviour
{
	public event WaypointReachedHandler waypointReached;
	
	public float movementSeconds = 1;
	public Vector3 wayPoint;
	public float acceleration;
	public bool isPaused;
	
	private Vector3 _diff;
	private float _passedTime = 0;
	private Vector3 _originalPos;
	private float _pos;
	private float _accelerationMultiplier = 1;
	private Vector3 _transformPosition = new Vector3(0,0,0);
	
	void Awake()
	{
		// Starts disabled; enabling it triggers OnEnable, which captures the start and begins the
		// move.
		enabled = false;
	}
	
	void Start ()
	{	
		
	}
	
	void Update ()
	{
		if (isPaused) return;
		
		_passedTime += Time.deltaTime;
		_pos = _passedTime / movementSeconds;
		// With positive acceleration the multiplier can overshoot: progress 0.9 with multiplier
		// 1.2 puts the object at 108% of the way.
		_accelerationMultiplier += acceleration;
		if (_pos > 1)
		{
			// Disabling before raising the event lets a handler set a new wayPoint and re-enable
			// to chain moves. This frame does not move the object, so it rests at its last
			// interpolated position, not exactly on wayPoint.
			enabled = false;
			if (waypointReached != null)
			{
				waypointReached(gameObject);
			}
		}
		else
		{
			_transformPosition.x = (_diff.x * _pos * _accelerationMultiplier) + _originalPos.x;
			_transformPosition.y = (_diff.y * _pos * _accelerationMultiplier) + _originalPos.y;
			_transformPosition.z = _originalPos.z;
			transform.position = _transformPosition;
		}
	}
	
	void OnEnable ()
	{
		_passedTime = 0;
		_accelerationMultiplier = 1;
		_originalPos = transform.position;
		_diff = wayPoint - _originalPos;
	}
}
