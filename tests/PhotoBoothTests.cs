/*
 * Opens the photo booth from a front-end Play session, picks a background, supplies a photo file
 * through the "photo" line, and checks the booth's screens, photo plane gestures and share
 * outputs. Test images are written as PNG with StbImageWriteSharp into the session's data folder.
 * The images the game writes are found by the path on their printed log line and decoded with
 * StbImageSharp. Share tests start on the share screen, where each share button logs in on its
 * first tap and posts on the next.
 */
using System;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;
using UnityEngine;
using Xunit;
using ReadComponents = StbImageSharp.ColorComponents;
using WriteComponents = StbImageWriteSharp.ColorComponents;

// The photo booth, reached from the front end's photo booth button.
public class PhotoBoothTests
{
	static Play AtBooth()
	{
		Play play = Play.AtFrontEnd();
		play.Do("tap MMPhotoBoothButton", "wait 1");
		return play;
	}

	// On the share screen: the bull arena behind a 200x100 photo from the album.
	static Play AtShareScreen()
	{
		Play play = AtBooth();
		// The background tap raises the choose-photo alert. Answering it and then typing the file
		// path completes the pick.
		play.Do("tap photobooth-bullarena", "alert Choose Existing", "photo " + Png(play, 200, 100));
		return play;
	}

	static PhotoBooth Booth()
	{
		// Finds the booth among scene objects rather than by name; First throws if no booth is
		// loaded.
		return UnityEngine.Engine.SceneObjects.Select(go => go.GetComponent<PhotoBooth>()).First(b => b != null);
	}

	// An image file the player made, in the test's own folder.
	static string Png(Play play, int width, int height)
	{
		string path = Path.Combine(play.Data, "mine.png");
		byte[] rgba = new byte[width * height * 4];
		for (int i = 0; i < rgba.Length; i++)
		{
			// The byte cast keeps only the low eight bits, so values wrap every 256 bytes and the
			// image is not one flat colour.
			rgba[i] = (byte)(i * 7);
		}
		using (FileStream stream = File.Create(path))
		{
			new ImageWriter().WritePng(rgba, width, height, WriteComponents.RedGreenBlueAlpha, stream);
		}
		return path;
	}

	// The file named on the printed line that starts with prefix, decoded.
	static ImageResult Image(string printed, string prefix, out string path)
	{
		// Last is used because a matching line can be printed more than once, and the newest one
		// names the file to check.
		string line = printed.Split('\n').Select(l => l.Trim()).Last(l => l.Contains(prefix));
		path = line.Substring(line.IndexOf(prefix) + prefix.Length).Trim();
		return ImageResult.FromMemory(File.ReadAllBytes(path), ReadComponents.RedGreenBlueAlpha);
	}

	[Fact]
	public void PickingABackgroundThenAPhotoOpensTheShareScreen()
	{
		using (Play play = AtBooth())
		{
			Assert.Contains("[Alert] Choose Photo [Take New] [Choose Existing]", play.Do("tap PhotoboothBoxing01-i4"));
			// "Choose Existing" goes to the album, while "Take New" in the next test goes to the
			// camera.
			string printed = play.Do("alert Choose Existing", "photo " + Png(play, 200, 100));
			Assert.Contains("[Photo] choose a picture from the album", printed);

			PhotoBooth booth = Booth();
			Assert.False(booth.m_PickAladeenScreen.activeSelf);
			Assert.True(booth.m_ShareImageScreen.activeInHierarchy);
			Assert.Same(Resources.Load("PhotoBoothAtlases/PhotoboothBoxing01-i4"), booth.m_ShareScreenBackground.material.mainTexture);
			Texture photo = booth.m_PhotoPlane.renderer.material.mainTexture;
			// The plane's texture keeps the picked photo's 200x100 size.
			Assert.Equal(new[] { 200, 100 }, new[] { photo.width, photo.height });
			Assert.True(booth.m_PhotoBoothSoundSource.isPlaying);
			Assert.Contains(booth.m_PhotoBoothSoundSource.clip, booth.m_PhotoBoothClips);
		}
	}

