// Stand-in for prime31's Android Twitter plug-in (no network here): login succeeds on the phone at once; a post is printed, its image kept as a file.
using System;
using System.Collections.Generic;

public static class TwitterAndroid
{
	const string Username = "player";

	static bool s_LoggedIn;
	static int s_Posts;

	public static void init(string consumerKey, string consumerSecret)
	{
		TwitterAndroidManager.RaiseInitialized();
	}

	public static bool isLoggedIn()
	{
		return s_LoggedIn;
	}

	public static void showLoginDialog()
	{
		s_LoggedIn = true;
		Console.WriteLine("[Twitter] login: logged in as " + Username);
		TwitterAndroidManager.RaiseLoginSucceeded(Username);
	}

	public static void postUpdate(string status)
	{
		if (!s_LoggedIn)
		{
			TwitterAndroidManager.AnswerRequest(null, "not logged in");
			return;
		}
		Console.WriteLine("[Twitter] post: " + status);
		TwitterAndroidManager.AnswerRequest(Result(status), null);
	}

	public static void postUpdateWithImage(string status, byte[] image)
	{
		if (!s_LoggedIn)
		{
			TwitterAndroidManager.AnswerRequest(null, "not logged in");
			return;
		}
		Console.WriteLine("[Twitter] post: " + status);
		Console.WriteLine("[Twitter] image: " + PhoneFiles.WritePost("twitter", image));
		TwitterAndroidManager.AnswerRequest(Result(status), null);
	}

	static object Result(string status)
	{
		s_Posts++;
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["id"] = s_Posts;
		result["text"] = status;
		return result;
	}

	internal static void Reset()
	{
		s_LoggedIn = false;
		s_Posts = 0;
	}
}
