/*
 * Narrows this object horizontally on iPad. It then loads Splash on the first launch and FrontEnd
 * on later launches, based on a stored flag.
 */
using UnityEngine;

public class IntroFork : MonoBehaviour
{

    // Use this for initialization
	void Start ()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer && SystemInfo.deviceModel == "iPad")
        {
            this.gameObject.transform.localScale = new Vector3(.89f, 1f, 1f);
        }
        
        int splashPlayed = PlayerPrefs.GetInt("firstSplash");
        Debug.Log("intro fork "+ splashPlayed);
		if( splashPlayed == 1 )
		{
			Application.LoadLevel("FrontEnd");
		}
		else
		{
			// The flag is stored before loading, so every later launch skips Splash.
			PlayerPrefs.SetInt("firstSplash", 1);
			Application.LoadLevel("Splash");
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
