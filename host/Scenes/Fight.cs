/*
 * Builds each of the six fight scenes from its name: one Fighting component is wired to the HUD,
 * pause menu, sprites, three hit targets, player sprites and silent audio, all created at load.
 * The round comes from the scene name's last digit and decides the round card, whether
 * PersistentData is made, and the extra robot sounds. The [Assets] method registers the opponent
 * sprites under "<event>/level<n>/" paths at start, so the scenes never build opponents
 * themselves.
 */
using UnityEngine;

// The boxing and fencing rounds (one Fighting per scene) and the opponents they load from Resources.
public static class Fight
{
	const int OPPONENTS = 3;
	static readonly string[] PLAYER = { "idle", "attack01", "attack02", "attack03", "dodge", "finalAttack" };
	static readonly string[] OPPONENT = { "idle", "hit01", "hit02", "dodge01", "attack01", "attack02", "attack03", "attack04", "finalDeath" };

	[Scene("Boxing"), Scene("boxing02"), Scene("boxing03"), Scene("Fencing"), Scene("fencing02"), Scene("fencing03")]
	static void Round(string scene)
	{
		string eventName = scene.ToLower().StartsWith("boxing") ? "boxing" : "fencing";
		bool fencing = eventName == "fencing";
		// "Boxing" and "Fencing" end in a letter and give round 0; "boxing02" gives 1 and
		// "fencing03" gives 2.
		int round = char.IsDigit(scene[scene.Length - 1]) ? scene[scene.Length - 1] - '1' : 0;

		Build.MainCamera();
		Build.LanguageRoots();
		Fighting fight = Build.Obj("Fighting").AddComponent<Fighting>();
		fight.eventName = eventName;
		fight.round = round;
		fight.separateSprites = fencing;
		fight.m_GameType = fencing ? Fighting.eGameType.FENCING : Fighting.eGameType.BOXING;
		// One more than the opponents registered per level, so 4.
		fight.opponentVariations = OPPONENTS + 1;
		if (round == 0)
		{
			// Only the first round's scene creates PersistentData, with 4 hit, 3 random and 3
			// start voice sources.
			fight.persistentData = EventParts.PersistentData(4, 3, 3);
		}
		fight.m_PauseMenu = EventParts.PauseMenu(fight);

		GameObject hud = Build.Obj("HUD", null, 0, 0, -40);
		fight.m_HUD = hud.AddComponent<HUD>();
		Build.Text("ScoreText", hud, -300, 288);
		Build.Text("HeatText", hud, 0, 288);
		Build.Text("CounterText", hud, 300, 288);
		Build.Sprite<PackedSprite>("CounterBackground", hud, 300, 288, 1);

		Build.Sprite<PackedSprite>(fencing ? "FencingBackground" : "BoxingBackground", null, 0, 0, 500);
		fight.Girl = Build.Sprite<PackedSprite>("Girl", null, 0, -30, 20, "walk:8");
		// The card's single animation is named after the 1-based round, e.g. round2 for boxing02.
		fight.m_RoundCard = Build.Sprite<PackedSprite>("RoundCard", null, 0, -30, 19, "round" + (round + 1));
		fight.Burst = Build.Sprite<PackedSprite>("Burst", null, 150, 100, 10);
		fight.BeforeRoundDisplay = Build.Sprite<PackedSprite>("BeforeRoundDisplay", null, 0, 0, 5);
		fight.AfterRoundDisplay = Build.Sprite<PackedSprite>("AfterRoundDisplay", null, 0, 0, 5);

		fight.m_Targets = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject target = Build.Sprite<PackedSprite>("Target", null, 120, -140 + 140 * i, 0, "up").gameObject;
			Build.Box(target, 150, 150, 1);
			// Target i sits at y -140, 0 or 140 and takes the TargetPosition whose value is i, so
			// that enum's order runs bottom to top; all three start inactive.
			target.AddComponent<FightTarget>().targetPos = (FightTarget.TargetPosition)i;
			target.SetActive(false);
			fight.m_Targets[i] = target;
		}

		fight.AladeenBody = new SuperSprite[3];
		for (int i = 0; i < 3; i++)
		{
			fight.AladeenBody[i] = Player("AladeenBody0" + (i + 1), -150, -60, 300);
		}
		// Boxing gets an empty array rather than null; fencing gets four weapon sprites.
		fight.AladeenWeapon = new SuperSprite[fencing ? 4 : 0];
		for (int i = 0; i < fight.AladeenWeapon.Length; i++)
		{
			fight.AladeenWeapon[i] = Player("AladeenWeapon0" + (i + 1), -90, -40, 299);
		}

