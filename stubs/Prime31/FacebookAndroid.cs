// Stand-in for prime31's Android Facebook plug-in (no network here): login succeeds on the phone at once and raises the login event.
using System;

public static class FacebookAndroid
{
	static bool s_LoggedIn;

	public static void init(string appId)
	{
	}

	public static bool isSessionValid()
	{
		return s_LoggedIn;
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		s_LoggedIn = true;
		Console.WriteLine("[Facebook] login (" + string.Join(", ", permissions ?? new string[0]) + "): logged in");
		FacebookManager.RaiseLoginSucceeded();
	}

	internal static void Reset()
	{
		s_LoggedIn = false;
	}
}