	[Fact]
	public void AFileThatIsNoImageShowsAnErrorAndTheBoothStays()
	{
		using (Play play = AtBooth())
		{
			string notImage = Path.Combine(play.Data, "notes.png");
			File.WriteAllText(notImage, "no picture here");
			// A text file with a .png name must fail to decode.
			string printed = play.Do("tap photobooth-coliseum", "alert Take New", "photo " + notImage);

			Assert.Contains("[Photo] take a photo", printed);
			Assert.Contains("[Alert] Error Loading Texture.", printed);
			PhotoBooth booth = Booth();
			// On failure the booth stays on the pick screen, with no texture on the plane.
			Assert.True(booth.m_PickAladeenScreen.activeInHierarchy);
			Assert.False(booth.m_ShareImageScreen.activeSelf);
			Assert.Null(booth.m_PhotoPlane.renderer.material.mainTexture);
		}
	}

	[Fact]
	public void OneFingerMovesThePhotoAndATwistTurnsIt()
	{
		using (Play play = AtShareScreen())
		{
			Transform plane = Booth().m_PhotoPlane.transform;
			// A 30 degree twist at the screen centre turns the plane so its local right axis
			// points 30 degrees up, which is checked with Atan2 of that axis.
			play.Do("twist 480 320 30");
			Vector3 across = plane.rotation * Vector3.right;
			Assert.Equal(30, Mathf.Atan2(across.y, across.x) * Mathf.Rad2Deg, 1);

			Vector3 at = plane.position;
			// The drag covers 80 by 40 pixels, and the plane is expected to move 10 by 5 units,
			// one unit per 8 pixels.
			play.Do("drag 400 300 480 340");
			Assert.Equal(at.x + 10, plane.position.x, 3);
			Assert.Equal(at.y + 5, plane.position.y, 3);
		}
	}

	[Fact]
	public void FacebookLogsInThenPostsTheScreenshotAtTheScreensSize()
	{
		using (Play play = AtShareScreen())
		{
			// The first tap only logs in, asking for the publish_stream permission.
			string login = play.Do("tap FacebookButton");
			Assert.Contains("[Facebook] login (publish_stream)", login);
			Assert.DoesNotContain("[Facebook] post", login);

			string posted = play.Do("tap FacebookButton");
			Assert.Contains("[Facebook] post: Me & General Aladeen after winning in the Wadiyan Games.", posted);
			string path;
			ImageResult jpeg = Image(posted, "[Facebook] image: ", out path);
			Assert.EndsWith(".jpg", path);
			// The JPEG covers the full 960x640 screen.
			Assert.Equal(new[] { 960, 640 }, new[] { jpeg.Width, jpeg.Height });
			Assert.Contains("Photo upload successful.", posted);
			Assert.Contains("[Flurry] event Photo Facebook", posted);
		}
	}

	[Fact]
	public void TwitterLogsInThenPostsTheTextAndImage()
	{
		using (Play play = AtShareScreen())
		{
			Assert.Contains("[Twitter] login", play.Do("tap TwitterButton"));

			string posted = play.Do("tap TwitterButton");
			Assert.Contains("[Twitter] post: Me & General Aladeen at the Wadiyan Games.", posted);
			string path;
			Assert.Equal(960, Image(posted, "[Twitter] image: ", out path).Width);
			Assert.Contains("[Flurry] event Photo Twitter", posted);
		}
	}

	[Fact]
	public void EmailAttachesTheScreenshotScaledTo640Wide()
	{
		using (Play play = AtShareScreen())
		{
			string printed = play.Do("tap EmailButton");
			Assert.Contains("[Mail] to= subject=The Dictator: Wadiyan Games! body=Me & General Aladeen", printed);
			string path;
			ImageResult png = Image(printed, "attach=", out path);
			// The mail attachment is written in the session's data folder.
			Assert.Equal(play.Data, Path.GetDirectoryName(path));
			// Scaling 960x640 to 640 wide keeps the aspect: 640*640/960 is 426.67, which becomes
			// 427.
			Assert.Equal(new[] { 640, 427 }, new[] { png.Width, png.Height });
			Assert.Contains("[Flurry] event Photo Email", printed);
		}
	}

