using UnityEngine;

// Parts that the race and fight scenes share.
public static class EventParts
{
	// "PauseMenu" with the pause button, the menu (resume, help, quit) and its "Help" child.
	// Pause and resume call the event's own PauseButton.
	public static PauseMenu PauseMenu(MonoBehaviour game)
	{
		GameObject root = Build.Obj("PauseMenu", null, 0, 0, -50);
		PauseMenu menu = root.AddComponent<PauseMenu>();
		menu.m_PauseButton = Build.Control<UIButton>("PauseButton", root, game, "PauseButton", -430, 280).gameObject;
		menu.m_Menu = Build.Obj("Menu", root);
		Build.Control<UIButton>("ResumeButton", menu.m_Menu, game, "PauseButton", 0, 80);
		Build.Button("HelpButton", menu.m_Menu, menu, 0, 0);
		Build.Button("QuitButton", menu.m_Menu, menu, 0, -80);
		menu.m_Help = Build.Obj("Help", root);
		Build.Button("CloseHelpButton", menu.m_Help, menu, 0, -200);
		return menu;
	}

	// "PersistentData" with its voice-over pools, each a few silent sources.
	public static GameObject PersistentData(int hit, int random, int start)
	{
		GameObject go = Build.Obj("PersistentData");
		PersistentData data = go.AddComponent<PersistentData>();
		data.HitVO = Build.Sources("HitVO", go, hit);
		data.RandomVO = Build.Sources("RandomVO", go, random);
		data.StartVO = Build.Sources("StartVO", go, start);
		return go;
	}
}
