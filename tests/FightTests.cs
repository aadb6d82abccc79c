/*
 * Drives the boxing and fencing events end to end through the Play harness. Pick starts at the
 * front end and taps an event, Target polls the look output until a target's screen point appears,
 * Answer turns HIT, MISS or LATE into a click on that point, a click at 100 100 or a 1.4 s wait,
 * and Round gives one answer per target. The tests then check shown text, current sprite
 * animations, playing audio sources, private Fighting fields read by reflection and the prefs
 * dump. Each test holds its Play in a using block, so it is disposed when the test ends.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Boxing and fencing: three rounds of targets from the front end to the podium and the standings.
public class FightTests
{
	const string HIT = "hit", MISS = "miss", LATE = "late";
	/// <summary>
	/// Printed once per achievement request; the all-hit test expects it exactly twice.
	/// </summary>
	const string NO_ACHIEVEMENT = "can't update Achievement";

	// Picks the event in the front end's list; fencing is bought first (only a test may make the store answer paid).
	static Play Pick(string item)
	{
		Play play = Play.AtFrontEnd();
		if (item == "FencingItem")
		{
			IABAndroidManager.TestAnswerPaid("fencing01");
			play.Do("alert Continue", "tap MMMenuMenuButton", "tap BackButton");
		}
		play.Do("tap " + item);
		return play;
	}

	// Watches the screen until a target is up; its screen point.
	static string Target(Play play)
	{
		Match target = Match.Empty;
		// Up to 600 looks with 3 frames between them, about 1800 frames or 60 s at the 1/30 s
		// step.
		for (int i = 0; i < 600 && !target.Success; i++)
		{
			// Takes the two signed integers after "Target at" on an indented line, as "412 -30",
			// ready to pass to click.
			target = Regex.Match(play.Do("look"), @"^\s+Target at (-?\d+ -?\d+)", RegexOptions.Multiline);
			if (!target.Success)
			{
				play.Do("frames 3");
			}
		}
		Assert.True(target.Success, "no target came up");
		return target.Groups[1].Value;
	}

	// Clicks the next target, clicks where nothing is, or lets it pass (the opponent is then mid-attack).
	static void Answer(Play play, string how)
	{
		string at = Target(play);
		play.Do(how == HIT ? "click " + at : how == MISS ? "click 100 100" : "wait 1.4");
	}

	/// <summary>
	/// Every target gets HIT except the one at index at, which gets odd; at -1 matches no index, so
	/// all are hit. Round(play, 10, MISS, 1) misses the second of ten.
	/// </summary>
	static void Round(Play play, int targets, string odd = null, int at = -1)
	{
		for (int i = 0; i < targets; i++)
		{
			Answer(play, i == at ? odd : HIT);
		}
	}

	static PackedSprite Opponent()
	{
		// First throws if no scene object's name starts with opponentBody0.
		return Engine.SceneObjects.First(go => go.name.StartsWith("opponentBody0")).GetComponent<PackedSprite>();
	}

	static bool Playing(string source)
	{
		return GameObject.Find(source).GetComponent<AudioSource>().isPlaying;
	}

	[Fact]
	public void AClickOnTheTargetScores100AClickOnNothingMissesAndALateOneLetsTheOpponentAttack()
	{
		using (Play play = Pick("BoxingItem"))
		{
			Answer(play, HIT);
			Assert.Equal(new[] { "100" }, play.Shown("ScoreText"));
			Assert.StartsWith("hit0", Opponent().GetCurAnim().name);

			Answer(play, MISS);
			Assert.Equal("dodge01", Opponent().GetCurAnim().name);
			Assert.True(Playing("AladeenMissSFX"));

			Answer(play, LATE);
			Assert.StartsWith("attack0", Opponent().GetCurAnim().name);
			Assert.Equal("dodge", GameObject.Find("AladeenBody01").GetComponent<SuperSprite>().GetCurAnim().name);
			play.Do("wait 0.5");
			Assert.Equal(new[] { "100" }, play.Shown("ScoreText"));
			// The counter shows 10 while the first target is up, so three answered targets leave
			// 7.
			Assert.Equal(new[] { "7" }, play.Shown("CounterText"));
		}
	}

	[Fact]
	public void AMissInTheTargetsLastFrameUsesUpThatTargetOnlyAndSoDoesTheNextMiss()
	{
		using (Play play = Pick("BoxingItem"))
		{
			Fighting fight = GameObject.Find("Fighting").GetComponent<Fighting>();
			FieldInfo waited = typeof(Fighting).GetField("m_CurWaitForInputTime", BindingFlags.NonPublic | BindingFlags.Instance);
			FieldInfo target = typeof(Fighting).GetField("m_CurTarget", BindingFlags.NonPublic | BindingFlags.Instance);
			Target(play);
			// Steps one frame at a time while one more frame still keeps the wait within the first
			// target's input time, so the click lands in that target's last frame.
			while ((float)waited.GetValue(fight) + Time.deltaTime <= fight.targetInputTime[0])
			{
				play.Do("frames 1");
			}
			play.Do("click 100 100");
			Answer(play, MISS);
			Target(play);
			// A reading of 2 means the late miss and the next miss each used up one target and no
			// more.
			Assert.Equal(2, (int)target.GetValue(fight));
		}
	}

	[Fact]
	public void ThreeRoundsCarryScoreDamageAndOpponentToThePodiumAndTheStandings()
	{
		using (Play play = Pick("BoxingItem"))
		{
			Round(play, 10, MISS, 1);
			string opponent = Opponent().name;
			play.WaitFor("boxing02");
			play.Do("wait 0.2");
			// Nine hits of ten at 100 each give 900.
			Assert.Equal(new[] { "900" }, play.Shown("ScoreText"));
			Assert.Equal(opponent, Opponent().name);
			// The damage sprite's name comes from the opponent's, as opponentBody02(Clone) gives
			// opponentDamage02-01(Clone).
			Assert.Contains(opponent.Replace("Body", "Damage").Replace("(Clone)", "-01(Clone)"), play.Do("look"));

			Round(play, 15, LATE, 2);
			play.WaitFor("boxing03");
			Round(play, 20);
			play.Do("wait 1");
			Assert.Equal("finalAttack", GameObject.Find("AladeenBody03").GetComponent<SuperSprite>().GetCurAnim().name);
			Assert.Equal("finalDeath", Opponent().GetCurAnim().name);

			play.WaitFor("BoxingPodium");
			string prefs = play.Do("prefs");
			// 900, then 14 hits of 15 (1400) and 20 of 20 (2000), make 4300.
			Assert.Contains("latestBoxingScore = 4300", prefs);
			// The trailing newline makes the value match exactly, so 1 does not also match 10 or
			// 15.
			Assert.Contains("boxing-TotalDisabled = 1\n", prefs);
			Assert.DoesNotContain("boxing-AllTargetsHit", prefs);
			Assert.Null(GameObject.Find("PersistentData"));

			play.WaitFor("FrontEnd");
			Assert.Contains("SMLeftButton", play.Do("look"));
			Assert.Contains("4,300", play.Shown("HighScore2"));
		}
	}

	[Fact]
	public void AnEventWithEveryTargetHitCountsTheOpponentAndAsksForItsAchievements()
	{
		using (Play play = Pick("BoxingItem"))
		{
			// Starts the count at 14 so the finished event should raise it to 15.
			PlayerPrefs.SetInt("boxing-TotalDisabled", 14);
			Round(play, 10);
			play.WaitFor("boxing02");
			Round(play, 15);
			play.WaitFor("boxing03");
			Round(play, 20);
			string printed = play.Do("wait 8");
			Assert.Equal(2, Regex.Matches(printed, NO_ACHIEVEMENT).Count);
			string prefs = play.Do("prefs");
			Assert.Contains("boxing-TotalDisabled = 15\n", prefs);
			Assert.Contains("boxing-AllTargetsHit = 1\n", prefs);
		}
	}

	[Fact]
	public void ThePauseButtonFreezesTheRoundResumeGoesOnAndQuitReturnsToTheFrontEnd()
	{
		using (Play play = Pick("BoxingItem"))
		{
			Target(play);
			// Five seconds paused leave the counter at 10; two seconds after resume it has moved
			// on to 9.
			play.Do("tap PauseButton", "wait 5");
			string paused = play.Do("look");
			Assert.Contains("ResumeButton", paused);
			Assert.Contains("Target at", paused);
			Assert.Equal(new[] { "10" }, play.Shown("CounterText"));

			play.Do("tap ResumeButton", "wait 2");
			Assert.DoesNotContain("ResumeButton", play.Do("look"));
			Assert.Equal(new[] { "9" }, play.Shown("CounterText"));

			play.Do("tap PauseButton");
			Assert.Contains("Quit boxing", play.Do("tap QuitButton"));
			Assert.Contains("scene: FrontEnd", play.Do("scene"));
		}
	}

	[Fact]
	public void TheAudioHandlerRingsTheBellAndPlaysARoundsPunch()
	{
		using (Play play = Pick("BoxingItem"))
		{
			FightingAudioHandler handler = GameObject.Find("FightingAudioHandler").GetComponent<FightingAudioHandler>();
			handler.PlayBell();
			Assert.True(Playing("StartBell"));

			handler.PlayBoxingPunch(2);
			Assert.StartsWith("PunchHit03-", handler.m_AttackHitSource.clip.name);
			Assert.True(Playing("AttackHit"));

			handler.m_AttackHitSource.Stop();
			handler.PlayBoxingPunch(3);
			// Round 3 gives no punch sound once the source is stopped.
			Assert.False(Playing("AttackHit"));
		}
	}

	[Fact]
	public void FencingEndsOnItsOwnPodiumWithItsOwnScoreSlotAndKeys()
	{
		using (Play play = Pick("FencingItem"))
		{
			Assert.Contains("scene: Fencing", play.Do("scene"));
			Round(play, 10);
			play.WaitFor("fencing02");
			Round(play, 15, MISS, 0);
			play.WaitFor("fencing03");
			Round(play, 20);
			play.WaitFor("FencingPodium");
			string prefs = play.Do("prefs");
			// 10, 14 and 20 hits at 100 each give 4400.
			Assert.Contains("latestFencingScore = 4400", prefs);
			Assert.Contains("fencing-TotalDisabled = 1\n", prefs);
			Assert.DoesNotContain("AllTargetsHit = 1", prefs);
			// Fencing writes only its own keys, yet latestBoxingScore is still listed as 0.
			Assert.DoesNotContain("boxing-TotalDisabled", prefs);
			Assert.Contains("latestBoxingScore = 0", prefs);
		}
	}

	[Fact]
	public void RoundOneLoadsItsOpponentFromLevelOneWhateverTheLastEventLeft()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// A level of 3 left over before the tap must be back to 1 once the Boxing scene
			// starts.
			ResourceFactory.level = 3;
			play.Do("tap BoxingItem");
			Assert.Contains("scene: Boxing", play.Do("scene"));
			Assert.Equal(1, ResourceFactory.level);
		}
	}
}
