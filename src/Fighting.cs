/*
 * Runs one round of a three-round tap-the-target fighting minigame, boxing or fencing, as a
 * per-frame state machine. Start restores carry-over state from PlayerPrefs and from a persistent
 * object, applies audio volumes, and builds the player and opponent sprites. It then either starts
 * the round at once or leaves it to Update after an intro display. StartRound rebuilds the round's
 * animation sequences and resets the counters. In Update, a tap on the target, a tap on nothing or
 * a timeout each play a sequence whose completion callback counts the target and returns to idle
 * or ends the round. nextLevel carries progress to the next round's scene, and after round 2 a
 * final attack and death lead to eventFinished, which loads the podium.
 */
using UnityEngine;
using System;

public class Fighting : MonoBehaviour
{
	/// <summary>
	/// Caps checked by playVO: at most this many hit voice lines and random voice lines play per
	/// scene, since the counters start at zero each time this component is created.
	/// </summary>
	const int totalHitVOs = 2;
	const int totalRandomVOs = 1;
	
	public enum eGameType 
	{
		/// <summary>
		/// Only the BOXING/other split matters here: eventFinished uses m_GameType to pick the
		/// score event, the achievement and the podium scene, while most other branches test
		/// eventName instead.
		/// </summary>
		BOXING = 0, FENCING,					//0,1
		
		NUM_GAMES
	};
	
	/// <summary>
	/// States of the Update switch; ROUND_CARDS, IDLE, WAIT_FOR_INPUT_PUNCH, ANIMATING and
	/// FINAL_DEATH are the ones this class moves between.
	/// </summary>
	public enum eBoxingStates
	{
		ROUND_CARDS = 0,
		IDLE,											//1
		ANIMATING,										//2
		SHOW_TARGET,									//3
		WAIT_FOR_INPUT_PUNCH,							//4
		ALADEEN_ATTACK,
		ALADEEN_MISS,
		OPPONENT_ATTACK,
		NUM_BOXING_STATES,
		FINAL_DEATH
	};
	private enum eAAnims
	{
		IDLE_ROUND_01 = 0, JAB_ROUND_01, ROUNDHOUSE_ROUND_01, UPPERCUT_ROUND_01,		  //0,1,2,3
		IDLE_ROUND_02, JAB_ROUND_02, ROUNDHOUSE_ROUND_02, UPPERCUT_ROUND_02,        	  //4,5,6,7
		IDLE_MROUND_03, JAB_ROUND_03, ROUNDHOUSE_ROUND_03, UPPERCUT_ROUND_03,             //8,9,10,11
		
		NUM_ALADEEN_ANIMS
	};
	
	/// <summary>
	/// Target slot indices; the value also indexes m_Targets and picks ALADEEN_HIT_1..3, so LOWER
	/// plays the first attack and UPPER the third.
	/// </summary>
	private enum eTargets
	{
		LOWER = 0, MIDDLE, UPPER , NUM_TARGET_LOCATIONS
	};
		
	private enum eOFAnims
	{
		IDLE = 0, DODGE, HIT, HIT_FIRE, STRIKE_DOWN, STRIKE_MIDDLE, STRIKE_UP, STRIKE_LR,		          //0,1,2,3,4,5,6,7
		
		NUM_OPPONENT_F_ANIMS
	};
	private enum eOBAnims
	{
		IDLE = 0, DODGE, HIT, JAB_DOWN, JAB_FORWARD, JAB_UP, ROUNDHOUSE, UPPERCUT,		//0,1,2,3,4,5,6,7
		
		NUM_OPPONENT_B_ANIMS
	};
	/// <summary>
	/// Order must match the array slots filled in makeAnimationSequences, because callers index
	/// m_AnimationSequences by these values cast to int, and the first three must line up with
	/// eTargets.
	/// </summary>
	private enum eAnimationSequences
	{
		ALADEEN_HIT_1 = 0, ALADEEN_HIT_2, ALADEEN_HIT_3, ALADEEN_MISS, OPPONENT_MISS, FINAL_ATTACK, FINAL_DEATH
	}
	
	/// <summary>
	/// Current state of the round; StartRound resets it to ROUND_CARDS and Update, the sequence
	/// callbacks and the final-attack path move it forward.
	/// </summary>
	private eBoxingStates m_CurBoxingState = Fighting.eBoxingStates.ROUND_CARDS;
	
	public eGameType m_GameType = eGameType.BOXING;
	
	private const int HIT_VO_CATEGORY = 0;
	private const int RAND_VO_CATEGORY = 1;
	
    public PauseMenu m_PauseMenu;
    public SuperSprite m_Aladeen;
	public PackedSprite m_RoundCard;
	public HUD m_HUD;
	public FightingAudioHandler m_EventAudioHandler;
	public string eventName = "boxing";
	public AudioSource[] m_RandomVO;
	public AudioSource[] m_LevelStartVO;
	public AudioSource m_CrowdLoop;
	public AudioSource m_AladeenMissSFX;
	public AudioSource m_RobotStartupSFX;
	public AudioSource m_RobotMechSFX;
	public AudioSource m_StartRoundSFX;
	public AudioSource m_EndRoundSFX;
	public AudioSource m_FinishingSFX;
	public AudioSource m_FinishingVO;
	public AudioSource[] m_PainSFX;
	public AudioSource[] m_HitSFX;
	public AudioSource[] m_CrowdSFX;
	
	const float VO_VOLUME = 1f;
	const float ALADEEN_VO_VOLUME = 1f;
	const float ATTACK_SFX_VOLUME = 1f;
	const float OPPONENT_SFX_VOLUME = 1f;
	const float ALADEEN_SFX_VOLUME = 1f;
	const float AMBIENT_SFX_VOLUME = 1f;
	
	/// <summary>
	/// One target object per eTargets slot; Start deactivates all of them and a target is only
	/// active while the player is expected to tap it.
	/// </summary>
	public GameObject[] m_Targets = new GameObject[(int)eTargets.NUM_TARGET_LOCATIONS];
	public PackedSprite Girl;
	public PackedSprite OpponentHead;
	public PackedSprite OpponentWeapon;
	public PackedSprite OpponentBody;
	public PackedSprite Burst;
	public PackedSprite BeforeRoundDisplay;
	public PackedSprite AfterRoundDisplay;
	
	public GameObject bonusTarget;
	public BulbFlash cameraFlash;

	
	/// <summary>
	/// Indexed by round (0 to 2), so StartRound and Start need an entry for each round;
	/// AladeenWeapon has a fourth entry, used as the second weapon in round 2.
	/// </summary>
	public SuperSprite[] AladeenBody = new SuperSprite[3];
	public SuperSprite[] AladeenWeapon = new SuperSprite[4];

	/// <summary>
	/// Rebuilt by every StartRound, because the sequences hold references to the sprites chosen for
	/// that round.
	/// </summary>
	AnimationSequence[] m_AnimationSequences;

	
	/// <summary>
	/// Zero-based round this scene represents; round 0 starts a fresh event, while rounds 1 and 2
	/// read carried-over values from PlayerPrefs.
	/// </summary>
	public int round;
	public bool separateSprites;
	
	public int opponentVariations;
	public GameObject persistentData;

	SuperSprite m_AladeenBody;
	SuperSprite m_AladeenWeapon;
	SuperSprite m_AladeenWeapon02;
	PackedSprite m_OpponentBody;
	PackedSprite m_OpponentHead;
	PackedSprite m_OpponentWeapon;
	PackedSprite m_Girl;
	PackedSprite m_Burst;
    PackedSprite[] m_DamageOverlay;
	
	/// <summary>
	/// Suffix of the opponent's hit clip, taken from opponentHit for the round, so round 2 with the
	/// default {1,1,2} plays "hit02".
	/// </summary>
	string m_HitIndex = "1";
	
	int m_NumRoundTargets = 0;
	int m_CurTarget = 0;
	
	float m_CurWaitForInputTime = 0f;
	
	eTargets m_CurTargetLoc = eTargets.MIDDLE;
	
	/// <summary>
	/// The per-round tables are indexed by m_CurRound: with defaults, round 1 has 15 targets, a 0.8
	/// s window to tap and a 100-unit collider.
	/// </summary>
	public int[] opponentHit = new int[3] {1,1,2};
	int m_damageCount = 0;
	int m_damageIndex = 0;
	public int[] targetsNum = new int[3] {10,15,20};
	public float[] targetInputTime = new float[3] {1.25f,.8f,.6f};
	public float[] targetSize = new float[3] {150f,100f,75f};
	
