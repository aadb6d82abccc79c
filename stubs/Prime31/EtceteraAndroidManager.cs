// Stand-in for prime31's Android Etcetera event manager (no phone here): the alert and photo picker events, and loading an image file into a texture.
#pragma warning disable 0414
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action albumChooserCancelledEvent;
	public static event Action photoChooserCancelledEvent;
	public static event Action<string> albumChooserSucceededEvent;
	public static event Action<string> photoChooserSucceededEvent;
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	public static Texture2D textureFromFileAtPath(string filePath)
	{
		StbImageSharp.ImageResult image = PhoneFiles.Read(filePath);
		return image == null ? null : PhoneFiles.ToTexture(image);
	}

	internal static void RaiseAlertButtonClicked(string label)
	{
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(label);
		}
	}

	internal static void RaiseChooserSucceeded(bool album, string path)
	{
		Action<string> e = album ? albumChooserSucceededEvent : photoChooserSucceededEvent;
		if (e != null)
		{
			e(path);
		}
	}

	internal static void RaiseChooserCancelled(bool album)
	{
		Action e = album ? albumChooserCancelledEvent : photoChooserCancelledEvent;
		if (e != null)
		{
			e();
		}
	}

	internal static void Reset()
	{
		albumChooserCancelledEvent = null;
		photoChooserCancelledEvent = null;
		albumChooserSucceededEvent = null;
		photoChooserSucceededEvent = null;
		alertButtonClickedEvent = null;
		alertCancelledEvent = null;
	}
}
