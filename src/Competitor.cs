/*
 * A race runner that moves between random horizontal waypoints through a WaypointMovement
 * component and can be shot. initCompetitor must run first to create the sprite child, then init
 * sets up the hit effect. Entering RUNNING picks a waypoint whose travel time grows with distance,
 * and reaching it starts a random respawn wait that loops back to RUNNING. A matching Projectile
 * trigger sends it to DEAD, raises killed, fades the hit sprite and sends it to deathWaypoint,
 * where the same respawn wait follows.
 */
using UnityEngine;

public class Competitor : MonoBehaviour
{
	public enum States { LINED_UP, STARTING, RUNNING, DEAD, FINAL_DEATH, WAITING_TO_RESPAWN };
	
	Vector3 _hitPos = new Vector3(0f, 0f, 0f);
	Color _hitFade = new Color(1f, 1f, 1f, 1f);
	
	public int laneS;
	public float maxRespawnDelay;
	public GameController gameController;
	
	public int deathAnim = 1;
	public int finalDeathAnim = 1;
	
	public float finishingWaypoint = -300f;
	public float deathWaypoint = -600f;
	public float waypointMin = -100f, waypointMax = 480f;
	public float maxWaypointTime = 2f, minWaypointTime = 1f;
	float _waypointTimeDiff;
	
	GameObject _competitor;
	PackedSprite _competitorSprite;
	GameObject _hit;
	PackedSprite _hitSprite;
	
	States _currentState;
	WaypointMovement _waypointMovement;
	Vector3 _newWaypoint;
	float _waypointDiff;
	
	float _respawnCounter;
	float _respawnTime;
	
	bool _paused;
	