		GameObject audio = Build.Obj("Audio");
		fight.m_RandomVO = Build.Sources("RandomVO", audio, 2);
		fight.m_LevelStartVO = Build.Sources("LevelStartVO", audio, 2);
		fight.m_PainSFX = Build.Sources("PainSFX", audio, 3);
		fight.m_HitSFX = Build.Sources("HitSFX", audio, 3);
		fight.m_CrowdSFX = Build.Sources("CrowdSFX", audio, 2);
		fight.m_CrowdLoop = Build.Source("CrowdLoop", audio);
		fight.m_AladeenMissSFX = Build.Source("AladeenMissSFX", audio);
		fight.m_StartRoundSFX = Build.Source("StartRoundSFX", audio);
		fight.m_EndRoundSFX = Build.Source("EndRoundSFX", audio);
		fight.m_FinishingSFX = Build.Source("FinishingSFX", audio);
		fight.m_FinishingVO = Build.Source("FinishingVO", audio);
		// Only boxing03 gets the robot sources; in every other fight scene these fields stay
		// unset.
		if (!fencing && round == 2)
		{
			fight.m_RobotStartupSFX = Build.Source("RobotStartupSFX", audio);
			fight.m_RobotMechSFX = Build.Source("RobotMechSFX", audio);
		}

		FightingAudioHandler handler = Build.Obj("FightingAudioHandler").AddComponent<FightingAudioHandler>();
		handler.m_StartBellSFXSource = Build.Source("StartBell", handler.gameObject);
		handler.m_AttackHitSource = Build.Source("AttackHit", handler.gameObject);
		handler.m_PunchHit01Clips = Build.Clips("PunchHit01-", 3);
		handler.m_PunchHit02Clips = Build.Clips("PunchHit02-", 3);
		handler.m_PunchHit03Clips = Build.Clips("PunchHit03-", 3);
		fight.m_EventAudioHandler = handler;
	}

	// Per level: boxing has a body and four damage overlays per opponent; fencing one body, overlay set
	// and weapon, and a head per opponent. Their idle loops, as the opponent's stance does.
	[Assets]
	static void Opponents()
	{
		for (int level = 1; level <= 3; level++)
		{
			string boxing = "boxing/level" + level + "/";
			string fencing = "fencing/level" + level + "/";
			for (int k = 1; k <= OPPONENTS; k++)
			{
				// For k = 2 at level 1 this registers "boxing/level1/" + FIGHT_OPPONENT_BODY +
				// "2"; boxing bodies are the only opponent parts given a WaypointMovement.
				Opponent(boxing + ResourceFactory.FIGHT_OPPONENT_BODY + k, 0).AddComponent<WaypointMovement>();
				Overlays(boxing + ResourceFactory.FIGHT_DAMAGE_OVERLAY + k);
				Opponent(fencing + ResourceFactory.FIGHT_OPPONENT_HEAD + k, 140);
			}
			Opponent(fencing + ResourceFactory.FIGHT_OPPONENT_BODY + 1, 0);
			Overlays(fencing + ResourceFactory.FIGHT_DAMAGE_OVERLAY + 1);
			Opponent(fencing + ResourceFactory.FIGHT_OPPONENT_WEAPON, 20);
		}
	}

	static void Overlays(string prefix)
	{
		for (int j = 1; j <= 4; j++)
		{
			// Paths end in -01 to -04 after the prefix.
			Opponent(prefix + "-0" + j, 0);
		}
	}

	static GameObject Opponent(string path, float y)
	{
		// The object takes the last path segment as its name and sits at x 150, z 350, 20 below
		// the y given, so a fencing head passed 140 sits at 120.
		PackedSprite sprite = Build.Sprite<PackedSprite>(path.Substring(path.LastIndexOf('/') + 1), null, 150, y - 20, 350, OPPONENT);
		// OPPONENT lists idle first, so index 0 is the animation made to loop.
		sprite.animations[0].loopCycles = -1;
		return Build.Asset(path, sprite.gameObject);
	}

	// The player's sprite: a SuperSprite is no SpriteBase, so it gets its blank frames here; idle loops.
	static SuperSprite Player(string name, float x, float y, float z)
	{
		GameObject go = Build.Obj(name, null, x, y, z);
		go.AddComponent<MeshRenderer>();
		SuperSprite sprite = go.AddComponent<SuperSprite>();
		// Four frames at 12 each, the same defaults Build.Sprite uses.
		sprite.animations = System.Array.ConvertAll(PLAYER, anim => new UVAnimation(anim, 4, 12, anim == "idle" ? -1 : 0));
		return sprite;
	}
}
