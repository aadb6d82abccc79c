using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The dash and swim heats, their podiums and the pause menu, played from the front end.
public class RaceTests
{
	const string FIRED = "*SOUND* Weapon fired sound";

	// Picks the dash on the front end and waits through the round display and the countdown.
	static Play AtRace()
	{
		Play play = Play.AtFrontEnd();
		play.Do("tap DashItem", "wait 4");
		return play;
	}

	// The screen point ("X Y") of the competitor furthest ahead, as `look` shows it.
	static string Front(Play play)
	{
		return Regex.Matches(play.Do("look"), @"Competitor0\d\(Clone\) at (-?\d+) (-?\d+)\r?$", RegexOptions.Multiline)
			.OrderBy(m => int.Parse(m.Groups[1].Value)).Last().Value.Split(" at ")[1].Trim();
	}

	[Fact]
	public void AClickOnACompetitorFiresAndKillsItFor100()
	{
		using (Play play = AtRace())
		{
			Assert.Contains(FIRED, play.Do("click " + Front(play)));
			Assert.Equal(new[] { "100" }, play.Shown("ScoreText"));
		}
	}

	[Fact]
	public void ThreeHeatsCarryTheScoreToThePodiumWhichGoesBackToTheStandings()
	{
		using (Play play = AtRace())
		{
			play.Do("click " + Front(play));
			play.WaitFor("dash02");
			play.Do("wait 4");
			play.Do("click " + Front(play));
			Assert.Equal(new[] { "200" }, play.Shown("ScoreText"));
			play.WaitFor("dash03");
			play.Do("wait 4");
			Assert.Equal(new[] { "200" }, play.Shown("ScoreText"));
			Assert.Contains("reportScore 200", play.WaitFor("DashPodium"));
			play.Do("wait 1");
			Assert.Equal(new[] { "200", "2", "4" }, play.Shown("Score"));
			string prefs = play.Do("prefs");
			Assert.Contains("latestDashScore = 200", prefs);
			Assert.Contains("dashScoreHighest = 200", prefs);
			Assert.Contains("dash-TotalKillsReached = 2", prefs);
			play.WaitFor("FrontEnd");
			Assert.Contains("SMLeftButton", play.Do("look"));
			play.Do("tap BackButton", "tap DashItem", "wait 4");
			Assert.Equal(new[] { "0" }, play.Shown("ScoreText"));
		}
	}

	[Fact]
	public void ThePaidSwimEndsOnItsPodiumWhoseNextGoesBackAtOnce()
	{
		using (Play play = Play.AtFrontEnd())
		{
			IABAndroidManager.TestAnswerPaid("swimming01");
			play.Do("alert Continue", "tap MMMenuMenuButton", "tap BackButton", "tap SwimItem", "wait 4");
			play.Do("click " + Front(play));
			play.WaitFor("SwimPodium");
			play.Do("wait 1");
			Assert.Equal(new[] { "100", "1", "2" }, play.Shown("Score"));
			string prefs = play.Do("prefs");
			Assert.Contains("latestSwimScore = 100", prefs);
			Assert.Contains("swimScoreHighest = 100", prefs);
			play.Do("tap Next");
			Assert.Contains("scene: FrontEnd", play.Do("scene"));
		}
	}

	[Fact]
	public void PauseStopsTheHeatUntilResumedShowsHelpAndQuits()
	{
		using (Play play = AtRace())
		{
			play.Do("tap PauseButton");
			string[] counter = play.Shown("CounterText");
			string paused = play.Do("wait 5", "look");
			Assert.Contains("ResumeButton", paused);
			Assert.DoesNotContain("Competitor0", paused);
			Assert.Equal(counter, play.Shown("CounterText"));
			play.Do("tap HelpButton");
			Assert.Contains("CloseHelpButton", play.Do("look"));
			play.Do("tap CloseHelpButton", "tap ResumeButton", "wait 2");
			Assert.NotEqual(counter, play.Shown("CounterText"));
			Assert.Contains("Quit dash", play.Do("tap PauseButton", "tap QuitButton"));
			Assert.Contains("scene: FrontEnd", play.Do("scene"));
			Assert.True(GameObject.Find("PersistentData") == null);
		}
	}

	[Fact]
	public void GoingAwayPausesAndLogsTheInterrupt()
	{
		using (Play play = AtRace())
		{
			Assert.Contains("Track Interrupt", play.Do("away"));
			Assert.Contains("ResumeButton", play.Do("look"));
		}
	}

