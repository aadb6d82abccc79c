/*
 * Drives a front-end menu screen: one menu GameObject is active at a time, and SwitchMenus swaps
 * them and records the current one in m_CurrentMenu. Start pulls per-event high scores from the
 * shared MCP component, merges in the latest score, writes the result back, and builds the event
 * list according to in-app purchases. Update uses m_CurrentMenu to play a delayed voiceover, and
 * SwitchMenus resets that delay on every switch. Button handlers open levels, the store, settings
 * and a standings view that can share the best score by email, Facebook or Twitter.
 */
using System;
using UnityEngine;

public class FrontEndManager : MonoBehaviour
{ 
	/// <summary>
	/// Seconds a voice-capable menu must stay open, without the voice source already playing,
	/// before its voiceover starts.
	/// </summary>
	private float SHARE_VO_TIME = 2f;
    /// <summary>
    /// Number of ranks kept per event; it sets the second dimension of m_HighScores and the length
    /// of every rank loop.
    /// </summary>
    private int NUM_HIGH_SCORES = 5; 
	
    /// <summary>
    /// Identifies the menu that is active now; NUM_MENUS follows the last real entry, so its value
    /// equals the count of menus.
    /// </summary>
    public enum eMenus
    {
        MAIN_MENU = 0,
        MENU_MENU,
        ABOUT_MENU,
        STANDINGS_MENU,        
        SETTINGS_MENU,
        STORE_MENU,
        NUM_MENUS
    }
	
	/// <summary>
	/// Found in Start on the "_MCP" object; most handlers call through it without a null check, so
	/// they assume Start found it.
	/// </summary>
	private MCP m_MCP;
	
	public GameObject m_MainMenu;
	public UIScrollList m_EventsScrollList;
	/// <summary>
	/// Start tags each item's Data with its index here, and MMEventPickCallback reads that tag back
	/// as an index into m_EventLevels.
	/// </summary>
	public UIListItem[] m_EventsListItems;
	public AudioSource m_FrontEndVOSource;
	public AudioClip m_MainMenuClip;
	/// <summary>
	/// One of these is picked at random each time the standings voiceover fires.
	/// </summary>
	public AudioClip[] m_StandingsMenuClips;
	public AudioClip m_StoreMenuClip;
	
	public GameObject m_StandingsMenu;
	public GameObject m_MenuMenu;
	public GameObject m_AboutMenu;
	public GameObject m_SettingsMenu;
	public GameObject m_StoreMenu;
	/// <summary>
	/// Slots 0 to 3 line up with eMenus-independent purchase values 0 to 3 in InitStoreMenuMedia,
	/// and slot 3 is replaced there by the language-specific all button.
	/// </summary>
	public UIButton[] m_StoreMenuButtons;
	public AudioSource m_BackSound;
	public AudioSource m_ClickSound;

	public PackedSprite m_StandingsSprite;
		
	public UISlider m_MusicSlider;
	public UISlider m_SFXSlider;
	public UISlider m_SpeechSlider;
	public UIStateToggleBtn m_MuteAllButton;
	
	/// <summary>
	/// Must hold at least NUM_HIGH_SCORES entries, since RefreshStandingsMenu indexes it by rank.
	/// </summary>
	public SpriteText[] m_HighScoresText;
	
	public GameObject[] m_ButtonsToNotScale;
	
	/// <summary>
	/// Seconds spent in the current voice-capable menu since the last switch or the last
	/// wait-and-retry.
	/// </summary>
	float m_ShareVOTimer;
	/// <summary>
	/// Set once the current menu's voiceover has started, so it plays at most once per visit.
	/// </summary>
	bool m_ShareVOPlayed;
	
    eMenus m_CurrentMenu          = eMenus.MAIN_MENU;
	
	/// <summary>
	/// Level names for event list entries 0 to 4; entries 5 and 6 are not loaded as levels, because
	/// MMEventPickCallback sends any index above 4 to the store.
	/// </summary>
	string[] m_EventLevels = {
        "dash01",
        "Soccer",
        "Boxing",
        "swim01",
        "Fencing",
		"SwimmingLocked",
		"FencingLocked"
    };

	/// <summary>
	/// Ranked scores as [event, rank], highest first at rank 0, kept in step with MCP by Start.
	/// </summary>
	int[,] m_HighScores;
	
	// for audio	
	float m_SFXTimer;
	
	public int GetNumHighScores()
	{
		return NUM_HIGH_SCORES;
	}
	
	/// <summary>
	/// Event shown on the standings screen; the arrow buttons and every share message use it.
	/// </summary>
	MCP.eEvents m_CurStandingsEvent;
	
