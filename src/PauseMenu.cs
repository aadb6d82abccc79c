using UnityEngine;

/// <summary>
/// The in-game pause button and the pause menu's resume, help and quit. Resume is a button that
/// calls the event's own PauseButton.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	public GameObject m_PauseButton;
	public GameObject m_Menu;
	public GameObject m_Help;

	public event helpClosedHandler helpClosed;

	private string m_EventName;

	public void InitForGame()
	{
		m_PauseButton.SetActive(true);
		m_Menu.SetActive(false);
		m_Help.SetActive(false);
	}

	public void InitForPauseMenu()
	{
		m_PauseButton.SetActive(false);
		m_Menu.SetActive(true);
		m_Help.SetActive(false);
	}

	public void SetEventName(string eventName)
	{
		m_EventName = eventName;
	}

	void HelpButton()
	{
		m_Menu.SetActive(false);
		m_Help.SetActive(true);
	}

	void CloseHelpButton()
	{
		m_Help.SetActive(false);
		m_Menu.SetActive(true);
		if (helpClosed != null)
		{
			helpClosed();
		}
	}

	void QuitButton()
	{
		GameObject mcp = GameObject.Find("_MCP");
		if (mcp != null)
		{
			mcp.GetComponent<MCP>().LogFlurryEvent("Quit " + m_EventName);
		}
		GameObject persistentData = GameObject.Find("PersistentData");
		if (persistentData != null)
		{
			Destroy(persistentData);
		}
		Application.LoadLevel("FrontEnd");
	}
}
