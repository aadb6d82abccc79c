// Stand-in for prime31's iOS Game Center plug-in: Game Center is iOS only, so on this Android build it is not available and the calls only print.
using System;

public static class GameCenterBinding
{
	public static bool isGameCenterAvailable()
	{
		return false;
	}

	public static bool isPlayerAuthenticated()
	{
		return false;
	}

	public static void authenticateLocalPlayer()
	{
		NotAvailable("authenticateLocalPlayer");
	}

	public static void reportAchievement(string identifier, float percentComplete)
	{
		NotAvailable("reportAchievement " + identifier + " " + percentComplete);
	}

	public static void reportScore(long score, string leaderboardId)
	{
		NotAvailable("reportScore " + score + " " + leaderboardId);
	}

	public static void showAchievements()
	{
		NotAvailable("showAchievements");
	}

	static void NotAvailable(string call)
	{
		Console.WriteLine("[GameCenter] not available on Android: " + call);
	}
}