	/// <summary>
	/// Finds MCP, sets the menu visibility, fills the event list, syncs high scores and then opens
	/// the start menu MCP asked for; if MCP is missing it returns before any menu or score setup.
	/// </summary>
	void Start()
	{
		Localization.SetupCurrentLanguage();
		
		// The MCP component lives on an object found by name, so a scene without "_MCP" leaves
		// m_MCP null and skips the rest of Start.
		GameObject go = GameObject.Find("_MCP");
        if (go == null)
        {
            Debug.LogError("ERROR: NO _MCP GAME OBJECT!!!");
			return;
        }
		
		m_MCP = go.GetComponent<MCP>();
		if (m_MCP == null)
        {
            Debug.LogError("ERROR: NO m_MCP GAME OBJECT!!!!");
			return;
        }

		m_MCP.HideBezel();
		
		// turn off the other menus

		if (m_MainMenu != null)
		{
			// Only the main menu starts active, and every other menu is switched off below so that
			// exactly one menu shows.
			m_MainMenu.SetActiveRecursively(true);
		}
		else
		{
			Debug.LogError("ERROR: null main menu");
		}

		if (m_StandingsMenu != null)
		{
			m_StandingsMenu.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null standings menu");
		}

		if (m_MenuMenu != null)
		{
			m_MenuMenu.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null menu menu");
		}

		if (m_AboutMenu != null)
		{
			m_AboutMenu.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null about menu");
		}
		
		if (m_SettingsMenu != null)
		{
			m_SettingsMenu.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null m_SettingsMenu menu");
		}
		
		if (m_StoreMenu != null)
		{
			m_StoreMenu.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null share menu");
		}	

		// All items go in once so each gets its index tag; InitChooseEventMenu later clears the
		// list and re-adds only the entries that purchases allow.
		for (int i=0;i<m_EventsListItems.Length;i++)	
		{
			m_EventsScrollList.AddItem(m_EventsListItems[i]);
			m_EventsListItems[i].Data = i;
		}

		// Runs after the list is filled so the newly added items are localized too.
		Localization.Localize();
		
		m_CurrentMenu = eMenus.MAIN_MENU;
		
		// high scores
		m_HighScores = new int[5, NUM_HIGH_SCORES];
		
		// init the buttons
		for (int i = 0; i < 4; i++)
			m_StoreMenuButtons[i].AddValueChangedDelegate(ButtonChangedDelegate);
		
		// go through all the high scores and add them
		for (int i = 0; i < 5; i++)
		{
			// update the local high scores with what the social class has
			for (int j = 0; j < NUM_HIGH_SCORES; j++)
			{
				// For each of the five events, ranks are copied from MCP, the latest score is
				// merged by UpdateHighScores and reset to 0 so a later load does not merge it
				// twice, and the ranks are written back.
				m_HighScores[i, j] = m_MCP.GetHighScoreValue((MCP.eEvents)i, j);
			}
			
			// add in the latest score if need be
			UpdateHighScores(m_MCP.GetLatestScoreValue((MCP.eEvents)i), i);
			// reset the latest score
			m_MCP.SetLatestScoreValue((MCP.eEvents)i, 0);
			
			// put the scores back in the social class
			for (int j = 0; j < NUM_HIGH_SCORES; j++)
			{				
				// Writing all ranks back keeps MCP's table equal to the merged local table.
				m_MCP.SetHighScoreValue((MCP.eEvents)i, j, m_HighScores[i, j]);
			}					
		}
		
		m_SFXTimer = 0f;
		
		// Rebuilds the event list to match what has been bought so far.
		InitChooseEventMenu();
		
		// MCP can ask for the standings screen on arrival; the request is cleared straight after,
		// so the next load of this scene opens the main menu.
		if (m_MCP.GetStartMenu() == eMenus.STANDINGS_MENU)
			MMStandingsButton();
		m_MCP.SetStartMenu(FrontEndManager.eMenus.MAIN_MENU);
	}
		
	/// <summary>
	/// Counts time only in the main, store and standings menus, since those are the menus with a
	/// voiceover clip.
	/// </summary>
	void Update()
	{
		// play the voiceover on a delay
		if (m_CurrentMenu == eMenus.MAIN_MENU || 
			m_CurrentMenu == eMenus.STORE_MENU || m_CurrentMenu == eMenus.STANDINGS_MENU)
		{
			m_SFXTimer += Time.deltaTime;
			
			// If the voice source is still busy when the delay ends, the timer restarts and the
			// check waits another full SHARE_VO_TIME, for example 2 more seconds.
			if (!m_ShareVOPlayed && m_SFXTimer >= SHARE_VO_TIME)
			{
				if (m_FrontEndVOSource.isPlaying)
				{
					m_SFXTimer = 0f;
					return;
				}
				
				// Marked as played before the clip is chosen, so a menu with a null clip is not
				// retried every frame.
				m_ShareVOPlayed = true;
				
				AudioClip clip = null;
				
				switch(m_CurrentMenu)
				{
				case eMenus.MAIN_MENU:
					clip = m_MainMenuClip;
					break;
				case eMenus.STANDINGS_MENU:
					// Random.Range with int bounds excludes the upper bound, so with three clips
					// the index is 0, 1 or 2.
					clip = m_StandingsMenuClips[UnityEngine.Random.Range(0, m_StandingsMenuClips.Length)];
					break;
				case eMenus.STORE_MENU:
					clip = m_StoreMenuClip;
					break;
				}
				
				// stop playing
				m_FrontEndVOSource.Stop();
				
				if (clip != null)
				{
					m_FrontEndVOSource.clip = clip;
					
					// Goes through MCP with the SPEECH type instead of calling Play directly, so
					// MCP decides how speech is played.
					m_MCP.PlaySound(m_FrontEndVOSource, MCP.eSoundType.SPEECH);
				}
			}
		}
	}
	
	/// <summary>
	/// Inserts one score into the event's ranks: it finds the first rank the score beats, shifts
	/// that rank and all lower ones down by one, and drops the lowest.
	/// </summary>
	void UpdateHighScores(int latestScore, int eventIndex)
	{
		// A zero latest score means nothing new to add, so the ranks are left alone.
		if (latestScore == 0)
			return;
		
		// go through the thing and if it's less, then add it in and shift the others down
		for (int i = 0; i < NUM_HIGH_SCORES; i++)
		{
			// The comparison is strict, so a score equal to an existing one goes below it; with
			// ranks [500,400,300,200,100] and 350, rank 2 is the first beaten.
			if (latestScore > m_HighScores[eventIndex, i])
			{
				// Shifting starts from the second-to-last rank so each value moves before it is
				// overwritten; in the example, 200 moves to rank 4 and 300 to rank 3, then 350
				// fills rank 2, giving [500,400,350,300,200].
				for (int j = NUM_HIGH_SCORES - 2; j >= i; j--)
				{
					m_HighScores[eventIndex, j + 1] = m_HighScores[eventIndex, j];
				}
				
				m_HighScores[eventIndex, i] = latestScore;
				break;
			}
		}	
	}
	
	/// <summary>
	/// Every menu change goes through here, which keeps m_CurrentMenu matching the active
	/// GameObject and restarts the voiceover delay for the new menu.
	/// </summary>
	void SwitchMenus(GameObject fromMenu, GameObject toMenu, eMenus toMenuID)
    {
        // The target is switched on before Localize runs, so its texts are active when they are
        // localized.
        toMenu.SetActiveRecursively(true);
        fromMenu.SetActiveRecursively(false);

        Localization.Localize();
		m_CurrentMenu = toMenuID;
		
		// Clearing these lets the new menu play its own voiceover after SHARE_VO_TIME.
		m_ShareVOPlayed = false;
		m_SFXTimer = 0f;
    }
	