	public float idleTime = .25f;
	public float showTargetTouchedTime = .25f;
	public float showRoundNumberTime = 4f;
	float m_RoundCardTime = 0f;
	
	public float beforeRoundDisplayTime = 3f;
	public float afterRoundDisplayTime = 3f;
	
	/// <summary>
	/// A damage overlay is added after m_damageCount exceeds this value, so with 5 the sixth hit
	/// since the last overlay adds one; damageOverlaysNum caps the count.
	/// </summary>
	public int hitsBeforeDamage = 5;
	public int damageOverlaysNum = 4;
	/// <summary>
	/// Voice lines and crowd sounds stop once fewer than this many targets remain in the round,
	/// e.g. 10 targets and 5 here means no new voice line after the sixth target.
	/// </summary>
	public int hitsLeftForNoVO = 5;

	int m_CurRound = 0;
	int m_CurScore = 0;

	float m_CurIdleTime = 0f;
	float m_CurTargetDownTime = 0f;

	/// <summary>
	/// Working colour for the hit burst; Update lowers its alpha by 2 per second, so a burst fades
	/// out in about half a second and then resets to 1.
	/// </summary>
	Color _burstAlpha = new Color(1f,1f,1f,1f);
	
	/// <summary>
	/// Exact lifetime counts of finished events that trigger the 15 and 60 achievements in
	/// eventFinished.
	/// </summary>
	public static int DISABLED_TARGET_1 = 15;
	public static int DISABLED_TARGET_2 = 60;
	
	/// <summary>
	/// Depth values passed to the opponent's attack steps in the miss and timeout sequences; the
	/// weapon uses TOP_Z less 10.
	/// </summary>
	public static float TOP_Z = 280f;
	public static float BOTTOM_Z = 350f;
	
	bool m_IsPaused = false;
	
	/// <summary>
	/// Stays true only while no target is missed or timed out; it is carried between rounds in
	/// PlayerPrefs and grants the all-targets achievement at the end.
	/// </summary>
	bool _allTargetsHit = true;
	int _totalDisabled = 0;
	
	MCP m_MCP;
	
	float _finalCount = 0f;
	const float FINAL_DEATH_DELAY = 3.8f;
	
	/// <summary>
	/// Starts outside the valid range so the first makeTarget roll can never equal it.
	/// </summary>
	eTargets _lastTarget = eTargets.NUM_TARGET_LOCATIONS;
	
	/// <summary>
	/// When set, Update only advances this timer and shows m_RoundDisplay, which is the
	/// before-round panel in Start and the after-round panel when a round ends.
	/// </summary>
	float _roundDisplayCount = 0f;
	bool _showingRoundDisplay = false;
	PackedSprite m_RoundDisplay;
	
	/// <summary>
	/// Burst position as placed in the scene, saved in Start so the final attack can put the burst
	/// back there after hits have moved it onto targets.
	/// </summary>
	Vector3 m_burstFinalPos;
	
	private bool showVODone;
	
	/// <summary>
	/// Round 0 keeps the persistent data object alive across scene loads; later rounds find that
	/// same object by name, which assumes it is named "PersistentData", and have it clean up.
	/// </summary>
	private void Awake()
	{
		if (round == 0)
		{
			DontDestroyOnLoad(persistentData.gameObject);
		}
		else
		{
			// Replaces the inspector reference so later rounds use the object that survived from
			// round 0 and its voice arrays.
			persistentData = GameObject.Find("PersistentData");
			persistentData.GetComponent<PersistentData>().cleanup();
			
		}
	}
	
