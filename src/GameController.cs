/*
 * Runs one heat of a dash or swim event within a scene. Awake keeps a persistent data object alive
 * across scene loads and builds GameData, and Start applies audio volumes, spawns level objects
 * and adjusts the layout for each platform. Control passes through the three state objects in
 * _gameStates, which setGameState switches between. Update drives the current state every frame
 * unless the game is paused or a round display is showing. eventFinished starts a timed wait,
 * after which either the next heat's scene or a podium scene loads, and the score carries between
 * heat scenes through PlayerPrefs.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	// constants
	private const float FINISH_COUNT_TIME = 2.5f;

	// audio constants
	private const float ALADEEN_VO_VOLUME = 1.0f;		// aladeen voiceovers (warning/reload)
	private const float VO_VOLUME = 1.0f;				// competitors voiceovers (start/hit/kill)
	private const float ATTACK_SFX_VOLUME = 1.0f;		// aladeen weapon sounds (attack/hit)
	private const float OPPONENT_SFX_VOLUME = 1.0f;		// competitors ouch
	private const float ALADEEN_SFX_VOLUME = 1.0f;		// aladeen start sfx (placeholder)
	private const float AMBIENT_SFX_VOLUME = 1.0f;		// ambient competitors sounds (placeholder)

	// static variables
	public static int PRE_RACE_GAME_STATE = 0;
	/// <summary>
	/// These state numbers are indexes into _gameStates, so they must match the order in which
	/// startNextLevel adds the pre-race, race and race-finished states.
	/// </summary>
	public static int RACE_GAME_STATE = 1;
	public static int RACE_FINISHED_GAME_STATE = 2;
	public static float  BACKGROUND_Z = 100;
	public static float RIBBON_Z = -.1f;
	public static float RIBBON_GUY_Z;
	public static float LANE_1_Z = -.1f;
	public static float PROJECTILE_Z = -1;
	public static float POOL_END_Z;
	public static float OFFICIAL_Z = 10;
	/// <summary>
	/// Sets the length of both projectile arrays and the number of projectile instances created for
	/// each heat.
	/// </summary>
	public static int PROJECTILE_COUNT = 6;

	public float multipleOpponentsInLaneOffset = 20.0f;
	public int totalLanes = 6;
	
	// external reference
	public string eventName = "dash";
	public GameObject ribbonGuyReference;
	public GameObject ribbonReference;
	public GameObject competitorReference;
	public GameObject officialReference;
	public GameObject poolEndReference;
	public PauseMenu m_PauseMenu;
	
	// level-specific external refs
	public int[] competitorsNum = new int[3];
	
	/// <summary>
	/// Per-level arrays such as competitorsNum and backgroundVelocity are read at index level - 1,
	/// which equals heat, so three entries cover heats 0 to 2.
	/// </summary>
	public float[] aladeenStartPos = new float[3];
	public float[] aladeenStartWaypoint = new float[3];
	public float[] aladeenFinishingWaypoint = new float[3];
	public int[] aladeenLane = new int[3];
	public int[] aladeenYOffset = new int[3];
	
	public float[] competitorStartPos = new float[3];
	public int[] competitorTopLane = new int[3];
	public int[] secondCompetitorTopLane = new int[3];
	public int[] deathAnim = new int[3];
	public int[] finalDeathAnim = new int[3];
	public float[] maxRespawnTime = new float[3];
	public float[] maxWaypointTime = new float[3];
	public float[] minWaypointTime = new float[3];
	public float competitorMinWaypoint = -100;
	public float competitorMaxWaypoint = 480;
	public float[] heatTimes = new float[3];
	public float[] laneY = new float[6];
	
	// misc
	public bool[] shootStart = new bool[3];
	public float[] backgroundVelocity = new float[3];
	
	// VO
	public int totalHitVOs = 2;
	public int totalRandomVOs = 1;
	
	// configuration
	public int competitorVariations = 6;

	// referentes
	public Background background;
	public GameObject bonusTarget;
	public HUD HUD;
	public Aladeen aladeen;
	public ObjectPool projectilePool;
	public PackedSprite ribbonGuy;
	public PackedSprite ribbon;
	public GameObject official;
	public GameObject poolEnd;
	private GameData _gameData;
	private System.Collections.Generic.List<IGameStateController> _gameStates = new System.Collections.Generic.List<IGameStateController>(); // 0 = before race, 1 = raceGameState, 2 = whateverGameState
	private IGameStateController _currentGameState;
	
	// sounds
	public AudioSource[] randomInGameVO;
	public AudioSource[] levelStartVO;
	public AudioSource[] afterHitVO;
	public AudioSource[] noShotVO;
	public AudioSource[] painSFX;
	public AudioSource[] ambientSFX;
	public AudioSource crowdLoopSFX;
	
	public AudioSource raceFinishedVO;	// played inside DASH 0Y ENDSCENE script
	public AudioSource weaponShotSFX;
	public AudioSource weaponHitSFX;
	public AudioSource raceFinishedSFX;
	public AudioSource aladeenStartSFX;
	public AudioSource aladeenPreStartSFX;	// plays before the race starts; mixed in with loop when race starts
	public AudioSource aladeenRaceSFX; 		// mixed in with loop when race starts
	public AudioSource countdownSFX;
	public AudioSource startRaceSFX;
	public AudioSource endCrowdSFX;
	
	public AudioClip weaponShotClip;		// Gun shot
	public AudioClip weaponHitClip;			// bullet hit

	// objects
	public GameObject[] competitors;
	public GameObject[] projectiles;
	public GameObject[] spawnedProjectiles;
	/// <summary>
	/// Heat 0 keeps persistentData alive across loads and starts the score at zero; higher heats
	/// find the surviving object and read the saved score.
	/// </summary>
	public int heat = 0;
	public GameObject BeforeRoundDisplay;
	public GameObject AfterRoundDisplay;
	public GameObject persistentData;
	
	/// <summary>
	/// Makes sure the state objects are created only on the first startNextLevel call.
	/// </summary>
	private bool _firstRun = true;
	private bool _isPaused = false;
	private MCP m_MCP;
	/// <summary>
	/// A deferred request to enter the pre-race state; the next Update that is neither paused nor
	/// showing a round display uses it up.
	/// </summary>
	private bool _beginHeat = false;
	private bool _finishCount = false;
	/// <summary>
	/// Counts seconds after eventFinished, up to FINISH_COUNT_TIME; it advances only while Update
	/// runs unpaused.
	/// </summary>
	private float _finishCounter = 0.0f;
	/// <summary>
	/// While true, Update returns at once, so no state updates or finish timing happen during a
	/// round display.
	/// </summary>
	private bool _displayingRound = false;
	/// <summary>
	/// Flipped on every OnApplicationPause call, so an interrupt is logged only on alternate calls.
	/// </summary>
	private bool m_IsInterrupted = false ;
	
	
	public enum achievements
	{
		KILLS_ACHIEVEMENT_1,
		KILLS_ACHIEVEMENT_2,
		SCORE_ACHIEVEMENT
	}

	// unity functions
	void Awake(){
		
		// The first heat marks its persistentData to survive scene loads; later heats replace the
		// scene's reference with that surviving object, found by name, and clean it.
		if(heat == 0){
			DontDestroyOnLoad(persistentData.gameObject);
		}else{
			persistentData = GameObject.Find("PersistentData");
			persistentData.GetComponent<PersistentData>().cleanup();
		}
		
		// Set in Awake so that later resource lookups, such as the projectile path in
		// updateProjectiles, use this event.
		ResourceFactory.eventName = eventName;
		
		// create game model and add level arrays
		_gameData = new GameData();
		_gameData.eventName = eventName;
		// init builds its PlayerPrefs keys from eventName, so eventName has to be assigned first.
		_gameData.init();
	}
	
	// Use this for initialization
	void Start () {
		// set language
		Localization.SetupCurrentLanguage();
		Localization.Localize();
		
		// When the lookup fails, the error is logged and m_MCP stays null; every later use of
		// m_MCP checks for null first.
		GameObject mcp_object = GameObject.Find("_MCP");
        if (mcp_object == null)
        {
            Debug.LogError("ERROR: can't find _MCP object");
        }
        else
        {
            m_MCP = mcp_object.GetComponent<MCP>();
        }
        
        if (m_MCP == null)
        {
            Debug.LogError("ERROR null m_MCP");
        }
        else
        {
            m_MCP.HideBezel();
        }
		
		if(heat > 0){
			// Reads the score that roundDisplayHandler saved under eventName + "-PersistentScore"
			// before it loaded this heat.
			_gameData.score = PlayerPrefs.GetInt(_gameData.eventName+"-PersistentScore");
		}else{
			_gameData.score = 0;
		}
		
		if (m_MCP != null)
		{
			// Muting sets each volume to zero rather than stopping the sources, so loops such as
			// the crowd sound below still play, silently.
			if( m_MCP.GetMuteAll() )
			{
				// mute all sounds
				muteSources(persistentData.GetComponent<PersistentData>().HitVO);
				muteSources(persistentData.GetComponent<PersistentData>().RandomVO);
				muteSources(persistentData.GetComponent<PersistentData>().StartVO);
				muteSources(randomInGameVO);
				muteSources(levelStartVO);
				muteSources(afterHitVO);	
				muteSources(painSFX);
				muteSources(ambientSFX);
				muteSources(noShotVO);
				muteSources(weaponShotSFX);
				muteSources(weaponHitSFX);
				muteSources(raceFinishedSFX);
				muteSources(raceFinishedVO);	
				muteSources(aladeenStartSFX);
				muteSources(aladeenPreStartSFX);
				muteSources(aladeenRaceSFX);
				muteSources(countdownSFX);
				muteSources(startRaceSFX);
				muteSources(endCrowdSFX);
				muteSources(crowdLoopSFX);	
			}
			else
			{
				// don't mute anything 
				setSourcesVolume(persistentData.GetComponent<PersistentData>().HitVO, m_MCP.GetSpeechVolume());	
				setSourcesVolume(persistentData.GetComponent<PersistentData>().RandomVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(persistentData.GetComponent<PersistentData>().StartVO, m_MCP.GetSpeechVolume());
				// Voiceover sources get the speech volume and effect sources get the SFX volume;
				// single sources and arrays use matching overloads.
				setSourcesVolume(randomInGameVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(levelStartVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(afterHitVO, m_MCP.GetSpeechVolume());	
				setSourcesVolume(painSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(ambientSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(noShotVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(weaponShotSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(weaponHitSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(raceFinishedSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(raceFinishedVO, m_MCP.GetSpeechVolume());	
				setSourcesVolume(aladeenStartSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(aladeenPreStartSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(aladeenRaceSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(countdownSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(startRaceSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(endCrowdSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(crowdLoopSFX, m_MCP.GetSFXVolume());				
			}
		}
		
		// start crowd loop
		if(crowdLoopSFX != null){
			// loop is set before Play so the crowd sound repeats for the whole scene.
			crowdLoopSFX.loop = true;
			crowdLoopSFX.Play();
		}
		
		// assign local references
		background = transform.FindChild("Background").GetComponent<Background>();
		background.transform.position = new Vector3(background.transform.position.x, background.transform.position.y, BACKGROUND_Z);
		background.deactivateLayers();
		// FindChild needs children named exactly Background, Aladeen and HUD under this object.
		aladeen = transform.FindChild("Aladeen").GetComponent<Aladeen>();
		HUD = transform.FindChild("HUD").GetComponent<HUD>();
		
		// Event-specific props are created hidden: dash gets the ribbon guy and ribbon, swim gets
		// the pool end, and the official is created for every event.
		if (eventName == "dash") {
			ribbonGuy = ((GameObject)Instantiate(ribbonGuyReference)).GetComponent<PackedSprite>();
			ribbonGuy.gameObject.active = false;
			ribbon = ((GameObject)Instantiate(ribbonReference)).GetComponent<PackedSprite>();
			ribbon.gameObject.active = false;
		} else if (eventName == "swim") {
			poolEnd = (GameObject)Instantiate(poolEndReference);
			poolEnd.active = false;
		}
		official = (GameObject)Instantiate(officialReference);
		official.active = false;
		
		// With a BeforeRoundDisplay, the level is set up but the heat waits; roundDisplayHandler
		// sets _beginHeat once the display reports that it is complete.
		if(BeforeRoundDisplay != null){
			_displayingRound = true;
			BeforeRoundDisplay.GetComponent<RoundDisplay>().displayComplete += roundDisplayHandler;
			BeforeRoundDisplay.SetActiveRecursively(true);
			startNextLevel(false);
		}else{
			startNextLevel(true);
		}
		
		// init pause menu
    	if (m_PauseMenu != null)
    	{
			m_PauseMenu.InitForGame();
			m_PauseMenu.SetEventName(eventName);
    	}
    	else
    	{
    	    Debug.LogError("ERROR: null pause menu");
    	}
		
		// flurry log
 
		if (m_MCP != null)
		{
			// Cleared here so the first OnApplicationPause after Start flips it to true and logs
			// an interrupt.
			m_IsInterrupted = false;
			if (eventName == "swim")
			{
				// Starting heat n logs level n as complete; for example, heat 1 logs "Swim Level 1
				// Complete". Heats above 2 only log an error.
				switch(heat)
				{
				case 0:
					m_MCP.LogFlurryEvent("Swim Start", false);
					break;
				case 1:
					m_MCP.LogFlurryEvent("Swim Level 1 Complete", false);
					break;
				case 2:
					m_MCP.LogFlurryEvent("Swim Level 2 Complete", false);
					break;
				default:
					Debug.LogError("******************ERROR: invalid "+eventName+" heat: "+heat);
					break;
				}
			}
			else
			{
				// Every event other than swim uses the Track event names.
				switch(heat)
				{
				case 0:
					m_MCP.LogFlurryEvent("Track Start", false);
					break;
				case 1:
					m_MCP.LogFlurryEvent("Track Level 1 Complete", false);
					break;
				case 2:
					m_MCP.LogFlurryEvent("Track Level 2 Complete", false);
					break;
				default:
					Debug.LogError("******************ERROR: invalid "+eventName+" heat: "+heat);
					break;
				}
			}
		}
		else
		{
			Debug.LogError("ERROR: null mcp for flurry");
		}
				
		if (_gameData.eventName == "swim")
		{
			aladeen.InitForIPad();
		}
		
		// put at the end to make sure all other objects are moved already
		if( (Application.platform == RuntimePlatform.IPhonePlayer) && (SystemInfo.deviceModel == "iPad") ) 
		{
			// On an iPad, the pause button and HUD move right by 55 times Screen.width / 1024, for
			// example 110 on a 2048-pixel-wide screen, and the background's x scale becomes 0.89.
			GameObject button = GameObject.Find("PauseButton");
			if (button != null)
			{
				Vector3 pos = button.transform.localPosition;
				pos.x += 55.0f * (Screen.width/1024.0f);
				button.transform.localPosition = pos ;
			}
			else
			{
				Debug.LogError("ERROR: null pause button");
			}
			
			GameObject textBalloon = GameObject.Find("HUD");
			if (textBalloon != null)
			{
				Vector3 pos = textBalloon.transform.localPosition;
				pos.x += 55.0f * (Screen.width/1024.0f);
				textBalloon.transform.localPosition = pos ;
			}
			else
			{
				Debug.LogError("ERROR: null HUD");
			}
			
			GameObject background = GameObject.Find("Background");
			if (background != null)
			{
				background.transform.localScale = new Vector3(0.89f, 1.0f, 1.0f);
			}
			else
			{
				Debug.LogError("ERROR: null HUD");
			}
			
		}
		if( Application.platform == RuntimePlatform.Android )
		{
					
			// The camera z and orthographic size are both divided by scaleValue; for example, a
			// value of 2 halves the orthographic size, so the scene appears twice as large.
			float scaleValue = CrossPlatformUtils.getScaleVal(960,640);
			
			Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
			Vector3 test = cam.transform.position;
			
			// For swim on screens scaled above 1.1, the camera and pause menu move down 45 units
			// together, so they stay aligned.
			if ( scaleValue > 1.1f && eventName == "swim")
			{	
				test.y -= 45;

				Vector3 menuPos = m_PauseMenu.transform.position;
				menuPos.y -= 45;
				m_PauseMenu.transform.position = menuPos;
			}
			
			test.z /= scaleValue;

			cam.transform.position = test;
			cam.GetComponent<Camera>().orthographicSize /= scaleValue;
			
			//PauseButton
			float scaleFactor = (1.0f/scaleValue);
			
			GameObject pauseMenu = GameObject.Find("PauseMenu");
			for(int i = 0; i < pauseMenu.transform.GetChildCount(); i++)
			{
				// Help is detached before the menu is scaled, so it keeps its own scale.
				if(pauseMenu.transform.GetChild(i).name == "Help")
				{
					pauseMenu.transform.GetChild(i).parent = null;
				}
			}
			
			pauseMenu.transform.localScale = new Vector3(scaleFactor, scaleFactor ,1);
			
			GameObject pauseButton = GameObject.Find("PauseButton");
			// The button goes to the screen point (button width × 0.55 × scaleFactor, 10% of the
			// screen height), converted at the button's own depth; z is then restored so only x
			// and y change.
			float pauseMenuWidth = pauseButton.GetComponent<UIButton>().width*0.55f*scaleFactor;
			float depth = pauseButton.transform.position.z;
			Vector3 pausePos = cam.ScreenToWorldPoint(new Vector3(pauseMenuWidth, Screen.height*0.1f, depth ));
			pausePos.z = depth;
			
			pauseButton.transform.position = pausePos;
			
			//HUD elements
			GameObject hud = GameObject.Find("HUD");
			// Each HUD child is shifted by a fixed offset before the HUD root itself is moved and
			// scaled.
			for(int i = 0; i < hud.transform.GetChildCount() ; i++)
			{
				Transform t = hud.transform.GetChild(i);
				t.Translate(480, -286 , 0);
			}
			
			PackedSprite counterBG = GameObject.Find("CounterBackground").GetComponent<PackedSprite>();
			float counterBGX = 25*scaleFactor;
			depth = hud.transform.position.z;
			// The HUD root is placed at the left edge and 95% of the screen height, at its current
			// depth, and then scaled by 1/scaleValue.
			Vector3 hudPos = cam.ScreenToWorldPoint(new Vector3(0, Screen.height*0.95f, depth ));
			hudPos.z = depth;
			hud.transform.position = hudPos;
			hud.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);	
			
		}
	}
	
	/// <summary>
	/// Each display unsubscribes this handler when it finishes, so the handler runs once per
	/// display. BeforeRoundDisplay starts the heat through _beginHeat. AfterRoundDisplay saves the
	/// score and loads eventName + "0" + (heat + 2); for example, dash heat 0 loads "dash02".
	/// </summary>
	private void roundDisplayHandler(GameObject roundDisplayObject){
		if(roundDisplayObject == BeforeRoundDisplay){
			_displayingRound = false;
			BeforeRoundDisplay.GetComponent<RoundDisplay>().displayComplete -= roundDisplayHandler;
			BeforeRoundDisplay.SetActiveRecursively(false);
			_beginHeat = true;
		}else if(roundDisplayObject == AfterRoundDisplay){
			_displayingRound = false;
			AfterRoundDisplay.GetComponent<RoundDisplay>().displayComplete -= roundDisplayHandler;
			PlayerPrefs.SetInt(_gameData.eventName + "-PersistentScore",_gameData.score);
			Application.LoadLevel(_gameData.eventName + "0" + (heat+2).ToString());
		}
	}
	
	/// <summary>
	/// Enters the pre-race state and unsubscribes itself, so each subscription fires only once.
	/// </summary>
	private void helpClosedHandler() {
		setGameState(PRE_RACE_GAME_STATE);
		m_PauseMenu.helpClosed -= helpClosedHandler;
	}
	
	private void updateProjectiles() {
		// Builds fresh arrays each call, with PROJECTILE_COUNT instances whose colliders start
		// disabled and which each know their index and this controller. spawnedProjectiles becomes
		// an all-null array of the same length; destroyLevelAssets is what removes earlier
		// instances.
		projectiles = new GameObject[PROJECTILE_COUNT];
		for(int i = 0; i < PROJECTILE_COUNT; i++) {
			GameObject newProjectile = (GameObject)Instantiate(ResourceFactory.getResourcePath(ResourceFactory.PROJECTILE, true));
			
			newProjectile.collider.enabled = false;
			newProjectile.GetComponent<Projectile>().collectionIndex = i;
			newProjectile.GetComponent<Projectile>().gameController = this;
			projectiles[i] = newProjectile;
		}
		
		spawnedProjectiles = new GameObject[PROJECTILE_COUNT];
	}
	
	private void updateCompetitors() {
		// The competitor count comes from competitorsNum at index level - 1, so startNextLevel
		// must set the level first.
		competitors = new GameObject[competitorsNum[_gameData.level-1]];
		for(int i = 0; i < competitorsNum[_gameData.level-1]; i++){
			GameObject tempDude = (GameObject)(Instantiate( competitorReference ));
			// Variations cycle from 1 to competitorVariations; with 6 of them, competitor index 6
			// gets variation 1 again.
			tempDude.GetComponent<Competitor>().initCompetitor(i % competitorVariations + 1);
			tempDude.transform.Translate(0, 0, 500);
			tempDude.GetComponent<Competitor>().gameController = this;
			competitors[i] = tempDude;
		}
	}

	
	private void destroyLevelAssets(){
		// Every competitor is destroyed and its slot nulled; projectile slots that are already
		// null are skipped.
		foreach(GameObject competitor in competitors){
			Destroy(competitor);
		}
		for(int i = 0; i < competitors.Length; i++){
			competitors[i] = null;
		}
		
		GameObject deadProjectile;
		for(int i = 0; i < projectiles.Length; i++){
			if(projectiles[i] != null){
				deadProjectile = projectiles[i];
				Destroy(deadProjectile);
				projectiles[i] = null;
			}
		}
		for(int i = 0; i < spawnedProjectiles.Length; i++){
			if(spawnedProjectiles[i] != null){
				deadProjectile = spawnedProjectiles[i];
				Destroy(deadProjectile);
				spawnedProjectiles[i] = null;
			}
		}
	}
	
	public void startNextLevel(bool beginHeat = true){
		// Level is heat + 1 and is shared with ResourceFactory, so later resource lookups match
		// this heat.
		_gameData.level = heat+1;
		ResourceFactory.level = _gameData.level;
		// init background
		background.setScrollSpeed(backgroundVelocity[_gameData.level-1]);
		// init aladeen
		aladeen.init();
		aladeen.transform.Translate(0, 0, 500);
		updateCompetitors();
		// update projectiles
		updateProjectiles();
		
		// init HUD
		HUD.setHeat(_gameData.level);

		// The states are added in the order PRE_RACE, RACE, RACE_FINISHED, so that the static
		// state numbers index them correctly.
		if(_firstRun){
			_gameStates.Add(new PreRaceGameState(this, _gameData));
			_gameStates.Add(new RaceGameState(this, _gameData));
			_gameStates.Add(new RaceFinishedGameState(this, _gameData));
			_firstRun = false;
		}
		// With false, nothing starts until roundDisplayHandler sets this flag.
		_beginHeat = beginHeat;
	}

	public void setGameState(int gameState){
		// The previous state is deinitialised before the new one initialises; gameState must be 0,
		// 1 or 2.
		if(_currentGameState != null){
			_currentGameState.deinit();
		}
		_currentGameState = _gameStates[gameState];
		_currentGameState.init();
	}
	
	void Update(){
		if(_isPaused || _displayingRound){
			return;
		}

		if(_currentGameState != null){
			// The current state updates before the begin-heat check, so a freshly entered pre-race
			// state gets its first update on the following frame.
			_currentGameState.update();
		}
		
		if(_beginHeat){
			_beginHeat = false;
			setGameState(PRE_RACE_GAME_STATE);
		}
		
		if(_finishCount){
			_finishCounter += Time.deltaTime;
			// At 60 frames per second, the 2.5-second wait lasts about 150 unpaused frames.
			if(_finishCounter >= FINISH_COUNT_TIME){
				_finishCount = false;
				_finishCounter = 0;
				// Levels 1 and 2 show AfterRoundDisplay, whose handler loads the next heat; level
				// 3 ends the event.
				if(_gameData.level < 3){
					_displayingRound = true;
					AfterRoundDisplay.GetComponent<RoundDisplay>().displayComplete += roundDisplayHandler;
					AfterRoundDisplay.SetActiveRecursively(true);
				}else{

					if(persistentData != null){
						// The persistent object is removed immediately, before the podium scene
						// loads, because this is the final heat.
						DestroyImmediate(persistentData.gameObject);
					}
					if(eventName=="dash")
					{
						if( m_MCP != null )
						{
							// The score is recorded under RUNNING for dash and under SWIMMING for
							// every other event.
							m_MCP.SetLatestScoreValue(MCP.eEvents.RUNNING, _gameData.score);
							m_MCP.LogFlurryEvent("Track Level 3 Complete", false);
						}
						Application.LoadLevel("DashPodium");
					}
					else
					{
						if( m_MCP != null )
						{
							m_MCP.SetLatestScoreValue(MCP.eEvents.SWIMMING, _gameData.score);
							m_MCP.LogFlurryEvent("Swim Level 3 Complete", false);
						}
						Application.LoadLevel("SwimPodium");
					}
				}
			}
		}
	}
	
	void OnDestroy(){
	}
	
	//state methods
	
	public void updateAchievement(achievements achievementID)
	{
		// Without MCP nothing is stored. Otherwise each case saves its PlayerPrefs value and then
		// reports 100 for the matching dash or swim achievement; other event names only save the
		// value.
		if(m_MCP == null)
		{
			Debug.LogError("ERROR: null MCP for updating achievement");
			return;
		}
		switch(achievementID)
		{
		case achievements.KILLS_ACHIEVEMENT_1:
			PlayerPrefs.SetInt(_gameData.totalKillsPrefsName, _gameData.totalKills);
			if(_gameData.eventName == "dash")
			{
				m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_500_RUNNERS, 100);
			}
			else if(_gameData.eventName == "swim")
			{
				m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_500_SWIMMERS, 100);				 
			}
			break;
		case achievements.KILLS_ACHIEVEMENT_2:
			PlayerPrefs.SetInt(_gameData.totalKillsPrefsName, _gameData.totalKills);
			if(_gameData.eventName == "dash")
			{
				m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_2000_RUNNERS, 100);
			}
			else if(_gameData.eventName == "swim")
			{
				m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_2000_SWIMMERS, 100);				 
			}
			break;
		case achievements.SCORE_ACHIEVEMENT:
			PlayerPrefs.SetInt(_gameData.scoreReachedPrefsName, 1);
			if(_gameData.eventName == "dash")
			{
				m_MCP.AchievementUpdate(MCP.eAchievements._5000_PTS_RUNNER, 100);
			}
			else if(_gameData.eventName == "swim")
			{
				m_MCP.AchievementUpdate(MCP.eAchievements._5000_PTS_SWIMMER, 100);				 
			}
			break;
		}
	}
	
    private void OnApplicationPause()
    {	
    	// The first call after Start sets the flag and logs an interrupt; the next call clears it
    	// without logging.
    	m_IsInterrupted = !m_IsInterrupted;
		if ( (m_IsInterrupted) && (m_MCP != null) )
		{
			if (eventName == "dash")
			{
				m_MCP.LogFlurryEvent("Track Interrupt", false);
			}
			else
			{
				m_MCP.LogFlurryEvent("Swim Interrupt", false);
			}
		}

        // This only pauses and never unpauses, so returning to the app leaves the game paused.
        if (!_isPaused)
        {
            PauseButton();
        }
    }
	
	private void PauseButton()
	{
		// pause toggles the paused flag, and the menu is then set up to match the new state.
		pause();
		if(_isPaused)
		{
        	m_PauseMenu.InitForPauseMenu();
		}
		else
		{
			m_PauseMenu.InitForGame();
		}
	}
	
	public void pause(){
		// The pause flag is passed to the bonus target, the current state and both round displays,
		// each skipped when null, and then the flag itself flips.
		if(!_isPaused){
			if(bonusTarget != null){
				bonusTarget.GetComponent<Target>().isPaused = true;
			}
			if(_currentGameState != null){
				_currentGameState.pause(true);
			}
			if(BeforeRoundDisplay != null){
				BeforeRoundDisplay.GetComponent<RoundDisplay>().isPaused = true;
			}
			if(AfterRoundDisplay != null){
				AfterRoundDisplay.GetComponent<RoundDisplay>().isPaused = true;
			}
			_isPaused = true;
		}else if(_isPaused){
			if(bonusTarget != null){
				bonusTarget.GetComponent<Target>().isPaused = false;
			}
			if(_currentGameState != null){
				_currentGameState.pause(false);
			}
			if(BeforeRoundDisplay != null){
				BeforeRoundDisplay.GetComponent<RoundDisplay>().isPaused = false;
			}
			if(AfterRoundDisplay != null){
				AfterRoundDisplay.GetComponent<RoundDisplay>().isPaused = false;
			}
			_isPaused = false;
		}
	}
	
	public void eventFinished()
	{
		// write player prefs
		if(_gameData.totalKills < GameData.KILLS_TARGET_2 + 1)
		{
			PlayerPrefs.SetInt(_gameData.totalKillsPrefsName, _gameData.totalKills);
		}
		
		// Starts the countdown that Update uses to move on to the next heat or the podium.
		_finishCount = true;
	}
	
	private void muteSources(AudioSource[] sources)
	{
		// Null entries are skipped, but the array itself must not be null or foreach throws.
		foreach(AudioSource source in sources)
		{
			if(source!=null){
				source.volume = 0.0f;
			}
		}
	}
	
	private void muteSources(AudioSource source)
	{
		if(source!=null){
			source.volume = 0.0f;
		}
	}
	
	private void setSourcesVolume(AudioSource[] sources, float vol)
	{
		foreach(AudioSource source in sources)
		{
			if(source!=null){
				source.volume = vol;
			}
		}
	}
	
	private void setSourcesVolume(AudioSource source, float vol)
	{
		if(source!=null){
			source.volume = vol;
		}
	}
}