    public void    MMTrailerButton()
    {
        Debug.Log("Trailer button");
        EtceteraAndroid.showWebView(string.Empty, "http://www.youtube.com/user/samplemoviechannel?feature=results_main");
    }
	
	public void MMSettingsButton()
    {
		SwitchMenus(m_MenuMenu, m_SettingsMenu, eMenus.SETTINGS_MENU);
		m_MusicSlider.Value = m_MCP.GetMusicVolume();
        m_SFXSlider.Value = m_MCP.GetSFXVolume();
        m_SpeechSlider.Value = m_MCP.GetSpeechVolume();
		// Copies MCP's stored settings into the sliders and mute toggle each time the settings
		// menu opens, so they show saved values and not values left over from a previous visit.
		m_MuteAllButton.SetToggleState(m_MCP.BoolToInt(m_MCP.GetMuteAll()));
    }
	
	public void MMStoreButton()
    {
		SwitchMenus(m_MenuMenu, m_StoreMenu, eMenus.STORE_MENU);
		// Store button states depend on current purchases, so they are refreshed on every entry.
		InitStoreMenuMedia();
    }
	
	void GoToAboutMenuButton()
    {
		SwitchMenus(m_MenuMenu, m_AboutMenu, eMenus.ABOUT_MENU);
    }
	
	void GoToMenuMenu()
	{
		// The about menu returns here directly, because BackButton has no case for ABOUT_MENU.
		SwitchMenus(m_AboutMenu, m_MenuMenu, eMenus.MENU_MENU);
	}
	
	void EmailParamount()
    {
        Debug.Log("Email Northvale");
        EtceteraAndroid.showEmailComposer("support@northvale.example", "The Dictator: Wadiyan Games Support", string.Empty, false);
        m_MCP.LogFlurryEvent("Paramount Email", false);
    }
	
	void VisitGarnoFen()
    {
        Debug.Log("Visit GarnoFen");
        EtceteraAndroid.showWebView(string.Empty, "http://www.garnofenmedia.example/");
    }
	
	/// <summary>
	/// Redraws the standings for m_CurStandingsEvent: the icon sprite is held on the frame whose
	/// number is the event's value, the rank texts are filled, and every text in the menu is reset
	/// to white.
	/// </summary>
	void RefreshStandingsMenu()
	{
		if (m_StandingsSprite != null)
		{
			// Starting animation 0 and then pausing on a chosen frame uses the sprite as a
			// frame-per-event icon sheet.
			m_StandingsSprite.PlayAnim(0);
			m_StandingsSprite.SetCurFrame((int)m_CurStandingsEvent);
			m_StandingsSprite.PauseAnim();
		}
		else
		{
			Debug.LogError("ERROR: null standings sprite");
		}
		
		for (int i = 0; i < NUM_HIGH_SCORES; i++)
		{
			if (m_HighScoresText[i] != null)
			{
				// "{0:n0}" adds digit grouping with no decimals under the current culture, for
				// example 12345 becomes "12,345".
				m_HighScoresText[i].Text = string.Format("{0:n0}", m_HighScores[(int)m_CurStandingsEvent, i]);
			}
			else
			{
				Debug.LogError("ERROR: null high scores text");
			}
		}
		
		// Every SpriteText under the standings menu is included, not only the rank texts.
		SpriteText[] rainbowText = m_StandingsMenu.GetComponentsInChildren<SpriteText>();
		
		foreach(SpriteText st in rainbowText)
		{
			st.gameObject.renderer.material.color = Color.white;
		}
	}
	
	/// <summary>
	/// Picks the starting event from MCP, finds the icon for the current language by its suffixed
	/// name, hides the two leaderboard-style buttons and moves the share buttons, then draws the
	/// standings.
	/// </summary>
	void InitStandingsMenu()
	{
		m_CurStandingsEvent = m_MCP.GetStandingsScreenStartEvent();
		
		// Each language has its own icon object, so the sprite reference is looked up again on
		// every entry.
		GameObject standingsIcons = GameObject.Find("EventIcon_" + Localization.GetCurrentLanguageSuffix());	
		if (standingsIcons != null)
		{
			m_StandingsSprite = standingsIcons.GetComponent<PackedSprite>();
		}
		else
		{
			Debug.LogError("ERROR: null standings sprite");
		}
		
		GameObject achievebutt = GameObject.Find("GCAchievementsButton");
		if (achievebutt != null)
		{
			achievebutt.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null GCAchievementsButton");
		}
		
		GameObject lboardButt = GameObject.Find("GCStandingsButton");
		if (lboardButt != null)
		{
			lboardButt.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError("ERROR: null GCStandingsButton");
		}
		
		GameObject sharehuh = GameObject.Find("ShareButtons");
		if (sharehuh != null)
		{
			// Places the share button group at a fixed world position, x -100 and y 3.2.
			sharehuh.transform.position = new Vector3(-100, 3.2f, 0f);
		}
		else
		{
			Debug.LogError("ERROR: null ShareButtons");
		}
		
		RefreshStandingsMenu();
	}
	
