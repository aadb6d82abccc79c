/*
 * Runs the podium screen for one of four events. On start it localizes the UI, refits the camera
 * and layout on Android, reads the event's latest score from the _MCP object and posts it to the
 * leaderboard. It then shows that score and two derived opponent scores on each active
 * PodiumScore. Update waits two seconds, then plays music, sound effects and one voice line at
 * volumes taken from MCP. When a second, longer wait has passed and the voice line has stopped,
 * GoToFrontEnd loads the FrontEnd scene set to open the standings for this event; the background
 * button triggers the same transition at once.
 */
using UnityEngine;

public class Podium : MonoBehaviour
{
	static private float SECOND_PLACE_MULTIPLIER = 0.02f;
	static private float THIRD_PLACE_MULTIPLIER = 0.01f;
	
	static private float SFX_VOLUME = 1.0f;
	static private float MUSIC_VOLUME = 0.35f;
	static private float VO_VOLUME = 1.0f;
	
	public PodiumScore[] scores;

	public AudioSource[]  m_VO; // voice overs
	public AudioSource    m_Music; // background music
	public AudioSource[]  m_SFX; // sound effects that play
	public BulbFlash      cameraFlash; // camera bulb flash
	
	public UIButton m_BGButton;
	
	/// <summary>
	/// Chosen once in Start as 0 to 3, so m_VO needs at least four entries.
	/// </summary>
	int m_CurVO; // index
	/// <summary>
	/// Shared by both phases of Update: first it counts the 2-second delay before audio starts,
	/// then the time until the screen may be left.
	/// </summary>
	float m_VOTimer; // before VO
	float m_VOWaitTime; // before VO
	/// <summary>
	/// False during the first wait and true once audio has started; this flag switches Update to
	/// its exit phase.
	/// </summary>
	bool m_VOPlayed;
	
    MCP m_MCP;
    public MCP.eEvents m_ThisEventPodium;
	
	// Use this for initialization
	void Start ()
	{
		Localization.SetupCurrentLanguage();
		Localization.Localize();
		// Lets the background button skip the timed wait and go straight to the front end.
		m_BGButton.AddValueChangedDelegate(PodiumButton);

		if (Application.platform == RuntimePlatform.Android)
		{
			float scaleVal = CrossPlatformUtils.getScaleVal(960, 640);
			Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
			Vector3 camPos = mainCamera.transform.position;
			// Divides the camera's z position and orthographic size by the factor
			// CrossPlatformUtils returns for a 960x640 reference size.
			camPos.z /= scaleVal;
			mainCamera.transform.position = camPos;
			mainCamera.GetComponent<Camera>().orthographicSize /= scaleVal;
			
			// move scoreboard to top
			GameObject scoreboard = GameObject.Find("PodiumScore");
			for (int i = 0; i < scoreboard.transform.GetChildCount(); i++)
			{
				Transform t = scoreboard.transform.GetChild(i);
				// Shifts each child by minus its world y, which puts it at y 0 when its axes line
				// up with the world's.
				t.Translate(0, (t.position.y * -1), 0);
			}
			
			float zVal = scoreboard.transform.position.z;
			// The screen point sits at half the width and one eighth of the height measured from
			// the bottom edge; z is reset afterwards so the scoreboard keeps its depth.
			Vector3 pos = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height*0.125f, zVal));
			pos.z = zVal;
			scoreboard.transform.position = pos;
			
