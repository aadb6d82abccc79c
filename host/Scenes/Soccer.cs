/*
 * Registers the two help-hint sprites at start and builds the soccer match and its podium. The
 * match wires a Soccer component to the kicker with leg and foot, cannon, ball, goalie grid,
 * goalie, goal, walls, bonuses, HUD, round cards, pause and help controls, and clip sets.
 * Colliding objects carry boxes and tags such as foot, goalie, goal, wall and bonus. The help
 * screen loads the hint sprites back through Resources.Load, so it depends on HelpHints having
 * registered them.
 */
using UnityEngine;

// The soccer match (kicker on the left, goalie and goal on the right, walls round the field) and its podium.
public static class SoccerScene
{
	/// <summary>
	/// BallOffset is added to the kicker's start by hand, which puts the ball at (-229.7, -17.3);
	/// FootOffset is the Leg's local position under the kicker.
	/// </summary>
	public static readonly Vector3 BallOffset = new Vector3(80, -55, 0);
	public static readonly Vector3 FootOffset = new Vector3(30, -40, 0);

	static readonly string[] s_Goalie = { "runForward", "bentBackward", "runOnFire", "diving", "getUp", "blownAway" };
	static readonly string[] s_Ball = { "rest1", "kicked1", "rest2", "kicked2", "rest3", "kicked3", "superRest", "superKicked", "rebound2", "rebound3" };
	static readonly string[] s_Canon = { "idle", "fire", "superIntro", "superFire" };

	[Assets]
	static void HelpHints()
	{
		Build.Asset("soccer/HelpFinger", Hint("HelpFinger"));
		Build.Asset("soccer/HelpTap", Hint("HelpTap", "tap"));
	}

	static GameObject Hint(string name, params string[] anims)
	{
		GameObject go = Build.Sprite<PackedSprite>(name, null, 0, 0, 0, anims).gameObject;
		go.AddComponent<EZScreenPlacement>();
		return go;
	}

	[Scene("Soccer")]
	static void Match()
	{
		Build.MainCamera();
		Build.Sprite<PackedSprite>("Field", null, 0, 0, 100);
		Build.LanguageRoots();
		Soccer soccer = Build.Obj("Soccer").AddComponent<Soccer>();

		soccer.m_Aladeen = Build.Sprite<PackedSprite>("Aladeen", null, -309.7f, 37.7f, 0).gameObject;
		soccer.m_Aladeen.tag = "aladeen";
		Build.Box(soccer.m_Aladeen, 80, 120);
		// Parented to the kicker, so the leg and foot move with it.
		soccer.m_Leg = Build.Obj("Leg", soccer.m_Aladeen, FootOffset.x, FootOffset.y);
		GameObject foot = Build.Sprite<PackedSprite>("Foot", soccer.m_Leg, 0, 0, -1).gameObject;
		foot.tag = "foot";
		Build.Box(foot, 50, 50);

		soccer.m_Canon = Build.Sprite<PackedSprite>("Canon", null, -320, 128, -1, s_Canon).gameObject;
		soccer.m_Canon.tag = "canon";
		Build.Box(soccer.m_Canon, 60, 60);

		soccer.m_Ball = Build.Sprite<PackedSprite>("Ball", null, -309.7f + BallOffset.x, 37.7f + BallOffset.y, 0, s_Ball).gameObject;
		Build.Box(soccer.m_Ball, 30, 30);
		// The ball alone gets a Rigidbody, left non-kinematic.
		soccer.m_Ball.AddComponent<Rigidbody>();
		soccer.m_Ball.AddComponent<SoccerObj>().m_SoccerGame = soccer;
		soccer.m_Explosion = Build.Sprite<PackedSprite>("Explosion", null, 0, 0, -3, "explode").gameObject;

		soccer.m_AimLocators = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			soccer.m_AimLocators[i] = Build.Sprite<PackedSprite>("AimLocator" + i, null, 0, 0, -5).gameObject;
		}

		soccer.m_GoalieGrid = Build.Obj("GoalieGrid");
		// Grid points 0 to 14 run in rows of three: x = 190 + 50 * (i % 3) and y = -120 + 60 * (i
		// / 3), so point 7 is at (240, 0).
		for (int i = 0; i < 15; i++)
		{
			Build.Obj(i.ToString(), soccer.m_GoalieGrid, 190 + 50 * (i % 3), -120 + 60 * (i / 3));
		}
		GameObject goalie = Build.Sprite<PackedSprite>("Goalie", null, 190, 0, -2, s_Goalie).gameObject;
		goalie.tag = "goalie";
		Build.Box(goalie, 80, 110);
		soccer.m_Goalies = new GameObject[] { goalie };

		GameObject goal = Build.Sprite<PackedSprite>("Goal", null, 380, 0, 1).gameObject;
		goal.tag = "goal";
		Build.Box(goal, 80, 480);
		// The right wall is 100x800 at x 480, and the top and bottom walls are 1200x80 at y 340
		// and -340; the left side has no wall.
		Wall("RightWall", 480, 0, 100, 800);
		Wall("TopWall", 0, 340, 1200, 80);
		Wall("BottomWall", 0, -340, 1200, 80);

		// Each bonus gets a 60x60 box and the bonus tag; their animation names differ.
		soccer.m_BonusItems = new GameObject[]
		{
			Bonus("Bonus1", 100, 140, "appear", "idle"),
			Bonus("Bonus2", 560, 0, "fly", "land", "stay", "poof"),
			Bonus("Bonus3", 560, 265, "fly", "poof")
		};