	[Fact]
	public void SavingPutsACopyOfTheScreenshotInTheGallery()
	{
		using (Play play = AtShareScreen())
		{
			string printed = play.Do("tap SaveImageButtonVoid");
			string saved;
			ImageResult png = Image(printed, "[Gallery] saved \"Dictator Photo Share!\": ", out saved);
			Assert.Equal(Path.Combine(play.Data, "Gallery"), Path.GetDirectoryName(saved));
			// The gallery file is a byte-for-byte copy of the file with the same name in the data
			// folder.
			Assert.Equal(File.ReadAllBytes(Path.Combine(play.Data, Path.GetFileName(saved))), File.ReadAllBytes(saved));
			Assert.Equal(640, png.Width);
			Assert.DoesNotContain("Image not saved", printed);
		}
	}

	[Fact]
	public void BackReturnsToTheFrontEnd()
	{
		using (Play play = AtBooth())
		{
			Assert.Contains("scene: FrontEnd", play.Do("tap BackButton", "wait 1", "scene"));
		}
	}

	[Fact]
	public void TheLastFiveBackgroundsAreListedOnlyWithThePhotoPack()
	{
		using (Play play = AtBooth())
		{
			// Without the photo pack the list has ten backgrounds, and no pack background can be
			// tapped.
			Assert.Equal(10, Booth().m_AladeenPicsScrollList.transform.childCount);
			Assert.Contains("no active control named Photobooth-Buy01", play.Do("tap Photobooth-Buy01"));

			play.Do("tap BackButton", "wait 1");
			// The booth is left before the pack is paid and reopened afterwards, and only then
			// does it list fifteen.
			IABAndroidManager.TestAnswerPaid("photopack01");
			play.Do("tap MMPhotoBoothButton", "wait 1");
			Assert.Equal(15, Booth().m_AladeenPicsScrollList.transform.childCount);
			Assert.Contains("[Alert] Choose Photo", play.Do("tap Photobooth-Buy05"));
			play.Do("alert Choose Existing", "photo " + Png(play, 200, 100));
			Assert.Same(Resources.Load("PhotoBoothAtlases/Photobooth-Buy05"), Booth().m_ShareScreenBackground.material.mainTexture);
		}
	}

	[Fact]
	public void APinchScalesZAndXByThePhotosAspect()
	{
		using (Play play = AtBooth())
		{
			Transform plane = Booth().m_PhotoPlane.transform;
			// Before any photo, a 64 pinch at the centre sets x to 30 and z to 32.
			play.Do("pinch 480 320 64");
			Assert.Equal(30, plane.localScale.x, 3);
			Assert.Equal(32, plane.localScale.z, 3);

			play.Do("tap photobooth-mexico", "alert Choose Existing", "photo " + Png(play, 200, 100));
			// Picking a 200x100 photo sets x to 60, and a second pinch then gives x 64 and z 34.
			Assert.Equal(60, plane.localScale.x, 3);
			play.Do("pinch 480 320 64");
			Assert.Equal(64, plane.localScale.x, 3);
			Assert.Equal(34, plane.localScale.z, 3);
		}
	}

	[Fact]
	public void TheButtonsAreHiddenForTheScreenshotAndShownAfter()
	{
		using (Play play = AtShareScreen())
		{
			// These taps log in to both services, so the taps below take the posting path.
			play.Do("tap FacebookButton", "tap TwitterButton");
			PhotoBooth booth = Booth();
			foreach (string share in new[] { "FacebookButton", "TwitterButton", "EmailButton", "SaveImageButtonVoid" })
			{
				((IUIObject)GameObject.Find(share).GetComponent(typeof(IUIObject))).Tap();
				Assert.False(booth.m_ShareButtons.activeSelf);
				Assert.False(booth.m_BackButton.gameObject.activeSelf);
				play.Do("wait 0.2");
				Assert.True(booth.m_ShareButtons.activeInHierarchy);
				Assert.True(booth.m_BackButton.gameObject.activeInHierarchy);
			}
		}
	}
}
