// Stand-ins for prime31's iOS Game Center data types: Game Center is not on this Android build, so they only carry what the scripts name.
public class GameCenterAchievement
{
}

public class GameCenterAchievementMetadata
{
	public string identifier;
}

public class GameCenterPlayer
{
}

public class GameCenterLeaderboard
{
}

public class GameCenterScore
{
}