    /// <summary>
    /// Setup for a round scene; StartRound depends on the sprite, opponent and overlay references
    /// set up here.
    /// </summary>
    void Start()
    {
		Localization.SetupCurrentLanguage();
		Localization.Localize();
		
		// With a before-round panel, the round start is deferred until Update has shown it for
		// beforeRoundDisplayTime; without one, StartRound is called at the end of Start.
		if (BeforeRoundDisplay != null) 
		{
			m_RoundDisplay = BeforeRoundDisplay;
			m_RoundDisplay.Hide(false);
			_showingRoundDisplay = true;
			_roundDisplayCount = 0f;
		}
		
		if (AfterRoundDisplay != null)
		{
			AfterRoundDisplay.Hide(true);
		}
		
		// ResourceFactory reads these static values when resolving resource paths, so they are set
		// before any opponent or overlay is loaded.
		ResourceFactory.eventName = eventName;
		ResourceFactory.level = round+1;
		
		// The opponent look is chosen once in round 0 and saved, so later rounds load the same
		// opponent.
		int opInd = 0;
		if (round > 0)
		{
			opInd = PlayerPrefs.GetInt(eventName + "-OpponentIndex");
			m_CurScore = PlayerPrefs.GetInt(eventName + "-PersistentScore");
		}
		else
		{
			m_CurScore = 0;
			// The integer Range excludes its upper bound, so the index is 1 to
			// opponentVariations-1; with 4 variations it is 1, 2 or 3.
			opInd = UnityEngine.Random.Range(1,opponentVariations);
			PlayerPrefs.SetInt(eventName + "-OpponentIndex", opInd);
		}
		
		m_HUD.setScore(m_CurScore);
		
		GameObject mcpObj = GameObject.Find("_MCP");
		
		if (mcpObj == null)
		{
			Debug.LogError("ERROR: can't find _MCP object");
		}
		else
		{
			m_MCP = mcpObj.GetComponent<MCP>();
		}
		if (m_MCP != null) { m_MCP.HideBezel(); } else { Debug.LogError("ERROR null m_MCP"); }
		
		
		// In round 0, a saved "-AllTargetsHit" of 1 (set by eventFinished when the achievement was
		// earned) starts the flag false, so that grant is not repeated; later rounds restore the
		// flag saved by nextLevel.
		if (round == 0)
		{
			if (PlayerPrefs.GetInt(eventName + "-AllTargetsHit") == 1)
			{
				_allTargetsHit = false;
			}
			else
			{
				_allTargetsHit = true;
			}
		}
		else
		{
			if (PlayerPrefs.GetInt(eventName + "-PersistentAllTargetsHit") == 0)
			{
				_allTargetsHit = false;
			}
			else
			{
				_allTargetsHit = true;
			}
		}
		
		
		m_IsPaused = false;
		
		if (m_PauseMenu != null) 
		{
			m_PauseMenu.InitForGame();

			m_PauseMenu.SetEventName(eventName);
		}
		else
		{
			Debug.LogError("ERROR: null pause menu");
		}
		
		for(int i = 0; i < (int)eTargets.NUM_TARGET_LOCATIONS; i++)
		{
			if (m_Targets[i] != null)
			{
				m_Targets[i].SetActive(false);
			}
			else
			{
				Debug.LogError("ERROR: null guide " + i);
			}
		}
				
		// Mute-all zeroes every source, including the voice arrays held on the persistent object;
		// otherwise voice sources get the speech volume and effects get the SFX volume. With no
		// MCP the volumes are left as they are.
		if (m_MCP != null)
		{
			if (m_MCP.GetMuteAll())
			{
				muteSources(persistentData.GetComponent<PersistentData>().HitVO);
				muteSources(persistentData.GetComponent<PersistentData>().RandomVO);
				muteSources(persistentData.GetComponent<PersistentData>().StartVO);
				muteSources(m_RandomVO);
				muteSources(m_LevelStartVO);
				muteSources(m_CrowdSFX);
				muteSources(m_HitSFX);
				muteSources(m_PainSFX);
				muteSources(m_AladeenMissSFX);
				muteSources(m_RobotStartupSFX);
				muteSources(m_RobotMechSFX);
				muteSources(m_StartRoundSFX);
				muteSources(m_EndRoundSFX);
				muteSources(m_FinishingVO);
				muteSources(m_FinishingSFX);
				muteSources(m_CrowdLoop);
				
				if (cameraFlash != null)
				{
					cameraFlash.volume = 0f;
				}				
			}
			else
			{
				setSourcesVolume(persistentData.GetComponent<PersistentData>().HitVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(persistentData.GetComponent<PersistentData>().RandomVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(persistentData.GetComponent<PersistentData>().StartVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(m_RandomVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(m_LevelStartVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(m_FinishingVO, m_MCP.GetSpeechVolume());
				setSourcesVolume(m_FinishingSFX,m_MCP.GetSFXVolume());
				setSourcesVolume(m_CrowdSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_CrowdLoop, m_MCP.GetSFXVolume());
				setSourcesVolume(m_HitSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_PainSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_AladeenMissSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_RobotStartupSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_RobotMechSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_StartRoundSFX, m_MCP.GetSFXVolume());
				setSourcesVolume(m_EndRoundSFX, m_MCP.GetSFXVolume());
				
				
				if (cameraFlash != null)
				{
					cameraFlash.volume = m_MCP.GetSFXVolume();
				}
			}
		}
		
		
		// The crowd loop plays through the whole scene, across the round card and any pause.
		if (m_CrowdLoop != null)
		{
			m_CrowdLoop.loop = true;
			m_CrowdLoop.Play();
		}
		
		// The girl carries the round card across the screen; it stays hidden until StartRound.
		m_Girl = Girl;
		m_Girl.Hide(true);

		m_RoundCard.Hide(true);
		
		if (Burst != null)
		{
			m_Burst = Burst;
			m_burstFinalPos = m_Burst.transform.position;
			m_Burst.Hide(true);
		}
		

		foreach(SuperSprite aBody in AladeenBody)
		{
			if (aBody != null)
			{
				aBody.Hide(true);
			}
		}
		foreach(SuperSprite aWeapon in AladeenWeapon)
		{
			if (aWeapon != null)
			{
				aWeapon.Hide(true);
			}
		}
		// Cleared here; StartRound sets the second weapon only for round 2.
		m_AladeenWeapon02 = null;
		
		// Picks this round's player body and weapon; StartRound repeats the same selection.
		m_AladeenBody = AladeenBody[round];
		
		m_AladeenBody.PlayAnim("idle");
		if(AladeenWeapon.Length > 0)
		{
			m_AladeenWeapon = AladeenWeapon[round];
		}
		
		if (m_AladeenWeapon != null)
		{
			m_AladeenWeapon.transform.parent = m_AladeenBody.transform;
			m_AladeenWeapon.PlayAnim("idle");
		}

		GameObject go;
		// With separate sprites, the body is always variant 1 and the chosen opponent index picks
		// the head instead; otherwise the body resource itself is the chosen variant.
		if (separateSprites)
		{
			go = (GameObject) Instantiate(ResourceFactory.getResourcePath(ResourceFactory.FIGHT_OPPONENT_BODY+ "1"));
		}
		else
		{
			go = (GameObject) Instantiate(ResourceFactory.getResourcePath(ResourceFactory.FIGHT_OPPONENT_BODY + opInd.ToString()));
		}
		
		m_OpponentBody = go.GetComponent<PackedSprite>();
		m_OpponentBody.PlayAnim("idle");
        // One overlay slot per damage level; a slot stays null when its resource path cannot be
        // found, and every later use skips null slots except showDamage.
        m_DamageOverlay = new PackedSprite[damageOverlaysNum];
        for (int j = 0; j < damageOverlaysNum; ++j)
        {
            GameObject go02 = null;
            UnityEngine.Object path;
            // Boxing overlays follow the opponent variant, e.g. opponent 2 and j = 0 ask for the
            // "2-01" overlay; other events always use the "1-0n" set.
            if (eventName == "boxing")
            {
                path = ResourceFactory.getResourcePath(ResourceFactory.FIGHT_DAMAGE_OVERLAY + opInd.ToString() + "-0" + (j+1));
            }
            else
            {
                path = ResourceFactory.getResourcePath(ResourceFactory.FIGHT_DAMAGE_OVERLAY + "1-0" + (j+1));
            }
            // Overlays are parented to the opponent body so they move with it, and start hidden
            // until showDamage reveals them.
            if (path != null)
            {
			    go02 = (GameObject) Instantiate(path);
            }
			if (go02 != null)
			{
                m_DamageOverlay[j] = go02.GetComponent<PackedSprite>();
                m_DamageOverlay[j].transform.parent = m_OpponentBody.transform;
                m_DamageOverlay[j].Hide(true);
			}
		}
		
		if (separateSprites)
		{
			GameObject _go = (GameObject) Instantiate(ResourceFactory.getResourcePath(ResourceFactory.FIGHT_OPPONENT_HEAD + opInd.ToString()));
			m_OpponentHead = _go.GetComponent<PackedSprite>();
			m_OpponentHead.transform.parent = m_OpponentBody.transform;
		
			GameObject go02 = (GameObject) Instantiate(ResourceFactory.getResourcePath(ResourceFactory.FIGHT_OPPONENT_WEAPON));
			m_OpponentWeapon = go02.GetComponent<PackedSprite>();
			m_OpponentWeapon.transform.parent = m_OpponentBody.transform.parent;
			
			m_OpponentHead.PlayAnim("idle");
			m_OpponentWeapon.PlayAnim("idle");
		}

		_finalCount = 0f;
		
		// Damage progress carries over between rounds: round 0 starts clean, later rounds restore
		// what nextLevel saved, and showDamage redraws the overlays already earned.
		if (round == 0)
		{
			m_damageIndex = 0;
			m_damageCount = 0;
		}
		else
		{
			m_damageCount = PlayerPrefs.GetInt(eventName + "-PersistentDamageCount", 0);
			m_damageIndex = PlayerPrefs.GetInt(eventName + "-PersistentDamageIndex", 0);
		}
		
		showDamage();
		
		GameObject go02_b;
		if (eventName == "boxing")
		{
		    go02_b = GameObject.Find("BoxingBackground");
		    if (go02_b != null)
		    {
		 	    go02_b.transform.localScale = new Vector3(1.0666667f,1.2f,1.0f);
		    }
		    else
		    {
		 	    Debug.LogError("ERROR: null BoxingBackground");
		    }
		}
		
		// On an iPad the pause button and HUD move right by 55 units scaled to a 1024-wide screen,
		// e.g. 110 units on a 2048-pixel-wide screen.
		if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			if (SystemInfo.deviceModel == "iPad") 
			{
			    go02_b = GameObject.Find("PauseButton");
			    if (go02_b != null)
			    {
			    	Vector3 vec = go02_b.transform.localPosition;
			    	vec.x += 55*(Screen.width/1024.0f);
			    	go02_b.transform.localPosition = vec;
			    }
			    else
			    {
			 	    Debug.LogError("ERROR: null pause button");
			    }
			    
		        go02_b = GameObject.Find("HUD");
			    if (go02_b != null)
			    {
			    	Vector3 vec = go02_b.transform.localPosition;
			    	vec.x += 55*(Screen.width/1024.0f);
			    	go02_b.transform.localPosition = vec;
			    }
			    else
			    {
			 	    Debug.LogError("ERROR: null HUD");
			    }

		    }
		}
		
		// Android scaling relative to a 960x640 layout: camera depth and orthographic size are
		// divided by the scale value, and the pause menu and HUD are scaled by its inverse.
		if (Application.platform == RuntimePlatform.Android)
		{

			float phoneHeight = 640.0f;
			float phoneWidth = 960.0f;
			float scaleVal = CrossPlatformUtils.getScaleVal(phoneWidth, phoneHeight);

			Camera mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
			Vector3 camPos = mainCam.transform.position;
			camPos.z /= scaleVal;
			mainCam.transform.position = camPos;

			mainCam.GetComponent<Camera>().orthographicSize = mainCam.GetComponent<Camera>().orthographicSize/scaleVal;

			float entireGameScaleVal = 1/scaleVal;

			GameObject pauseMenu = GameObject.Find("PauseMenu");

			// The child named "Help" is unparented before the pause menu is scaled, so it keeps
			// its own scale.
			for(int i = 0; i < pauseMenu.transform.GetChildCount(); i++)
			{
				if(pauseMenu.transform.GetChild(i).name == "Help")
				{
					pauseMenu.transform.GetChild(i).parent = null;
				}
			}

			pauseMenu.transform.localScale = new Vector3(entireGameScaleVal, entireGameScaleVal, entireGameScaleVal);

			GameObject pauseButton = GameObject.Find("PauseButton");

			float pauseZ = pauseButton.transform.position.z;

			// The pause button is placed near the bottom-left: its x is 55% of its scaled width in
			// screen pixels and its y is 10% of the screen height, with its depth kept.
			float backButtonOffset = pauseButton.GetComponent<UIButton>().width*.55f*entireGameScaleVal;
			Vector3 worldPos = mainCam.ScreenToWorldPoint(new Vector3(backButtonOffset ,Screen.height*.1f , pauseZ));
			
			worldPos.z = pauseZ;
			pauseButton.transform.position = worldPos;

			GameObject HUD = GameObject.Find("HUD");

			// HUD children are shifted by a fixed offset, then the HUD root is pinned at the
			// screen's left edge at 95% of its height.
			for(int i = 0; i < HUD.transform.GetChildCount(); i++)
			{
				Transform child = HUD.transform.GetChild(i);
				child.Translate(480f,-286f,0);
			}

			PackedSprite counterBackground = GameObject.Find("CounterBackground").GetComponent<PackedSprite>();

			float HUDZ = HUD.transform.position.z;

			Vector3 HUDWorldPos = mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height*.95f ,HUDZ));
			HUDWorldPos.z = HUDZ;
			HUD.transform.position = HUDWorldPos;
			HUD.transform.localScale = new Vector3(entireGameScaleVal, entireGameScaleVal,entireGameScaleVal);

		}
		
		// Without a before-round panel the round begins now; otherwise Update calls StartRound
		// when the panel's time is up.
		if (!_showingRoundDisplay) 
		{
			StartRound(round);
		}
    }
	
	/// <summary>
	/// Resets the state machine for the given round; it must follow Start, which creates the
	/// opponent and overlays, because makeAnimationSequences refers to them.
	/// </summary>
	private void StartRound(int round)
	{
		if (m_Girl != null)
		{
			// Shifts the girl before she is shown; Update then sets her position each frame of the
			// round card.
			m_Girl.transform.Translate(1000f,0f,0f);
			m_Girl.Hide(false);
		}
		
		ResourceFactory.eventName = eventName;
		ResourceFactory.level = round+1;
		
		if (m_AladeenBody != null)
		{
			m_AladeenBody.StopAnim();
			m_AladeenBody.Hide(true);
		}
		
		m_AladeenBody = AladeenBody[round];
		
		m_AladeenBody.PlayAnim("idle");
		
		// The weapon is only swapped when one was already selected, so a scene with no weapons
		// stays without one.
		if (m_AladeenWeapon != null)
		{
			m_AladeenWeapon.StopAnim();
		
			m_AladeenWeapon = AladeenWeapon[round];
			
			m_AladeenWeapon.PlayAnim("idle");
		}
		
		// Round 2 adds the fourth weapon entry as a second animated weapon; every other round
		// clears it, so makeAnimationSequences and pausing skip it.
		if (round == 2 && AladeenWeapon.Length > 0)
		{
			m_AladeenWeapon02 = AladeenWeapon[3];
			m_AladeenWeapon02.PlayAnim("idle");
		}
		else
		{
			m_AladeenWeapon02 = null;
		}
		
		// Must be set before makeAnimationSequences, which bakes the hit clip name into the hit
		// sequences.
		m_HitIndex = opponentHit[round].ToString();
		makeAnimationSequences();
		
		m_CurBoxingState = Fighting.eBoxingStates.ROUND_CARDS;
		
		if (m_Girl != null)
		{
			m_Girl.gameObject.SetActive(true);
			m_Girl.PlayAnim(0);
		}
		
		m_CurRound = round;
		m_HUD.setHeat(round+1);
		m_RoundCard.Hide(false);
		m_RoundCard.PlayAnim(0);
		m_RoundCardTime = 0f;
		
		m_NumRoundTargets = targetsNum[m_CurRound];
		m_CurTarget = 0;
		
		// The tap collider on every target is resized for the round, so later rounds have smaller
		// hit areas (150, 100, then 75 by default).
		foreach (GameObject target in m_Targets)
		{
			target.GetComponent<BoxCollider>().size = new Vector3(targetSize[m_CurRound],targetSize[m_CurRound],1);
		}
		m_HUD.setCounter(m_NumRoundTargets);
		
		// Half the time a level-specific start line plays; otherwise one from the persistent pool
		// plays.
		if (UnityEngine.Random.Range(0f,1f) > .5f && m_LevelStartVO.Length > 0)
		{
			int soundIndex = UnityEngine.Random.Range(0,m_LevelStartVO.Length);
			playVO(m_LevelStartVO[soundIndex]);
		}
		else if (persistentData.GetComponent<PersistentData>().StartVO.Length > 0)
		{
			int soundIndex = UnityEngine.Random.Range(0,persistentData.GetComponent<PersistentData>().StartVO.Length);
			playVO(persistentData.GetComponent<PersistentData>().StartVO[soundIndex]);
			// The pool slot is cleared after the attempt, so that line is not heard again this
			// event; a later pick of an empty slot makes playVO return false and nothing plays.
			persistentData.GetComponent<PersistentData>().StartVO[soundIndex] = null;
		}
		
		if (eventName == "boxing" && round == 2)
		{
			m_RobotStartupSFX.Play();
		}
		
		if (m_MCP != null)
		{
			// Reset so that the next call to OnApplicationPause counts as an interruption and logs
			// it.
			m_IsInterrupted = false;
			if (eventName == "boxing")
			{
				switch (round)
				{
				case 0: m_MCP.LogFlurryEvent("Boxing Start"); break;
				case 1: m_MCP.LogFlurryEvent("Boxing Level 1 Complete"); break;
				case 2: m_MCP.LogFlurryEvent("Boxing Level 2 Complete"); break;
				default: Debug.LogError("******************ERROR: invalid " + eventName + " round: " + round); break;
				}
			}
			else //fencing event
			{
				switch (round)
				{
				case 0: m_MCP.LogFlurryEvent("Fencing Start"); break;
				case 1: m_MCP.LogFlurryEvent("Fencing Level 1 Complete"); break;
				case 2: m_MCP.LogFlurryEvent("Fencing Level 2 Complete"); break;
				default: Debug.LogError("******************ERROR: invalid " + eventName + " round: " + round); break;
				}

			}
		}
		else
		{
			Debug.LogError("ERROR: null mcp for flurry");
		}
	}
	/// <summary>
	/// A delay that freezes Update; animSequenceCompleteDelegate sets it when a round ends so the
	/// end sounds play before the next display or the final state runs.
	/// </summary>
	private float _waitCounterTime = 0f;
	private float _waitCount = 0f;
	
	/// <summary>
	/// Counts checked against totalRandomVOs and totalHitVOs in playVO.
	/// </summary>
	private int _randomVOsPlayed = 0;
	private int _hitVOsPlayed = 0;
	
    /// <summary>
    /// Per-frame driver; pausing, the end-of-round delay, a blocking sound and the round display
    /// each return early before the state switch.
    /// </summary>
    void Update()
    {
		if (m_IsPaused) { return; }
		
		// While a delay is set, each frame adds its time and returns; the frame that passes the
		// delay clears both values and carries on normally.
		if (_waitCounterTime > 0f)
		{
			_waitCount += Time.deltaTime;
			if (_waitCount > _waitCounterTime)
			{
				_waitCount = 0f;
				_waitCounterTime = 0f;
			}
			else
			{
				return;
			}
		}
		
		// Playback tracking is cleared once a clip stops, so playVO and the crowd ambience can
		// start another sound.
		if (m_CurrentlyPlayingVO != null && !m_CurrentlyPlayingVO.isPlaying)
		{
			m_CurrentlyPlayingVO = null;
		}
		
		if (m_CurrentlyPlayingAmbient != null && !m_CurrentlyPlayingAmbient.isPlaying)
		{
			m_CurrentlyPlayingAmbient = null;
		}
		
		// While this sound is still playing, Update stops here and the round does not move on.
		if (m_WaitForThisSound != null && !m_WaitForThisSound.isPlaying)
		{
			m_WaitForThisSound = null;
		}
		else if (m_WaitForThisSound != null)
		{
			return;
		}
		
		// The display's identity tells which step comes next: the before-round panel leads to
		// StartRound, the after-round panel leads to nextLevel and the next scene.
		if (_showingRoundDisplay)
		{
			_roundDisplayCount += Time.deltaTime;
			
			if (m_RoundDisplay == BeforeRoundDisplay && _roundDisplayCount > beforeRoundDisplayTime)
			{
				_roundDisplayCount = 0f;
				_showingRoundDisplay = false;
				m_RoundDisplay.Hide(true);
				
				StartRound(round);
			}
			else if (m_RoundDisplay == AfterRoundDisplay && _roundDisplayCount > afterRoundDisplayTime)
			{
				// The after-round panel is not hidden before nextLevel loads the next scene.
				_roundDisplayCount = 0f;
				_showingRoundDisplay = false;
				
				nextLevel();
			}
		
			return;
		}
		
		// The burst shown on a hit fades by lowering its material alpha; at zero it is hidden and
		// the alpha reset for the next hit.
		if (m_Burst != null && !m_Burst.IsHidden())
		{
			_burstAlpha.a -= Time.deltaTime * 2;
			
			if (_burstAlpha.a <= 0)
			{
				m_Burst.Hide(true);
				_burstAlpha.a = 1;
			}
			else
			{
				m_Burst.renderer.material.color = _burstAlpha;
			}
		}
		
		// In boxing round 2, the robot loop restarts on any frame after the round card when it is
		// not playing.
		if (m_CurBoxingState != Fighting.eBoxingStates.ROUND_CARDS && 
			eventName == "boxing" && round == 2 && 
			!m_RobotMechSFX.isPlaying)
		{
			m_RobotMechSFX.loop = true;
			m_RobotMechSFX.Play();
		}
        switch (m_CurBoxingState)
        {
             case Fighting.eBoxingStates.ROUND_CARDS:

			
				// The girl crosses in showRoundNumberTime seconds: x = fraction * 1050 - 525, so
				// she moves from -525 to 525 and is at 0 halfway, e.g. after 2 s of 4.
				m_RoundCardTime += Time.deltaTime;
			
				float _percentDone = m_RoundCardTime/showRoundNumberTime;

		        // Reversing the fraction makes her cross right to left: boxing round 1 and fencing
		        // rounds 0 and 2 use this.
		        if (eventName == "boxing")
		        {
		            if (m_CurRound == 1)
		            {
					    _percentDone = 1f - _percentDone;
				    }
			    }
			    else if (eventName == "fencing")
			    {
			        if (m_CurRound == 0 || m_CurRound == 2)
			        {
	                    _percentDone = 1f - _percentDone;
                    }
                }
                
				if (m_Girl != null)
				{
					m_Girl.transform.position = new Vector3(_percentDone * 1050f - 525f, -30,m_Girl.transform.position.z);
				}
				if (m_Girl != null)
				{
					// The round card follows the girl, 0.1 nearer the camera so it draws in front
					// of her.
					m_RoundCard.transform.position = new Vector3(m_Girl.transform.position.x,m_Girl.transform.position.y,m_Girl.transform.position.z-.1f);
				}
				// When the card time is up the girl is deactivated, the card hidden and IDLE
				// begins with a zeroed idle timer.
				if (m_RoundCardTime >= showRoundNumberTime)
				{
					if (m_Girl != null)
				    {
						m_Girl.gameObject.SetActive(false);
					}
					m_CurBoxingState = eBoxingStates.IDLE;
					m_CurIdleTime = 0f;
					m_RoundCard.Hide(true);
					
					if (m_StartRoundSFX != null)
					{
						m_StartRoundSFX.Play();
					}
				}
				
				break;
				
            case Fighting.eBoxingStates.IDLE:
				m_CurIdleTime += Time.deltaTime;
			
				// After idleTime a new target location is picked, that target shown with its "up"
				// animation, and the tap window reset.
				if (m_CurIdleTime >= idleTime)
				{
					makeTarget();
					m_Targets[(int)m_CurTargetLoc].SetActive(true);
					m_Targets[(int)m_CurTargetLoc].GetComponent<PackedSprite>().PlayAnim("up");
					m_CurWaitForInputTime = 0f;
					
					m_CurBoxingState = eBoxingStates.WAIT_FOR_INPUT_PUNCH;
				}
				
                break;
            case Fighting.eBoxingStates.WAIT_FOR_INPUT_PUNCH:
				
				// Each frame has a 2% chance to start a random crowd sound while none is playing
				// and enough targets remain.
				if (m_CrowdSFX.Length > 0 && 
					UnityEngine.Random.Range(0f,1f) > .98f && 
				    m_CurrentlyPlayingAmbient == null && 
					m_NumRoundTargets- m_CurTarget > hitsLeftForNoVO)
				{
					m_CurrentlyPlayingAmbient = m_CrowdSFX[UnityEngine.Random.Range(0,m_CrowdSFX.Length)];
					m_CurrentlyPlayingAmbient.Play();
				}
				
				
				// A random voice line needs a score above zero and roughly a 0.25% chance per
				// frame; lines from the persistent pool are removed once they play, while level
				// lines can repeat up to the random-line cap.
				if (UnityEngine.Random.Range(0f,1f) > .5f)
				{
					if (m_CurScore > 0 && persistentData.GetComponent<PersistentData>().RandomVO.Length > 0 && UnityEngine.Random.Range(0f,1f) > .995f)
					{
						int soundIndex = UnityEngine.Random.Range(0,persistentData.GetComponent<PersistentData>().RandomVO.Length);
					
						if (playVO(persistentData.GetComponent<PersistentData>().RandomVO[soundIndex], 0, RAND_VO_CATEGORY))
						{
							persistentData.GetComponent<PersistentData>().RandomVO[soundIndex] =  null;
						}
					}
					else if (m_CurScore > 0 && m_RandomVO.Length > 0 && UnityEngine.Random.Range(0f,1f) > .995f)
					{
						int soundIndex = UnityEngine.Random.Range(0,m_RandomVO.Length);
						
						playVO(m_RandomVO[soundIndex], 0, RAND_VO_CATEGORY);
						
					}
				}
				
				// A tap is cast into the scene from the camera. Hitting the object named "Target"
				// scores; hitting nothing is a miss; hitting any other collider changes nothing
				// and the timeout keeps running.
				if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        // Only one target is active at a time, so a hit here is the target at
                        // m_CurTargetLoc.
                        if (hit.transform.name == "Target")
                        {
							if (persistentData.GetComponent<PersistentData>().HitVO.Length > 0 && UnityEngine.Random.Range(0f,1f) > .55f)
							{
							    int soundIndex = UnityEngine.Random.Range(0,persistentData.GetComponent<PersistentData>().HitVO.Length);
							    if (playVO(persistentData.GetComponent<PersistentData>().HitVO[soundIndex], 0, HIT_VO_CATEGORY))
							    {
								    persistentData.GetComponent<PersistentData>().HitVO[soundIndex] = null;
							    }
						    }
							
							AddScore(100);
							m_Targets[(int)m_CurTargetLoc].SetActive(false);
							
							// The last target of round 2 skips the normal hit sequence and plays
							// the final attack, whose callback leads to FINAL_DEATH instead of
							// counting the target.
							if (m_CurTarget >= m_NumRoundTargets-1 && m_CurRound == 2)
							{
								if (m_FinishingSFX != null)
								{
									m_FinishingSFX.Play();
								}
								m_CurBoxingState = Fighting.eBoxingStates.ANIMATING;
					
								m_AnimationSequences[(int)eAnimationSequences.FINAL_ATTACK].sequenceComplete += finalAttackCompleteDelegate;
					            m_AnimationSequences[(int)eAnimationSequences.FINAL_ATTACK].playSequence();
							}
							else
							{
								// Picks 0, 1 or 2: case 0 plays a hit sound, the others a pain
								// sound, and fencing also adds a hit sound to those.
								int randIndex = UnityEngine.Random.Range(0,3);
								
								switch (randIndex)
								{
								case 0: if (m_HitSFX.Length > 0) { m_HitSFX[UnityEngine.Random.Range(0,m_HitSFX.Length)].Play(); } break;
								case 1: if (m_PainSFX.Length > 0) { m_PainSFX[UnityEngine.Random.Range(0,m_PainSFX.Length)].Play(); } 
										if (eventName == "fencing" && m_HitSFX.Length > 0) { m_HitSFX[UnityEngine.Random.Range(0,m_HitSFX.Length)].Play(); } 
										break;
								case 2: if (m_PainSFX.Length > 0) { m_PainSFX[UnityEngine.Random.Range(0,m_PainSFX.Length)].Play(); } 
										if (eventName == "fencing" && m_HitSFX.Length > 0) { m_HitSFX[UnityEngine.Random.Range(0,m_HitSFX.Length)].Play(); } 
										break;
								default: break;
								}
								
								// Only hits count towards damage; the overlay check itself runs in
								// animSequenceCompleteDelegate once the sequence ends.
								m_damageCount++;
								m_Burst.transform.position = m_Targets[(int)m_CurTargetLoc].transform.position;
								m_Burst.Hide(false);
								// The target slot picks which attack plays: LOWER gives
								// ALADEEN_HIT_1, MIDDLE ALADEEN_HIT_2, UPPER ALADEEN_HIT_3.
								int animationSequenceIndex = 0 + (int)m_CurTargetLoc;
								m_AnimationSequences[animationSequenceIndex].sequenceComplete += animSequenceCompleteDelegate;
								m_AnimationSequences[animationSequenceIndex].playSequence();
								m_CurBoxingState = Fighting.eBoxingStates.ANIMATING;
							}
							
							return;
                        }
                    }
					else
					{
						// A tap on empty space counts as a miss: it ends the all-targets run and
						// plays the dodge-and-counter sequence, which still uses up this target.
						if (_allTargetsHit) 
						{
							_allTargetsHit = false;
						}
						
						
						m_CurBoxingState = eBoxingStates.ANIMATING;
						m_Targets[(int)m_CurTargetLoc].SetActive(false);
						
						m_AnimationSequences[(int)eAnimationSequences.ALADEEN_MISS].sequenceComplete += animSequenceCompleteDelegate;
						m_AnimationSequences[(int)eAnimationSequences.ALADEEN_MISS].playSequence();
						
						if (m_AladeenMissSFX != null)
						{
							m_AladeenMissSFX.Play();
						}
						break;
					}
                }
				
				m_CurWaitForInputTime += Time.deltaTime;
				
				// If the target is not hit in time, it counts as missed and the opponent attack
				// sequence plays, whose callback also uses up the target.
				if (m_CurWaitForInputTime > targetInputTime[m_CurRound])
				{
					if (_allTargetsHit) 
					{
						_allTargetsHit = false;
					}
					
					m_CurBoxingState = eBoxingStates.ANIMATING;
					m_Targets[(int)m_CurTargetLoc].SetActive(false);
					
					m_AnimationSequences[(int)eAnimationSequences.OPPONENT_MISS].sequenceComplete += animSequenceCompleteDelegate;
					m_AnimationSequences[(int)eAnimationSequences.OPPONENT_MISS].playSequence();
				}
				
                break;
            case Fighting.eBoxingStates.ANIMATING:
				
				// Keeps the target hidden while a sequence plays; the timer is reset in
				// animSequenceCompleteDelegate.
				m_CurTargetDownTime += Time.deltaTime;
				
				if (m_CurTargetDownTime > showTargetTouchedTime)
				{
					m_Targets[(int)m_CurTargetLoc].SetActive(false);
				}

                break;
			case Fighting.eBoxingStates.FINAL_DEATH:

				// Reached from the final attack or from a round-2 miss or timeout on the last
				// target. The burst fades over the first second while the timer runs.
				if (m_Burst != null)
				{
					m_Burst.renderer.material.color = new Color(1f,1f,1f,Mathf.Max(0f,1f-_finalCount));
				}
				_finalCount += Time.deltaTime;

				// After FINAL_DEATH_DELAY seconds, e.g. 3.8 s, eventFinished records the results
				// and loads the podium.
				if (_finalCount > FINAL_DEATH_DELAY)
				{
					eventFinished();
				}

				break;
        }
    }
	
