/*
 * Computes a uniform scale factor that fits a base design resolution to the current screen.
 */
using UnityEngine;

public class CrossPlatformUtils : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public static float getScaleVal(float baseWidth = 960, float baseHeight = 640)
	{
		float ratio = baseWidth / Screen.width;
		float scaleRatio = baseHeight / ratio / (float)Screen.height;
			
		// For a 1024x768 screen, fitting the width gives a height of 682.7, which is under 768, so
		// this branch returns 960/(640/768)/1024 = 1.125.
		if ((baseHeight / ratio) < Screen.height)
		{
			ratio = baseHeight / (float)Screen.height;
			scaleRatio = baseWidth / ratio / (float)Screen.width;
		}
		
		return scaleRatio;
	}
}
