/*
 * These tests drive the soccer scene through a Play object that runs text commands (tap, drag,
 * wait, frames, prefs), starting from the front end. They read results back from scene objects,
 * HUD sprite texts and PlayerPrefs. The helpers build on one another: AtSoccer seeds the prefs and
 * enters the match, and Kick turns a world target into a screen drag that starts on the foot.
 * KickGoalie repeats kicks until the stored goalie-hit count changes, and UntilRound steps frames
 * until the round text changes. Each test disposes its Play with using.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

// The soccer match and its podium, reached from the front end's events list.
public class SoccerTests
{
	/// <summary>
	/// A world point that a default-length kick aims at; AKickIntoTheGoalScores expects a kick at
	/// it to add 100.
	/// </summary>
	static readonly Vector3 GoalLow = new Vector3(380, -210, 0);

	// On the field once the first round card is gone (the first-play help already seen unless firstPlay).
	static Play AtSoccer(bool firstPlay = false, int goalieHits = 0)
	{
		Play play = Play.AtFrontEnd();
		// Both prefs are written before the tap that enters the match; a hasPlayedSoccer of 0 is
		// what the first help test expects to bring up the help screen.
		PlayerPrefs.SetInt("hasPlayedSoccer", firstPlay ? 0 : 1);
		PlayerPrefs.SetInt("numGoalieHits", goalieHits);
		// On a first play only two frames pass, so the help-finger test still sees the finger
		// early in its glide.
		play.Do("tap SoccerItem", firstPlay ? "frames 2" : "wait 1.2");
		return play;
	}

	static Soccer Game
	{
		get { return GameObject.Find("Soccer").GetComponent<Soccer>(); }
	}

	static string Hud(string name)
	{
		return GameObject.Find(name).GetComponent<SpriteText>().Text;
	}

	static Vector3 OnScreen(Vector3 world)
	{
		return Camera.main.WorldToScreenPoint(world);
	}

	static Vector3 Foot()
	{
		return OnScreen(Game.m_Aladeen.transform.position + SoccerScene.FootOffset);
	}

	// Presses the foot and drags back, away from the target as seen from the ball, then waits for the ball.
	static string Kick(Play play, Vector3 target, float length = 100)
	{
		// The aim direction runs from the ball (Aladeen's position plus BallOffset) to the target.
		// The drag goes the opposite way from the foot. For example, a target straight right of
		// the ball gives dir (1,0,0), so the drag runs from the foot to foot.x - 100.
		Vector3 dir = (target - Game.m_Aladeen.transform.position - SoccerScene.BallOffset).normalized;
		Vector3 foot = Foot();
		// InvariantCulture keeps '.' as the decimal separator, so the command text is the same on
		// any locale.
		return play.Do(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", foot.x, foot.y, foot.x - dir.x * length, foot.y - dir.y * length), "wait 1");
	}

	// Kicks across the goalie's ground until a kick hits him; returns what was printed.
	static string KickGoalie(Play play)
	{
		string printed = "";
		int hits = PlayerPrefs.GetInt("numGoalieHits");
		// Stops as soon as numGoalieHits differs from its starting value, or after six kicks. The
		// output of every kick is concatenated, so callers can count printed messages.
		for (int i = 0; i < 6 && PlayerPrefs.GetInt("numGoalieHits") == hits; i++)
		{
			printed += Kick(play, new Vector3(240, 0, 0), 150);
		}
		return printed;
	}

	static void UntilRound(Play play, int round)
	{
		// The 2000-frame cap keeps a round that never arrives from hanging the test; the following
		// assertions then fail instead.
		for (int i = 0; i < 2000 && Hud("RoundText") != round.ToString(); i++)
		{
			play.Do("frames 1");
		}
	}

	[Fact]
	public void FirstPlayShowsTheHelpOverTheRoundCardUntilClosed()
	{
		using (Play play = AtSoccer(true))
		{
			play.Do("wait 3");
			Assert.True(Game.m_HelpScreen.activeSelf);
			Assert.True(Game.m_RoundCards[0].activeSelf);
			Assert.False(Game.m_PauseButton.activeSelf);
			// The round timer shows nothing while the help covers the round card.
			Assert.Equal("", Hud("TimeText"));
			play.Do("tap HelpScreen", "wait 1.2");
			Assert.False(Game.m_HelpScreen.activeSelf);
			Assert.False(Game.m_RoundCards[0].activeSelf);
			Assert.True(Game.m_PauseButton.activeSelf);
			Assert.Contains("hasPlayedSoccer = 1", play.Do("prefs"));
		}
	}

	[Fact]
	public void GoingAwayDuringTheFirstHelpKeepsThePauseMenuAfterItCloses()
	{
		using (Play play = AtSoccer(true))
		{
			// Going away during the help and then closing help from the pause menu leaves the
			// resume button up, so play waits for an explicit resume.
			play.Do("wait 3", "away", "tap HelpButton", "tap HelpScreen");
			Assert.True(Game.m_ResumeButton.activeSelf);
			play.Do("tap ResumeButton", "wait 3");
			Assert.Equal("1", Hud("RoundText"));
			Assert.True(Game.m_PauseButton.activeSelf);
		}
	}

	[Fact]
	public void AKickIntoTheGoalScores()
	{
		using (Play play = AtSoccer())
		{
			Kick(play, GoalLow);
			Assert.Equal("100", Hud("ScoreText"));
		}
	}

	[Fact]
	public void AKickAtTheGoalieScoresAndKnocksHimDown()
	{
		using (Play play = AtSoccer())
		{
			KickGoalie(play);
			// Kicks that miss him score goals (100) or the bonus (500) in this round.
			Assert.Equal(50, int.Parse(Hud("ScoreText")) % 100);
			Assert.Equal(1, Game.m_Goalies[0].GetComponent<PackedSprite>().CurAnimIndex);
			Assert.Contains("numGoalieHits = 1", play.Do("prefs"));
		}
	}

	[Fact]
	public void ThreeTimedRoundsEndOnThePodiumAndBackAtTheFrontEnd()
	{
		using (Play play = AtSoccer())
		{
			Kick(play, GoalLow);
			KickGoalie(play);
			UntilRound(play, 2);
			Assert.Equal("29", Hud("TimeText"));
			UntilRound(play, 3);
			Assert.Equal("44", Hud("TimeText"));
			play.Do("wait 48.5");
			Assert.Equal(5, Game.m_Goalies[0].GetComponent<PackedSprite>().CurAnimIndex);
			Assert.False(Game.m_Goalies[0].GetComponent<BoxCollider>().enabled);
			string printed = play.WaitFor("SoccerPodium");
			int score = PlayerPrefs.GetInt("latestSoccerScore");
			// At least one goal (100) and one goalie hit (50) in round 1 give 150.
			Assert.True(score >= 150);
			Assert.Contains("[GameCenter] not available on Android: reportScore " + score, printed);
			Assert.Equal(score.ToString(), Hud("AladeenScore"));
			// The rival podium scores are 5% and 2% of the player's score, truncated; 150 gives 7
			// and 3.
			Assert.Equal(((int)(score * 0.05f)).ToString(), Hud("SecondScore"));
			Assert.Equal(((int)(score * 0.02f)).ToString(), Hud("ThirdScore"));
			play.Do("wait 2.2");
			Assert.True(GameObject.Find("VO").GetComponent<AudioSource>().isPlaying);
			play.WaitFor("FrontEnd");
			string prefs = play.Do("wait 1", "prefs");
			Assert.Contains("soccerScoreHighest = " + score, prefs);
			Assert.Contains("numGoalieHits = 1", prefs);
		}
	}

	[Fact]
	public void AchievementsAreCalledAt500GoalieHitsAnd30000Points()
	{
		using (Play play = AtSoccer(false, 499))
		{
			// The private score is set through reflection to 29950, and the prefs start at 499
			// hits. One round-1 goalie hit (+50) therefore reaches 30000 points and 500 hits on
			// the same kick, which should print two achievement messages. The second KickGoalie
			// expects neither message again.
			typeof(Soccer).GetField("m_CurScore", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game, 29950);
			string printed = KickGoalie(play);
			// Splitting on the message and subtracting one counts how many times it appears.
			Assert.Equal(2, printed.Split("can't update Achievement").Length - 1);
			Assert.Contains("numGoalieHits = 500", play.Do("prefs"));
			Assert.DoesNotContain("can't update Achievement", KickGoalie(play));
		}
	}

	[Fact]
	public void PauseHelpResumeAndQuit()
	{
		using (Play play = AtSoccer())
		{
			play.Do("tap PauseButton");
			string time = Hud("TimeText");
			play.Do("wait 2");
			Assert.Equal(time, Hud("TimeText"));
			Assert.True(Game.m_ResumeButton.activeSelf && Game.m_HelpButton.activeSelf && Game.m_QuitButton.activeSelf);
			play.Do("tap HelpButton");
			Assert.True(Game.m_HelpScreen.activeSelf);
			Assert.False(Game.m_ResumeButton.activeSelf);
			play.Do("tap HelpScreen");
			Assert.False(Game.m_HelpScreen.activeSelf);
			play.Do("tap ResumeButton", "wait 2");
			Assert.NotEqual(time, Hud("TimeText"));
			Assert.True(Game.m_PauseButton.activeSelf);
			Assert.Contains("[Flurry] event Quit Soccer", play.Do("tap PauseButton", "tap QuitButton", "wait 1"));
			Assert.Equal("FrontEnd", UnityEngine.Engine.LoadedScene);
		}
	}

	[Fact]
	public void HelpFingerGlidesToTheTapPointThenTheTapShows()
	{
		using (Play play = AtSoccer(true))
		{
			HelpScreen help = Game.m_HelpScreen.GetComponent<HelpScreen>();
			GameObject finger = GameObject.Find("HelpFinger(Clone)");
			play.Do("wait 0.5");
			// At 0.5 s the finger should be partway along the start-to-tap line. The x and y
			// fractions are compared to two decimals to check that it stays on that straight path.
			Vector2 path = help.TapCoords - help.StartCoords;
			Vector3 midway = OnScreen(finger.transform.position);
			Assert.InRange((midway.x - help.StartCoords.x) / path.x, 0.2f, 0.8f);
			Assert.Equal((midway.x - help.StartCoords.x) / path.x, (midway.y - help.StartCoords.y) / path.y, 2);
			Assert.Null(GameObject.Find("HelpTap(Clone)"));
			play.Do("wait 1.5");
			GameObject tap = GameObject.Find("HelpTap(Clone)");
			Vector3 end = OnScreen(finger.transform.position);
			// The finger ends up to 15 pixels right of the tap point, and the tap sprite sits 22
			// pixels left of the finger.
			Assert.InRange(end.x - help.TapCoords.x, 0f, 15f);
			Assert.Equal("tap", tap.GetComponent<PackedSprite>().GetCurAnim().name);
			Assert.Equal(end.x - 22, OnScreen(tap.transform.position).x, 1);
		}
	}

	[Fact]
	public void AimingStartsOnTheFootAndADragOf45OrLessGoesBackToIdle()
	{
		using (Play play = AtSoccer())
		{
			GameObject marker = Game.m_AimLocators[1];
			Vector3 foot = Foot();
			// A press 200 pixels above the foot must not start aiming. The mouse is then released
			// so the next press on the foot counts as a new press.
			Input.SetMouse(foot + new Vector3(0, 200, 0), true);
			play.Do("frames 1");
			Assert.False(marker.activeSelf);
			Input.SetMouse(foot, false);
			play.Do("frames 1");
			Input.SetMouse(foot, true);
			play.Do("frames 1");
			Assert.True(marker.activeSelf);
			// A 44-pixel pull stays within the 45-pixel limit, so no kick plays and the leg stays
			// unrotated. The 50-pixel drag after it does kick.
			Input.SetMouse(foot - new Vector3(44, 0, 0), true);
			play.Do("frames 1");
			Input.SetMouse(foot - new Vector3(44, 0, 0), false);
			play.Do("wait 0.5");
			Assert.False(marker.activeSelf);
			Assert.False(Game.m_Kick.isPlaying);
			Assert.Equal(0f, Game.m_Leg.transform.localRotation.eulerAngles.z);
			play.Do(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", foot.x, foot.y, foot.x - 50, foot.y), "wait 0.2");
			Assert.True(Game.m_Kick.isPlaying);
			Assert.False(marker.activeSelf);
		}
	}

	[Fact]
	public void PointsFollowTheRoundAndTheBonusCountsOnceARound()
	{
		// Round 1's goal and goalie hit are the kick tests'.
		int[] goal = { 0, 300, 500 };
		// Arrays are indexed by round minus one. In round 2 a goal, a goalie hit and two bonus
		// hits should add 300 + 100 + 1000 = 1400, because the second bonus hit adds nothing.
		int[] goalie = { 0, 100, 150 };
		int[] bonus = { 500, 1000, 2000 };
		using (Play play = AtSoccer())
		{
			for (int r = 0; r < 3; r++)
			{
				Assert.Equal((r + 1).ToString(), Hud("RoundText"));
				int score = int.Parse(Hud("ScoreText"));
				if (r > 0)
				{
					Game.GoalScored(0);
					Game.GoalieHit(0);
				}
				Game.BonusItemHit(0);
				Game.BonusItemHit(0);
				// One frame lets the score text catch up with the direct calls.
				play.Do("frames 1");
				Assert.Equal(score + goal[r] + goalie[r] + bonus[r], int.Parse(Hud("ScoreText")));
				if (r < 2)
				{
					UntilRound(play, r + 2);
				}
			}
		}
	}
}
