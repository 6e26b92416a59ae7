// Stand-in for the Google Play Games plugin's data types (scores, player, achievement metadata, time scope).

public class GPGScore
{
	public string playerId;
	public string displayName;
	public string avatarUrl;
	public long value;
	public long rank;
}

public class GPGPlayerInfo
{
	public string playerId;
	public string name;
	public string avatarUrl;
}

public class GPGAchievementMetadata
{
	public string achievementId;
	public int completedSteps;
	public int totalSteps;
	public bool isUnlocked;
}

public enum GPGLeaderboardTimeScope
{
	AllTime
}
