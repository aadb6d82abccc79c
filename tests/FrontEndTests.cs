/*
 * Drives the front-end menus through a Play session that starts past the first launch's splash.
 * Each test types tap, slide and wait lines, then asserts on what the game printed, on the "look"
 * listing of visible controls and on saved prefs. Store outcomes are injected with
 * IABAndroidManager.TestAnswerPaid. Scores and start menus are set directly on MCP.thisInstance
 * before the FrontEnd scene is reloaded. The helpers find components by object name, count literal
 * substrings, and read which event the standings show from the text of the share refusal.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FrontEndTests
{
	static T Get<T>(string name) where T : Component
	{
		// GameObject.Find gives null when no active object has the name, so a hidden or missing
		// object makes this throw instead of returning null.
		return GameObject.Find(name).GetComponent<T>();
	}

	static int Count(string text, string part)
	{
		// Escaping makes parts such as "[Billing] buy " count literally; unescaped, the brackets
		// would form a character class.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	// The event the standings show, as the no-score share prompt names it.
	static string Standing(Play play, string tap)
	{
		// Email sharing is refused while the shown event has no recorded score, and the refusal
		// names the event. So this helper works only for events with no latest score, and
		// Groups[1] is empty when no refusal was printed.
		return Regex.Match(play.Do("tap " + tap, "tap StandingsEmailButton"), "high score in (.*) before").Groups[1].Value;
	}

	[Fact]
	public void MenusAndBackGoWhereBackButtonSays()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// Each row holds the control to tap, a control that must then be listed, and one that
			// must not be. Every step therefore checks both that the new menu appeared and that
			// the previous one went away.
			string[,] steps = {
				{ "MMMenuMenuButton", "MMSettingsButton", "MMStandingsButton" }, { "GoToAboutMenuButton", "EmailParamount", "MMSettingsButton" },
				{ "GoToMenuMenu", "MMSettingsButton", "EmailParamount" }, { "MMSettingsButton", "MusicSlider", "MMStoreButton" },
				{ "BackButton", "MMStoreButton", "MusicSlider" }, { "MMStoreButton", "RestoreItemsButton", "MMSettingsButton" },
				{ "BackButton", "MMSettingsButton", "RestoreItemsButton" }, { "BackButton", "MMStandingsButton", "MMSettingsButton" },
				{ "MMStandingsButton", "SMLeftButton", "MMMenuMenuButton" }, { "BackButton", "DashItem", "SMLeftButton" } };
			for (int i = 0; i < steps.GetLength(0); i++)
			{
				string look = play.Do("tap " + steps[i, 0], "look");
				// The "look" listing indents each visible object by two spaces and puts " at"
				// after its name, so matching both keeps a name from matching inside a longer one.
				Assert.Contains("  " + steps[i, 1] + " at", look);
				Assert.DoesNotContain("  " + steps[i, 2] + " at", look);
			}
			// After the last Back the event list is shown, and its dash item's local z is compared
			// to three decimal places.
			Assert.Equal(-0.57f, Get<UIListItem>("DashItem").transform.localPosition.z, 3);
		}
	}

	[Fact]
	public void SettingsApplyToMusicAndButtonsAndBackSavesThem()
	{
		using (Play play = Play.AtFrontEnd())
		{
			play.Do("tap MMMenuMenuButton", "tap MMSettingsButton", "slide MusicSlider 0.4", "slide SFXSlider 0.3", "slide SpeechSlider 0.2");
			AudioSource music = Get<AudioSource>("MenuMusic(Clone)");
			Assert.True(music.isPlaying);
			// The menu music plays at half the music slider, so 0.4 gives 0.2, while the click
			// sound takes the effects value as set.
			Assert.Equal(0.2f, music.volume);
			Assert.Equal(0.3f, Get<AudioSource>("ClickSound").volume);
			// The volumes reach the prefs only once Back leaves the settings menu, which is why
			// prefs are read after that tap.
			string prefs = play.Do("tap BackButton", "prefs");
			Assert.Contains("musicVolume = 0.4", prefs);
			Assert.Contains("sfxVolume = 0.3", prefs);
			Assert.Contains("speechVolume = 0.2", prefs);

			// Mute is saved as 1 and zeroes both the music and the back sound, overriding the
			// slider values set above.
			prefs = play.Do("tap MMSettingsButton", "tap MuteAll", "tap BackButton", "prefs");
			Assert.Contains("muteAll = 1", prefs);
			Assert.Equal(0f, music.volume);
			Assert.Equal(0f, Get<AudioSource>("BackSound").volume);
		}
	}

	[Fact]
	public void StoreAnswersUnpaidOncePerPressAndRestoresNothing()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// The store is opened, left and opened again before buying. Exactly one billing line
			// per press then shows that reopening does not make a press bill twice.
			play.Do("tap MMMenuMenuButton", "tap MMStoreButton", "tap BackButton", "tap MMStoreButton");
			string[,] buttons = { { "BuySwimming", "swimming01", "Swimming Event" }, { "BuyFencing", "fencing01", "Fencing Event" },
				{ "BuyPhotoPack", "photopack01", "Photo Pack" }, { "AllButton_EN", "buyall_01", "Unlock All" } };
			// Each row pairs a buy button with its product id and the name shown in its error
			// alert; "alert Continue" dismisses that alert before the next press.
			for (int i = 0; i < 4; i++)
			{
				string shown = play.Do("tap " + buttons[i, 0], "alert Continue");
				Assert.Equal(1, Count(shown, "[Billing] buy "));
				Assert.Contains("[Billing] buy " + buttons[i, 1] + ": not paid", shown);
				Assert.Contains("[Alert] Error purchasing " + buttons[i, 2] + " [Continue]", shown);
			}
			// With nothing paid, restore still shows progress and the success alert, but it must
			// set no "...Purchased" pref.
			string restored = play.Do("tap RestoreItemsButton", "prefs");
			Assert.Contains("[Progress] show: Restoring purchases", restored);
			Assert.Contains("[Alert] Purchases restored. [Continue]", restored);
			Assert.DoesNotContain("Purchased", restored);
		}
	}

	[Fact]
	public void PaidAnswerUnlocksItsOwnItemAndThreeMakeTheBundle()
	{
		using (Play play = Play.AtFrontEnd())
		{
			play.Do("tap MMMenuMenuButton", "tap MMStoreButton");
			// A paid answer that arrives while the store is open disables only the matching buy
			// button, and tapping that disabled button reaches no billing.
			IABAndroidManager.TestAnswerPaid("swimming01");
			Assert.False(Get<UIButton>("BuySwimming").controlIsEnabled);
			Assert.True(Get<UIButton>("BuyFencing").controlIsEnabled);
			Assert.DoesNotContain("[Billing]", play.Do("tap BuySwimming"));
			// Two Backs leave the store and the main menu for the event list, where the swim item
			// is swapped for its unlocked version while fencing stays locked.
			string look = play.Do("tap BackButton", "tap BackButton", "look", "prefs");
			Assert.Contains("swimmingPurchased = 1", look);
			Assert.Contains("  SwimItem at", look);
			Assert.Contains("  FencingLockedItem at", look);
			Assert.DoesNotContain("  SwimLockedItem at", look);
			Assert.DoesNotContain("  FencingItem at", look);

			IABAndroidManager.TestAnswerPaid("fencing01");
			IABAndroidManager.TestAnswerPaid("photopack01");
			// With swimming, fencing and the photo pack all paid, the bundle button sets
			// unlockAllPurchased without billing, and the photo pack button is disabled.
			string shown = play.Do("tap MMMenuMenuButton", "tap MMStoreButton", "tap AllButton_EN", "prefs");
			Assert.Contains("unlockAllPurchased = 1", shown);
			Assert.DoesNotContain("[Billing]", shown);
			Assert.False(Get<UIButton>("BuyPhotoPack").controlIsEnabled);
		}
	}

	[Fact]
	public void ReturningFromAnEventOpensItsStandingsWithTheScoresMergedIntoTheTopFives()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// Latest scores are set for four events before the reload, and the reload merges each
			// into its own event's top five, not only the boxing one shown.
			MCP.thisInstance.SetLatestScoreValue(MCP.eEvents.BOXING, 3500);
			MCP.thisInstance.SetLatestScoreValue(MCP.eEvents.RUNNING, 20000);
			MCP.thisInstance.SetLatestScoreValue(MCP.eEvents.SWIMMING, 8001);
			MCP.thisInstance.SetLatestScoreValue(MCP.eEvents.FENCING, 500);
			// The start menu and start event make the reloaded front end open on the boxing
			// standings instead of the main menu.
			MCP.thisInstance.SetStartMenu(FrontEndManager.eMenus.STANDINGS_MENU);
			MCP.thisInstance.SetStandingsScreenStartEvent(MCP.eEvents.BOXING);
			Application.LoadLevel("FrontEnd");
			play.Do("wait 1");
			string look = play.Do("look");
			Assert.Contains("  SMLeftButton at", look);
			Assert.DoesNotContain("  MMMenuMenuButton at", look);
			// The HighScore labels' quoted texts are read in listing order: 3500 lands third,
			// between 4,001 and 3,001, and the lowest seeded entry drops out.
			string[] scores = Regex.Matches(look, "HighScore\\d at \\S+ \\S+ \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(new[] { "5,001", "4,001", "3,500", "3,001", "2,001" }, scores);
			Assert.Contains("score of 3,500 in Boxing", play.Do("tap StandingsEmailButton"));
			string prefs = play.Do("prefs");
			// Dash's 20000 takes first place and moves 10001 to second. Swim's 8001 sits beside an
			// equal entry, and both 8001s are kept. Fencing's 500 is below fifth place (1001), so
			// that table is unchanged. The latest dash score is cleared to 0 after merging, while
			// the highest ever keeps 20000.
			foreach (string pref in new[] { "dashScore0 = 20000", "dashScore1 = 10001", "dashScore4 = 7001", "swimScore2 = 8001", "swimScore3 = 8001",
				"swimScore4 = 7001", "fencingScore4 = 1001", "soccerScore0 = 10001", "latestDashScore = 0", "dashScoreHighest = 20000" })
			{
				Assert.Contains(pref, prefs);
			}
		}
	}

	[Fact]
	public void QuittingAnEventBringsBackMusicSliderAndStoreCallbacks()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// One batch plays into the dash, quits it from the pause menu, returns to the front
			// end and then uses settings and the store. The asserts below check that the returned
			// front end is wired up again.
			string shown = play.Do("tap DashItem", "wait 1", "tap PauseButton", "tap QuitButton", "wait 1", "scene",
				"tap MMMenuMenuButton", "tap MMSettingsButton", "slide MusicSlider 0.6", "tap BackButton", "tap MMStoreButton");
			Assert.Contains("scene: FrontEnd", shown);
			Assert.DoesNotContain("shouldnt be setting music volume", shown);
			// Sliding to 0.6 gives 0.3, the same half-volume rule as before the event.
			Assert.Equal(0.3f, Get<AudioSource>("MenuMusic(Clone)").volume);
			Assert.True(Get<AudioSource>("MenuMusic(Clone)").isPlaying);
			// The store opened at the end of the batch must still react to a paid answer.
			IABAndroidManager.TestAnswerPaid("fencing01");
			Assert.False(Get<UIButton>("BuyFencing").controlIsEnabled);
		}
	}

	[Fact]
	public void StandingsStepOverUnownedEvents()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// Standings open on 100m Dash. The events cycle as Dash, Soccer, Boxing, Swimming,
			// Fencing, and unowned ones are skipped in both directions.
			play.Do("tap MMStandingsButton");
			Assert.Equal("Soccer", Standing(play, "SMRightButton"));
			Assert.Equal("Boxing", Standing(play, "SMRightButton"));
			// With swimming and fencing unowned, Right from Boxing wraps straight to 100m Dash.
			Assert.Equal("100m Dash", Standing(play, "SMRightButton"));
			Assert.Equal("Boxing", Standing(play, "SMLeftButton"));
			IABAndroidManager.TestAnswerPaid("swimming01");
			// Once swimming is paid, Right from Boxing stops on it, while fencing is still skipped
			// on the way to Dash.
			Assert.Equal("Swimming", Standing(play, "SMRightButton"));
			Assert.Equal("100m Dash", Standing(play, "SMRightButton"));
			IABAndroidManager.TestAnswerPaid("fencing01");
			// From Dash, Left now reaches the newly paid Fencing before Swimming.
			Assert.Equal("Fencing", Standing(play, "SMLeftButton"));
			Assert.Equal("Swimming", Standing(play, "SMLeftButton"));
		}
	}

	[Fact]
	public void SharingAScoreNeedsOneThenMailsAndPostsIt()
	{
		using (Play play = Play.AtFrontEnd())
		{
			play.Do("tap MMStandingsButton");
			foreach (string button in new[] { "StandingsEmailButton", "StandingsFacebookButton", "StandingsTwitterButton" })
			{
				// While no dash score exists, each share button must refuse with the same alert
				// and must not start a login.
				string refused = play.Do("tap " + button, "alert OK");
				Assert.Contains("[Alert] You need to record a high score in 100m Dash before sharing. [OK]", refused);
				Assert.DoesNotContain("login", refused);
			}
			// 12345 is printed with a thousands separator, as 12,345, in each share text below.
			MCP.thisInstance.SetLatestScoreValue(MCP.eEvents.RUNNING, 12345);
			string mail = play.Do("tap StandingsEmailButton");
			Assert.Contains("[Mail] to= subject=The Dictator Wins Gold Again! body=I just got a score of 12,345 in 100m Dash in The Dictator: Wadiyan Games app!", mail);
			Assert.Contains("[Flurry] event Score Email", mail);

			// The first Facebook tap only logs in, and the post comes from the second tap; Twitter
			// follows the same two-tap order below.
			string facebook = play.Do("tap StandingsFacebookButton", "alert OK");
			Assert.Contains("[Alert] Successful Facebook login.", facebook);
			Assert.DoesNotContain("[Facebook] post", facebook);
			facebook = play.Do("tap StandingsFacebookButton");
			Assert.Contains("[Facebook] post: I just got a score of 12,345 in 100m Dash", facebook);
			Assert.Contains("[Alert] Facebook post successful [OK]", facebook);
			Assert.Contains("[Flurry] event Score Facebook", facebook);

			string twitter = play.Do("tap StandingsTwitterButton", "alert OK");
			Assert.Contains("[Alert] Successful Twitter login.", twitter);
			Assert.DoesNotContain("[Twitter] post", twitter);
			twitter = play.Do("tap StandingsTwitterButton");
			Assert.Contains("[Twitter] post: Got a score of 12,345 in 100m Dash in The Dictator App.", twitter);
			Assert.Contains("[Alert] Twitter post successful. [OK]", twitter);
			Assert.Contains("[Flurry] event Score Twitter", twitter);
		}
	}

	[Fact]
	public void AboutOpensSupportMailWebSiteAndTrailer()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// The trailer button opens a web view straight from the main menu.
			Assert.Contains("[WebView] http://www.youtube.com/user/samplemoviechannel", play.Do("tap MMTrailerButton"));
			// In the about menu, the email button opens a support mail and logs an analytics
			// event, and the other button opens a web view.
			string shown = play.Do("tap MMMenuMenuButton", "tap GoToAboutMenuButton", "tap EmailParamount", "tap VisitGarnoFen");
			Assert.Contains("[Mail] to=support@northvale.example subject=The Dictator: Wadiyan Games Support", shown);
			Assert.Contains("[Flurry] event Paramount Email", shown);
			Assert.Contains("[WebView] http://www.garnofenmedia.example/", shown);
		}
	}

	[Fact]
	public void EventPickLoadsItsEventOrTheStoreAndPhotoBoothLoads()
	{
		using (Play play = Play.AtFrontEnd())
		{
			// A locked event item opens the store, which shows as its restore button being listed.
			Assert.Contains("  RestoreItemsButton at", play.Do("tap FencingLockedItem", "look"));
			// Two Backs return to the main menu, where the locked game button also opens the
			// store.
			Assert.Contains("  RestoreItemsButton at", play.Do("tap BackButton", "tap BackButton", "tap GMGameButtonLocked", "look"));
			IABAndroidManager.TestAnswerPaid("swimming01");
			IABAndroidManager.TestAnswerPaid("fencing01");
			// Each row pairs an event item with the scene it loads; dash and swim load their first
			// heat scenes rather than a scene named after the event.
			string[,] picks = { { "DashItem", "dash01" }, { "SoccerItem", "Soccer" }, { "BoxingItem", "Boxing" }, { "SwimItem", "swim01" }, { "FencingItem", "Fencing" } };
			for (int i = 0; i < 5; i++)
			{
				// Each pick leaves the front end, so FrontEnd is reloaded first to start from the
				// event list again.
				Application.LoadLevel("FrontEnd");
				string shown = play.Do("wait 1", "tap " + picks[i, 0], "scene");
				Assert.Contains("[Progress] show", shown);
				Assert.Contains("scene: " + picks[i, 1], shown);
				// Loading an event removes the menu music object.
				Assert.Null(GameObject.Find("MenuMusic(Clone)"));
			}
			Application.LoadLevel("FrontEnd");
			string booth = play.Do("wait 1", "tap MMPhotoBoothButton", "wait 1", "scene");
			Assert.Contains("[Flurry] event Photo Start", booth);
			Assert.Contains("scene: PhotoBooth", booth);
			// Back from the photo booth returns to FrontEnd, where the menu music plays again.
			Assert.Contains("scene: FrontEnd", play.Do("tap BackButton", "wait 1", "scene"));
			Assert.True(Get<AudioSource>("MenuMusic(Clone)").isPlaying);
		}
	}
}