	/// <summary>
	/// Starts a voice line and returns whether it played; callers remove a clip from a pool only on
	/// true. Category -1 skips the caps.
	/// </summary>
	private bool playVO(AudioSource source, ulong delay = 0, int voCategory = -1)
	{
		// Refused for a missing clip, near the end of the round (fewer than hitsLeftForNoVO
		// targets left) or while another line plays, so voice lines never overlap.
		if (source == null || m_NumRoundTargets - m_CurTarget < hitsLeftForNoVO || m_CurrentlyPlayingVO != null)
		{
			return false;
		}
		
		// A capped category counts the play before starting it; once the count reaches its total,
		// that category is refused for the rest of the scene.
		if (voCategory != -1)
		{
			if (voCategory == HIT_VO_CATEGORY)
			{
				if (_hitVOsPlayed >= totalHitVOs)
				{
					return false;
				}
				
				++_hitVOsPlayed;
				
			}
			else if (voCategory == RAND_VO_CATEGORY)
			{
				if (_randomVOsPlayed >= totalRandomVOs)
				{
					return false;
				}
				
				++_randomVOsPlayed;
			}
		}
		
		
		// Stored so Update can tell when it ends and so no other line starts meanwhile.
		m_CurrentlyPlayingVO = source;
		m_CurrentlyPlayingVO.Play(delay);
		return true;
	}
	private AudioSource m_CurrentlyPlayingVO;
	private AudioSource m_CurrentlyPlayingAmbient;
	
