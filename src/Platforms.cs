using UnityEngine;

/// <summary>
/// The Platform of the device the game runs on.
/// </summary>
public static class Platforms
{
	public static Platform platform
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return Platform.Android;
				case RuntimePlatform.IPhonePlayer:
					return Platform.iPhone;
				default:
					return Platform.Standalone;
			}
		}
	}
}
