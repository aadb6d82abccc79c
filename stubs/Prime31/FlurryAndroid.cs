// Stand-in for prime31's Android Flurry analytics plug-in (no network here): prints the sessions and events it would send.
using System;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey)
	{
		Console.WriteLine("[Flurry] session start");
	}

	public static void onEndSession()
	{
		Console.WriteLine("[Flurry] session end");
	}

	public static void setLogEnabled(bool enable)
	{
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Console.WriteLine("[Flurry] event " + eventName + (isTimed ? " (timed)" : ""));
	}
}
