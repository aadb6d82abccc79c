/*
 * Keeps one manager object alive across scene loads that owns the audio settings, saved scores and
 * in-app purchase flags, and connects the game to the Android social, billing, analytics and Game
 * Center plugins. Awake allows only one instance, creates the Android plugin manager prefabs as
 * children, builds the parallel lookup arrays, and seeds or loads PlayerPrefs. Start then
 * subscribes the plugin callbacks, and OnDestroy removes the same set. Every saved value goes
 * through PlayerPrefs keys taken from those arrays, so each enum's order and its arrays' order
 * must stay in step. Plugin callbacks close the progress dialog opened by the ShowBezel methods,
 * report the outcome in an alert, and purchase callbacks update store buttons on the
 * FrontEndManager found in OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;

public class MCP : MonoBehaviour
{    
	/// <summary>
	/// Static reference to the surviving instance, set in Awake; other code reaches the manager
	/// through it.
	/// </summary>
	public static MCP thisInstance = null;

	/// <summary>
	/// AchievementUpdate uses the integer value of an entry as its index into
	/// m_AchievementMetadata, so the two orders must match; NUM_ACHIEVEMENTS is a count, not an
	/// achievement.
	/// </summary>
	public enum eAchievements
	{
		_5000_PTS_RUNNER,
		_5000_PTS_SWIMMER,
		HIT_ALL_FENCING_TARGETS,
		HIT_ALL_BOXING_TARGETS,
		GET_ALL_HIGH_SCORES,
		UNLOCK_ALL_PICS,
		COMBINE_ALADEEN_PIC,
		POST_PIC_AND_HIGH_SCORE_FACEBOOK,
		EMAIL_PIC_AND_HIGH_SCORE,
		TWEET_PIC_AND_HIGH_SCORE,
		DISABLE_500_RUNNERS,
		DISABLE_2000_RUNNERS,
		DISABLE_500_SWIMMERS,
		DISABLE_2000_SWIMMERS,
		DISABLE_15_FENCERS,
		DISABLE_60_FENCERS,
		DISABLE_15_BOXERS,
		DISABLE_60_BOXERS,
		SCORE_30000_SOCCER,
		HIT_GOALIE_500_TIMES,
		HIT_GOALIE_2000_TIMES,
		NUM_ACHIEVEMENTS
	}

	/// <summary>
	/// Menu the front end should open on; kept here so it survives scene loads, and changed only
	/// through SetStartMenu's range check.
	/// </summary>
	FrontEndManager.eMenus m_StartMenu;

	/// <summary>
	/// Integer values index m_LatestScorePrefsStrings, m_SaveScorePrefixes, m_LeaderboardIDs and
	/// the columns of m_EventNames, so adding or reordering events means changing each of those
	/// arrays to match. NUM_EVENTS is the count and the upper bound the methods below test.
	/// </summary>
	public enum eEvents
	{
		RUNNING,
		SOCCER,
		BOXING,
		SWIMMING,
		FENCING,
		NUM_EVENTS
	}

	/// <summary>
	/// Event whose standings the standings screen opens on; written only through
	/// SetStandingsScreenStartEvent.
	/// </summary>
	eEvents m_StartStandingScreenEvent;

	public enum eTwitterPostType
	{
		PHOTO_TWITTER,
		SCORE_TWITTER,
		NUM_TWITTER_POST_TYPES
	}

	/// <summary>
	/// Kind of tweet in flight. It holds NUM_TWITTER_POST_TYPES when nothing is pending;
	/// requestSucceededEventCallback reads it to choose the analytics event, and both request
	/// callbacks reset it to that value.
	/// </summary>
	eTwitterPostType m_CurTwitterPostType = eTwitterPostType.NUM_TWITTER_POST_TYPES;

	FrontEndManager m_FrontEndManager;
	/// <summary>
	/// Cleared in Start and set on the first Update, so Game Center authentication is requested
	/// once per instance.
	/// </summary>
	bool m_HasTriedToAuth;
	/// <summary>
	/// Tracks whether an analytics session is open; OnApplicationPause flips it on every call.
	/// </summary>
	bool m_IsFlurryLoggingAndroid;
	string[,] m_EventNames;
	string[] m_LatestScorePrefsStrings;
	string[] m_LeaderboardIDs;
	string[] m_InAppPurchaseIDs;
	string[] m_InAppPurchasePrefsStrings;
	string[] m_InAppPurchaseNames;
	string[] m_SaveScorePrefixes;
	string[] m_SettingsPrefsStrings;
	List<GameCenterAchievementMetadata> m_AchievementMetadata;
	List<GameCenterAchievement> m_Achievements;

	SystemLanguage m_CurrentLanguage;
	AudioSource m_MenuMusic;

	/// <summary>
	/// In-memory copy of the four saved audio settings, defaulted or loaded in Awake and read by
	/// PlaySound, OnEnable and UpdateSettings.
	/// </summary>
	struct Settings
	{
		public float musicVolume;
		public float sfxVolume;
		public float speechVolume;
		public bool muteAll;
	}

	Settings m_Settings;

	/// <summary>
	/// Indexes m_SettingsPrefsStrings.
	/// </summary>
	public enum eSettings
	{
		MUSIC_VOLUME,
		SFX_VOLUME,
		SPEECH_VOLUME,
		MUTE_ALL,
		NUM_SETTINGS
	}

	/// <summary>
	/// Indexes the three parallel purchase arrays and the store button numbers passed to
	/// ToggleStoreButton; UNLOCK_ALL is treated as covering every entry.
	/// </summary>
	public enum eInAppPurchases
	{
		SWIMMING_EVENT,
		FENCING_EVENT,
		PHOTO_PACK,
		UNLOCK_ALL,
		NUM_IN_APP_PURCHASES
	}

	/// <summary>
	/// Chooses which Settings volume PlaySound applies.
	/// </summary>
	public enum eSoundType
	{
		MUSIC,
		SFX,
		SPEECH,
		NUM_SOUND_TYPES
	}

	/// <summary>
	/// Destroys the menu music object and clears the reference, so the next OnEnable that finds a
	/// FrontEndManager loads a fresh copy; with no music present it only logs an error.
	/// </summary>
	public void DestroySound()
	{
		if (m_MenuMusic == null)
		{
			Debug.LogError("ERROR: trying to destroy the sound at the wrong time");
			return;
		}

		Destroy(m_MenuMusic.gameObject);
		m_MenuMusic = null;
	}


	/// <summary>
	/// Runs before Start. A second copy arriving with a newly loaded scene hands over to the
	/// existing instance and removes itself, so only the first instance keeps its state.
	/// </summary>
	void Awake()
	{
		// Stops the screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Calling the survivor's OnEnable re-finds the UIManager of the new scene and restores
		// menu music; DestroyImmediate removes the duplicate before its Start can subscribe a
		// second set of callbacks.
		if(thisInstance != null && thisInstance != this)
		{
			thisInstance.OnEnable();
			DestroyImmediate(this.gameObject);
			return;
		}

		Debug.Log("setting instance");

		thisInstance = this;
		// Keeps this object, and the plugin and music objects parented to it, alive across scene
		// loads.
		DontDestroyOnLoad(transform.gameObject);

		Debug.Log("Application.systemLangugage: " + Application.systemLanguage);

		// Each plugin manager prefab is created only if no object with that name exists yet, then
		// parented here so it persists too. A missing resource is logged and skipped, and Awake
		// carries on without that plugin.
		if(!GameObject.Find("EtceteraAndroidManager"))
		{
			Object prefabObj = Resources.Load("prime31/EtceteraAndroidManager");
			if(prefabObj != null)
			{
				GameObject gObj = (GameObject)Instantiate(prefabObj);
				if(gObj != null)
				{
					gObj.transform.parent = transform;
				}
				else
				{
					Debug.LogError("*******<Android> ERROR: null instantiated EtceteraAndroidManager");
				}
			}
			else
			{
				Debug.LogError("*******<Android> ERROR: can't find resource prime31/EtceteraAndroidManager");
			}
		}

		// Same create-if-absent pattern for the Facebook manager.
		if(!GameObject.Find("FacebookAndroidManager"))
		{
			Object prefabObj = Resources.Load("prime31/FacebookAndroidManager");
			if(prefabObj != null)
			{
				GameObject gObj = (GameObject)Instantiate(prefabObj);
				if(gObj != null)
				{
					gObj.transform.parent = transform;
				}
				else
				{
					Debug.LogError("*******<Android> ERROR: null instantiated FacebookAndroidManager");
				}
			}
			else
			{
				Debug.LogError("*******<Android> ERROR: can't find resource prime31/FacebookAndroidManager");
			}
		}
		
		// Same pattern for the Twitter manager.
		if(!GameObject.Find("TwitterAndroidManager"))
		{
			Object prefabObj = Resources.Load("prime31/TwitterAndroidManager");
			if(prefabObj != null)
			{
				GameObject gObj = (GameObject)Instantiate(prefabObj);
				if(gObj != null)
				{
					gObj.transform.parent = transform;
				}
				else
				{
					Debug.LogError("*******<Android> ERROR: null instantiated TwitterAndroidManager");
				}
			}
			else
			{
				Debug.LogError("*******<Android> ERROR: can't find resource prime31/TwitterAndroidManager");
			}
		}

		// Same pattern for the billing manager.
		if(!GameObject.Find("IABAndroidManager"))
		{
			Object prefabObj = Resources.Load("prime31/IABAndroidManager");
			if(prefabObj != null)
			{
				GameObject gObj = (GameObject)Instantiate(prefabObj);
				if(gObj != null)
				{
					gObj.transform.parent = transform;
				}
				else
				{
					Debug.LogError("*******<Android> ERROR: null instantiated IABAndroidManager");
				}
			}
			else
			{
				Debug.LogError("*******<Android> ERROR: can't find resource prime31/IABAndroidManager");
			}
		}

		// Ten rows, one per language in Localization.eLangs order, each holding five names in
		// eEvents order; the soccer column has the same word in every row.
		m_EventNames = new string[,]{{"Atletismo","Soccer","Boxe","Natação","Esgrima"},
									 {"100m Dash","Soccer","Boxing","Swimming","Fencing"},
									 {"Laufen","Soccer","Boxen","Schwimmen","Fechten"},
									 {"Atletismo","Soccer","Boxeo","Natación","Esgrima"},
									 {"Course à pied","Soccer","Boxe","Natation","Escrime"},
									 {"Corsa","Soccer","Boxe","Nuoto","Scherma"},
									 {"Carrera","Soccer","Boxeo","Natación","Esgrima"},
									 {"Atletismo","Soccer","Boxe","Natação","Esgrima"},
									 {"Бег на 100 м","Soccer","Бокс","Плавание","Фехтование"},
									 {"跑调","Soccer","拳击","游泳","击剑"}};

		// These three arrays are indexed by eEvents: the latest-score key, the prefix for ranked
		// and highest-score keys, and the leaderboard ID used by PostLeaderBoardScore.
		m_LatestScorePrefsStrings = new string[]{"latestDashScore", "latestSoccerScore", "latestBoxingScore", "latestSwimScore", "latestFencingScore"};
		// For RUNNING the ranked keys are dashScore0 to dashScore4 and the best score is under
		// dashScoreHighest.
		m_SaveScorePrefixes = new string[]{"dashScore", "soccerScore", "boxingScore", "swimScore", "fencingScore"};
		m_LeaderboardIDs = new string[]{"com.paramount.dictator.100mDashHighScore",
										"com.paramount.dictator.SoccerHighScore",
										"com.paramount.dictator.BoxingHighScore",
										"com.paramount.dictator.SwimHighScore",
										"com.paramount.dictator.FencingHighScore"};
		// These three are indexed by eInAppPurchases: store product ID, PlayerPrefs flag key, and
		// the name shown in purchase alerts.
		m_InAppPurchaseIDs = new string[]{"swimming01", "fencing01", "photopack01", "buyall_01"};
		m_InAppPurchasePrefsStrings = new string[]{"swimmingPurchased", "fencingPurchased", "photoPackPurchased", "unlockAllPurchased"};
		m_InAppPurchaseNames = new string[]{"Swimming Event", "Fencing Event", "Photo Pack", "Unlock All"};
		// Indexed by eSettings.
		m_SettingsPrefsStrings = new string[]{"musicVolume", "sfxVolume", "speechVolume", "muteAll"};

		//clear all the inappurchases when running in the editor
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			// In the editor every purchase flag is deleted on each launch, so PlayerPrefs.GetInt
			// returns 0 for them and every item starts unbought.
			for(int i = 0; i < (int)eInAppPurchases.NUM_IN_APP_PURCHASES; i++)
				PlayerPrefs.DeleteKey(m_InAppPurchasePrefsStrings[i]);
		}

		//system setup
		
		// first run
		if(PlayerPrefs.GetInt("firstRun") == 0)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so this branch runs on the first
			// launch only; it writes default settings and seeds five ranked scores per event.
			Debug.Log("******** First run");
			PlayerPrefs.SetInt("firstRun", 1);
			// firstSoccer is set here as well, so the soccer seeding branch below is skipped after
			// a first run.
			PlayerPrefs.SetInt("firstSoccer", 1);
			// Each volume defaults to 0.75 and mute to off, and all are saved so later launches
			// take the loading branch and read them back.
			m_Settings.musicVolume = 0.75f;
			PlayerPrefs.SetFloat(m_SettingsPrefsStrings[(int)eSettings.MUSIC_VOLUME], m_Settings.musicVolume);
			m_Settings.sfxVolume = 0.75f;
			PlayerPrefs.SetFloat(m_SettingsPrefsStrings[(int)eSettings.SFX_VOLUME], m_Settings.sfxVolume);
			m_Settings.speechVolume = 0.75f;
			PlayerPrefs.SetFloat(m_SettingsPrefsStrings[(int)eSettings.SPEECH_VOLUME], m_Settings.speechVolume);
			m_Settings.muteAll = false;
			PlayerPrefs.SetInt(m_SettingsPrefsStrings[(int)eSettings.MUTE_ALL], BoolToInt(m_Settings.muteAll));
			
			// Rank i gets 10000 - 1000*i + 1 for running, swimming and soccer, giving 10001, 9001,
			// 8001, 7001 and 6001 for ranks 0 to 4; boxing and fencing start from 5000, giving
			// 5001 down to 1001. The highest-ever keys are not written here.
			for(int i = 0; i < 5; i++)
			{
				SetHighScoreValue(eEvents.RUNNING, i, 10000-(i*1000)+1);
				SetHighScoreValue(eEvents.SWIMMING, i, 10000-(i*1000)+1);
				SetHighScoreValue(eEvents.SOCCER, i, 10000-(i*1000)+1);
				SetHighScoreValue(eEvents.BOXING, i, 5000-(i*1000)+1);
				SetHighScoreValue(eEvents.FENCING, i, 5000-(i*1000)+1);
			}

		}
		//this code is here because I removed a level and need to populate the soccer segments saved data
		else if(PlayerPrefs.GetInt("firstSoccer") == 0)
		{
			// Reached when firstRun is set but firstSoccer is not; seeds only the soccer ranks
			// with the same 10001 to 6001 values and marks them done.
			PlayerPrefs.SetInt("firstSoccer", 1);
		
			for(int i = 0; i < 5; i++)
				SetHighScoreValue(eEvents.SOCCER, i, 10000-(i*1000)+1);

		}
		else
		{
			// Normal launches copy the saved settings into m_Settings; mute is stored as 1 or 0
			// and IntToBool counts only 1 as true.
			m_Settings.musicVolume = PlayerPrefs.GetFloat(m_SettingsPrefsStrings[(int)eSettings.MUSIC_VOLUME]);
			m_Settings.sfxVolume = PlayerPrefs.GetFloat(m_SettingsPrefsStrings[(int)eSettings.SFX_VOLUME]);
			m_Settings.speechVolume = PlayerPrefs.GetFloat(m_SettingsPrefsStrings[(int)eSettings.SPEECH_VOLUME]);
			m_Settings.muteAll = IntToBool(PlayerPrefs.GetInt(m_SettingsPrefsStrings[(int)eSettings.MUTE_ALL]));
		}

		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			// Editor runs are always muted, but only in memory: SetMuteAll writes nothing to
			// PlayerPrefs, so the saved setting stays as it was.
			SetMuteAll(true);
		}
	}
	

	// Use this for initialization
	void Start()
	{
		m_HasTriedToAuth = false;

		////  FB  ////
		
		FacebookManager.loginSucceededEvent += facebookLoginCallback;
		// Every subscription made here has a matching removal in OnDestroy, so a new callback has
		// to be added in both places.
		FacebookManager.loginFailedEvent += facebookLoginFailedCallback;
		FacebookManager.loggedOutEvent += facebookDidLogoutEventCallback;
		FacebookManager.accessTokenExtendedEvent += facebookDidExtendTokenEventCallback;
		FacebookManager.sessionInvalidatedEvent += facebookSessionInvalidatedEventCallback;
		FacebookManager.dialogCompletedEvent += facebokDialogCompletedCallback;
		FacebookManager.dialogCompletedWithUrlEvent += facebookDialogCompletedWithUrlCallback;
		FacebookManager.dialogDidNotCompleteEvent += facebookDialogDidntCompleteCallback;
		FacebookManager.dialogFailedEvent += facebookDialogFailedCallback;
		FacebookManager.customRequestReceivedEvent += facebookReceivedCustomRequestCallback;
		FacebookManager.customRequestFailedEvent += facebookCustomRequestFailedCallback;
		
		////  Twitter  ////
		TwitterAndroidManager.loginDidSucceedEvent += loginDidSucceedEventCallback;
		TwitterAndroidManager.loginDidFailEvent += loginDidFailEvenCallback;
		TwitterAndroidManager.requestSucceededEvent += requestSucceededEventCallback;
		TwitterAndroidManager.requestFailedEvent += requestFailedEventCallback;
		TwitterAndroidManager.twitterInitializedEvent += twitterInitializedEventCallback;


		////  In App Purchases  ////
		IABAndroidManager.billingSupportedEvent += billingSupportedEventCallback;
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEventCallback;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEventCallback;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEventCallback;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEventCallback;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEventCallback;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEventCallback;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEventCallback;


		// The plugins are initialised after their callbacks are subscribed, so any event raised by
		// initialisation already has a handler.
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
		IABAndroid.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		//flurry code
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
		
		FlurryAndroid.setLogEnabled(true);
		// Marks the session started just above as open; OnApplicationPause depends on this
		// starting value.
		m_IsFlurryLoggingAndroid = true;


//Android tapjoy init code
		Debug.Log("**********<Android> Tapjoy Android init code...");

		// Attaches the current thread to the Java VM before the AndroidJavaClass calls that
		// follow.
		JavaVM.AttachCurrentThread();
		
		AndroidJavaClass TapjoyLog = new AndroidJavaClass("com.tapjoy.TapjoyLog");
		TapjoyLog.CallStatic("enableLogging",true);
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The player activity is kept in a public field and passed to the Tapjoy connect request
		// below.
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

		tapjoyConnect = new AndroidJavaClass("com.tapjoy.TapjoyConnect");
		tapjoyConnect.CallStatic("requestTapjoyConnect",currentActivity, "YOUR_TAPJOY_APP_ID","YOUR_TAPJOY_SECRET_KEY");

		Debug.Log("************<Android> post Tapjoy Andoird Init");

//create a new seed, added to address the same order being drawn twice issue
		Random.seed = System.DateTime.Now.Millisecond;

	}
	
	/// <summary>
	/// Applies half the given volume to the menu music source, so a saved music volume of 0.75
	/// plays at 0.375; with no menu music it logs an error and changes nothing.
	/// </summary>
	public void SetMenuMusicVolume(float volume)
	{
		if(m_MenuMusic == null)
		{
            Debug.LogError("ERROR: shouldnt be setting music volume");
			return;
		}
		
		m_MenuMusic.volume = volume/2.0f;
	}

	/// <summary>
	/// Runs when the object is enabled and is also called by a duplicate's Awake after a scene
	/// load. It looks up the FrontEndManager on the UIManager object, keeping the old reference if
	/// none is found, and only when a manager is present sets button volume and creates the menu
	/// music.
	/// </summary>
	void OnEnable()
	{
		GameObject UIManagerObj = GameObject.Find("UIManager");
		if(UIManagerObj != null)
			m_FrontEndManager = UIManagerObj.GetComponent<FrontEndManager>();

		if (m_FrontEndManager != null)
		{
			// Button volume comes from the saved SFX value rather than m_Settings, and is 0 while
			// muted.
			m_FrontEndManager.SetButtonVolume(m_Settings.muteAll ? 0.0f : PlayerPrefs.GetFloat(m_SettingsPrefsStrings[(int)eSettings.SFX_VOLUME]));

			// Music is created only when none exists, so repeated calls keep the same source; as a
			// child of this persistent object it survives scene loads.
			if(m_MenuMusic == null)
			{
				Object prefabObj = Resources.Load("MenuMusic");
				if(prefabObj != null)
				{
					GameObject musicObj = (GameObject)Instantiate(prefabObj);
					if(musicObj != null)
					{
						musicObj.transform.parent = transform;
						m_MenuMusic = musicObj.GetComponent<AudioSource>();
						// The volume is set before the null test below, so a prefab without an
						// AudioSource logs both errors.
						SetMenuMusicVolume(m_Settings.muteAll ? 0.0f : PlayerPrefs.GetFloat(m_SettingsPrefsStrings[(int)eSettings.MUSIC_VOLUME]));
						if(m_MenuMusic == null)
						{
							Debug.LogError("ERROR: null menu music");
						}
					}
					else
					{
						Debug.LogError("ERROR: null instantiated MenuMusic");
					}
				}
				else
				{
					Debug.LogError("ERROR: can't find resource MenuMusic");
				}
			}
		}
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Each call flips the analytics session: an open one is ended with logging turned off, a
	/// closed one is started again. Start leaves it open, so the first pause ends it and the next
	/// call, on resume, restarts it.
	/// </summary>
	void OnApplicationPause()
	{
		//flurry work
		
		if (m_IsFlurryLoggingAndroid)
		{
			FlurryAndroid.onEndSession();
			FlurryAndroid.setLogEnabled(false);
			m_IsFlurryLoggingAndroid = false;
		}
		else
		{
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
			FlurryAndroid.setLogEnabled(true);
			m_IsFlurryLoggingAndroid = true;
		}
	}

	/// <summary>
	/// Removes exactly the handlers Start added. If a duplicate destroyed in Awake reaches here,
	/// its removals name delegates bound to itself, so the surviving instance's subscriptions are
	/// untouched.
	/// </summary>
	void OnDestroy()
	{
		//FB
		FacebookManager.loginSucceededEvent -= facebookLoginCallback;
		FacebookManager.loginFailedEvent -= facebookLoginFailedCallback;
		FacebookManager.loggedOutEvent -= facebookDidLogoutEventCallback;
		FacebookManager.accessTokenExtendedEvent -= facebookDidExtendTokenEventCallback;
		FacebookManager.sessionInvalidatedEvent -= facebookSessionInvalidatedEventCallback;
		FacebookManager.dialogCompletedEvent -= facebokDialogCompletedCallback;
		FacebookManager.dialogCompletedWithUrlEvent -= facebookDialogCompletedWithUrlCallback;
		FacebookManager.dialogDidNotCompleteEvent -= facebookDialogDidntCompleteCallback;
		FacebookManager.dialogFailedEvent -= facebookDialogFailedCallback;
		FacebookManager.customRequestReceivedEvent -= facebookReceivedCustomRequestCallback;
		FacebookManager.customRequestFailedEvent -= facebookCustomRequestFailedCallback;

		//Twitter
		TwitterAndroidManager.loginDidSucceedEvent -= loginDidSucceedEventCallback;
		TwitterAndroidManager.loginDidFailEvent -= loginDidFailEvenCallback;
		TwitterAndroidManager.requestSucceededEvent -= requestSucceededEventCallback;
		TwitterAndroidManager.requestFailedEvent -= requestFailedEventCallback;
		TwitterAndroidManager.twitterInitializedEvent -= twitterInitializedEventCallback;

		//IAB
		IABAndroidManager.billingSupportedEvent -= billingSupportedEventCallback;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEventCallback;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEventCallback;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEventCallback;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEventCallback;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEventCallback;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEventCallback;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEventCallback;

	}

	//
	//	Flurry Methods
	//
	
	public void LogFlurryEvent(string eventName, bool isTimed = false)
	{
		Debug.Log("*********<Android> LogFlurryEvent: " + eventName);
		// Used by the tweet and photo upload success callbacks below, always with isTimed false.
		FlurryAndroid.logEvent(eventName, isTimed);
	}
	
	/// <summary>
	/// Stores all four settings in memory and in PlayerPrefs, then applies them to the live buttons
	/// and music. muteAll is saved exactly as given, but only 1 counts as muted in memory. When
	/// muted, buttons and music go to 0; otherwise buttons get the SFX volume and music gets half
	/// the music volume through SetMenuMusicVolume.
	/// </summary>
	public void UpdateSettings(float musicVolume, float sfxVolume, float speechVolume, int muteAll)
	{
		m_Settings.musicVolume = musicVolume;
		PlayerPrefs.SetFloat(m_SettingsPrefsStrings[(int)eSettings.MUSIC_VOLUME], musicVolume);
		m_Settings.sfxVolume = sfxVolume;
		PlayerPrefs.SetFloat(m_SettingsPrefsStrings[(int)eSettings.SFX_VOLUME], sfxVolume);
		m_Settings.speechVolume = speechVolume;
		PlayerPrefs.SetFloat(m_SettingsPrefsStrings[(int)eSettings.SPEECH_VOLUME], speechVolume);
		m_Settings.muteAll = IntToBool(muteAll);
		PlayerPrefs.SetInt(m_SettingsPrefsStrings[(int)eSettings.MUTE_ALL], muteAll);

		if(m_Settings.muteAll)
		{
			if(m_FrontEndManager != null)
				m_FrontEndManager.SetButtonVolume(0.0f);
			
			SetMenuMusicVolume(0.0f);
		}
		else
		{
			if(m_FrontEndManager != null)
				m_FrontEndManager.SetButtonVolume(m_Settings.sfxVolume);
			
			SetMenuMusicVolume(m_Settings.musicVolume);
		}
	}



	/// <summary>
	/// Saves the score as the event's latest and raises the highest-ever record if it beats it; an
	/// out-of-range event writes nothing.
	/// </summary>
	public void SetLatestScoreValue(eEvents eventIndex, int latestScoreValue)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid set player prefs index: " + eventIndex);
			return;
		}
		
		PlayerPrefs.SetInt(m_LatestScorePrefsStrings[(int)eventIndex], latestScoreValue);
		
		CheckAndSetHighestScoreEver(eventIndex, latestScoreValue);
	}
	
	/// <summary>
	/// Returns -1 for an out-of-range event and 0 for an event with no saved score.
	/// </summary>
	public int GetLatestScoreValue(eEvents latestScoreIndex)
	{
		if((int)latestScoreIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid get player prefs index: " + latestScoreIndex);
			return -1;
		}
		
		return PlayerPrefs.GetInt(m_LatestScorePrefsStrings[(int)latestScoreIndex]);
	}
	
	/// <summary>
	/// A missing record reads as 0, so the first positive score becomes the record, and a score
	/// equal to the record changes nothing. Example: with a record of 7001, a score of 7500 is
	/// saved and a score of 7001 is not.
	/// </summary>
	private void CheckAndSetHighestScoreEver(eEvents eventIndex, int scoreValue)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid SetHighestScoreEver index: " + eventIndex);
			return;
		}
		
		int curHighest = PlayerPrefs.GetInt(m_SaveScorePrefixes[(int)eventIndex]+"Highest");
		if( scoreValue > curHighest)
		{
			PlayerPrefs.SetInt(m_SaveScorePrefixes[(int)eventIndex]+"Highest", scoreValue);
		}
	}
	
	/// <summary>
	/// Overwrites the record without comparing, so it can also lower it.
	/// </summary>
	public void ForceSetHighestScoreEver(eEvents eventIndex, int scoreValue)
	{
		PlayerPrefs.SetInt(m_SaveScorePrefixes[(int)eventIndex]+"Highest", scoreValue);
	}
	
	/// <summary>
	/// Returns 0 both for an out-of-range event and for an event with no record yet.
	/// </summary>
	public int GetHighestScoreEver(eEvents eventIndex)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid GetHighestScoreEver index: " + eventIndex);
			return 0;
		}
		
		return PlayerPrefs.GetInt(m_SaveScorePrefixes[(int)eventIndex]+"Highest");
	}
	
	/// <summary>
	/// Writes the score under prefix plus rank, for example swimScore2 for SWIMMING rank 2. Any
	/// integer rank makes its own key; Awake seeds ranks 0 to 4.
	/// </summary>
	public void SetHighScoreValue(eEvents eventIndex, int rank, int scoreValue)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid SetHighScoreValue index: " + eventIndex);
			return;
		}
		
		PlayerPrefs.SetInt(m_SaveScorePrefixes[(int)eventIndex]+rank.ToString(), scoreValue);
	}
	
	/// <summary>
	/// Returns -1 for an out-of-range event and 0 for a rank that was never written.
	/// </summary>
	public int GetHighScoreValue(eEvents eventIndex, int rank)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid GetHighScoreValue index: " + eventIndex);
			return -1;
		}
		
		return PlayerPrefs.GetInt(m_SaveScorePrefixes[(int)eventIndex]+rank.ToString());
	}
	
	/// <summary>
	/// A value at or above NUM_MENUS is logged and the previous menu is kept.
	/// </summary>
	public void SetStartMenu(FrontEndManager.eMenus startMenu)
	{
		if((int)startMenu >= (int)FrontEndManager.eMenus.NUM_MENUS)
		{
			Debug.LogError("ERROR: invalid start menu " + startMenu.ToString());
			return;
		}
		
		m_StartMenu = startMenu;
	}
	
	public FrontEndManager.eMenus GetStartMenu()
	{
		return m_StartMenu;
	}
	
	/// <summary>
	/// Same bound check as SetStartMenu, against NUM_EVENTS.
	/// </summary>
	public void SetStandingsScreenStartEvent(eEvents startEvent)
	{
		if((int)startEvent >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid starting event " + startEvent);
			return;
		}
		
		m_StartStandingScreenEvent = startEvent;
	}

	public eEvents GetStandingsScreenStartEvent()
	{
		return m_StartStandingScreenEvent;
	}

	/// <summary>
	/// Reports progress only when Game Center is available, the player is authenticated and the
	/// metadata list is present; otherwise it logs and returns. The achievement value is used as
	/// the list index.
	/// </summary>
	public void AchievementUpdate(eAchievements achievementIndex, float percentComplete)
	{
		if(GameCenterBinding.isGameCenterAvailable() == false || GameCenterBinding.isPlayerAuthenticated() == false || m_AchievementMetadata == null)
		{
			Debug.LogError("ERROR: can't update Achievement");
			return;
		}
		
		GameCenterBinding.reportAchievement(m_AchievementMetadata[(int)achievementIndex].identifier, percentComplete);
	}
	
	
	/// <summary>
	/// Sends the score to the leaderboard ID stored at the event's index in m_LeaderboardIDs.
	/// </summary>
	public void PostLeaderBoardScore(eEvents eventIndex, int score)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid event for post score: " + eventIndex);
			return;
		}
		
		GameCenterBinding.reportScore(score, m_LeaderboardIDs[(int)eventIndex]);
	}
	
	/// <summary>
	/// Requests authentication on the first frame only; every later frame just tests the flag.
	/// </summary>
	void Update()
	{
		if(m_HasTriedToAuth == false)
		{
			GameCenterBinding.authenticateLocalPlayer();
			m_HasTriedToAuth = true;
		}
	}
	
	public void ShowLeaderboards(eEvents eventToShow)
	{
		if((int)eventToShow >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid event for leaderboards");
			return;
		}
	}
	
	public void ShowAchievements()
	{
		GameCenterBinding.showAchievements();
	}

	

	/// <summary>
	/// Shows the progress dialog with an empty title and message; HideBezel closes it.
	/// </summary>
	public void ShowBezel()
	{
		EtceteraAndroid.showProgressDialog(string.Empty, string.Empty);
	}
	
	
	public void ShowAlertWithButton(string title, string message, string button)
	{
		EtceteraAndroid.showAlert(title, message, button);
	}
	
	public void ShowBezelWithLabel(string label)
	{
		EtceteraAndroid.showProgressDialog(label, string.Empty);
	}
	
	public void HideBezel()
	{
		EtceteraAndroid.hideProgressDialog();
	}
	
	/// <summary>
	/// Opens a labelled progress dialog that both restore callbacks close, on success or failure,
	/// before showing their alert.
	/// </summary>
	public void RestorePurchases()
	{
		ShowBezelWithLabel("Restoring purchases");
		Debug.Log("*********<Android> restore purchases");
		IABAndroid.restoreTransactions();
	}
	
	
	void billingSupportedEventCallback(bool isSupported)
	{
		Debug.Log("******<Android> billingSupportedEvent: " + isSupported);
	}
	
	void purchaseSignatureVerifiedEventCallback(string signedData, string signature)
	{
		Debug.Log("******<Android> purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
	}
	
	/// <summary>
	/// Clears the saved flag for the product; refunding the unlock-all product clears every flag.
	/// </summary>
	void purchaseRefundedEventCallback(string productId)
	{
		Debug.Log("******<Android> purchaseRefundedEvent: " + productId);
		UpdateInAppPurchasesSavedData(productId, false);
	}
	
	/// <summary>
	/// A cancelled purchase is handled like a refund and clears the flag.
	/// </summary>
	void purchaseCancelledEventCallback(string productId)
	{
		Debug.Log("******<Android> purchaseCancelledEvent: " + productId);
		UpdateInAppPurchasesSavedData(productId, false);
	}
	
	/// <summary>
	/// Only alerts the player and leaves the saved flag alone; an unknown product ID gives an empty
	/// name in the message.
	/// </summary>
	void purchaseFailedEventCallback(string productId)
	{
		Debug.Log("******<Android> purchaseFailedEvent: " + productId);
		ShowAlertWithButton("Error purchasing " + GetInAppPurchaseString(productId), string.Empty, "Continue");
	}
	
	/// <summary>
	/// Shows an acquired alert and sets the flag, which also hides the matching store button when a
	/// FrontEndManager is present.
	/// </summary>
	void purchaseSucceededEventCallback(string productId)
	{
		Debug.Log("******<Android> purchaseSucceededEvent: " + productId);

		string inAppPurchaseName = GetInAppPurchaseString(productId);
		if(inAppPurchaseName.Equals("err"))
		{
			Debug.LogError("<Android> ERROR: invalid productID " + productId);
			return;
		}

		ShowAlertWithButton(GetInAppPurchaseString(productId) + " acquired.", string.Empty, "Continue");
		UpdateInAppPurchasesSavedData(productId, true);
	}
	
	/// <summary>
	/// Closes the restore dialog and confirms; it changes no purchase flag itself.
	/// </summary>
	void transactionsRestoredEventCallback()
	{
		Debug.Log("******<Android> transactionsRestoredEvent");
		HideBezel();
		ShowAlertWithButton("Purchases restored.", string.Empty, "Continue");
	}
	
	void transactionRestoreFailedEventCallback(string error)
	{
		Debug.Log("******<Android> transactionRestoreFailedEvent: " + error);
		HideBezel();
		
		ShowAlertWithButton("Error", "Restore purchases failed.", "Continue");
	}

	/// <summary>
	/// True only when the saved flag equals 1; a missing key reads as 0, meaning unbought, and an
	/// out-of-range value returns false.
	/// </summary>
	public bool IsInAppPurchased(eInAppPurchases inAppPurchaseIndex)
	{
		if((int)inAppPurchaseIndex >= (int)eInAppPurchases.NUM_IN_APP_PURCHASES)
		{
			Debug.LogError("ERROR: invalid inAppPurchaseIndex: " + inAppPurchaseIndex);
			return false;
		}
		
		return IntToBool(PlayerPrefs.GetInt(m_InAppPurchasePrefsStrings[(int)inAppPurchaseIndex]));
	}
	
	/// <summary>
	/// Linear search over the product IDs, returning NUM_IN_APP_PURCHASES as the not-found value
	/// that callers must test. Calling Equals on a null productIdentifier would throw, so callers
	/// test for null first.
	/// </summary>
	eInAppPurchases GetInAppPurchasIndex(string productIdentifier)
	{
		for(int i = 0; i < (int)eInAppPurchases.NUM_IN_APP_PURCHASES; i++)
		{
			if(productIdentifier.Equals(m_InAppPurchaseIDs[i]))
				return (eInAppPurchases)i;
		}
		
		Debug.LogError("ERROR: invalid productIdentifier getting in app purchase index " + productIdentifier);
		return eInAppPurchases.NUM_IN_APP_PURCHASES;
	}

	//this is for unlockall during debug and not for android purchase
	public void SetPurchasedAll()
	{
		// Sets only the unlock-all flag, not the separate item flags, and hides that store button.
		PlayerPrefs.SetInt(m_InAppPurchasePrefsStrings[(int)eInAppPurchases.UNLOCK_ALL], BoolToInt(true));
		
		if (m_FrontEndManager != null)
			m_FrontEndManager.ToggleStoreButton((int)eInAppPurchases.UNLOCK_ALL, false);
	}
	
	/// <summary>
	/// Single writer for purchase flags, used by the purchase, refund and cancel callbacks and by
	/// BeginInAppPurchase away from Android. Null or unknown product IDs are logged and ignored.
	/// </summary>
	void UpdateInAppPurchasesSavedData(string productIdentifier, bool purchased)
	{
		if(productIdentifier == null)
		{
			Debug.LogError("ERROR: null product identifier");
			return;
		}
		
		eInAppPurchases purchaseIndex = GetInAppPurchasIndex(productIdentifier);
		
		if(purchaseIndex == eInAppPurchases.NUM_IN_APP_PURCHASES)
		{
			Debug.LogError("ERROR: invalid purchaseIndex UpdateInAppPurchasesSavedData " + purchaseIndex);
			return;
		}
		
		string successString = purchased == true ? "bought" : "refunded";
		
		Debug.Log("********<Android> in UpdateInAppPurchasesSavedData, you have " + successString + " " + productIdentifier);

		// Unlock-all writes the same value to every flag, its own included, and updates every
		// store button; ToggleStoreButton gets !purchased, so a purchase hides the button and a
		// refund shows it.
		if(purchaseIndex == eInAppPurchases.UNLOCK_ALL)
		{	
	
			for(int i = 0; i < (int)eInAppPurchases.NUM_IN_APP_PURCHASES; i++)
			{
				
				PlayerPrefs.SetInt(m_InAppPurchasePrefsStrings[i], BoolToInt(purchased));
				
				if (m_FrontEndManager != null)
					m_FrontEndManager.ToggleStoreButton(i, !purchased);
			}
			
		}
		else
		{
			// A single item updates only its own flag and button, then lets the FrontEndManager
			// check whether every item has now been bought separately.
			PlayerPrefs.SetInt(m_InAppPurchasePrefsStrings[(int)purchaseIndex], BoolToInt(purchased));
			
			if (m_FrontEndManager != null)
			{
				m_FrontEndManager.ToggleStoreButton((int)purchaseIndex, !purchased);
				m_FrontEndManager.CheckIfAllHaveBeenBoughtIndependently();
			}
		}
	}

	/// <summary>
	/// On Android this only starts the store purchase, and the flag changes later in the purchase
	/// callbacks. On any other platform the item is granted at once by writing its flag, with no
	/// store involved.
	/// </summary>
	public void BeginInAppPurchase(eInAppPurchases inAppPurchase)
	{
		if((int)inAppPurchase >= (int)eInAppPurchases.NUM_IN_APP_PURCHASES)
		{
			Debug.LogError("ERROR invalid inAppPurchase BeginInAppPurchase: " + inAppPurchase);
			return;
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("**********<Android> attempting IAB with product " + m_InAppPurchaseIDs[(int)inAppPurchase]);
			IABAndroid.purchaseProduct(m_InAppPurchaseIDs[(int)inAppPurchase]);
		}
		else
		{
			UpdateInAppPurchasesSavedData(m_InAppPurchaseIDs[(int)inAppPurchase], true);
		}
		
	}
	

//gamecenter event handlers
	//
	// Player Methods
	//
	void playerAuthenticatedCallback()
	{
		// The Game Center callbacks from here to the Twitter section only log what they receive.
		Debug.Log( "playerAuthenticated" );
	}
	
	
	void playerFailedToAuthenticateCallback( string error )
	{
		Debug.Log( "playerFailedToAuthenticate: " + error );
	}
	
	
	void playerLoggedOutCallback()
	{
		Debug.Log( "playerLoggedOut" );
	}
	
	
	void playerDataLoadedCallback( List<GameCenterPlayer> players )
	{
		Debug.Log( "playerDataLoaded" );
		foreach( GameCenterPlayer player in players ) {
			Debug.Log( player );
		}
	}
	
	
	void loadPlayerDataFailedCallback( string error )
	{
		Debug.Log( "loadPlayerDataFailed: " + error );
	}
	
	
	void profilePhotoLoadedCallback( string path )
	{
		Debug.Log( "profilePhotoLoaded: " + path );
	}
	
	
	void profilePhotoFailedCallback( string error )
	{
		Debug.Log( "profilePhotoFailed: " + error );
	}

//
	// Leaderboard Methods
	//
	void categoriesLoadedCallback( List<GameCenterLeaderboard> leaderboards )
	{
		Debug.Log( "******************** MCP.categoriesLoadedCallback" );
		foreach( GameCenterLeaderboard leaderboard in leaderboards ) {
			Debug.Log( leaderboard );
		}
	}
	
	
	void loadCategoryTitlesFailedCallback( string error )
	{
		Debug.Log( "******************** MCP.loadCategoryTitlesFailed: " + error );
	}
	
	
	void scoresLoadedCallback( List<GameCenterScore> scores )
	{
		Debug.Log( "******************** MCP.scoresLoaded" );
		foreach( GameCenterScore score in scores ) {
			Debug.Log( score );
		}
	}
	
	
	void retrieveScoresFailedCallback( string error )
	{
		Debug.Log( "******************** MCP.retrieveScoresFailed: " + error );
	}
	
	
	void retrieveScoresForPlayerIdFailedCallback( string error )
	{
		Debug.Log( "******************** MCP.retrieveScoresForPlayerIdFailed: " + error );
	}
	
	
	void scoresForPlayerIdLoadedCallback( List<GameCenterScore> scores )
	{
		Debug.Log( "******************** MCP.scoresForPlayerIdLoaded" );
		foreach( GameCenterScore score in scores ) {
			Debug.Log( score );
		}
	}
	
	
	void reportScoreFinishedCallback( string category )
	{
		Debug.Log( "******************** MCP.reportScoreFinished for category: " + category );
	}
	
	
	void reportScoreFailedCallback( string error )
	{
		Debug.Log( "******************** MCP.reportScoreFailed: " + error );
	}
	
	
	//
	// Achievement Methods
	//
	void achievementMetadataLoadedCallback( List<GameCenterAchievementMetadata> achievementMetadata )
	{
		Debug.Log( "******************* MCP.achievementMetadatLoaded" );
	}
	
	
	void retrieveAchievementMetadataFailedCallback( string error )
	{
		Debug.Log( "******************* MCP.retrieveAchievementMetadataFailed: " + error );
	}
	
	
	void resetAchievementsFinishedCallback()
	{
		Debug.Log( "******************* MCP.resetAchievmenetsFinished" );
	}
	
	
	void resetAchievementsFailedCallback( string error )
	{
		Debug.Log( "******************* MCP.resetAchievementsFailed: " + error );
	}
	
	
	void achievementsLoadedCallback( List<GameCenterAchievement> achievements )
	{
		Debug.Log( "******************* MCP.achievementsLoaded" );
	}
	
	
	void loadAchievementsFailedCallback( string error )
	{
		Debug.Log( "******************* MCP.loadAchievementsFailed: " + error );
	}
	
	
	void reportAchievementFinishedCallback( string identifier )
	{
		Debug.Log( "******************* MCP.reportAchievementFinished: " + identifier );
	}
	
	
	void reportAchievementFailedCallback( string error )
	{
		Debug.Log( "******************* MCP.reportAchievementFailed: " + error );
	}

	//
	// Twitter Methods
	//
	
	void loginDidSucceedEventCallback(string username)
	{
		Debug.Log("***********<Android> Successfully logged in to Twitter");
		
		// Closes the progress dialog and tells the player tweeting is now possible.
		string msg = "Successful Twitter login.  You may now Tweet.";
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
	}
	
	void loginDidFailEvenCallback(string error)
	{
		Debug.Log("***********<Android> failed to log in to Twitter");
		
		string msg = "Error logging into Twitter: " + error;
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
	}
	
	void requestSucceededEventCallback(object response)
	{
		Debug.Log("***********<Android> requestSucceededEvent");
		
		 // Logs the whole response object before reporting success.
		 ResultLogger.logObject(response);
		
		string msg = "Twitter post successful.";
		
		// The analytics event depends on the post type set through SetTwitterPostType before
		// posting; if none was set, the default case logs an error and the success alert still
		// shows.
		switch(m_CurTwitterPostType)
		{
			case eTwitterPostType.PHOTO_TWITTER:
				LogFlurryEvent("Photo Twitter", false);
				break;
			case eTwitterPostType.SCORE_TWITTER:
				LogFlurryEvent("Score Twitter", false);
				break;
			default:
				Debug.LogError("ERROR: invalid twitter post type: " + m_CurTwitterPostType);
				break;
		}
			
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
		
		// Resetting to NUM_TWITTER_POST_TYPES means a later success with no new type set is logged
		// as invalid instead of repeating the last type.
		SetTwitterPostType(eTwitterPostType.NUM_TWITTER_POST_TYPES);
	}
	
	void requestFailedEventCallback(string error)
	{
		Debug.Log("***********<Android> requestFailedEvent. error: " + error);
		
		string msg = "Error posting message to Twitter: " + error;
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
		
		// A failed request clears the post type as well, so the next post must set it again.
		SetTwitterPostType(eTwitterPostType.NUM_TWITTER_POST_TYPES);
	}
	
	void twitterInitializedEventCallback()
	{
		Debug.Log("***********<Android> twitterInitializedEvent");
		
		HideBezel();
	}

	/// <summary>
	/// Callers set this before a tweet so the success callback logs the right analytics event.
	/// </summary>
	public void SetTwitterPostType(eTwitterPostType postType)
	{
		m_CurTwitterPostType = postType;
	}

	//
	// Facebook Methods
	#region Facebook Methods
	
	void facebookLoginCallback()
	{
		
		Debug.Log("*********<Android> Successfully logged in to Facebook");
		
		string msg = "Successful Facebook login.  You may now post status updates.";
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
	}
	
	void facebookLoginFailedCallback(string error)
	{
		Debug.Log("************<Android> Facebook login failed: " + error);
		
		string msg = "Error: Facebook login failed: " + error;
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
	}
	
	void facebookDidLogoutEventCallback()
	{
		Debug.Log("************<Android> facebookDidLogoutEvent");
	}
	
	void facebookDidExtendTokenEventCallback(System.DateTime newExpiry)
	{
		Debug.Log("************<Android> facebookDidExtendTokenEvent: " + newExpiry);
	}
	
	void facebookSessionInvalidatedEventCallback()
	{
		Debug.Log("************<Android> facebookSessionInvalidatedEvent");
		string msg = "Error: Facebook session invalided: ";
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
	}
	
	void facebokDialogCompletedCallback()
	{
		Debug.Log("************<Android> facebokDialogCompleted");
	}
	
	void facebookDialogCompletedWithUrlCallback(string url)
	{
		Debug.Log("************<Android> facebookDialogCompletedWithUrl: " + url);
	}
	
	void facebookDialogDidntCompleteCallback()
	{
		Debug.Log("************<Android> facebookDialogDidntComplete");
	}
	
	void facebookDialogFailedCallback(string error)
	{
		Debug.Log("************<Android> facebookDialogFailed: " + error);
		
		// A failed dialog only closes the progress dialog; no alert is shown.
		HideBezel();
	}
	
	void facebookReceivedCustomRequestCallback(object obj)
	{
		Debug.Log("************<Android> facebookReceivedCustomRequest obj is of type " + obj.GetType() + " toString() " + obj.ToString());
		
		
		// Any successful custom request is reported as a photo upload and logged as a Facebook
		// photo analytics event.
		string msg = "Photo upload successful.";

		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
		
		LogFlurryEvent("Photo Facebook", false);
	}
	
	void facebookCustomRequestFailedCallback(string error)
	{
		Debug.Log("************<Android> facebookCustomRequestFailed failed: " + error);
		
		string msg = "Error: Facebook custom request callback failed: " + error;
		
		HideBezel();
		ShowAlertWithButton(string.Empty, msg, "OK");
	}
	
	

	#endregion

	/// <summary>
	/// Sets the source's volume from the matching setting, then plays it. When muted it returns
	/// without playing at all rather than playing at zero volume; an unknown sound type logs an
	/// error but still plays at the source's current volume.
	/// </summary>
	public void PlaySound(AudioSource audioSource, eSoundType soundType)
	{
		if(audioSource == null)
		{
			Debug.LogError("ERROR: null audio source");
			return;
		}
		
		if(m_Settings.muteAll)
			return;
		
		switch(soundType)
		{
			case eSoundType.MUSIC:
				audioSource.volume = m_Settings.musicVolume;
				break;
			case eSoundType.SFX:
				audioSource.volume = m_Settings.sfxVolume;
				break;
			case eSoundType.SPEECH:
				audioSource.volume = m_Settings.speechVolume;
				break;
			default:
				Debug.LogError("ERROR: unknown soundType: " + soundType);
				break;
		}
		
		audioSource.Play();
	}
	
	/// <summary>
	/// Reads the name at the current language's row and the event's column; either index out of
	/// range is logged and returns an empty string.
	/// </summary>
	public string GetEventName(eEvents eventIndex)
	{
		if((int)eventIndex >= (int)eEvents.NUM_EVENTS)
		{
			Debug.LogError("ERROR: invalid event index " + eventIndex);
			return string.Empty;
		}
		
		Localization.eLangs lang = Localization.GetCurrentLang();
		
		if((int)lang >= (int)Localization.eLangs.NUM_LANGS)
		{
			Debug.LogError("ERROR: invalid language for event name: " + lang);
			return string.Empty;
		}
		
		return m_EventNames[(int)lang, (int)eventIndex];
	}
	
	/// <summary>
	/// This private overload by index returns "err" for an out-of-range value, while the public
	/// overload by product ID returns an empty string when no ID matches.
	/// </summary>
	string GetInAppPurchaseString(eInAppPurchases purchaseIndex)
	{
		if((int)purchaseIndex >= (int)eInAppPurchases.NUM_IN_APP_PURCHASES)
		{
			Debug.LogError("ERROR: invalid in app purchase index " + purchaseIndex);
			return "err";
		}
		
		return m_InAppPurchaseNames[(int)purchaseIndex];
	}
	
	/// <summary>
	/// Matches the ID against m_InAppPurchaseIDs and returns the name at the same index.
	/// </summary>
	public string GetInAppPurchaseString(string productIdentifier)
	{
		for(int i = 0; i < (int)eInAppPurchases.NUM_IN_APP_PURCHASES; i++)
		{
			if(m_InAppPurchaseIDs[i].Equals(productIdentifier))
				return m_InAppPurchaseNames[i];
		}
		
		Debug.LogError("ERROR: invalid productIdentifier in GetInAppPurchaseString: " + productIdentifier);
		return string.Empty;
	}
	
	/// <summary>
	/// These setters change only the in-memory settings; nothing is saved and the live music and
	/// button volumes are unchanged until UpdateSettings runs.
	/// </summary>
	public void SetMusicVolume(float vol)
	{
		m_Settings.musicVolume = vol;
	}
	
	public float GetMusicVolume()
	{
		return m_Settings.musicVolume;
	}
	
	public void SetSFXVolume(float vol)
	{
		m_Settings.sfxVolume = vol;
	}
	
	public float GetSFXVolume()
	{
		return m_Settings.sfxVolume;
	}
	
	public void SetSpeechVolume(float vol)
	{
		m_Settings.speechVolume = vol;
	}
	
	public float GetSpeechVolume()
	{
		return m_Settings.speechVolume;
	}
	
	public void SetMuteAll(bool val)
	{
		m_Settings.muteAll = val;
	}
	
	public bool GetMuteAll()
	{
		return m_Settings.muteAll;
	}

	
	/// <summary>
	/// Booleans are saved to PlayerPrefs as 1 or 0 through this pair.
	/// </summary>
	public int BoolToInt(bool _bool)
	{
		return _bool ? 1 : 0;
	}
	
	/// <summary>
	/// Only 1 maps to true; 0, 2 or -1 all give false.
	/// </summary>
	public bool IntToBool(int _int)
	{
		return _int == 1 ? true : false;
	}

//Android tapjoy methods
	#region Tapjoy Android

	public AndroidJavaClass tapjoyConnect = null;
	public AndroidJavaObject tapjoyConnectInstance = null;
	public AndroidJavaObject currentActivity= null;

	#endregion
}
