/*
 * Pop-up target driven by a state machine in Update: hidden for hiddenTime, then rolling once a
 * second for a chance to appear, sliding down from y 500 to a random spot, staying displayTime,
 * sliding back and hiding again. hit shows a score burst, then the next frame hides the target.
 */
using UnityEngine;
public delegate void DisplayCompleteDelegate(Target target);

public class Target : MonoBehaviour
{
	private enum eStates
	{
		IDLE,
		HIDDEN,
		MOVING,
		DISPLAYED,
		AWAITING_SPAWN,
		HIT
	}
	
	public event DisplayCompleteDelegate displayComplete;
	public float[] xPos;
	public float[] yPos;
	public float movingTime = 3;
	public float displayTime = 3;
	public float hiddenTime = 15;
	public int scoreVal = 100;
	public bool isPaused = false;
	public bool canHit = true;
	public GameObject burst;
	public GameObject burstText;
	
	private Vector3 _targetPosition;
	private eStates _state;
	private float _counter = 0;
	private int _counterMultiplier;
	private Vector3 _initPos;
	
	void Awake()
	{
		_state = eStates.IDLE;
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		if (isPaused) return;
		
		switch (_state)
		{
		// A hit target goes back to hidden on the frame after hit.
		case eStates.HIT:
			hide();
			break;
		case eStates.HIDDEN:
			_counter += Time.deltaTime;
			if (_counter > hiddenTime)
			{
				awaitSpawn();
			}
			break;
		case eStates.AWAITING_SPAWN:
			_counter += Time.deltaTime;
			if (_counter > 1)
			{
				_counter = 0;
				// Each one-second roll has a 45% chance to show the target.
				if (Random.Range(0.0f,1.0f) > 0.55f)
				{
					show ();
				}
			}
			break;
		case eStates.MOVING:
			// The multiplier is 1 while sliding in and -1 while sliding out, so the same
			// interpolation runs in reverse.
			_counter += Time.deltaTime * _counterMultiplier;
			float interpolant = _counter / movingTime;
			var x = _initPos.x + (_targetPosition.x - _initPos.x)*interpolant;
			var y = _initPos.y + (_targetPosition.y - _initPos.y)*interpolant;
			gameObject.transform.position = new Vector3(
				x,
				y,
				_targetPosition.z);
			if (_counter >= movingTime)
			{
				_counter = 0;
				_state = eStates.DISPLAYED;
			}
			else if (_counter < 0)
			{
				// A counter below zero means the slide back has finished.
				hide();
			}
			break;
		case eStates.DISPLAYED:
			_counter += Time.deltaTime;
			if (_counter >= displayTime)
			{
				// Restarting at movingTime with multiplier -1 runs interpolant from 1 down to 0;
				// with movingTime 3, after 1.5 seconds the target is halfway back.
				_counter = movingTime;
				_counterMultiplier = -1;
				_state = eStates.MOVING;
			}
			break;
		}
	}
	
	void OnEnable()
	{
	}
	
	public void awaitSpawn()
	{
		_counter = 0;
		_state = eStates.AWAITING_SPAWN;
	}
	
	public void show()
	{
        renderer.enabled = true;
		// Random.Range with ints excludes the upper bound, so any entry of xPos and yPos can be
		// picked; both arrays must be non-empty.
		transform.position = new Vector3(
			xPos[Random.Range(0,xPos.Length)],
			500, 
			transform.position.z);
		_targetPosition = new Vector3(
			transform.position.x,
			yPos[Random.Range(0,yPos.Length)],
			transform.position.z);
		// The off-screen start, which hide returns the target to.
		_initPos = transform.position;
		_counter = 0;
		_counterMultiplier = 1;
		_state = eStates.MOVING;
	}
	
	public void hide()
	{
		transform.position = _initPos;
		_counter = 0;
		_state = eStates.HIDDEN;
	}
	
	public void hit()
	{
		// The HIT guard makes repeated hits before the next Update award only once.
		if (_state != eStates.HIT)
		{
			burst.transform.position = transform.position;
			burst.active = true;
			burstText.transform.position = new Vector3(transform.position.x, transform.position.y , transform.position.z-10);
			burstText.GetComponent<SpriteText>().Text = scoreVal.ToString();
			burstText.active = true;
            renderer.enabled = false;
			// Each hit raises the value shown next time: 100, then 200, then 300.
			scoreVal += 100;
			_state = eStates.HIT;
		}
	}
}