	/// <summary>
	/// Update holds the whole state machine while this sound plays.
	/// </summary>
	private AudioSource m_WaitForThisSound;
	
	/// <summary>
	/// Picks a random slot that differs from the previous one by re-rolling; with three slots each
	/// roll repeats the last one a third of the time.
	/// </summary>
	void makeTarget()
	{
		m_CurTargetLoc = (eTargets)UnityEngine.Random.Range(0,(int)eTargets.NUM_TARGET_LOCATIONS);
		if (m_CurTargetLoc == _lastTarget)
		{
			makeTarget();	
		}
		else
		{
			_lastTarget = m_CurTargetLoc;
		}
	}
	
	private void AddScore(int points)
	{
		m_CurScore += points;
		m_HUD.setScore(m_CurScore);
	}
	
	/// <summary>
	/// Ends the event after round 2: it updates the lifetime count of finished events, grants
	/// achievements, reports the score and loads the podium scene.
	/// </summary>
	private void eventFinished()
	{
		// The persistent object kept since round 0 is destroyed so the next event starts with a
		// fresh one.
		Destroy(persistentData);
		
		// Lifetime count of finished events for this event name; reaching exactly 15 or 60 grants
		// the matching achievement, so counts past 60 grant nothing more.
		_totalDisabled = PlayerPrefs.GetInt(eventName + "-TotalDisabled", 0);
		
		_totalDisabled++;
                
		PlayerPrefs.SetInt(eventName + "-TotalDisabled", _totalDisabled);
		
		if (m_MCP == null) { Debug.LogError("ERROR: null MCP for fighting achievements"); }
		else if (_totalDisabled > 0 && _totalDisabled <= DISABLED_TARGET_2)
		{
			if (_totalDisabled == DISABLED_TARGET_1)
			{
				if (eventName == "boxing")
				{
					m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_15_BOXERS, 100);
				}
				else if (eventName == "fencing")
				{
					m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_15_FENCERS, 100);
				}
			}
			else if (_totalDisabled == DISABLED_TARGET_2)
			{
				if (eventName == "boxing")
				{
					m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_60_BOXERS, 100);
				}
				else if (eventName == "fencing")
				{
					m_MCP.AchievementUpdate(MCP.eAchievements.DISABLE_60_FENCERS, 100);
				}
			}
		}
		
		// Boxing reports to the boxing score and achievement; any other game type uses the fencing
		// ones.
		if (m_GameType == eGameType.BOXING)
		{
			
			Debug.Log("Boxing m_CurScore: " + m_CurScore);
			
			if (m_MCP != null) { m_MCP.SetLatestScoreValue(MCP.eEvents.BOXING, m_CurScore); }
			
            // The saved flag also makes Start in round 0 begin with _allTargetsHit false, so this
            // grant happens once.
            if (_allTargetsHit)
			{
				PlayerPrefs.SetInt("boxing-AllTargetsHit", 1);
				if (m_MCP != null) { m_MCP.AchievementUpdate(MCP.eAchievements.HIT_ALL_BOXING_TARGETS, 100); }
			}
			
			if (m_MCP != null) { m_MCP.LogFlurryEvent ("Boxing Level 3 Complete"); }
			
			Application.LoadLevel("BoxingPodium");
		}
		else
		{
			if (m_MCP != null) { m_MCP.SetLatestScoreValue(MCP.eEvents.FENCING, m_CurScore); }
			if (_allTargetsHit)
			{
				PlayerPrefs.SetInt("fencing-AllTargetsHit", 1);
				if (m_MCP != null) { m_MCP.AchievementUpdate(MCP.eAchievements.HIT_ALL_FENCING_TARGETS, 100); }
			}
			
			if (m_MCP != null) { m_MCP.LogFlurryEvent ("Fencing Level 3 Complete"); }
			
			Application.LoadLevel("FencingPodium");
		}
	}
	
	private bool m_IsInterrupted = false;
    /// <summary>
    /// Each call flips the interrupted flag: the first call after a round starts logs an interrupt,
    /// and the game is paused if it was running.
    /// </summary>
    void OnApplicationPause()
    {
		m_IsInterrupted = !m_IsInterrupted;
		
		if (m_IsInterrupted && m_MCP != null)
		{
			if (eventName == "boxing")
			{
				m_MCP.LogFlurryEvent("Boxing Interrupt");
			}
			else
			{
				m_MCP.LogFlurryEvent("Fencing Interrupt");
			}
		}
		
		// Only pauses, never resumes, so the player unpauses from the pause menu.
		if(!m_IsPaused)
		{
			PauseButton();
		}
    }
	
	// pause button goes through here so if pause button is ever moved inside to a different gameobject, also connect the new gameobject to this event
	public void PauseButton()
	{
		// Toggles pause and pauses or resumes every sprite animation with it; while paused, Update
		// returns at once, which also stops all state timers.
		m_IsPaused = !m_IsPaused;
		
		if (!m_IsPaused)
		{	
			if (m_Girl != null)
			{
				m_Girl.UnpauseAnim();
			}
			if (m_RoundCard != null)
			{
				m_RoundCard.UnpauseAnim();
			}
			m_PauseMenu.InitForGame();
			m_AladeenBody.UnpauseAnim();
			if (m_AladeenWeapon != null)
			{
				m_AladeenWeapon.UnpauseAnim();
			}
			if (m_AladeenWeapon02 != null)
			{
				m_AladeenWeapon02.UnpauseAnim();
			}
			m_OpponentBody.UnpauseAnim();
			if (m_OpponentWeapon != null)
			{
				m_OpponentWeapon.UnpauseAnim();
			}
			if (m_OpponentHead != null)
			{
				m_OpponentHead.UnpauseAnim();
			}
			
			// Null overlay slots are skipped, but the array must hold damageOverlaysNum entries,
			// as Start creates it.
			for (int i = 0; i < damageOverlaysNum; i++)
			{
				if (m_DamageOverlay[i] != null)
                {
                    m_DamageOverlay[i].UnpauseAnim();
                }
			}
		}
		else
		{
			if (m_Girl != null)
			{
				m_Girl.PauseAnim();
			}
			if (m_RoundCard != null)
			{
				m_RoundCard.PauseAnim();
			}
			m_PauseMenu.InitForPauseMenu();
			m_AladeenBody.PauseAnim();
			if (m_AladeenWeapon != null)
			{
				m_AladeenWeapon.PauseAnim();
			}
			if (m_AladeenWeapon02 != null)
			{
				m_AladeenWeapon02.PauseAnim();
			}
			m_OpponentBody.PauseAnim();
			if (m_OpponentWeapon != null)
			{
				m_OpponentWeapon.PauseAnim();
			}
			if (m_OpponentHead != null)
			{
				m_OpponentHead.PauseAnim();
			}
			
			for (int i = 0; i < damageOverlaysNum; i++)
			{
				if (m_DamageOverlay[i] != null)
				{
					m_DamageOverlay[i].PauseAnim();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows overlays 0 to m_damageIndex-1, e.g. index 2 shows the first two; it never hides any,
	/// so damage only builds up.
	/// </summary>
	void showDamage()
	{
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_damageIndex > i)
            {
                m_DamageOverlay[i].Hide(false);
            }
        }
	}
	
	
	/// <summary>
	/// Shared completion callback for hit, miss and timeout sequences; each processed target
	/// advances the round here.
	/// </summary>
	void animSequenceCompleteDelegate(AnimationSequence sequence)
	{
		// Unsubscribed first, because the same sequence is played again later and would otherwise
		// call this once per earlier play.
		sequence.sequenceComplete -= animSequenceCompleteDelegate;
		m_CurIdleTime = 0f;
		m_CurTargetDownTime = 0f;
		
		m_CurTarget++;
		m_HUD.setCounter(m_NumRoundTargets - m_CurTarget);
		
		// Adds one overlay once more than hitsBeforeDamage hits have built up and an overlay is
		// left to show, then restarts the count.
		if (m_damageCount > hitsBeforeDamage && m_damageIndex < damageOverlaysNum)
		{
			m_damageCount = 0;
			m_damageIndex++;
			showDamage();
		}
		
		// The round ends when every target is used; the end sounds play during the delay set
		// below.
		if (m_CurTarget >= m_NumRoundTargets)
		{
			
			if (m_EndRoundSFX != null)
			{
				m_EndRoundSFX.Play();
			}
			
			// The delay freezes Update for 3.5 s after round 2 and 2.5 s after earlier rounds.
			if (m_CurRound == 2)
			{
				_waitCounterTime = 3.5f;
			}
			else
			{
				_waitCounterTime = 2.5f;
			}
			
			if (m_FinishingVO != null)
			{
				m_FinishingVO.Play ();
			}
				
			// Rounds 0 and 1 go on to the next scene, through the after-round panel when there is
			// one.
			if (m_CurRound < 2)
			{
					if (AfterRoundDisplay != null)
					{
						m_RoundDisplay = AfterRoundDisplay;
						m_RoundDisplay.Hide(false);
						_showingRoundDisplay = true;
						_roundDisplayCount = 0f;
					}
					else
					{
						nextLevel();
					}
			}
			else
			{
				// Reached when the last round-2 target was missed or timed out, so the final death
				// timer runs without the final attack.
				m_CurBoxingState = Fighting.eBoxingStates.FINAL_DEATH;
			}
		}
		else
		{
			m_CurBoxingState = Fighting.eBoxingStates.IDLE;
		}
	}
	
	/// <summary>
	/// Saves the damage, all-targets flag and score for the next round's Start to restore, then
	/// loads that round's scene.
	/// </summary>
	private void nextLevel()
	{
		PlayerPrefs.SetInt(eventName +  "-PersistentDamageCount", m_damageCount);

		PlayerPrefs.SetInt(eventName +  "-PersistentDamageIndex", m_damageIndex);

		if (_allTargetsHit)
		{
			PlayerPrefs.SetInt(eventName + "-PersistentAllTargetsHit", 1);
		}
		else
		{
			PlayerPrefs.SetInt(eventName + "-PersistentAllTargetsHit", 0);
		}

		PlayerPrefs.SetInt(eventName + "-PersistentScore", m_CurScore);

		// The scene name is the event name, "0" and the next one-based round, so boxing round 0
		// loads "boxing02".
		Application.LoadLevel(eventName + "0" + (round+2).ToString());
	}
	
	/// <summary>
	/// Runs after the final attack; it swaps the opponent into its knocked-out pose and plays the
	/// death sequence.
	/// </summary>
	void finalAttackCompleteDelegate(AnimationSequence sequence)
	{
		sequence.sequenceComplete -= finalAttackCompleteDelegate;

		// Boxing shows the burst at its saved scene position and moves the opponent body to (600,
		// 250) over 0.8 s with WaypointMovement.
		if (eventName == EventConstants.BOXING)
		{
			if (m_Burst != null)
			{
				m_Burst.transform.position = m_burstFinalPos;
				m_Burst.Hide(false);
			}
			
			m_OpponentBody.GetComponent<WaypointMovement>().wayPoint = new Vector3(600.0f,250.0f,m_OpponentBody.transform.position.z);
			m_OpponentBody.GetComponent<WaypointMovement>().movementSeconds = .8f;
			m_OpponentBody.GetComponent<WaypointMovement>().enabled = true;
			
			for (int i = 0; i < damageOverlaysNum; i++)
            {
                if (m_DamageOverlay[i] != null)
                {
						m_DamageOverlay[i].Hide(true);
                }
            }

		}
		else  
		{
			for (int i = 0; i < damageOverlaysNum; i++)
			{
				if (m_DamageOverlay[i] != null)
				{
					m_DamageOverlay[i].Hide(true);
				}
			}
			// Outside boxing, the head and weapon are hidden and the body moved to x = 100; this
			// needs the separate head and weapon sprites that Start creates.
			m_OpponentHead.Hide(true);
			m_OpponentWeapon.Hide(true);
			m_OpponentBody.transform.position = new Vector3(100f, 0f, m_OpponentBody.transform.position.z);	
		}

		// The death callback only unsubscribes, so the end of the event is driven by the
		// FINAL_DEATH timer in Update.
		m_AnimationSequences[(int)eAnimationSequences.FINAL_DEATH].sequenceComplete += finalDeathCompleteDelegate;
		m_AnimationSequences[(int)eAnimationSequences.FINAL_DEATH].playSequence();
		
		if (m_FinishingVO != null)
		{
		    m_FinishingVO.Play ();
		}
		
		m_CurBoxingState = Fighting.eBoxingStates.FINAL_DEATH;
	}
	
	void finalDeathCompleteDelegate(AnimationSequence sequence)
	{
		sequence.sequenceComplete -= finalDeathCompleteDelegate;
	}
	
	/// <summary>
	/// Builds seven sequences in eAnimationSequences order from the round's current sprites; empty
	/// overlay slots and missing weapons or head sprites are left out.
	/// </summary>
	void makeAnimationSequences()
	{
		// The array size comes from the enum, so a new eAnimationSequences value needs a matching
		// slot filled here.
		int numAnimationSequences = System.Enum.GetNames(typeof(eAnimationSequences)).Length;
		m_AnimationSequences = new AnimationSequence[numAnimationSequences];
		
		//0 - ALADEEN_HIT_1
		m_AnimationSequences[0] = new AnimationSequence();
		// The three hit sequences differ only in the attack clip, attack01 to attack03; the
		// opponent and overlays react with "hit0" plus m_HitIndex.
		m_AnimationSequences[0].nextGroup();
		
		m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_AladeenBody, "attack01", false, false, -1,-1,-1));
		if (m_AladeenWeapon != null)
		{
			m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "attack01", false, false, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
			m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "attack01", false, false, -1,-1,-1));
		}
		m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_OpponentBody, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		if(m_OpponentHead != null)
		{
			m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_OpponentHead, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
			m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		}
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_DamageOverlay[i] != null)
            {
		        m_AnimationSequences[0].addToTop(new AnimationSequenceVO(m_DamageOverlay[i], "hit0" + m_HitIndex, false, false, -1,-1,-1));
            }
        }
		
		
		//1 - ALADEEN_HIT_2
		m_AnimationSequences[1] = new AnimationSequence();
		m_AnimationSequences[1].nextGroup();
		
		m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_AladeenBody, "attack02", false, false, -1,-1,-1));
		if (m_AladeenWeapon != null)
		{
			m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "attack02", false, false, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
			m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "attack02", false, false, -1,-1,-1));
		}
		m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_OpponentBody, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		if(m_OpponentHead != null)
		{
		    m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_OpponentHead, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
		    m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		}
		
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_DamageOverlay[i] != null)
            {
		        m_AnimationSequences[1].addToTop(new AnimationSequenceVO(m_DamageOverlay[i], "hit0" + m_HitIndex, false, false, -1,-1,-1));
            }
        }
		
		
		//2 - ALADEEN_HIT_3
		m_AnimationSequences[2] = new AnimationSequence();
		m_AnimationSequences[2].nextGroup();
		
		m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_AladeenBody, "attack03", false, false, -1,-1,-1));
		if (m_AladeenWeapon != null)
		{
		    m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "attack03", false, false, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
		    m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "attack03", false, false, -1,-1,-1));
		}
		m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_OpponentBody, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		if(m_OpponentHead != null)
		{
		    m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_OpponentHead, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
		    m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "hit0" + m_HitIndex, false, false, -1,-1,-1));
		}
		
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_DamageOverlay[i] != null)
            {
		        m_AnimationSequences[2].addToTop(new AnimationSequenceVO(m_DamageOverlay[i], "hit0" + m_HitIndex, false, false, -1,-1,-1));
            }
        }
		
		
		//3 - ALADEEN_MISS
		m_AnimationSequences[3] = new AnimationSequence();
		// The miss sequence has two groups: the player attacks while the opponent dodges, then the
		// player dodges while the opponent counterattacks.
		m_AnimationSequences[3].nextGroup();
		m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_AladeenBody, "attack0", false, false, 3,-1,-1));
		if (m_AladeenWeapon != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "attack0", false, true, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "attack0", false, true, -1,-1,-1));
		}
		m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_OpponentBody, "dodge01", false, false, -1,-1,-1));
		if(m_OpponentHead != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_OpponentHead, "dodge01", false, false, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "dodge01", false, false, -1,-1,-1));
		}
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_DamageOverlay[i] != null)
            {
		        m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_DamageOverlay[i], "dodge01", false, false, -1,-1,-1));
            }
        }
		m_AnimationSequences[3].nextGroup();
		m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_AladeenBody, "dodge", false, false, -1,-1,-1));
		if (m_AladeenWeapon != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "dodge", false, false, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "dodge", false, false, -1,-1,-1));
		}
		m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_OpponentBody, "attack0", true, false, 4,TOP_Z,BOTTOM_Z));
		if(m_OpponentHead != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_OpponentHead, "attack0", false, true, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
		    m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "attack0", false, true, -1,TOP_Z-10f,BOTTOM_Z));
		}
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_DamageOverlay[i] != null)
            {
		        m_AnimationSequences[3].addToTop(new AnimationSequenceVO(m_DamageOverlay[i], "attack0", false, true, -1,-1,-1));
            }
        }
		
		//4 - OPPONENT_MISS
		m_AnimationSequences[4] = new AnimationSequence();
		// The timeout sequence is the counterattack group alone: the player dodges and the
		// opponent attacks.
		m_AnimationSequences[4].nextGroup();
		m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_AladeenBody, "dodge", false, false, -1,-1,-1));
		if (m_AladeenWeapon != null)
		{
		    m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "dodge", false, false, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
		    m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "dodge", false, false, -1,-1,-1));
		}
		m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_OpponentBody, "attack0", false, false, 4,TOP_Z,BOTTOM_Z));
		if(m_OpponentHead != null)
		{
		    m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_OpponentHead, "attack0", false, true, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
		    m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "attack0", false, true, -1,TOP_Z-10f,BOTTOM_Z));
		}
        for (int i = 0; i < damageOverlaysNum; i++)
        {
            if (m_DamageOverlay[i] != null)
            {
		        m_AnimationSequences[4].addToTop(new AnimationSequenceVO(m_DamageOverlay[i], "attack0", false, true, -1,-1,-1));
            }
        }
		
		//5 - FINAL_ATTACK
		m_AnimationSequences[5] = new AnimationSequence();
		// The final attack contains the player's parts only and the final death the opponent's
		// parts only; both are marked not to return to idle so the last poses remain.
		m_AnimationSequences[5].doNotReturnToIdle = true;
		m_AnimationSequences[5].nextGroup();
		m_AnimationSequences[5].addToTop(new AnimationSequenceVO(m_AladeenBody, "finalAttack", false, false, -1,-1,-1));
		if (m_AladeenWeapon != null)
		{
		    m_AnimationSequences[5].addToTop(new AnimationSequenceVO(m_AladeenWeapon, "attack03", false, false, -1,-1,-1));
		}
		if (m_AladeenWeapon02 != null)
		{
		    m_AnimationSequences[5].addToTop(new AnimationSequenceVO(m_AladeenWeapon02, "attack03", false, false, -1,-1,-1));
		}
		
		
		//6 - FINAL_DEATH
		m_AnimationSequences[6] = new AnimationSequence();
		m_AnimationSequences[6].doNotReturnToIdle = true;
		m_AnimationSequences[6].nextGroup();
		m_AnimationSequences[6].addToTop(new AnimationSequenceVO(m_OpponentBody, "finalDeath", false, false, -1,-1,-1));
		if(m_OpponentHead != null)
		{
		    m_AnimationSequences[6].addToTop(new AnimationSequenceVO(m_OpponentHead, "finalDeath", false, false, -1,-1,-1));
		}
		if(m_OpponentWeapon != null)
		{
		    m_AnimationSequences[6].addToTop(new AnimationSequenceVO(m_OpponentWeapon, "finalDeath", false, false, -1,-1,-1));
		}
	}
	
	/// <summary>
	/// Mute and volume helpers skip null entries, but a null array itself would throw when
	/// iterated.
	/// </summary>
	void muteSources(AudioSource[] sources)
	{
		foreach (AudioSource source in sources)
		{
			if (source != null) { source.volume = 0; }
		}
	}
	void muteSources(AudioSource source)
	{
		if (source != null) { source.volume = 0; }
	}
	void setSourcesVolume(AudioSource[] sources, float vol)
	{
		foreach (AudioSource source in sources)
		{
			if (source != null) { source.volume = vol;}
		}
	}
	void setSourcesVolume(AudioSource source, float vol)
	{
		if (source != null) { source.volume = vol; }
	}
	
	void OnDestroy()
	{
	}
}
