/*
 * Holds the score, level and kill and score-achievement progress for one event. init builds
 * PlayerPrefs keys from eventName, so eventName must be set first; it then loads saved kills and
 * whether the score target was reached.
 */
using UnityEngine;

public class GameData {
	public static int KILLS_TARGET_1 = 500;
	public static int KILLS_TARGET_2 = 2000;
	public static int SCORE_TARGET = 5000;
	public int totalKills = 0;
	public string totalKillsPrefsName;
	public bool scoreReached = false;
	public string scoreReachedPrefsName;
	
	public int score;
	public LevelData[] allLevelData;
	public LevelData levelData;
	public float aladeenYOffset;
	public string eventName;
	
	private int _level;
	public PositionData positionData;
	public int level {
		get {
			return _level;
		}
		set {
			_level = value;
		}
	}
	
	public void init() {
		// player prefs init
		totalKillsPrefsName = eventName+"-TotalKillsReached";
		totalKills = PlayerPrefs.GetInt(totalKillsPrefsName);
		scoreReachedPrefsName = eventName+"-ScoreReached";
		// scoreReached becomes true only when the stored flag equals 1.
		if(PlayerPrefs.GetInt(scoreReachedPrefsName) == 1)
		{
			scoreReached = true;
		}
		
		allLevelData = new LevelData[0];
	}
}
