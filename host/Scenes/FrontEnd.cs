/*
 * Registers the four prime31 manager objects and a looping MenuMusic source as assets at start,
 * then builds the front-end scene. FrontEndManager gets six menu roots made by Menu, each with a
 * button row wired to its methods and the nine language roots. The events list, audio, settings
 * controls, store buttons and standings widgets hang under those roots. The store and standings
 * code reaches into a menu's EN root through En, so it relies on Menu having created that root
 * first.
 */
using UnityEngine;

// The front end: "UIManager" with its six menus, then "_MCP" (kept across scenes), and the assets MCP loads.
public static class FrontEnd
{
	[Assets]
	static void Assets()
	{
		Manager<EtceteraAndroidManager>("EtceteraAndroidManager");
		Manager<FacebookManager>("FacebookAndroidManager");
		Manager<TwitterAndroidManager>("TwitterAndroidManager");
		Manager<IABAndroidManager>("IABAndroidManager");
		AudioSource music = Build.Source("MenuMusic", null);
		music.loop = true;
		// Unlike the other sources, this one starts playing as soon as it wakes.
		music.playOnAwake = true;
		Build.Asset("MenuMusic", music.gameObject);
	}

	static void Manager<T>(string name) where T : Component
	{
		GameObject go = Build.Obj(name);
		go.AddComponent<T>();
		// The path uses the given name, not the type, so FacebookManager is found under
		// prime31/FacebookAndroidManager.
		Build.Asset("prime31/" + name, go);
	}

	[Scene("FrontEnd")]
	static void Scene()
	{
		Build.MainCamera();
		GameObject ui = Build.Obj("UIManager");
		FrontEndManager fem = ui.AddComponent<FrontEndManager>();
		// Menu lays buttons left to right from x -400 in steps of 160 at y -250, so the MainMenu's
		// fifth button sits at x 240.
		fem.m_MainMenu = Menu("MainMenu", ui, fem, "MMMenuMenuButton", "MMStandingsButton", "MMPhotoBoothButton", "MMTrailerButton", "GMGameButtonLocked");
		fem.m_MenuMenu = Menu("MenuMenu", ui, fem, "MMSettingsButton", "MMStoreButton", "GoToAboutMenuButton", "BackButton");
		fem.m_AboutMenu = Menu("AboutMenu", ui, fem, "EmailParamount", "VisitGarnoFen", "GoToMenuMenu");
		fem.m_SettingsMenu = Menu("SettingsMenu", ui, fem, "BackButton");
		fem.m_StoreMenu = Menu("StoreMenu", ui, fem, "RestoreItemsButton", "BackButton");
		fem.m_StandingsMenu = Menu("StandingsMenu", ui, fem, "SMLeftButton", "SMRightButton", "BackButton");

		fem.m_EventsScrollList = Build.Add<UIScrollList>(fem.m_MainMenu, "EventsList", -200, 0);
		fem.m_EventsScrollList.scriptWithMethodToInvoke = fem;
		fem.m_EventsScrollList.methodToInvoke = "MMEventPickCallback";
		string[] items = { "DashItem", "SoccerItem", "BoxingItem", "SwimItem", "FencingItem", "SwimLockedItem", "FencingLockedItem" };
		fem.m_EventsListItems = new UIListItem[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			// Items carry no target or method; picks reach FrontEndManager through the list's
			// MMEventPickCallback. Items stack from y 180 downward in steps of 60, so the seventh
			// sits at -180.
			fem.m_EventsListItems[i] = Build.Control<UIListItem>(items[i], fem.m_EventsScrollList.gameObject, null, null, 0, 180 - i * 60);
		}

		fem.m_FrontEndVOSource = Build.Source("FrontEndVO", ui);
		fem.m_MainMenuClip = Build.Clip("MainMenuVO");
		fem.m_StandingsMenuClips = Build.Clips("StandingsVO", 3);
		fem.m_StoreMenuClip = Build.Clip("StoreVO");
		fem.m_BackSound = Build.Source("BackSound", ui);
		fem.m_ClickSound = Build.Source("ClickSound", ui);

		fem.m_MusicSlider = Build.Control<UISlider>("MusicSlider", fem.m_SettingsMenu, fem, "MusicSlider", 0, 150);
		fem.m_SFXSlider = Build.Control<UISlider>("SFXSlider", fem.m_SettingsMenu, fem, "SFXSlider", 0, 70);
		fem.m_SpeechSlider = Build.Control<UISlider>("SpeechSlider", fem.m_SettingsMenu, fem, "SpeechSlider", 0, -10);
		fem.m_MuteAllButton = Build.Control<UIStateToggleBtn>("MuteAll", fem.m_SettingsMenu, fem, "MuteAll", 0, -90);

		string[] tags = { "BuySwimming", "BuyFencing", "BuyPhotoPack", "BuyAll" };
		fem.m_StoreMenuButtons = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			// The fourth button, BuyAll, is named AllButton_EN and lives under the store's EN
			// language root, while the first three sit on the menu itself. They run from x -300 to
			// 300 in steps of 200, and each carries its tag.
			GameObject parent = i < 3 ? fem.m_StoreMenu : En(fem.m_StoreMenu);
			fem.m_StoreMenuButtons[i] = Build.Control<UIButton>(i < 3 ? tags[i] : "AllButton_EN", parent, null, null, -300 + i * 200, 100);
			fem.m_StoreMenuButtons[i].gameObject.tag = tags[i];
		}

		GameObject standings = fem.m_StandingsMenu;
		Build.Sprite<PackedSprite>("EventIcon_EN", En(standings), 0, 230, 0, "events:5");
		fem.m_HighScoresText = new SpriteText[5];
		for (int i = 0; i < 5; i++)
		{
			fem.m_HighScoresText[i] = Build.Text("HighScore" + (i + 1), standings, 0, 150 - i * 50);
		}
		GameObject share = Build.Obj("ShareButtons", standings, 300, 0);
		string[] shares = { "StandingsEmailButton", "StandingsFacebookButton", "StandingsTwitterButton" };
		for (int i = 0; i < 3; i++)
		{
			Build.Button(shares[i], share, fem, 0, 80 - i * 80);
		}
		// Each leaderboard button sits inside a wrapper object of its own.
		Build.Button("AchievementsButton", Build.Obj("GCAchievementsButton", standings), fem, -300, 150);
		Build.Button("StandingsButton", Build.Obj("GCStandingsButton", standings), fem, -300, 50);

		Build.Obj("_MCP").AddComponent<MCP>();
	}

	// A menu root with a row of buttons named after their methods and the language roots Localization switches.
	static GameObject Menu(string name, GameObject ui, FrontEndManager fem, params string[] buttons)
	{
		GameObject menu = Build.Obj(name, ui);
		for (int i = 0; i < buttons.Length; i++)
		{
			Build.Button(buttons[i], menu, fem, -400 + i * 160, -250);
		}
		Build.LanguageRoots(menu);
		return menu;
	}

	static GameObject En(GameObject menu)
	{
		// Transform.Find with a plain name looks only at direct children, so menu must be a root
		// built by Menu.
		return menu.transform.Find("EN").gameObject;
	}
}
