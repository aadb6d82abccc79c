/*
 * Shows the soccer podium. Start takes the latest soccer score from MCP, posts it, writes it and
 * two derived scores to sprite texts, picks a random voice clip and starts the music. Update plays
 * the voice after two seconds and returns to the front-end standings once the music stops.
 */
using UnityEngine;

public class Podium2 : MonoBehaviour
{
	public GameObject m_AladeenScore;
	public GameObject m_2ndScore;
	public GameObject m_3rdScore;

	public AudioSource m_Music;
	public AudioSource m_VO;

	public AudioClip[] m_Clips;

	MCP m_MCP;

	float m_VOTimer;
	
	void Start()
	{
		
		GameObject mcpObj = GameObject.Find("_MCP");
		if(mcpObj == null)
		{
			Debug.LogWarning("ERROR: can't find _MCP object");
		}
		else
		{
			m_MCP = mcpObj.GetComponent<MCP>();
		}

		if(m_MCP == null)
		{
			Debug.LogWarning("ERROR null m_MCP");
		}
		
		int aladeenScore = 0;
		
		if (m_MCP != null)
		{
			aladeenScore = aladeenScore = m_MCP.GetLatestScoreValue(MCP.eEvents.SOCCER);
			m_MCP.PostLeaderBoardScore(MCP.eEvents.SOCCER, aladeenScore);
		}
		
		m_AladeenScore.GetComponent<SpriteText>().Text = aladeenScore.ToString();
		// Second and third place are 5% and 2% of the score, truncated: a score of 1000 gives 50
		// and 20.
		m_2ndScore.GetComponent<SpriteText>().Text = ((int)(aladeenScore * 0.05f)).ToString();
		m_3rdScore.GetComponent<SpriteText>().Text = ((int)(aladeenScore * 0.02f)).ToString();
		
		m_VOTimer = 0;

		int randClip = Random.Range(0, m_Clips.Length);

		m_VO.clip = m_Clips[randClip];

		m_Music.Play();
	}

	void Update()
	{
		if(m_MCP == null)
		{
			return;
		}

		m_VOTimer += Time.deltaTime;
		
		if(m_VOTimer >= 2.0f)
		{		
			m_VO.Play();
			// Pushes the timer far below 2 so the voice is not played again.
			m_VOTimer = -3000000000f;
		}

		if(!m_Music.isPlaying)
		{
			GoToFrontEnd();
		}
	}

	private void GoToFrontEnd()
	{
		if (m_MCP != null)
		{
			m_MCP.SetStartMenu(FrontEndManager.eMenus.STANDINGS_MENU);
			m_MCP.SetStandingsScreenStartEvent(MCP.eEvents.SOCCER);
		}
		
		m_MCP.ShowBezelWithLabel(string.Empty);

        Application.LoadLevel ("FrontEnd");
	}
}
