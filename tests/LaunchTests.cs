/*
 * Checks the two launch paths with a Play session. A fresh data folder shows the splash and then
 * seeds prefs. A second session started on the same folder goes straight to the front end, keeping
 * saved scores and settings.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchShowsSplashThenFrontEndWithSeededValues()
	{
		using (Play play = new Play())
		{
			string shown = play.Do("wait 2", "scene", "prefs");
			Assert.Contains("scene: Splash", shown);
			Assert.Contains("firstSplash = 1", shown);

			// Enter leaves the splash. By then the seeded values are written, and the front end
			// shows only its main menu.
			shown = play.Do("tap EnterButton", "wait 3", "scene", "prefs", "look");
			Assert.Contains("scene: FrontEnd", shown);
			foreach (string pref in new[] { "firstRun = 1", "musicVolume = 0.75", "sfxVolume = 0.75", "speechVolume = 0.75", "muteAll = 0",
				"dashScore0 = 10001", "swimScore4 = 6001", "soccerScore0 = 10001", "boxingScore0 = 5001", "fencingScore4 = 1001" })
			{
				Assert.Contains(pref, shown);
			}
			Assert.Contains("  MMMenuMenuButton at", shown);
			Assert.DoesNotContain("  MMSettingsButton at", shown);
		}
	}

	[Fact]
	public void SecondLaunchGoesStraightToFrontEndKeepingScoresAndSettings()
	{
		using (Play play = Play.AtFrontEnd())
		{
			play.Do("tap MMMenuMenuButton", "tap MMSettingsButton", "slide MusicSlider 0.5", "tap BackButton");
			MCP.thisInstance.SetLatestScoreValue(MCP.eEvents.SOCCER, 20000);
			Application.LoadLevel("FrontEnd");
			play.Do("wait 1");

			// Starting a new session on the same data folder acts as a relaunch.
			play.Session = Session.Start(play.Data);
			string shown = play.Do("wait 2", "scene", "prefs");
			Assert.DoesNotContain("scene: Splash", shown);
			Assert.Contains("scene: FrontEnd", shown);
			Assert.Contains("soccerScore0 = 20000", shown);
			Assert.Contains("musicVolume = 0.5", shown);
			Assert.Equal(0.5f, MCP.thisInstance.GetMusicVolume());
			// The music plays at half the saved 0.5.
			Assert.Equal(0.25f, GameObject.Find("MenuMusic(Clone)").GetComponent<AudioSource>().volume);
		}
	}
}