	/// <summary>
	/// Steps to the previous event in the standings, skipping events whose purchase is not recorded
	/// in MCP.
	/// </summary>
	public void SMLeftButton()
	{
		if (m_MCP == null)
		{
			Debug.LogError("ERROR: null MCP SMLeftButton");
			return;
		}
		
		// Events not listed in this switch leave m_CurStandingsEvent unchanged, and the screen is
		// still redrawn.
		switch (m_CurStandingsEvent)
		{
			case MCP.eEvents.SOCCER:
			case MCP.eEvents.BOXING:
			case MCP.eEvents.SWIMMING:
				// Subtracting one gives the previous enum value, so these three cases step back
				// one event.
				m_CurStandingsEvent = (MCP.eEvents)(m_CurStandingsEvent - 1);
				break;
			// Wrapping back from RUNNING lands on the highest unlocked event: FENCING if bought,
			// else SWIMMING if bought, else BOXING.
			case MCP.eEvents.RUNNING:
				if(m_MCP.IsInAppPurchased(MCP.eInAppPurchases.FENCING_EVENT))
				{
					m_CurStandingsEvent = MCP.eEvents.FENCING;
				}
				else if (m_MCP.IsInAppPurchased(MCP.eInAppPurchases.SWIMMING_EVENT))
				{
					m_CurStandingsEvent = MCP.eEvents.SWIMMING;
				}
				else
				{
					m_CurStandingsEvent = MCP.eEvents.BOXING;
				}
				break;
			// Going back from FENCING skips SWIMMING unless it was bought.
			case MCP.eEvents.FENCING:
				if (m_MCP.IsInAppPurchased(MCP.eInAppPurchases.SWIMMING_EVENT))
				{
					m_CurStandingsEvent = MCP.eEvents.SWIMMING;
				}
				else
				{
					m_CurStandingsEvent = MCP.eEvents.BOXING;
				}
				break;
		}
		
		RefreshStandingsMenu();
	}
	
	/// <summary>
	/// Steps to the next event, skipping events whose purchase MCP does not report.
	/// </summary>
	public void SMRightButton()
	{
		switch (m_CurStandingsEvent)
		{
			case MCP.eEvents.RUNNING:
			case MCP.eEvents.SOCCER:
			case MCP.eEvents.FENCING:
				// Adding one modulo 5 moves forward and wraps the value after the fifth event back
				// to 0.
				m_CurStandingsEvent = (MCP.eEvents)(((int)m_CurStandingsEvent + 1) % 5);
				break;
			// After BOXING comes SWIMMING if bought, else FENCING if bought, else the wrap to
			// RUNNING.
			case MCP.eEvents.BOXING:
				if (m_MCP.IsInAppPurchased(MCP.eInAppPurchases.SWIMMING_EVENT))
				{
					m_CurStandingsEvent = MCP.eEvents.SWIMMING;
				}
				else if (m_MCP.IsInAppPurchased(MCP.eInAppPurchases.FENCING_EVENT))
				{
					m_CurStandingsEvent = MCP.eEvents.FENCING;
				}
				else
				{
					m_CurStandingsEvent = MCP.eEvents.RUNNING;
				}
				break;
			// After SWIMMING comes FENCING only if bought, otherwise the list wraps to RUNNING.
			case MCP.eEvents.SWIMMING:
				if (m_MCP.IsInAppPurchased(MCP.eInAppPurchases.FENCING_EVENT))
				{
					m_CurStandingsEvent = MCP.eEvents.FENCING;
				}
				else
				{
					m_CurStandingsEvent = MCP.eEvents.RUNNING;
				}
				break;
		}
		
		RefreshStandingsMenu();
	}
	
	void AchievementsButton()
	{
		if (m_MCP != null)
			m_MCP.ShowAchievements();
	}
	
	void StandingsButton()
	{
		if (m_MCP != null)
		{
			m_MCP.ShowLeaderboards(m_CurStandingsEvent);	
		}
	}
	
	/// <summary>
	/// Shown by each share button when MCP has no positive best score for the shown event.
	/// </summary>
	void ShowErrorPromptForCurrentEvent()
	{
		string msg = "You need to record a high score in " + m_MCP.GetEventName(m_CurStandingsEvent) + " before sharing.";
		
		EtceteraAndroid.showAlert(string.Empty, msg, "OK");
	}
	
	/// <summary>
	/// Shares MCP's best score ever for the shown event, not the local rank table, through an email
	/// composer with no recipient filled in.
	/// </summary>
	void StandingsEmailButton()
	{
		int score = m_MCP.GetHighestScoreEver(m_CurStandingsEvent);
		
		// Zero and negative scores stop the share and show the prompt.
		if (score <= 0)
		{
			ShowErrorPromptForCurrentEvent();
			return;
		}
		
		string subject 	= GetLocalizedEmailScoreSubject();
		string msg 		= GetLocalizedEmailScoreText(score);
		
		Debug.Log("sharing score via email with subject: " + subject + ", and msg: " + msg);
		EtceteraAndroid.showEmailComposer(string.Empty, subject, msg, false);
        m_MCP.LogFlurryEvent("Score Email", false);
	}
	
	/// <summary>
	/// Builds the email subject in the current language; any language value of 9 or above is
	/// replaced by English, and a language without a case gives an empty subject and logs an error.
	/// </summary>
	string GetLocalizedEmailScoreSubject()
	{
		Localization.eLangs curLang = Localization.GetCurrentLang();
		
		if ((int)curLang >= 9)
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}
		
		string subjText = string.Empty;
			