	[Fact]
	public void The500thKillAndThe5000thPointUpdateTheirAchievements()
	{
		using (Play play = Play.AtFrontEnd())
		{
			PlayerPrefs.SetInt("dash-TotalKillsReached", 499);
			play.Do("tap DashItem", "wait 4");
			GameController game = GameObject.Find("GameController").GetComponent<GameController>();
			GameData data = (GameData)typeof(GameController).GetField("_gameData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
			data.score = 4900;
			string log = play.Do("click " + Front(play));
			Assert.Equal(2, Regex.Matches(log, "can't update Achievement").Count);
			string prefs = play.Do("prefs");
			Assert.Contains("dash-TotalKillsReached = 500", prefs);
			Assert.Contains("dash-ScoreReached = 1", prefs);
		}
	}

	[Fact]
	public void OnlyAClickAheadOfTheRunnerFiresAndAMissAboveHisLaneIsDrawnInFrontOfIt()
	{
		using (Play play = AtRace())
		{
			Match runner = Regex.Match(play.Do("look"), @"AladeenBody\(Clone\) at (-?\d+) (-?\d+)");
			int x = int.Parse(runner.Groups[1].Value), y = int.Parse(runner.Groups[2].Value);
			Assert.DoesNotContain(FIRED, play.Do($"click {x - 100} {y}"));
			Assert.DoesNotContain(FIRED, play.Do($"click {x + 20} {y}"));
			Assert.Contains(FIRED, play.Do("click 950 420"));
			Assert.Equal(new[] { "0" }, play.Shown("ScoreText"));
			GameObject trail = Engine.SceneObjects.Single(go => go.name == "BulletTrail(Clone)" && go.transform.position.z != 0);
			Assert.Equal(GameController.LANE_1_Z - 3, trail.transform.position.z, 4);
		}
	}

	[Fact]
	public void TheRunnerStopsOnceOnItsWaypointAndTheGunAngleIsThatOfItsCoords()
	{
		using (Play play = Play.AtFrontEnd())
		{
			Aladeen runner = null;
			Weapon gun = null;
			Engine.Build(() =>
			{
				runner = new GameObject("Runner").AddComponent<Aladeen>();
				gun = new GameObject("Gun").AddComponent<Weapon>();
				gun.weaponCoords = new Vector2(0, 2);
			});
			int reached = 0;
			runner.waypointReached += () => reached++;
			runner.velocity = 5;
			runner.waypoint = 100;
			play.Do("wait 2");
			Assert.Equal(1, reached);
			Assert.Equal(100, runner.transform.position.x);
			Assert.Equal(Mathf.PI / 2, gun.angle, 4);
			Assert.Equal(2, gun.radius);
		}
	}

	[Fact]
	public void BurstSpearAndTorpedoEachEndTheirFlightAndOnlyTheTorpedoExplodes()
	{
		using (Play play = AtRace())
		{
			GameController game = GameObject.Find("GameController").GetComponent<GameController>();
			Type[] kinds = { typeof(BulletBurstProjectile), typeof(SpearProjectile), typeof(TorpedoProjectile) };
			Projectile[] shots = new Projectile[kinds.Length];
			Engine.Build(() =>
			{
				for (int i = 0; i < kinds.Length; i++)
				{
					PackedSprite sprite = Build.Sprite<PackedSprite>(kinds[i].Name, null, 0, 0, 0, "fire", "finish", "explode");
					sprite.animations[2].onAnimEnd = UVAnimation.ANIM_END_ACTION.Hide;
					sprite.gameObject.AddComponent<MeshFilter>();
					Build.Box(sprite.gameObject, 1, 1, 1);
					typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(kinds[i]).Invoke(sprite.gameObject, null);
					shots[i] = sprite.gameObject.AddComponent<Projectile>();
					shots[i].projectileType = kinds[i].Name;
					shots[i].gameController = game;
				}
			});
			play.Do("frames 1");
			int[] finished = new int[kinds.Length];
			for (int i = 0; i < kinds.Length; i++)
			{
				int kind = i;
				shots[i].finished += shot => finished[kind]++;
				shots[i].init(new Vector3(-200, 0, -2), new Vector3(200, 100, -2));
			}
			string log = play.Do("wait 3");
			Assert.All(finished, count => Assert.True(count > 0));
			Assert.Single(Regex.Matches(log, Regex.Escape("*SOUND* Weapon hit SFX")));
		}
	}

	[Fact]
	public void TheBonusTargetComesInStaysGoesBackAndAHitShowsItsRisingScore()
	{
		using (Play play = AtRace())
		{
			Target target = GameObject.Find("BonusTarget").GetComponent<Target>();
			target.awaitSpawn();
			for (int i = 0; i < 30 && !target.renderer.enabled; i++)
			{
				play.Do("wait 1");
			}
			play.Do("wait 3.5");
			Assert.InRange(target.transform.position.y, 146, 150.01);
			play.Do("wait 6.5");
			Assert.Equal(500, target.transform.position.y, 2);
			target.show();
			target.hit();
			Assert.Equal(new[] { "100" }, play.Shown("BurstText"));
			Assert.False(target.renderer.enabled);
			Assert.Equal(200, target.scoreVal);
		}
	}
}
