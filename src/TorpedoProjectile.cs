/*
 * Torpedo that first runs straight along its facing, then, once its x passes -100, homes on the
 * target in a straight line, speeding up 1% each frame. It explodes on passing the start-to-target
 * distance or rising above y 140; it then reports the hit to its Projectile component and jumps to
 * just above the target. updateProjectile returns true once the sprite reports hidden,
 * deactivating it. init uses the sprite cached in Start.
 */
using UnityEngine;

public class TorpedoProjectile : MonoBehaviour, IProjectile
{
	private const float ACCELERATION = 1.010f;
	
	private float _initialVelocity = 500.0f;
	private float _velocity;
	private Rect _boundaries;
	
	private Vector3 _dirVector = new Vector3(0.0f,0.0f,0.0f);
	private PackedSprite _sprite;
	private BoxCollider _collider;
	// check if the projectile is distonating right now
	private bool _exploding;
	// the projectile is paused?
	private bool _paused;
	private Vector3 _targetPos = new Vector3();
	private Vector3 _initPos = new Vector3();
	private Vector3 _currentPos = new Vector3();
	
	// distance between init position and target position
	private float _targetMagnitude;
	// torpedo is targeting directly towards target (not fired at angle)
	private bool _targetting;
	
	// Use this for initialization
	void Start ()
	{	
        // Of this rect only y, 140, is read, as the ceiling for the explode check.
        _boundaries = new Rect(-Screen.width*0.5f, 140, Screen.width*0.5f , -Screen.height*0.5f);
		_initialVelocity = 720;
		_sprite = gameObject.GetComponent<PackedSprite>();
		
		_collider = gameObject.GetComponent<BoxCollider>();
		_collider.size = new Vector3(100, 50, 25);
		_collider.center = new Vector3(0, -100, 0);
		gameObject.active = false;
	}
	
	public bool updateProjectile ()
	{
		if (_paused) return false;
		
		_currentPos.x = gameObject.transform.position.x - _initPos.x;
		_currentPos.y = gameObject.transform.position.y - _initPos.y;
		
		if (!_exploding)
		{
			if (_targetting)
			{
				// Homing step: unit direction times this frame's travel, with z held at
				// _targetPos.z, which a trigger contact can change.
				gameObject.transform.position = new Vector3(gameObject.transform.position.x + _dirVector.x*(_velocity*Time.deltaTime),
															gameObject.transform.position.y + _dirVector.y*(_velocity*Time.deltaTime),
															_targetPos.z);
			}
			else
			{
				gameObject.transform.Translate(_velocity * Time.deltaTime, 0, 0);	
				// Direction is fixed once on crossing x -100; from (-100,0) toward (200,400) the
				// difference is (300,400), length 500, giving (0.6,0.8).
				if (gameObject.transform.position.x > -100)
				{
					_targetting = true;
					float x_diff = (_targetPos.x - gameObject.transform.position.x);
					float y_diff = (_targetPos.y - gameObject.transform.position.y);
					float magnitude = Mathf.Sqrt((x_diff*x_diff) + (y_diff*y_diff));
					_dirVector.x = x_diff/magnitude;
					_dirVector.y = y_diff/magnitude;
				}
			}
			if (gameObject.transform.position.y > _boundaries.y)
			{
				explode ();
			}
			// At 1.01 per frame the speed is about 2.7 times higher after 100 frames.
			_velocity *= ACCELERATION;
        }
        else
        {
		    // explode enables the collider, and this branch disables it on the next update, so the
		    // blast collider is live for about one frame.
		    if (_collider.enabled)
			{
				_collider.enabled = false;
			}
        }
		// Compares distance from the start with the straight start-to-target distance.
		if (!_exploding && _currentPos.magnitude > _targetMagnitude)
		{
			explode ();
			return false;
		}
		// init unhides the sprite, so finishing waits until it reports hidden again.
		if (_sprite != null && _sprite.IsHidden())
        {
			_sprite.StopAnim ();
			gameObject.active = false;
			return true;
        }
		return false;
	}
	public void init (Vector3 initPos, Vector3 targetPos)
	{
		gameObject.active = true;
		
		float xDiff = (targetPos.x - initPos.x);
		float yDiff = (targetPos.y - initPos.y);
		_initPos.x = initPos.x;
		_initPos.y = initPos.y;
		
		_targetPos.x = targetPos.x;
		_targetPos.y = targetPos.y;
		
		_currentPos.x = xDiff;
		_currentPos.y = yDiff;
		
		_targetMagnitude = _currentPos.magnitude;
		
		// Fixed depth at launch; a trigger contact later sets it 1 in front of the object touched.
		_targetPos.z = -2.5f;
		gameObject.transform.position = new Vector3(initPos.x, initPos.y, _targetPos.z);
		_velocity = _initialVelocity;
		_sprite.PlayAnim("fire");
		_sprite.Hide(false);
		_exploding = false;
		_targetting = false;
		collider.enabled = false;
	}	
	public void OnTriggerEnter(Collider other)
    {	
		_targetPos.z = other.transform.position.z - 1.0f;
    }
	private void explode ()
	{
		if (!_exploding)
		{
			_exploding = true;
			// The _exploding guard means the hit is reported and the animation started only once.
			gameObject.GetComponent<Projectile>().projectileHit();
			_sprite.PlayAnim ("explode");
			_velocity = 0;
			transform.eulerAngles = new Vector3(0,0,0);
			// The blast is drawn 125 above the target point, not where the torpedo was.
			gameObject.transform.position = new Vector3(_targetPos.x,_targetPos.y + 125, _targetPos.z);		
			collider.enabled = true;
		}
	}
	
	public bool isTargetting ()
	{
		return false;
	}
	
	public void pause (bool pauseVal)
	{
		if (pauseVal)
		{
			_paused = true;
			_sprite.PauseAnim ();
		}
		else
		{
			_paused = false;	
			_sprite.UnpauseAnim();
		}
	}
}