		switch (curLang)
		{		
			case Localization.eLangs.ENGLISH:
				subjText = "The Dictator Wins Gold Again!";
				break;
			case Localization.eLangs.GERMAN:
				subjText = "Der Diktator holt schon wieder Gold!";
				break;
			case Localization.eLangs.SPANISH:
				subjText = "¡El Dictador gana Oro de Nuevo!";
				break;
			case Localization.eLangs.FRENCH:
				subjText = "The Dictator remporte une nouvelle médaille d'or !";
				break;
			case Localization.eLangs.ITALIAN:
				subjText = "Il Dittatore si aggiudica un altro Oro!";
				break;
			case Localization.eLangs.LATIN:
				subjText = "¡El Dictador gana Oro de Nuevo!";
				break;
			case Localization.eLangs.PORTUGUESE:
				subjText = "O Ditador Ganhou Ouro Novamente!";
				break;
			case Localization.eLangs.RUSSIAN:
				subjText = "Диктатор снова побеждает золотом!";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang);
				subjText = string.Empty;
				break;
		}
		
		return subjText;
	}
	
	/// <summary>
	/// Builds the email body with the grouped score and the event name from MCP; it uses the same
	/// language fallbacks as the subject, with an empty string for languages without a case.
	/// </summary>
	string GetLocalizedEmailScoreText(int score)
	{		
		Localization.eLangs curLang = Localization.GetCurrentLang();
		
		if ((int)curLang >= 9)
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}
		
		string msgText = string.Empty;
			
		switch (curLang)
		{		
			case Localization.eLangs.BRAZILLIAN:
				msgText = "Acabei de marcar uma pontuação de " + string.Format("{0:n0}", score) + " em " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + ", no aplicativo Jogos de Wadiya de O Ditador. Veja se consegue me vencer, baixe o aplicativo em http://bit.ly/IQA0k2 e depois assista ao trailer do filme em www.movie-br.example";
				break;
			case Localization.eLangs.ENGLISH:
				msgText = "I just got a score of " + string.Format("{0:n0}", score) + " in " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " in The Dictator: Wadiyan Games app! " + 
										"See if you can beat me, download the app now.  http://bit.ly/IQA0k2  Then check out the " + 
										"movie trailer at www.movie-site.example";
				break;
			case Localization.eLangs.GERMAN:
				msgText = "Ich habe gerade in der App 'Die Spiele von Wadiya' " + string.Format("{0:n0}", score) + " Punkte in der Disziplin " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " geholt. Versuche mich zu schlagen und hol dir die App hier: " + 
										"http://bit.ly/IQA0k2. Sieh dir auch den Trailer zum Film an unter http://www.movie-de.example/";
				break;
			case Localization.eLangs.SPANISH:
				msgText = "Obtuve una puntuación de " + string.Format("{0:n0}", score) + " en " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en la aplicación Juegos de Wadiya de El Dictador. A ver si me puedes " + 
										"ganar, descarga la aplicación ahora. http://bit.ly/IQA0k2 No te pierdas el trailer de la película en " +
										"http://www.movie-es.example/";
				break;
			case Localization.eLangs.FRENCH:
				msgText = "Je viens à l'instant de réaliser un score de " + string.Format("{0:n0}", score) + " à l'épreuve de " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en jouant à l'appli \"Les Jeux de Wadiya\". Essaie de dépasser mon score " + 
										"et télécharge l'appli ici : "+
										"http://bit.ly/IQA0k2. Regarde aussi la bande-annonce du film en allant sur : "+
										"http://www.movie-site.example/fr/";
				break;
			case Localization.eLangs.ITALIAN:
				msgText = "Ho appena realizzato " + string.Format("{0:n0}", score) + " punti a " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " nella app Giochi Wadiyani de Il Dittatore. Prova a " + 
										"battermi, scarica ora la app. http://bit.ly/IQA0k2  Poi guarda il trailer su " +
										"http://www.movie-it.example";
				break;
			case Localization.eLangs.LATIN:
				msgText = "Obtuve una puntuación de " + string.Format("{0:n0}", score) + " en " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en la aplicación Juegos de Wadiya de El Dictador " + 
										"aplicación. A ver si me puedes ganar, descarga la aplicación ahora. http://bit.ly/IQA0k2 " + 
										"Después ve el trailer de la película en http://www.movie-mx.example";
				break;
			case Localization.eLangs.PORTUGUESE:
				msgText = "Acabei de conseguir uma pontuação de " + string.Format("{0:n0}", score) + " em " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + ", na App Jogos de Wadiya de O Ditador. Vê se me consegues vencer, descarrega a app em " + 
										"http://bit.ly/IQA0k2 e depois vê o trailer do filme em www.movie-pt.example";
				break;
			case Localization.eLangs.RUSSIAN:
				msgText = "Я только что набрал " + string.Format("{0:n0}", score) + " очков в " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " в приложении Диктатор: Ристания Игры. Посмотри сможешь ли превзойти меня, загрузи приложеие!  http://bit.ly/IQA0k2 " + 
										"И также загленуть трейлер фильма на www.movie-ru.example";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang);
				msgText = string.Empty;
				break;
		}
		
		return msgText;
	}
	
	/// <summary>
	/// Posts the best score for the shown event only if a Facebook session is already valid;
	/// otherwise this press only starts the login, and the user has to press again to post.
	/// </summary>
	void StandingsFacebookButton()
	{
		int score = m_MCP.GetHighestScoreEver(m_CurStandingsEvent);
		
		if (score <= 0)
		{
			ShowErrorPromptForCurrentEvent();
			return;
		}
		
		string msg = GetLocalizedFacebookScoreText(score);
		
		Debug.Log("sharing score via facebook with msg: " + GetLocalizedFacebookScoreText(score));
		
		if (!FacebookAndroid.isSessionValid())
        {
            Debug.Log("*********<Android> about to loginWithRequestedPermissions to facebook");
			FacebookAndroid.loginWithRequestedPermissions(new string[] { "publish_stream" });
        }
        else
        {
            Debug.Log("*********<Android> post message");
            // The result arrives later in facebookPostCallback.
            Facebook.instance.postMessage(msg, facebookPostCallback);
        }
	}
	
	/// <summary>
	/// Hides the bezel and shows an alert either way; a non-null error means failure, and only the
	/// success path logs the analytics event.
	/// </summary>
	void facebookPostCallback(string error, object result)
    {
        if (error != null)
        {
            Debug.Log("************<Android> Facebook post failed: " + error);

            string msg = "Error: Facebook post failed: " + error;
            m_MCP.HideBezel();
            m_MCP.ShowAlertWithButton(string.Empty, msg, "OK");
        }
        else
        {
            Debug.Log("************<Android> Successfully posted to Facebook");

            string msg = "Facebook post successful";
            m_MCP.HideBezel();
            m_MCP.ShowAlertWithButton(string.Empty, msg, "OK");
            m_MCP.LogFlurryEvent("Score Facebook", false);
        }
    }
	
	/// <summary>
	/// Builds the Facebook text with the same language fallbacks as the email builders.
	/// </summary>
	string GetLocalizedFacebookScoreText(int score)
	{
		Localization.eLangs curLang = Localization.GetCurrentLang();
		
		if ((int)curLang >= 9)
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}
		
		string msgText = string.Empty;
			
		switch (curLang)
		{		
			case Localization.eLangs.BRAZILLIAN:
				msgText = "Acabei de marcar uma pontuação de " + string.Format("{0:n0}", score) + " em " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + ", no aplicativo Jogos de Wadiya de O Ditador. Veja se consegue me " + 
										"vencer, baixe o aplicativo agora. Depois, dê uma olhada no trailer do filme em " + 
										"www.movie-br.example";
				break;
			case Localization.eLangs.ENGLISH:
				msgText = "I just got a score of " + string.Format("{0:n0}", score) + " in " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " in The Dictator Wadiyan Games App. See if you can beat me, " + "" +
										"download the app now. http://bit.ly/IXpvcT  Then check out the movie trailer at www.movie-site.example.";
				break;
			case Localization.eLangs.GERMAN:
				msgText = "Ich habe gerade in der App 'Die Spiele von Wadiya' " + string.Format("{0:n0}", score) + " Punkte in der Disziplin " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " geholt. Versuche mich zu schlagen und hol dir die App hier: " + 
										"http://bit.ly/IXpvcT. Sieh dir auch den Trailer zum Film an unter http://www.movie-de.example/";
				break;
			case Localization.eLangs.SPANISH:
				msgText = "Obtuve una puntuación de " + string.Format("{0:n0}", score) + " en " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en la aplicación Juegos de Wadiya de El Dictador. A ver si me puedes " + 
										"ganar, descarga la aplicación ahora. http://bit.ly/IXpvcT No te pierdas el trailer de la película en " +
										" http://www.movie-es.example/";
				break;
			case Localization.eLangs.FRENCH:
				msgText = "Je viens à l'instant de réaliser un score de " + string.Format("{0:n0}", score) + " à l'épreuve de " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en jouant à l'appli \"Les Jeux de Wadiya\". Essaie de dépasser mon score " + 
										"et télécharge l'appli ici : "+
										"http://bit.ly/IXpvcT. Regarde aussi la bande-annonce du film en allant sur : "+
										"http://www.movie-site.example/fr/";
				break;
			case Localization.eLangs.ITALIAN:
				msgText = "Ho appena realizzato " + string.Format("{0:n0}", score) + " punti a " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " nella app Giochi Wadiyani de Il Dittatore. Prova a " + 
										"battermi, scarica ora la app. http://bit.ly/IXpvcT  Poi guarda il trailer su " +
										"http://www.movie-it.example";
				break;
			case Localization.eLangs.LATIN:
				msgText = "Obtuve una puntuación de " + string.Format("{0:n0}", score) + " en " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en la aplicación Juegos de Wadiya de El Dictador " + 
										"aplicación. A ver si me puedes ganar, descarga la aplicación ahora. http://bit.ly/IXpvcT " + 
										"Después ve el trailer de la película en http://www.movie-mx.example";
				break;
			case Localization.eLangs.PORTUGUESE:
				msgText = "Acabei de conseguir uma pontuação de " + string.Format("{0:n0}", score) + " em " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + ", na App Jogos de Wadiya de O Ditador. Vê se me consegues vencer, descarrega a app em " + 
										"http://bit.ly/IXpvcT e depois vê o trailer do filme em www.movie-pt.example";
				break;
			case Localization.eLangs.RUSSIAN:
				msgText = "Я только что набрал " + string.Format("{0:n0}", score) + " очков в " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " в приложении Диктатор: Ристания Игры. Посмотри сможешь ли превзойти меня, загрузи приложеие!  http://bit.ly/IXpvcT " + 
										"И также загленуть трейлер фильма на www.movie-ru.example";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang);
				msgText = string.Empty;
				break;
		}
		
		return msgText;
	}
	
	/// <summary>
	/// Posts the best score through Twitter if logged in, and otherwise only opens the login
	/// dialog.
	/// </summary>
	void StandingsTwitterButton()
	{
		int score = m_MCP.GetHighestScoreEver(m_CurStandingsEvent);
		Debug.Log("sending twitter score with message: " + GetLocalizedTwitterScoreText(score));
		if (score <= 0)
		{
			ShowErrorPromptForCurrentEvent();
			return;
		}
		
		string msg = GetLocalizedTwitterScoreText(score);
		
		if (!TwitterAndroid.isLoggedIn())
        {
            Debug.Log("************<Android> must first log in");
            TwitterAndroid.showLoginDialog();
        }
        else
        {
            Debug.Log("*********<Android> attempt to post update");
            TwitterAndroid.postUpdate(msg);
        }
        // The score post type is stored in MCP in both branches, including when only the login
        // dialog was shown.
        m_MCP.SetTwitterPostType(MCP.eTwitterPostType.SCORE_TWITTER);
	}
	
	/// <summary>
	/// Builds the shorter Twitter text, with the same language fallbacks as the other message
	/// builders.
	/// </summary>
	string GetLocalizedTwitterScoreText(int score)
	{
		Localization.eLangs curLang = Localization.GetCurrentLang();
		
		if ((int)curLang >= 9)
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}
		
		string msgText = string.Empty;
			
		switch (curLang)
		{		
			case Localization.eLangs.BRAZILLIAN:
				msgText = "Consegui uma pontuação de " + string.Format("{0:n0}", score) + " em " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + ", no aplicativo Jogos de Wadiya de O Ditador. " + 
										"Veja se consegue me vencer, baixe o aplicativo agora. http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.ENGLISH:
				msgText = "Got a score of " + string.Format("{0:n0}", score) + " in " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " in The Dictator App. See if you can beat me, " + 
										"download the app now. http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.GERMAN:
				msgText = string.Format("{0:n0}", score) + " Punkte im " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " mit der Diktator-App. Versuch mich zu schlagen & hol dir die App hier: " + 
										"http://bit.ly/Hz6Emm  @SampleGameNews";
				break;
			case Localization.eLangs.SPANISH:
				msgText = "Obtuve una puntuación de " + string.Format("{0:n0}", score) + " en " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en la aplicación de El Dictador. A ver si me puedes " + 
										"ganar, descarga la aplicación ahora. http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.FRENCH:
				msgText = "Un score de " + string.Format("{0:n0}", score) + " points en "+ 
										m_MCP.GetEventName(m_CurStandingsEvent) + " avec l'appli The Dictator. Essaie de me battre et télécharge l'appli ici : "+
										"http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.ITALIAN:
				msgText = "Ho realizzato " + string.Format("{0:n0}", score) + " punti a " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " nella app de Il Dittatore. Prova a " + 
										"battermi, scarica ora la app. http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.LATIN:
				msgText = "Obtuve una puntuación de " + string.Format("{0:n0}", score) + " en " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " en la aplicación de El Dictador. A ver si me " + 
										"puedes ganar, descarga la aplicación ahora. http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.PORTUGUESE:
				msgText = "Consegui " + string.Format("{0:n0}", score) + " pontos em " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + ", na App de O Ditador. Vê se me consegues vencer, " + 
										"descarrega a app http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			case Localization.eLangs.RUSSIAN:
				msgText = "Набрано " + string.Format("{0:n0}", score) + " очков в " + 
										m_MCP.GetEventName(m_CurStandingsEvent) + " в приложении Диктатор. Посмотри сможешь ли превзойти " + 
										"меня, загрузи приложение!  http://bit.ly/Hz6Emm @SampleGameNews";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang);
				msgText = string.Empty;
				break;
		}
		
		return msgText;
	}
	
    public void MMMenuMenuButton()
    {
        SwitchMenus(m_MainMenu, m_MenuMenu, eMenus.MENU_MENU);
    }
	
	public void	MMStandingsButton()
	{
		SwitchMenus(m_MainMenu, m_StandingsMenu, eMenus.STANDINGS_MENU);
		InitStandingsMenu();
	}
	
	/// <summary>
	/// Called when an event list item is picked; the item's Data tag set in Start decides whether a
	/// level loads or the store opens.
	/// </summary>
	public void MMEventPickCallback()
	{
		// Data holds the item's position in m_EventsListItems, not its row in the scroll list, so
		// the index stays valid after the list is rebuilt.
		int index = (int)m_EventsScrollList.SelectedItem.Data;
		
		Debug.Log("item picked " + index);
		
		// Indexes past the level table are rejected with an error before any level lookup.
		if (index >= m_EventLevels.Length)
        {
            Debug.LogError("ERROR: invalid event: " + index);	
			return;
        }
		
		// load the appropriate level or the shop
		if (index <= 4)
		{
			// For indexes 0 to 4, sound is stopped and a bezel shown before the level loads,
			// because the level load leaves this scene.
			m_MCP.DestroySound();
			m_MCP.ShowBezelWithLabel(string.Empty);
			Application.LoadLevel(m_EventLevels[index]);
		}
		else
		{
			// Indexes 5 and 6 are the locked entries, so picking one opens the store from the main
			// menu.
			SwitchMenus(m_MainMenu, m_StoreMenu, eMenus.STORE_MENU);
			InitStoreMenuMedia();
		}
	}
	
	/// <summary>
	/// Rebuilds the event list: three fixed entries, then either the bought or the locked entry for
	/// swimming and for fencing, then every item reset to a normal, unselected state.
	/// </summary>
	void InitChooseEventMenu()
	{
		if (m_MCP == null)
        {
            Debug.LogError("ERROR: null m_MCP MMGamesButton()");
			return;
        }
	
		// Clearing first keeps the rebuild from stacking duplicates on each return to the main
		// menu.
		m_EventsScrollList.ClearList(false);

		m_EventsScrollList.AddItem(m_EventsListItems[0]);
		m_EventsScrollList.AddItem(m_EventsListItems[1]);
		m_EventsScrollList.AddItem(m_EventsListItems[2]);
		
		bool fencingBought 	= m_MCP.IsInAppPurchased(MCP.eInAppPurchases.FENCING_EVENT);
		bool swimmingBought = m_MCP.IsInAppPurchased(MCP.eInAppPurchases.SWIMMING_EVENT);
		
		// Item 5 is the locked swimming entry and item 3 the playable one; fencing uses items 6
		// and 4 the same way.
		if (!swimmingBought)
		{
			m_EventsScrollList.AddItem(m_EventsListItems[5]);
		}
		else
		{
			m_EventsScrollList.AddItem(m_EventsListItems[3]);
		}
		
		if (!fencingBought)
		{
			m_EventsScrollList.AddItem(m_EventsListItems[6]);
		}
		else
		{
			m_EventsScrollList.AddItem(m_EventsListItems[4]);
		}
		
		// Resets every item, including the ones not added this time, to a fixed local z of -0.57
		// and the normal state, so a previous press or selection does not carry over.
		for (int i = 0; i < m_EventsListItems.Length; i++)
		{
			Vector3 origPos = m_EventsListItems[i].gameObject.transform.localPosition;
			m_EventsListItems[i].gameObject.transform.localPosition = new Vector3(origPos.x, origPos.y, -0.57f);
			m_EventsListItems[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			m_EventsListItems[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			m_EventsListItems[i].selected = false;
		}
	}
	
	public void GMGameButtonLocked()
	{
		SwitchMenus(m_MainMenu, m_StoreMenu, eMenus.STORE_MENU);
		InitStoreMenuMedia();
	}
	
    public void MMPhotoBoothButton()
    {
        m_MCP.ShowBezelWithLabel(string.Empty);
        m_MCP.LogFlurryEvent("Photo Start", false);
        Application.LoadLevel("PhotoBooth");
    }

	/// <summary>
	/// Shared value-changed handler for the store buttons; the pressed button's GameObject tag
	/// decides which purchase MCP starts.
	/// </summary>
	void ButtonChangedDelegate(IUIObject obj)
    {
		Debug.Log("***************<Android> ButtonChangedDelegate()");
		
		// An untagged button or an unknown tag only logs an error.
		switch(obj.gameObject.tag)
		{
			case "BuySwimming":
				m_MCP.BeginInAppPurchase(MCP.eInAppPurchases.SWIMMING_EVENT);
				break;
			case "BuyFencing":
				m_MCP.BeginInAppPurchase(MCP.eInAppPurchases.FENCING_EVENT);
				break;
			case "BuyPhotoPack":
				m_MCP.BeginInAppPurchase(MCP.eInAppPurchases.PHOTO_PACK);
				break;
			case "BuyAll":
				m_MCP.BeginInAppPurchase(MCP.eInAppPurchases.UNLOCK_ALL);
				break;
			default:
				Debug.LogError("ERROR: invalid in app purchase button " + obj.gameObject.tag);
				break;	
		}
    }
	
	/// <summary>
	/// Marks the full bundle as bought once swimming, fencing and the photo pack are all bought
	/// separately.
	/// </summary>
	public void CheckIfAllHaveBeenBoughtIndependently()
	{
		if (m_MCP.IsInAppPurchased(MCP.eInAppPurchases.SWIMMING_EVENT) 
			&& m_MCP.IsInAppPurchased(MCP.eInAppPurchases.FENCING_EVENT) 
			&& m_MCP.IsInAppPurchased(MCP.eInAppPurchases.PHOTO_PACK))
		{
			m_MCP.SetPurchasedAll();
		}
	}
	
	public void ToggleStoreButton(int index, bool enabled)
	{
		m_StoreMenuButtons[index].controlIsEnabled = enabled;
	}
	
	/// <summary>
	/// Binds store slot 3 to the language-specific all button, enables each unbought item's button,
	/// and then checks whether the three separate purchases add up to the bundle.
	/// </summary>
	void InitStoreMenuMedia()
	{
		// init the all button
		GameObject allButton = GameObject.Find("AllButton_" + Localization.GetCurrentLanguageSuffix());
		if (allButton != null)
		{
			UIButton allUIButt = (UIButton)allButton.GetComponent<UIButton>();
			
			if (allUIButt != null)
			{
				// Slot 3 is overwritten on every store entry, since the all button in use depends
				// on the current language suffix.
				m_StoreMenuButtons[3] = allUIButt;
			    m_StoreMenuButtons[3].SetValueChangedDelegate(ButtonChangedDelegate);
			}
			else
			{
				Debug.LogError("ERROR: null UIbutton in store");
			}
		}
		else
		{
			Debug.LogError("ERROR: null store button game object");
		}
		
		// Button i is tied to purchase value i, so the button order must match the purchase enum's
		// first four values.
		for (int i = 0; i < 4; i++)
		{
			if (m_MCP.IsInAppPurchased((MCP.eInAppPurchases)i))
			{
				m_StoreMenuButtons[i].controlIsEnabled = false;
			}
			else
			{
				m_StoreMenuButtons[i].controlIsEnabled = true;
			}
		}
		
		CheckIfAllHaveBeenBoughtIndependently();
	}
	
	/// <summary>
	/// Asks MCP to restore earlier purchases.
	/// </summary>
	void RestoreItemsButton()
	{
		Debug.Log("****<Android> restore items button pressed");
		m_MCP.RestorePurchases();
	}

	/// <summary>
	/// Click and back sounds share one volume; if either source is missing, neither is changed.
	/// </summary>
	public void SetButtonVolume(float volume)
    {        
		if (m_ClickSound == null || m_BackSound == null)
		{
			Debug.LogError("ERROR: null button sounds");
			return;
		}
		
		m_ClickSound.volume = volume;
        m_BackSound.volume = volume;
    }
	
	/// <summary>
	/// Slider moves are ignored while everything is muted, so muting holds until the toggle
	/// changes, and they only take effect in the settings menu.
	/// </summary>
	void	MusicSlider()
    {
		if (m_MCP.GetMuteAll())
			return;
		
        if (m_CurrentMenu == eMenus.SETTINGS_MENU)
        {
            m_MCP.SetMenuMusicVolume(m_MusicSlider.Value);
        }
    }

    /// <summary>
    /// The SFX slider only drives the two button sound volumes here.
    /// </summary>
    void	SFXSlider()
    {
		if (m_MCP.GetMuteAll())
			return;
		
        if (m_CurrentMenu == eMenus.SETTINGS_MENU)
        {
            SetButtonVolume(m_SFXSlider.Value);
        }
    }

    void	SpeechSlider()
    {
    }
	
	/// <summary>
	/// Toggle state 0 restores the slider volumes and state 1 sets button and music volume to zero;
	/// any other state does nothing.
	/// </summary>
	void	MuteAll()
    {
		if (m_MuteAllButton.StateNum == 0)
		{
			SetButtonVolume(m_SFXSlider.Value);
			m_MCP.SetMenuMusicVolume(m_MusicSlider.Value);
		}
		else if (m_MuteAllButton.StateNum == 1)
		{
			SetButtonVolume(0);
			m_MCP.SetMenuMusicVolume(0f);
		}
    }
	
	/// <summary>
	/// Goes back one level from the current menu; the main and about menus have no case, so
	/// pressing back there does nothing.
	/// </summary>
	public void BackButton()
    {
		switch (m_CurrentMenu)
		{
			// Returning to the main menu rebuilds the event list, since a purchase made since the
			// last visit changes which entries show.
			case eMenus.MENU_MENU:
				SwitchMenus(m_MenuMenu, m_MainMenu, eMenus.MAIN_MENU);
				InitChooseEventMenu();
				break;
			case eMenus.STANDINGS_MENU:
				SwitchMenus(m_StandingsMenu, m_MainMenu, eMenus.MAIN_MENU);
				InitChooseEventMenu();
				break;
			// Settings are saved through MCP before leaving, which is the only place slider and
			// mute values are passed to MCP in this class.
			case eMenus.SETTINGS_MENU:
				m_MCP.UpdateSettings(m_MusicSlider.Value, m_SFXSlider.Value, m_SpeechSlider.Value, m_MuteAllButton.StateNum);
				SwitchMenus(m_SettingsMenu, m_MenuMenu, eMenus.MENU_MENU);
				break;
			case eMenus.STORE_MENU:
				SwitchMenus(m_StoreMenu, m_MenuMenu, eMenus.MENU_MENU);
				break;
		}
    }
}
