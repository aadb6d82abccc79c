// Stand-in for prime31's Facebook Graph helper (no network here): prints what is posted, keeps a posted image as a file, answers through the callback.
using System;
using System.Collections.Generic;

public class Facebook
{
	static readonly Facebook s_Instance = new Facebook();
	static int s_Posts;

	public static Facebook instance
	{
		get { return s_Instance; }
	}

	public void postMessage(string message, Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			Answer(completionHandler, "not logged in", null);
			return;
		}
		Console.WriteLine("[Facebook] post: " + message);
		Answer(completionHandler, null, Result());
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			Answer(completionHandler, "not logged in", null);
			return;
		}
		Console.WriteLine("[Facebook] post: " + message);
		Console.WriteLine("[Facebook] image: " + PhoneFiles.WritePost("facebook", image));
		Answer(completionHandler, null, Result());
	}

	static object Result()
	{
		s_Posts++;
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["id"] = "post-" + s_Posts;
		return result;
	}

	internal static void Reset()
	{
		s_Posts = 0;
	}

	static void Answer(Action<string, object> completionHandler, string error, object result)
	{
		if (completionHandler != null)
		{
			completionHandler(error, result);
		}
	}
}
