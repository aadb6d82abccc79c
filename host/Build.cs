/*
 * Creates the bare GameObjects that the scene and asset builders put together: positioned objects,
 * sprites whose animations hold only names and frame counts, controls wired to a method by name,
 * silent audio, collider boxes, blank textures and the main camera. Most helpers go through Obj,
 * so each new object is parented first and then placed in its parent's local space. Asset hands a
 * finished object to Resources.Register, so later Resources.Load calls on that path return it.
 */
using UnityEngine;

// What the scene builders share: objects, blank sprites, controls, silent clips, assets.
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// Set after parenting, so x, y and z are offsets from the parent; with no parent they are
		// world coordinates.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	// A sprite with blank frames for each named animation: "name" or "name:frames".
	public static T Sprite<T>(string name, GameObject parent, float x, float y, float z, params string[] anims) where T : SpriteBase
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		T sprite = go.AddComponent<T>();
		sprite.animations = new UVAnimation[anims.Length];
		for (int i = 0; i < anims.Length; i++)
		{
			string[] parts = anims[i].Split(':');
			sprite.animations[i] = new UVAnimation();
			sprite.animations[i].name = parts[0];
			// "walk:8" gives a walk animation of 8 frames, while a bare name gets 4. A count that
			// is not a number makes int.Parse throw, and any text after a second colon is ignored.
			sprite.animations[i].frameCount = parts.Length > 1 ? int.Parse(parts[1]) : 4;
			sprite.animations[i].framerate = 12;
		}
		return sprite;
	}

	public static T Control<T>(string name, GameObject parent, MonoBehaviour target, string method, float x = 0, float y = 0, float z = 0) where T : Component, IUIObject
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		T control = go.AddComponent<T>();
		// The control calls the method named here on target; list items pass null for both and
		// rely on their list's own callback.
		control.scriptWithMethodToInvoke = target;
		control.methodToInvoke = method;
		return control;
	}

	// A button named after the method it calls.
	public static UIButton Button(string method, GameObject parent, MonoBehaviour target, float x = 0, float y = 0, float z = 0)
	{
		return Control<UIButton>(method, parent, target, method, x, y, z);
	}

	public static SpriteText Text(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<SpriteText>();
	}

	public static AudioClip Clip(string name)
	{
		// The second argument is the clip's length; builders that need a longer clip pass 3 or 4
		// instead.
		return new AudioClip(name, 1f);
	}

	public static AudioSource Source(string name, GameObject parent, AudioClip clip = null)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.clip = clip != null ? clip : Clip(name);
		// Sources stay quiet until code plays them; the front end's MenuMusic turns this back on.
		source.playOnAwake = false;
		return source;
	}

	public static AudioClip[] Clips(string prefix, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			// Names count from 1: Clips("Start1-", 3) gives Start1-1, Start1-2 and Start1-3.
			clips[i] = Clip(prefix + (i + 1));
		}
		return clips;
	}

	public static AudioSource[] Sources(string prefix, GameObject parent, int count)
	{
		AudioSource[] sources = new AudioSource[count];
		for (int i = 0; i < count; i++)
		{
			// Named as in Clips, so Sources("HitVO", go, 4) makes HitVO1 to HitVO4.
			sources[i] = Source(prefix + (i + 1), parent);
		}
		return sources;
	}

	public static readonly string[] Languages = { "BR", "EN", "DE", "ES", "FR", "IT", "LA", "PT", "RU" };

	// The roots that Localization.Localize switches off but for the player's language.
	public static GameObject[] LanguageRoots(GameObject parent = null)
	{
		// Makes one child per entry of Languages, named by its code and in that order; FrontEnd.En
		// looks up the "EN" child.
		return System.Array.ConvertAll(Languages, language => Obj(language, parent));
	}

	public static BoxCollider Box(GameObject go, float width, float height, float depth = 10)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		return box;
	}

	public static Texture2D Blank(int width, int height)
	{
		return new Texture2D(width, height);
	}

	// An orthographic camera tagged MainCamera, 1 unit = 1 pixel, centred on 0,0.
	public static Camera MainCamera()
	{
		GameObject go = Obj("Main Camera", null, 0, 0, -500);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// Half the screen height in pixels, so a 640-pixel-high screen gives 320.
		cam.orthographicSize = Screen.height / 2f;
		return cam;
	}

	// Takes go out of the scene and keeps it under a Resources path.
	public static GameObject Asset(string path, GameObject go)
	{
		Resources.Register(path, go);
		return go;
	}
}
