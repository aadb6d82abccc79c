/*
 * Builds the four event podium scenes from one method. It picks the Podium's event from the scene
 * name and gives it one PodiumScore board, four voice sources, music, a cheer, a camera flash and
 * the Next button.
 */
using UnityEngine;

// The podium after each event: the scoreboard, music, flashes, voice-over and the "Next" button.
public static class Podiums
{
	[Scene("DashPodium"), Scene("SwimPodium"), Scene("BoxingPodium"), Scene("FencingPodium")]
	static void PodiumScene(string scene)
	{
		Build.MainCamera();
		Build.LanguageRoots();
		GameObject root = Build.Obj("Podium");
		Podium podium = root.AddComponent<Podium>();
		// Any name that does not start with Dash, Swim or Boxing falls through to FENCING.
		podium.m_ThisEventPodium = scene.StartsWith("Dash") ? MCP.eEvents.RUNNING : scene.StartsWith("Swim") ? MCP.eEvents.SWIMMING
			: scene.StartsWith("Boxing") ? MCP.eEvents.BOXING : MCP.eEvents.FENCING;

		GameObject board = Build.Obj("PodiumScore", null, 0, 0, -10);
		string[] places = { "AladeenScore", "OpponentScore01", "OpponentScore02" };
		for (int i = 0; i < places.Length; i++)
		{
			// Places sit at x -250, 0 and 250, and each holds a text named Score.
			Build.Text("Score", Build.Obj(places[i], board, (i - 1) * 250, 0));
		}
		podium.scores = new[] { board.AddComponent<PodiumScore>() };

		podium.m_VO = Build.Sources("VO", root, 4);
		podium.m_Music = Build.Source("Music", root);
		podium.m_SFX = new[] { Build.Source("Cheer", root) };

		GameObject bulb = Build.Obj("CameraFlash", null, 0, 0, -20);
		bulb.AddComponent<MeshRenderer>();
		bulb.AddComponent<Fade>().deactivateAutomatically = false;
		podium.cameraFlash = bulb.AddComponent<BulbFlash>();
		podium.cameraFlash.positions = new[] { new Vector2(-300, 150), new Vector2(0, 200), new Vector2(300, 150) };
		podium.cameraFlash.clickSound = new[] { Build.Source("Click", bulb) };
		podium.cameraFlash.hiddenTime = 1;
		podium.cameraFlash.displayTime = 0.5f;

		// Has no target or method of its own.
		podium.m_BGButton = Build.Control<UIButton>("Next", root, null, null, 400, 260);
	}
}
