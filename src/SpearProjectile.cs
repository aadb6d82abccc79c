/*
 * Spear that flies along its facing from a start toward a target, slowing each frame, then plays a
 * finish animation once past the target distance. init activates, aims and resets it.
 * updateProjectile is polled each frame and returns true once it has deactivated itself, either
 * after a trigger hit or when the finish animation stops.
 */
using UnityEngine;

public class SpearProjectile : MonoBehaviour, IProjectile
{
	private const float FADE_DECREMENT = 0.05f;
	private const float FRICTION = 0.99f;
	
	private float _initialVelocity;
	private float _velocity;
	private Rect _boundaries;
	private bool _paused;
	
	private bool _finishing;
	private bool _finished;
	
	private float _targetMagnitude;
	
	private Vector3 _targetPos = new Vector3();
	private Vector3 _initPos = new Vector3();
	private Vector3 _currentPos = new Vector3();
	
	// Use this for initialization
	void Start ()
	{	
		_boundaries = new Rect(-Screen.width*0.5f, Screen.height*0.5f, Screen.width*0.5f , -Screen.height*0.5f);
		// Speed scales with screen size: on a 1024-pixel-wide screen the rect width is 512, giving
		// 1408 units per second.
		_initialVelocity = _boundaries.width * 2.75f;
		// Stays inactive until init switches it on.
		gameObject.active = false;
	}
	
	public bool updateProjectile ()
	{
		if (_paused) return false;
		
		_currentPos.x = gameObject.transform.position.x - _initPos.x;
		_currentPos.y = gameObject.transform.position.y - _initPos.y;
		
		if (_finishing)
		{
			collider.enabled = false;
		}
		
		if (!_finishing && _currentPos.magnitude-20 > _targetMagnitude)
        {
			collider.enabled = true;
        }
		
		// Flight ends either on a trigger hit or once the finish animation has stopped playing.
		if (_finished || (_finishing && !gameObject.GetComponent<PackedSprite>().IsAnimating()))
		{
			collider.enabled = false;
			gameObject.active = false;
			return true;
		}		
		// Passing the target distance starts the finish animation and enables the collider so a
		// hit can register; movement stops from here on.
		if (!_finishing && _currentPos.magnitude > _targetMagnitude)
		{	
			((AutoSpriteBase)gameObject.GetComponent<PackedSprite>()).PlayAnim("finish");			
			collider.enabled = true;			
			_finishing = true;
			return false;
		}
        if (!_finishing)
        {
			// Translate moves along local x, so the z rotation set in init aims the flight; at
			// 0.99 per frame about 37% of the speed is left after 100 frames.
			gameObject.transform.Translate(_velocity * Time.deltaTime, 0, 0);
			
			_velocity *= FRICTION;
			return false;
        }
		return false;
	}
	public void init (Vector3 initPos, Vector3 targetPos)
	{
		gameObject.active = true;
		_finishing = false;
		_finished = false;
		
		float xDiff = (targetPos.x - initPos.x);
		float yDiff = (targetPos.y - initPos.y);
		
		gameObject.transform.position = new Vector3(initPos.x, initPos.y, targetPos.z);
		// Angle in degrees from atan2: a target straight above the start gives 90, one straight
		// left gives 180.
		gameObject.transform.eulerAngles = new Vector3(0,0,(Mathf.Atan2(yDiff, xDiff) * 180/Mathf.PI));
		_initPos.x = initPos.x;
		_initPos.y = initPos.y;
		
		_targetPos.x = targetPos.x;
		_targetPos.y = targetPos.y;
		
		_currentPos.x = xDiff;
		_currentPos.y = yDiff;
		
		// Start-to-target distance, compared each update with the distance travelled.
		_targetMagnitude = _currentPos.magnitude;
		_velocity = _initialVelocity;
		
		// Collider stays off during flight.
		collider.enabled = false;
		((AutoSpriteBase)gameObject.GetComponent<PackedSprite>()).PlayAnim("fire");
	}	
	/// <summary>
	/// Marks the spear finished; the next updateProjectile deactivates it and returns true.
	/// </summary>
	public void OnTriggerEnter(Collider other)
    {
		collider.enabled = false;
		_finished = true;
	}
	
	public bool isTargetting ()
	{
		return true;
	}
	
	public void pause (bool pauseVal)
	{
		if (pauseVal)
		{
			_paused = true;	
		}
		else
		{
			_paused = false;	
		}
	}
}
