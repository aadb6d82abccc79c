/*
 * Holds resource ids as static strings and builds Resources.Load paths from the static eventName
 * and level, which must be set before loading. With levelManaged true, getResourcePath loads
 * eventName/levelN/id; otherwise it loads eventName/global/id. For example, eventName "dash",
 * level 2 and id "Shot" load "dash/level2/Shot".
 */
using UnityEngine;

public class ResourceFactory : MonoBehaviour {
	public static string eventName;
	
	public static string LEVEL_BANNER_VO = "TheySaidItCouldntBeDone-64kbps-DONE";
	public static string FINISHING_DEATH_VO = "AladeenDeathResponse";
	public static string END_OF_RACE_VO = "Dictator_Announcer_VO_169-02-64kbps-DONE";
	public static string END_OF_LEVEL_CROWD_SFX = "track_endracecheer - with aladeen chant-48kbps-DONE";
	

	//sfx
	public static string RIBBON_BREAK_SFX = "RibbonBreakSFX";
	public static string START_SOUND = "StartSound";
	public static string WEAPON_SOUND = "WeaponSound";
	public static string COMPETITOR_DEATH_SOUND = "CompetitorDeathSound";
	public static string ON_YOUR_MARK_SOUND = "Dictator_audio_mark_get_set_1-2";
	public static string CROWD_SOUND = "CrowdSound";
	public static string ALADEEN_DEATH_RESPONSE_SOUND = "AladeenDeathResponse";
	public static string DASH_MAD_DOG_SOUND = "Dictator_audio_mad_dog_1-2";
	public static string OPPONENT_AHEAD_01_SOUND = "dictator_audio_no_no_no_1-2";
	public static string OPPONENT_AHEAD_02_SOUND = "Dictator_audio_not_legitimate_1-2";
	
	// images
	public static string BACKGROUND_01 = "Background01";
	public static string BACKGROUND_02 = "Background02";
	public static string BACKGROUND_03 = "Background03";
	
	public static string ALADEEN_BODY = "AladeenBody";
	public static string ALADEEN_ARM = "AladeenArm";
	public static string ALADEEN_HEAD = "AladeenHead";
	public static string ALADEEN_ARM_SHOOT = "AladeenArmShoot";
	public static string COMPETITOR = "Competitor0";
	public static string SHOT = "Shot";
	public static string HIT = "Hit";
	public static string PROJECTILE = "Projectile";
	public static string FINISH_OBJECT = "FinishObject";
	public static string FIGHT_OPPONENT_BODY = "opponentBody0";
	public static string FIGHT_OPPONENT_WEAPON = "opponentWeapon01";
	public static string FIGHT_OPPONENT_HEAD = "opponentHead0";
	public static string FIGHT_DAMAGE_OVERLAY = "opponentDamage0";
	
	/// <summary>
	/// Static and starting at 1; it names the level folder in level-managed paths.
	/// </summary>
	public static int level = 1;	
	
	public static Object getResourcePath(string id, bool levelManaged = true)
	{
		if(levelManaged)
		{
			// Resources.Load returns null when no asset exists at the path, so callers get null
			// for a missing id.
			return Resources.Load(eventName + "/level" + level + "/" + id);
		}
		else
		{
			return Resources.Load(eventName + "/global/" + id);
		}
	}	
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