			// move next button
			GameObject nextButton = GameObject.Find("Next");
			zVal = nextButton.transform.position.z;
			Vector3 pos2 = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, Screen.height*0.9f, zVal));
			pos2.z = zVal;
			nextButton.transform.position = pos2;
		}
				
		GameObject mcpObj = GameObject.Find("_MCP");
		if(mcpObj == null)
		{
			Debug.LogError("ERROR: can't find _MCP object");
		}
		else
		{
			m_MCP = mcpObj.GetComponent<MCP>();
		}
		
		if(m_MCP == null)
		{
			Debug.LogError("ERROR null m_MCP");
		}
		
		m_VOTimer = 0.0f;
		m_VOWaitTime = 2.0f;
		m_VOPlayed = false;
		
		m_CurVO = Random.Range(0, 4);
		
		
		// Stays -1 if m_ThisEventPodium is none of the four handled events; the boards then show
		// -1, -1 and -1, because Mathf.Floor rounds the small negative products down.
		int lastEventScoreValue = -1;
		
		if (m_MCP == null)
		{
			Debug.LogError("ERROR: null MCP in podium event: " + m_ThisEventPodium);
			        // The scoreboards are left unset here, but Update still plays the audio,
			        // because each of its MCP uses is null-checked.
			        return;
		}
		
		switch (m_ThisEventPodium)
		{
		case MCP.eEvents.RUNNING:
			lastEventScoreValue = m_MCP.GetLatestScoreValue(MCP.eEvents.RUNNING);
			m_MCP.PostLeaderBoardScore(MCP.eEvents.RUNNING, lastEventScoreValue);
			break;
		case MCP.eEvents.SWIMMING:
			lastEventScoreValue = m_MCP.GetLatestScoreValue(MCP.eEvents.SWIMMING);
			m_MCP.PostLeaderBoardScore(MCP.eEvents.SWIMMING, lastEventScoreValue);
			break;
		case MCP.eEvents.BOXING:
			lastEventScoreValue = m_MCP.GetLatestScoreValue(MCP.eEvents.BOXING);
			m_MCP.PostLeaderBoardScore(MCP.eEvents.BOXING, lastEventScoreValue);
			break;
		case MCP.eEvents.FENCING:
			lastEventScoreValue = m_MCP.GetLatestScoreValue(MCP.eEvents.FENCING);
			m_MCP.PostLeaderBoardScore(MCP.eEvents.FENCING, lastEventScoreValue);
			break;
		}
		
		foreach (PodiumScore score in scores)
		{
			if (score.gameObject.active)
			{
				// The third-place value goes into the first opponent slot: a score of 5000 shows
				// 5000, 50 and 100.
				score.setScores(lastEventScoreValue, (int)Mathf.Floor(lastEventScoreValue * THIRD_PLACE_MULTIPLIER), (int)Mathf.Floor(lastEventScoreValue * SECOND_PLACE_MULTIPLIER));
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!m_VOPlayed)
		{
			m_VOTimer += Time.deltaTime;
			
			if (m_VOTimer >= m_VOWaitTime)
			{
				// play music
				if (m_Music != null)
				{
					if (m_MCP != null)
					{
						if (m_MCP.GetMuteAll())
						{
							m_Music.volume = 0;
						}
						else
						{
							m_Music.volume = m_MCP.GetMusicVolume () * MUSIC_VOLUME;
						}
					}
					m_Music.Play();
				}
				
				// play sfx
				foreach (AudioSource audioObj in m_SFX)
				{
					if (m_MCP != null)
					{
						if (m_MCP.GetMuteAll())
						{
							audioObj.volume = 0;
						}
						else
						{
							audioObj.volume = m_MCP.GetSFXVolume() * SFX_VOLUME;
						}
					}
					
					audioObj.Play();
				}
				
				if (m_MCP != null)
				{
					// The mute if/else below is nested under the cameraFlash null check, so
					// neither branch runs when no flash is assigned.
					if (cameraFlash != null)
						if (m_MCP.GetMuteAll())
					{
						cameraFlash.volume = 0;
					}
					else
					{
						cameraFlash.volume = m_MCP.GetSFXVolume();
					}
					
					if (m_MCP.GetMuteAll())
					{
						m_VO[m_CurVO].volume = 0;
					}
					else
					{
						m_VO[m_CurVO].volume = m_MCP.GetSFXVolume() * VO_VOLUME;
					}
				}

				m_VOPlayed = true;
				// play vo
				m_VO[m_CurVO].Play();
				m_VOTimer = 0.0f;
				
				if (m_Music != null)
				{
					// The second wait counts from the moment the voice starts: a 30-second music
					// clip gives 32 seconds before the exit check.
					m_VOWaitTime = m_Music.clip.length + 2.0f;
				}
				else
				{
					m_VOWaitTime = 8.0f;
				}
			}
		}
		else
		{
			m_VOTimer += Time.deltaTime;
			
			// Leaves only when the wait has passed and the chosen voice line has also finished.
			if (m_VOTimer >= m_VOWaitTime && !m_VO[m_CurVO].isPlaying)
			{
				GoToFrontEnd();
			}
		}
	}
	
	/// <summary>
	/// Sets MCP to open the standings menu for this event and shows the bezel with no label, then
	/// loads FrontEnd; the scene still loads when MCP is missing.
	/// </summary>
	private void GoToFrontEnd()
	{
		if (m_MCP != null)
		{
			m_MCP.SetStartMenu(FrontEndManager.eMenus.STANDINGS_MENU);
			m_MCP.SetStandingsScreenStartEvent(m_ThisEventPodium);

			m_MCP.ShowBezelWithLabel(string.Empty);
		}
		
		Application.LoadLevel ("FrontEnd");
	}
	
	private void PodiumButton(IUIObject obj) {
        GoToFrontEnd();
    }
}
