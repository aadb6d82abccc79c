/*
 * Cycles a bulb sprite through hidden, waiting and displayed states, timed by Update's counter.
 * After hiddenTime seconds hidden it starts waiting, and once a second it rolls a roughly 45%
 * chance to appear. When it appears it takes a random listed position and scale, fades in and
 * plays a random click. After displayTime seconds it hides again at its starting position.
 */
using UnityEngine;

public class BulbFlash : MonoBehaviour
{
	enum eStates { IDLE, HIDDEN, DISPLAYED, AWAITING_SPAWN };
	
	public Vector2[] positions;									// Positions to show bulb on screen
	public float displayTime = 3f, hiddenTime = 15f;			// Time the bulb is displayed/hidden for
	public bool isPaused;
	public AudioSource[] clickSound;
	public float volume = 1f;
	
	eStates _state;
	float _counter;
	Vector3 _initPos;
	
	void Awake()
	{
		_initPos = gameObject.transform.position;
		// Hiding here starts the cycle, so the bulb first appears no sooner than hiddenTime plus
		// one second after waking.
		hide();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Paused time is not added to the counter, so each timer resumes where it stopped.
		if (isPaused)
			return;
		
		switch (_state)
		{
			// Hidden, await spawn
			case eStates.HIDDEN:
			{
				_counter += Time.deltaTime;
				
				if (_counter > hiddenTime)
				{
					awaitSpawn();
				}
				}
				break;
				
			// Awaiting spawn
			case eStates.AWAITING_SPAWN:
			{
				_counter += Time.deltaTime;
				if (_counter > 1f)
				{
					_counter = 0f;
					
					// Some chance of spawning
					if (Random.Range(0f, 1f) > 0.55f)
						show();
				}
				}
				break;
				
			// Displayed
			case eStates.DISPLAYED:
			{
				_counter += Time.deltaTime;
				if (_counter >= displayTime)
				{
					hide();
				}
				}
				break;
		}
	}
	
	void OnEnable()
	{
	}
	
	public void awaitSpawn()
	{
		_counter = 0f;
		_state = eStates.AWAITING_SPAWN;
	}
	
	public void show()
	{
		renderer.enabled = true;
		
		// Pick position
		int index = Random.Range(0, positions.Length);
		Vector2 pos = positions[index];
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		
		// Pick scale
		float scaleVal = Random.Range(0.5f, 1.5f);
		transform.localScale = new Vector3(scaleVal, scaleVal, 1f);
		
		_counter = 0f;
		
		// Fade in
		GetComponent<Fade>().startFade();
		
		_state = eStates.DISPLAYED;
		
		if (clickSound.Length > 0)
		{
			int soundIndex = Random.Range(0, clickSound.Length);
			clickSound[soundIndex].volume = volume;
			clickSound[soundIndex].Play();
		}
	}
	
	public void hide()
	{
		// Returns to the position captured in Awake.
		transform.position = _initPos;
		
		_counter = 0f;
		_state = eStates.HIDDEN;
		
		gameObject.renderer.enabled = false;
	}
}
