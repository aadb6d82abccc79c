/*
 * Drives a running character built from separate body, head, arm and shooting-arm sprite objects
 * plus a shot object, which init creates as children. Each frame Update moves it along x by
 * velocity, grows velocity by a factor up to a cap, and at the waypoint x stops it and raises
 * waypointReached. setArmAngle aims the shooting arm, returns the muzzle position and enters
 * RUNNING_SHOOTING, and a short timer in Update then drops back to RUNNING. setState swaps which
 * arm is shown and drives the sprite animations, and setPause freezes them.
 */
using UnityEngine;
using System;

public class Aladeen : MonoBehaviour {

	/// <summary>
	/// Multiplier applied to velocity each frame while moving, not an added amount; zero leaves
	/// velocity unchanged.
	/// </summary>
	public float accelleration;
	public float maxVelocity;
	public float velocity;
	/// <summary>
	/// Target x; arrival is judged by the sign of velocity, so a waypoint behind the direction of
	/// travel counts as reached at once.
	/// </summary>
	public float waypoint;
	public float armRadius;

    public event waypointReachedHandler waypointReached;

	public States currentState {
		get {
			return _currentState;
		}
	}

	private States _currentState;
	
	private GameObject _body;
	private GameObject _head;
	private GameObject _arm;
	private GameObject _armShoot;
	private Weapon _weapon;
	private GameObject _shot;
	private Vector3 _gunPos;
	private float _verticalOffset;

