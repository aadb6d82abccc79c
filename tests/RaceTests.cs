/*
 * Plays the dash and swim events from the front end. Clicks at screen points taken from the "look"
 * listing fire at competitors, and the tests follow the score through heats, podium scenes and
 * prefs back to the standings. Helpers wait past the countdown, pick the competitor furthest
 * right, read positions and read the type of the single projectile in flight. Some tests reach
 * into GameController, GameData and Target directly to set state or to drive the bonus target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The dash and swim heats, their podiums and the pause menu, played from the front end.
public class RaceTests
{
	/// <summary>
	/// Printed when a shot is fired; a click that doesn't fire leaves it out.
	/// </summary>
	const string FIRED = "*SOUND* Weapon fired sound";

	// Picks the dash on the front end and waits through the round display and the countdown.
	static Play AtRace()
	{
		Play play = Play.AtFrontEnd();
		// Six seconds covers the round display and the countdown before clicks count.
		play.Do("tap DashItem", "wait 6");
		return play;
	}

	// Clicks the competitor furthest ahead and returns the kind of shot that flies.
	static string Shoot(Play play)
	{
		play.Do("click " + Front(play));
		GameController game = GameObject.Find("GameController").GetComponent<GameController>();
		// Single needs exactly one live projectile, so this must run right after one shot.
		return game.spawnedProjectiles.Single(shot => shot != null).GetComponent<Projectile>().projectileType;
	}

	// The screen point of the object named name, as `look` shows it, or null.
	static int[] At(string look, string name)
	{
		Match m = Regex.Match(look, Regex.Escape(name) + @" at (-?\d+) (-?\d+)");
		// Returns null when the name isn't listed.
		return m.Success ? new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) } : null;
	}

	// The screen point ("X Y") of the competitor furthest ahead, as `look` shows it.
	static string Front(Play play)
	{
		// The end-of-line anchor matches only competitor lines with no quoted text. The largest x
		// counts as furthest ahead, and the part after " at " is the "X Y" for a click line.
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
	public void EachHeatFiresItsKindOfShotAndTheScoreGoesThroughThePodiumToTheStandings()
	{
		using (Play play = AtRace())
		{
			string[] kinds = { "BulletProjectile", "SpearProjectile", "BulletBurstProjectile" };
			// Each heat loads its own scene, dash02 and then dash03, and needs its own countdown
			// wait before shooting.
			for (int heat = 1; heat <= 3; heat++)
			{
				if (heat > 1)
				{
					play.WaitFor("dash0" + heat);
					play.Do("wait 6");
				}
				Assert.Equal(kinds[heat - 1], Shoot(play));
				play.Do("wait 1");
				// Each kill scores 100, so the total after heat n is n*100.
				Assert.Equal(new[] { heat * 100 + "" }, play.Shown("ScoreText"));
			}
			Assert.Contains("reportScore 300", play.WaitFor("DashPodium"));
			play.Do("wait 1");
			Assert.Equal(new[] { "300", "3", "6" }, play.Shown("Score"));
			// The 300 reported to the podium is saved as both the latest and the highest dash
			// score, with 3 total kills.
			string prefs = play.Do("prefs");
			Assert.Contains("latestDashScore = 300", prefs);
			Assert.Contains("dashScoreHighest = 300", prefs);
			Assert.Contains("dash-TotalKillsReached = 3", prefs);
			// After the podium the front end opens on the standings, and a new dash starts at 0.
			play.WaitFor("FrontEnd");
			Assert.Contains("SMLeftButton", play.Do("look"));
			play.Do("tap BackButton", "tap DashItem", "wait 6");
			Assert.Equal(new[] { "0" }, play.Shown("ScoreText"));
		}
	}

	[Fact]
	public void TheShootingStartWalksTheRunnerToX25DuringTheCountdownThenRaisesHisGun()
	{
		using (Play play = AtRace())
		{
			play.WaitFor("dash02");
			List<int> walk = new List<int>();
			int[] shot = null;
			for (int i = 0; i < 80 && shot == null; i++)
			{
				string look = play.Do("wait 0.1", "look");
				// The runner's x is 480 before he moves; SkipWhile drops those samples so the walk
				// starts at his first moved point.
				walk.Add(At(look, "AladeenBody(Clone)")[0]);
				shot = At(look, "Shot(Clone)");
				if (shot != null)
				{
					int[] arm = At(look, "AladeenArmShoot(Clone)");
					// The shot is expected 53 right of and 30 above the shooting arm.
					Assert.Equal(new[] { arm[0] + 53, arm[1] + 30 }, shot);
				}
			}
			int[] walked = walk.SkipWhile(x => x == 480).ToArray();
			// The walk starts between 230 and 240 and peaks between 495 and 505.
			Assert.InRange(walked[0], 230, 240);
			Assert.InRange(walked.Max(), 495, 505);
			Assert.NotNull(shot);
		}
	}

	[Fact]
	public void ThePaidSwimEndsOnItsPodiumWhoseNextGoesBackAtOnce()
	{
		using (Play play = Play.AtFrontEnd())
		{
			IABAndroidManager.TestAnswerPaid("swimming01");
			play.Do("alert Continue", "tap MMMenuMenuButton", "tap BackButton", "tap SwimItem", "wait 6");
			// This is a heat 1 kill; heat 2 passes without a shot, so the total is 200.
			play.Do("click " + Front(play));
			play.WaitFor("swim03");
			play.Do("wait 6");
			Assert.Equal("TorpedoProjectile", Shoot(play));
			Assert.Contains("*SOUND* Weapon hit SFX", play.Do("wait 1"));
			Assert.Equal(new[] { "200" }, play.Shown("ScoreText"));
			play.WaitFor("SwimPodium");
			play.Do("wait 1");
			Assert.Equal(new[] { "200", "2", "4" }, play.Shown("Score"));
			string prefs = play.Do("prefs");
			Assert.Contains("latestSwimScore = 200", prefs);
			Assert.Contains("swimScoreHighest = 200", prefs);
			// Next on the swim podium reaches FrontEnd without any wait.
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
			// While paused, five seconds pass with the counter unchanged and no competitors
			// listed.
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
			// Quitting also removes the PersistentData object.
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
			// Setting 499 kills here and a score of 4900 through the private _gameData field makes
			// one kill reach both the 500th kill and 5000 points.
			PlayerPrefs.SetInt("dash-TotalKillsReached", 499);
			play.Do("tap DashItem", "wait 6");
			GameController game = GameObject.Find("GameController").GetComponent<GameController>();
			GameData data = (GameData)typeof(GameController).GetField("_gameData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
			data.score = 4900;
			string log = play.Do("click " + Front(play));
			// Both achievement updates are attempted, and each logs that it can't update.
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
			// Clicks behind the runner and only 20 pixels ahead don't fire; 950,420 fires but hits
			// nothing, so the score stays 0.
			Assert.DoesNotContain(FIRED, play.Do($"click {x - 100} {y}"));
			Assert.DoesNotContain(FIRED, play.Do($"click {x + 20} {y}"));
			Assert.Contains(FIRED, play.Do("click 950 420"));
			Assert.Equal(new[] { "0" }, play.Shown("ScoreText"));
			// The missed shot's trail is the only one off z 0, drawn at LANE_1_Z minus 3.
			GameObject trail = Engine.SceneObjects.Single(go => go.name == "BulletTrail(Clone)" && go.transform.position.z != 0);
			Assert.Equal(GameController.LANE_1_Z - 3, trail.transform.position.z, 4);
		}
	}

	[Fact]
	public void TheBonusTargetComesInStaysGoesBackAndAHitShowsItsRisingScore()
	{
		using (Play play = AtRace())
		{
			Target target = GameObject.Find("BonusTarget").GetComponent<Target>();
			target.awaitSpawn();
			// Waits up to 30 seconds for the target to become visible.
			for (int i = 0; i < 30 && !target.renderer.enabled; i++)
			{
				play.Do("wait 1");
			}
			play.Do("wait 3.5");
			// About 3.5 seconds after showing, the target has come in to y between 146 and 150,
			// and 6.5 seconds later it is back at 500.
			Assert.InRange(target.transform.position.y, 146, 150.01);
			play.Do("wait 6.5");
			Assert.Equal(500, target.transform.position.y, 2);
			target.show();
			target.hit();
			Assert.Equal(new[] { "100" }, play.Shown("BurstText"));
			Assert.False(target.renderer.enabled);
			// A hit shows 100, and the target's value rises to 200 for the next hit.
			Assert.Equal(200, target.scoreVal);
		}
	}
}
