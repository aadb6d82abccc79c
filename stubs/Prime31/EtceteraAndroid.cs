// Stand-in for prime31's Android Etcetera plug-in (no phone here): prints dialogs, web views and mails; the host answers alerts and photo pickers; image files are real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using UnityEngine;

public static class EtceteraAndroid
{
	static readonly List<string[]> s_Alerts = new List<string[]>();
	static bool s_Progress;
	static string s_Picker;
	static string s_PickerName;

	public static void showProgressDialog(string title, string message)
	{
		s_Progress = true;
		string text = Join(title, message);
		Console.WriteLine("[Progress] show" + (text.Length > 0 ? ": " + text : ""));
	}

	public static void hideProgressDialog()
	{
		if (!s_Progress)
		{
			return;
		}
		s_Progress = false;
		Console.WriteLine("[Progress] hide");
	}

	public static void showAlert(string title, string message, string buttonTitle)
	{
		ShowAlert(title, message, new string[] { buttonTitle });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		ShowAlert(title, message, new string[] { positiveButton, negativeButton });
	}

	// The host's "alert LABEL": the player presses that button on the alert on top.
	public static void AnswerAlert(string label)
	{
		if (s_Alerts.Count == 0)
		{
			Debug.LogError("[Alert] no alert on screen");
			return;
		}
		string[] buttons = s_Alerts[s_Alerts.Count - 1];
		if (Array.IndexOf(buttons, label) < 0)
		{
			Debug.LogError("[Alert] the alert has no button \"" + label + "\"");
			return;
		}
		s_Alerts.RemoveAt(s_Alerts.Count - 1);
		EtceteraAndroidManager.RaiseAlertButtonClicked(label);
	}

	public static void showWebView(string title, string url)
	{
		Console.WriteLine("[WebView] " + Join(title, url));
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		showEmailComposer(toAddress, subject, text, isHTML, null);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Console.WriteLine("[Mail] to=" + toAddress + " subject=" + subject + " body=" + text + " attach=" + (attachmentFilePath ?? ""));
	}

	public static void promptForPictureFromAlbum(int desiredWidth, int desiredHeight, string albumName)
	{
		s_Picker = "album";
		s_PickerName = albumName;
		Console.WriteLine("[Photo] choose a picture from the album");
	}

	public static void promptToTakePhoto(int desiredWidth, int desiredHeight, string name)
	{
		s_Picker = "camera";
		s_PickerName = name;
		Console.WriteLine("[Photo] take a photo");
	}

	// The host's "photo PATH": the open picker returns a copy of that file in the data folder; no path cancels it.
	public static void AnswerPhoto(string path)
	{
		if (s_Picker == null)
		{
			Debug.LogError("[Photo] no photo picker is open");
			return;
		}
		bool album = s_Picker == "album";
		string name = s_PickerName;
		s_Picker = null;
		s_PickerName = null;
		if (string.IsNullOrEmpty(path))
		{
			Console.WriteLine("[Photo] cancelled");
			EtceteraAndroidManager.RaiseChooserCancelled(album);
			return;
		}
		string chosen = path;
		if (File.Exists(path))
		{
			chosen = Path.Combine(PhoneFiles.DataFolder(null), (string.IsNullOrEmpty(name) ? "photo" : name) + Path.GetExtension(path));
			if (Path.GetFullPath(chosen) != Path.GetFullPath(path))
			{
				File.Copy(path, chosen, true);
			}
		}
		Console.WriteLine("[Photo] chosen: " + chosen);
		EtceteraAndroidManager.RaiseChooserSucceeded(album, chosen);
	}

	public static void scaleImageAtPath(string filePath, float scale)
	{
		ImageResult image = PhoneFiles.Read(filePath);
		if (image == null)
		{
			Debug.LogError("scaleImageAtPath: no image at " + filePath);
			return;
		}
		int w = Math.Max(1, (int)Math.Round(image.Width * scale));
		int h = Math.Max(1, (int)Math.Round(image.Height * scale));
		PhoneFiles.Write(filePath, PhoneFiles.Resample(image.Data, image.Width, image.Height, w, h), w, h);
	}

	/// <summary>
	/// This stub copies the file into a Gallery folder under the data folder, overwriting a file of
	/// the same name, and prints the path. The plug-in adds the picture to the phone's gallery.
	/// </summary>
	public static bool saveImageToGallery(string pathToPhoto, string title)
	{
		if (string.IsNullOrEmpty(pathToPhoto) || !File.Exists(pathToPhoto))
		{
			return false;
		}
		string dest = Path.Combine(PhoneFiles.DataFolder("Gallery"), Path.GetFileName(pathToPhoto));
		File.Copy(pathToPhoto, dest, true);
		Console.WriteLine("[Gallery] saved \"" + title + "\": " + dest);
		return true;
	}

	// Writes the stand-in screen (a blank frame) as an image file in the data folder, after the frame is drawn.
	public static IEnumerator takeScreenShotNEW(string fileName)
	{
		yield return new WaitForEndOfFrame();
		Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		shot.Apply();
		PhoneFiles.Write(Path.Combine(PhoneFiles.DataFolder(null), fileName), PhoneFiles.ToRgba(shot), shot.width, shot.height);
	}

	static void ShowAlert(string title, string message, string[] buttons)
	{
		s_Alerts.Add(buttons);
		string text = Join(title, message);
		Console.WriteLine("[Alert] " + (text.Length > 0 ? text + " " : "") + "[" + string.Join("] [", buttons) + "]");
	}

	static string Join(string first, string second)
	{
		if (string.IsNullOrEmpty(first))
		{
			return second ?? "";
		}
		return string.IsNullOrEmpty(second) ? first : first + ": " + second;
	}

	internal static void Reset()
	{
		s_Alerts.Clear();
		s_Progress = false;
		s_Picker = null;
		s_PickerName = null;
	}
}
