/*
 * Registers a blank 96x64 texture for each photo-booth atlas at start and builds the booth scene.
 * Its PhotoBooth component holds the pick screen, with one list item per atlas, and the share
 * screen, with the photo plane, share buttons and audio. The Atlases array ties the registered
 * textures, the list items and PhotoBooth's own atlas names together by position.
 */
using UnityEngine;

// The photo booth: the pick screen with the list of backgrounds, the share screen with the photo plane and the share buttons.
public static class PhotoBoothScene
{
	// In PhotoBooth.m_AtlasNames' order; the list items are named after them.
	public static readonly string[] Atlases = { "photobooth-bullarena", "photobooth-coliseum", "photobooth-mexico", "photobooth-rioREV",
		"PhotoboothRunning01-i4", "PhotoboothSwimming01-i4", "PhotoboothBoxing01-i4", "PhotoboothFencing01-i4",
		"PhotoboothPalace01-i4", "PhotoboothStallion01-i4",
		"Photobooth-Buy01", "Photobooth-Buy02", "Photobooth-Buy03", "Photobooth-Buy04", "Photobooth-Buy05" };

	static readonly string[] s_ShareMethods = { "FacebookButton", "TwitterButton", "EmailButton", "SaveImageButtonVoid", "CombineButton" };

	[Assets]
	static void AtlasTextures()
	{
		foreach (string atlas in Atlases)
		{
			Texture2D texture = Build.Blank(96, 64);
			texture.name = atlas;
			// Each texture is named after its atlas and is found at PhotoBoothAtlases/<atlas>.
			Resources.Register("PhotoBoothAtlases/" + atlas, texture);
		}
	}

	[Scene("PhotoBooth")]
	static void Scene()
	{
		Build.MainCamera();
		GameObject root = Build.Obj("PhotoBooth");
		PhotoBooth booth = root.AddComponent<PhotoBooth>();

		booth.m_PickAladeenScreen = Build.Obj("PickAladeenScreen", root);
		booth.m_AladeenPicsScrollList = Build.Add<UIScrollList>(booth.m_PickAladeenScreen, "AladeenPicsScrollList");
		booth.m_AladeenPicsScrollList.scriptWithMethodToInvoke = booth;
		booth.m_AladeenPicsScrollList.methodToInvoke = "AladeenPickCallback";
		booth.m_AladeedPicListItemSrc = Build.Obj("AladeenPicListItemSrc", booth.m_PickAladeenScreen);
		booth.m_AladeenPicListItems = new UIListItem[Atlases.Length];
		for (int i = 0; i < Atlases.Length; i++)
		{
			// Five items per row: x = -400 + 200 * (i % 5) and y = 200 - 150 * (i / 5), so item 7
			// lands at x 0, y 50, and the 15 items fill three rows.
			booth.m_AladeenPicListItems[i] = Build.Control<UIListItem>(Atlases[i], booth.m_AladeedPicListItemSrc, null, null, -400 + 200 * (i % 5), 200 - 150 * (i / 5));
		}

		booth.m_ShareImageScreen = Build.Obj("ShareImageScreen", root);
		booth.m_ShareScreenBackground = Build.Obj("ShareScreenBackground", booth.m_ShareImageScreen, 0, 0, 10).AddComponent<MeshRenderer>();
		booth.m_PhotoPlane = Build.Obj("PhotoPlane", booth.m_ShareImageScreen, 0, 0, 5);
		booth.m_PhotoPlane.AddComponent<MeshRenderer>();
		booth.m_PhotoPlane.transform.localEulerAngles = new Vector3(270, 0, 0);
		booth.m_PhotoPlane.transform.localScale = new Vector3(30, 1, 30);
		booth.m_ShareButtons = Build.Obj("ShareButtons", booth.m_ShareImageScreen, 0, -260);
		for (int i = 0; i < s_ShareMethods.Length; i++)
		{
			// Five buttons from x -320 to 320 in steps of 160, each calling the booth method of
			// the same name.
			Build.Button(s_ShareMethods[i], booth.m_ShareButtons, booth, -320 + 160 * i, 0);
		}

		booth.m_BackButton = Build.Button("BackButton", root, booth, -400, 260);
		// Lists the back button and the whole share-button row, not each share button on its own.
		booth.m_ButtonsToNotScale = new GameObject[] { booth.m_BackButton.gameObject, booth.m_ShareButtons };
		Build.LanguageRoots(root);

		booth.m_PhotoBoothSoundSource = Build.Source("PhotoBoothVO", root);
		booth.m_PhotoBoothClips = Build.Clips("PhotoBoothVO", 3);
		booth.m_BackSound = Build.Source("BackSound", root);
		booth.m_ClickSound = Build.Source("ClickSound", root);
	}
}