	public event competitorFinishedHandler finished;
	public event competitorKilledHandler killed;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		_waypointMovement = GetComponent<WaypointMovement>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_paused)
			return;
		
		switch (_currentState)
		{
			// Die out
			case States.DEAD:
			{
				// Alpha drops 0.04 per frame, so the hit sprite is gone after about 25 frames.
				if (_hitFade.a > 0f && _hit != null)
				{
					_hitFade.a -= 0.04f;
					_hit.renderer.material.color = _hitFade;
				}
				}
				break;
				
			// Count down until respawn
			case States.WAITING_TO_RESPAWN:
			{
				_respawnCounter += Time.deltaTime;
				if (_respawnCounter > _respawnTime)
				{
					_respawnCounter = 0f;
					setState(States.RUNNING);
				}
				}
				break;
		}
		
		if (transform.position.x > waypointMax - 50f)
		{
			float val = Random.Range(0f, 1f);
			if (val > 0.9)
			{
			}
		}
	}
	
	public void InitForIPad()
	{
		// Relies on initCompetitor having set _competitorSprite.
		_competitorSprite.SetBleedCompensation(6,3);
	}
	
	public void initCompetitor(int id)
	{
		_waypointDiff = waypointMax - waypointMin;
		
		// id is appended to the COMPETITOR key to choose which prefab to load.
		_competitor = (GameObject)GameObject.Instantiate(ResourceFactory.getResourcePath(ResourceFactory.COMPETITOR + id)); 
		_competitor.transform.parent = transform;
		_competitorSprite = _competitor.GetComponent<PackedSprite>();
	}
	
	public void init()
	{
		// Calling init again replaces the earlier hit object instead of adding a second one.
		if (_hit != null)
			Destroy(_hit);
		
		Object obj = ResourceFactory.getResourcePath(ResourceFactory.HIT, true);
		if (obj != null)
		{
			_hit = (GameObject)GameObject.Instantiate(obj);
			_hit.transform.parent = transform;
			_hitSprite = _hit.GetComponent<PackedSprite>();
			
			_hit.renderer.enabled = false;
		}
		
		// Zero makes the next generateWaypoint take y and z from the current position.
		_newWaypoint = Vector3.zero;
		
		_waypointTimeDiff = maxWaypointTime - minWaypointTime;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (other == null)
			return;
		
		if (other.GetComponent<Projectile>() == null)
			return;
		
		// Non-targetting projectiles hit any competitor; targetting ones hit only their own
		// target.
		if (!other.GetComponent<Projectile>().isTargetting || other.GetComponent<Projectile>().target == gameObject)
		{
			_hitPos.x = other.transform.position.x;
			_hitPos.y = other.transform.position.y;
			_hitPos.z = transform.position.z - 1f;
			
			if (_hit != null)
			{
				_hit.renderer.enabled = true;
				_hit.transform.position = _hitPos;
				_hitSprite.PlayAnim("hit");
			}
			
			setState(States.DEAD);
			
			generateWaypoint(false, deathWaypoint);
			
			// Moves the projectile to half a unit below this competitor's z.
			other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, transform.position.z - 0.5f);
		}
	}
	
	public void generateWaypoint(bool random=true, float waypointX = 0, bool useRegenerateCallback=true)
	{
		// Removing the handler first keeps it from being attached twice, and the mover stays
		// disabled while its waypoint and time change.
		_waypointMovement.waypointReached -= waypointReachedHandler;
		_waypointMovement.enabled = false;
		
		// Zero works as an unset marker: y and z are captured once and then reused for every later
		// waypoint.
		if (_newWaypoint == Vector3.zero)
			_newWaypoint = new Vector3(0, transform.position.y, transform.position.z);
		
		if (random)
			_newWaypoint.x = Random.Range(waypointMin, waypointMax);
		else
			_newWaypoint.x = waypointX;
		
		float dist = Mathf.Abs(transform.position.x - _newWaypoint.x);
		// Time is minWaypointTime plus a share of the extra time given by distance over the
		// waypoint range. With range -100 to 480 (580) and times 1 to 2, a distance of 290 takes
		// 1.5 s, and 480 to -600 takes about 2.86 s. _waypointDiff comes from initCompetitor and
		// _waypointTimeDiff from init.
		_waypointMovement.movementSeconds = (dist / _waypointDiff) * _waypointTimeDiff + minWaypointTime;
		
		_waypointMovement.wayPoint = _newWaypoint;
		
		if(useRegenerateCallback)
			_waypointMovement.waypointReached += waypointReachedHandler;
		
		_waypointMovement.enabled = true;
	}
	
	void waypointReachedHandler(GameObject waypointGameObject)
	{
		// The handler detaches itself, so each waypoint fires it at most once.
		_waypointMovement.waypointReached -= waypointReachedHandler;
			
		_respawnCounter = 0f;
		_respawnTime = Random.Range(0f, maxRespawnDelay);
		// Sets the state directly, skipping setState's side effects.
		_currentState = States.WAITING_TO_RESPAWN;
	}
	
	public void moveToFinishingWaypoint()
	{
		_waypointMovement.waypointReached -= waypointReachedHandler;
		
		// Dead competitors are left where they are.
		if (_currentState == States.DEAD)
		{
			_waypointMovement.waypointReached -= waypointReachedHandler;
			return;
		}
		
		setState(States.RUNNING);
		
		_waypointMovement.waypointReached -= waypointReachedHandler;
		
		// setState(RUNNING) restores the sprite and collider; its random waypoint is replaced at
		// once by this finishing one, with no callback, so no respawn wait follows.
		generateWaypoint(false, -300f + Random.Range(-10f, 10f), false);
	}
	
	void startCompleteDelegate(SpriteBase sprite)
	{
		if (_currentState == States.STARTING)
		{
			setState(States.RUNNING);
		}
	}
	
	/// <summary>
	/// Side effects compare against the old _currentState before the new one is stored.
	/// </summary>
	public void setState(States state)
	{
		switch (state)
		{
			case States.STARTING:
				// The start animation's completion moves to RUNNING only if the state is still
				// STARTING.
				_competitorSprite.SetAnimCompleteDelegate(startCompleteDelegate);
				_competitorSprite.PlayAnim("start");
				break;
				
			case States.LINED_UP:
				_competitorSprite.SetFrame("start", 0);
				break;
				
			case States.RUNNING:
				collider.enabled = true;
				
				if (_hit != null)
				{
					_hit.renderer.enabled = false;
					
					_hitFade.a = 1f;
					_hit.renderer.material.color = _hitFade;
				}
				
				_competitor.gameObject.active = true;
				_competitorSprite.DoAnim("move");
				generateWaypoint();
				break;
			
			case States.DEAD:
				// The death animation and collider change happen only on entering DEAD, but killed
				// fires on every call.
				if (_currentState != States.DEAD)
				{
					_competitorSprite.DoAnim("die0" + deathAnim);
					collider.enabled = false;
				}
				
				if (killed != null)
					killed(this);
				
				break;
			
			case States.FINAL_DEATH:
				if (_currentState != States.DEAD)
				{
					_competitorSprite.DoAnim("die0" + finalDeathAnim);
				}
				
				// FINAL_DEATH stops movement and leaves no respawn path.
				_waypointMovement.waypointReached -= waypointReachedHandler;
				_waypointMovement.enabled = false;
				break;
		}
		
		_currentState = state;
	}
	
	public void setPause(bool pauseVal)
	{
		_paused = pauseVal;
		
		// Pausing also pauses the mover and deactivates this object, so Update stops running.
		gameObject.GetComponent<WaypointMovement>().isPaused = pauseVal;
		
		if (pauseVal)
		{
			gameObject.active = false;
			_competitor.GetComponent<PackedSprite>().PauseAnim();
			if (_hit != null && _hit.GetComponent<PackedSprite>() != null)
			{
				_hit.GetComponent<PackedSprite>().PauseAnim();
			}
		}
		else
		{
			gameObject.active = true;
			_competitor.GetComponent<PackedSprite>().UnpauseAnim();
			
			if (_hit != null && _hit.GetComponent<PackedSprite>() != null)
			{
				_hit.GetComponent<PackedSprite>().UnpauseAnim();
			}
		}
	}
}