		GameObject hud = Build.Obj("HUD", null, 0, 0, -40);
		// The texts are kept in score, time, round order.
		soccer.m_HudText = new SpriteText[] { Build.Text("ScoreText", hud, -300, 288), Build.Text("TimeText", hud, 0, 288), Build.Text("RoundText", hud, 300, 288) };
		soccer.m_RoundCards = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			soccer.m_RoundCards[i] = Build.Sprite<PackedSprite>("RoundCard" + (i + 1), null, 0, 0, -30).gameObject;
		}
		soccer.m_DEBUGText = Build.Obj("DebugText").AddComponent<GUIText>();

		// These four controls sit at z -50 with no parent and call the Soccer methods of the same
		// name.
		soccer.m_PauseButton = Build.Button("PauseButton", null, soccer, -430, 280, -50).gameObject;
		soccer.m_ResumeButton = Build.Button("ResumeButton", null, soccer, 0, 80, -50).gameObject;
		soccer.m_HelpButton = Build.Button("HelpButton", null, soccer, 0, 0, -50).gameObject;
		soccer.m_QuitButton = Build.Button("QuitButton", null, soccer, 0, -80, -50).gameObject;

		soccer.m_HelpScreen = Build.Sprite<PackedSprite>("Help", null, 0, 0, -60).gameObject;
		HelpScreen help = soccer.m_HelpScreen.AddComponent<HelpScreen>();
		help.Finger = (GameObject)Resources.Load("soccer/HelpFinger");
		help.TapIndicator = (GameObject)Resources.Load("soccer/HelpTap");
		help.StartCoords = new Vector2(160, 100);
		help.TapCoords = new Vector2(560, 300);
		help.TotalAnimTime = 1.5f;
		// The help screen's own button calls Soccer's HelpScreen method.
		Build.Button("HelpScreen", soccer.m_HelpScreen, soccer, 0, -250, -1);

		GameObject audio = Build.Obj("Audio");
		// Clip names count from 1, so this gives Level1-1 to Level1-6.
		soccer.m_Level1 = Build.Clips("Level1-", 6);
		soccer.m_Level2 = Build.Clips("Level2-", 6);
		soccer.m_Level3 = Build.Clips("Level3-", 6);
		soccer.m_Still = Build.Source("Still", audio);
		soccer.m_Kick = Build.Source("Kick", audio);
		soccer.m_Hit = Build.Source("Hit", audio);
		soccer.m_Miss = Build.Source("Miss", audio);
		soccer.m_Crowd = Build.Source("Crowd", audio);
		soccer.m_VO = Build.Source("VO", audio);
		soccer.m_Start01 = Build.Clips("Start1-", 3);
		soccer.Start02 = Build.Clips("Start2-", 3);
		soccer.Start03 = Build.Clips("Start3-", 3);
		soccer.m_AfterKick01 = Build.Clips("AfterKick1-", 3);
		soccer.m_AfterKick02 = Build.Clips("AfterKick2-", 3);
		soccer.m_AfterKick03 = Build.Clips("AfterKick3-", 3);
		soccer.m_AfterHitGoalie01 = Build.Clips("AfterHitGoalie1-", 3);
		soccer.m_AfterHitGoalie02 = Build.Clips("AfterHitGoalie2-", 3);
		soccer.m_AfterHitGoalie03 = Build.Clips("AfterHitGoalie3-", 3);
		soccer.m_Score01 = Build.Clips("Score1-", 3);
		soccer.m_Score02 = Build.Clips("Score2-", 3);
		soccer.m_Score03 = Build.Clips("Score3-", 3);
		soccer.m_Stands01 = Build.Clips("Stands1-", 3);
		soccer.m_Stands02 = Build.Clips("Stands2-", 3);
		soccer.m_Stands03 = Build.Clips("Stands3-", 3);
	}

	static void Wall(string name, float x, float y, float width, float height)
	{
		GameObject wall = Build.Obj(name, null, x, y);
		wall.tag = "wall";
		Build.Box(wall, width, height);
	}

	static GameObject Bonus(string name, float x, float y, params string[] anims)
	{
		GameObject bonus = Build.Sprite<PackedSprite>(name, null, x, y, -2, anims).gameObject;
		bonus.tag = "bonus";
		Build.Box(bonus, 60, 60);
		return bonus;
	}

	// The podium's music runs past the two seconds after which the voice line starts.
	[Scene("SoccerPodium")]
	static void Podium()
	{
		Build.MainCamera();
		Podium2 podium = Build.Obj("Podium").AddComponent<Podium2>();
		podium.m_AladeenScore = Build.Text("AladeenScore", podium.gameObject, 0, 100).gameObject;
		podium.m_2ndScore = Build.Text("SecondScore", podium.gameObject, -250, 0).gameObject;
		podium.m_3rdScore = Build.Text("ThirdScore", podium.gameObject, 250, -50).gameObject;
		// This clip has length 4, while the other podium clips get 1.
		podium.m_Music = Build.Source("Music", podium.gameObject, new AudioClip("PodiumMusic", 4f));
		podium.m_VO = Build.Source("VO", podium.gameObject);
		podium.m_Clips = Build.Clips("PodiumVO", 3);
	}
}
