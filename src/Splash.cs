/*
 * Splash screen that localises the UI on start, narrows the scene horizontally on iPad, and holds
 * the enter button at its starting local position.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	public UIButton m_EnterButton;

    Vector3 m_ButtonLoc;

    
	void Start () {
    
		Localization.SetupCurrentLanguage ();
		Localization.Localize ();
		
		if (m_EnterButton == null)
		{
			Debug.LogError("ERROR: null enter games button");
		}

        if (Application.platform == RuntimePlatform.IPhonePlayer && 
            SystemInfo.deviceModel == "iPad")
        {
            // Scales only x, squeezing the layout to 89% width on iPad.
            this.gameObject.transform.localScale = new Vector3(0.89f, 1, 1);
        }

        // Stored once here; each callback below writes it back, so the button cannot drift from
        // this spot during updates, physics steps, rendering or GUI passes.
        m_ButtonLoc = m_EnterButton.transform.localPosition;
	}
	
	/// <summary>
	/// Loads the FrontEnd scene; both platform branches load the same level.
	/// </summary>
	void StartFrontEnd ()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			Application.LoadLevel("FrontEnd");
		}
		else
		{
			Application.LoadLevel("FrontEnd");
		}
	}

    void LateUpdate()
    {
        m_EnterButton.transform.localPosition = m_ButtonLoc;
    }

    void FixedUpdate()
    {
        m_EnterButton.transform.localPosition = m_ButtonLoc;
    }

    void OnPreRender()
    {
        m_EnterButton.transform.localPosition = m_ButtonLoc;
    }

    void OnGUI()
    {
        m_EnterButton.transform.localPosition = m_ButtonLoc;
	}

    void Update()
    {
        m_EnterButton.transform.localPosition = m_ButtonLoc;
    }


}