	private const float ARM_SHOOT_DELAY = 0.25f;
	/// <summary>
	/// Seconds since the shooting arm was shown; -1 means no shot is in progress. RUNNING_SHOOTING
	/// sets it to 0, and leaving that state through RUNNING sets it back to -1.
	/// </summary>
	private float _armShootCount = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Ends the shooting pose after ARM_SHOOT_DELAY, about 16 frames at 60 fps;
		// setState(RUNNING) resets the counter, so this fires once per shot.
		if(_armShootCount > -1){
			_armShootCount += Time.deltaTime;
			if(_armShootCount > ARM_SHOOT_DELAY){
				setState(States.RUNNING);
			}
		}
		if(velocity != 0){
			// Moves by velocity units per frame, not scaled by deltaTime.
			transform.Translate(velocity, 0, 0);
			if(accelleration != 0){
				// Clamps in whichever direction maxVelocity points, otherwise grows geometrically:
				// 0.1 with accelleration 1.1 gives 0.11, then 0.121. The clamp runs before the
				// multiply, so with a cap of 0.12 the value is 0.121 for one frame before it is
				// clamped.
				if(maxVelocity > 0 && velocity >= maxVelocity) {
					velocity = maxVelocity;
				} else if(maxVelocity < 0 && velocity <= maxVelocity){
					velocity = maxVelocity;
                } else {
					velocity *= accelleration;
                }
            }
        }
        if(transform.position.x != waypoint) {
			// Arrival means being at or past the waypoint in the direction of travel; velocity and
			// accelleration are both zeroed so the movement stays stopped.
			if((velocity >= 0 && transform.position.x >= waypoint) || velocity <= 0 && transform.position.x <= waypoint){
				velocity = 0;
				accelleration = 0;
				Vector3 p = transform.position;
				p.Set(waypoint, transform.position.y, transform.position.z);
                if (waypointReached != null) waypointReached();
            }
        }
	}

    public void InitForIPad()
    {
        _body.GetComponent<PackedSprite>().SetBleedCompensation(3, 3);
    }

	/// <summary>
	/// Resets speed and position to the origin and builds each part from ResourceFactory as a child
	/// of this object; a part whose resource is missing stays null, and most later calls check for
	/// that.
	/// </summary>
	public void init(){
		velocity = 0;
		transform.position = new Vector3(0,0,0);
		
		var asset = ResourceFactory.getResourcePath(ResourceFactory.ALADEEN_BODY,true);
		
		if(asset != null){
			_body = (GameObject)Instantiate(asset);
			_body.transform.parent = transform;
		}
		
		asset = ResourceFactory.getResourcePath(ResourceFactory.ALADEEN_HEAD,true);
		
		if(asset != null){
			_head = (GameObject)Instantiate(asset);
			_head.transform.parent = transform;
		} else {
			asset = null;
		}
		asset = ResourceFactory.getResourcePath(ResourceFactory.ALADEEN_ARM,true);
		
		if(asset != null){
			_arm = (GameObject)Instantiate(asset);
			_arm.transform.parent = transform;
		} else {
			asset = null;
		}
		asset = ResourceFactory.getResourcePath(ResourceFactory.ALADEEN_ARM_SHOOT,true);
		
		if(asset){
			_armShoot = (GameObject)Instantiate(asset);
			_armShoot.transform.parent = transform;
			_armShoot.active = false;
			_weapon = _armShoot.GetComponent<Weapon>();
			armRadius = _weapon.radius;
		} else {
			_armShoot = null;
		}
		
		asset = ResourceFactory.getResourcePath(ResourceFactory.SHOT,true);
		
		if(asset != null){
			_shot = (GameObject)Instantiate(asset);
			_shot.active = false;
			_shot.transform.parent = transform;
		} else {
			asset = null;
		}
	}
	
	public void destroy(){
		if(_body != null) Destroy(_body);
		if(_head != null) Destroy(_head);
		if(_arm != null) Destroy(_arm);
		if(_armShoot != null) Destroy(_armShoot);
		if(_shot != null) Destroy(_shot);
	}
	
	public Vector3 setArmAngle(float armRotationRadians){
		//rotate the gunHolder to the correct angle
		if(_armShoot != null) {
			_armShoot.transform.localEulerAngles = new Vector3(0,0,armRotationRadians * 180/(float)Math.PI);
			// The gun tip lies weapon.radius from the arm's pivot, at weapon.angle plus the arm
			// rotation; radius 1, angle 0 and rotation pi/2 put it 1 unit above the pivot.
			_gunPos.x = _armShoot.transform.position.x+Mathf.Cos(_weapon.angle+armRotationRadians) * _weapon.radius;
			_gunPos.y = _armShoot.transform.position.y+Mathf.Sin(_weapon.angle+armRotationRadians) * _weapon.radius;
		} else {
			_gunPos = transform.position;
		}
		_gunPos.z = transform.position.z+0.1f;
		
		// Must come after _gunPos is computed, because RUNNING_SHOOTING moves the shot to _gunPos.
		setState(States.RUNNING_SHOOTING);
		return _gunPos;
	}
	
	public void setState(States state){
		switch(state) {
			case States.LINED_UP :
				if(_shot != null) _shot.active = false;
				if(_armShoot != null) _armShoot.gameObject.active = false;
				if(_arm != null) {
					_arm.gameObject.active = true;
					_arm.GetComponent<PackedSprite>().StopAnim();
				}
				if(_body != null){
					_body.GetComponent<PackedSprite>().StopAnim();
				}
				if(_head != null){
					_head.GetComponent<PackedSprite>().StopAnim();
				}
			break;
			case States.STARTING_RUN :
			break;
			case States.RUNNING :
				// Coming out of shooting: keep the body on "move", show the normal arm at the
				// body's current frame so the two stay in step, and hide the shooting parts.
				// RUNNING to RUNNING changes nothing.
				if(_currentState == States.RUNNING_SHOOTING) {
					if(_body != null && _body.GetComponent<PackedSprite>() != null && _body.GetComponent<PackedSprite>().GetCurAnim().name != "move") _body.GetComponent<PackedSprite>().PlayAnim("move");
					if(_arm != null && _body != null) {
						_arm.gameObject.active = true;
						if(_body.GetComponent<PackedSprite>().GetCurAnim() != null)
							_arm.GetComponent<PackedSprite>().SetCurFrame(_body.GetComponent<PackedSprite>().GetCurAnim().GetCurPosition());
					}
					if(_armShoot != null) {
						_armShoot.gameObject.active = false;
						_armShootCount = -1;
					}
					if(_shot != null) _shot.active = false;
				} else if (_currentState != States.RUNNING){
					if(_arm != null) _arm.GetComponent<PackedSprite>().PlayAnim("move");
					if(_body != null) _body.GetComponent<PackedSprite>().PlayAnim("move");
					if(_head != null) _head.GetComponent<PackedSprite>().PlayAnim("move");
				}
			break;
			case States.RUNNING_SHOOTING :
				if(_arm != null) _arm.gameObject.active = false;
				if(_armShoot != null) {
					_armShoot.gameObject.active = true;
					_armShootCount = 0;
				}
				if(_shot != null) {
					_shot.transform.position = _gunPos;
					_shot.active = true;
				}
				
				if(_body != null && _body.GetComponent<PackedSprite>().GetAnim("shoot") != null) _body.GetComponent<PackedSprite>().PlayAnim("shoot");
				
				break;
			
		}
		_currentState = state;
	}
	
	/// <summary>
	/// pauseWaypoint also pauses the WaypointMovement on this object; the shooting arm's sprite is
	/// not paused here.
	/// </summary>
	public void setPause(bool pauseVal, bool pauseWaypoint = true) {
		if(pauseWaypoint) gameObject.GetComponent<WaypointMovement>().isPaused = pauseVal;
		if(pauseVal) {
			if(_body != null) _body.GetComponent<PackedSprite>().PauseAnim();
			if(_head != null) _head.GetComponent<PackedSprite>().PauseAnim();
			if(_arm != null) _arm.GetComponent<PackedSprite>().PauseAnim();
			
		} else {
			if(_body != null) _body.GetComponent<PackedSprite>().UnpauseAnim();
			if(_head != null) _head.GetComponent<PackedSprite>().UnpauseAnim();
			if(_arm != null) _arm.GetComponent<PackedSprite>().UnpauseAnim();
		}
	}
	
	public enum States {
		INITIALIZED,
		LINED_UP,
		STARTING_RUN,
		RUNNING,
		RUNNING_SHOOTING
	}
	
}
