/*
 * Runs the game without a phone from a script of text commands. Start clears engine and plugin
 * state and points persistentDataPath at the data folder. It registers each static method marked
 * with SceneAttribute as a scene builder and passes each AssetsAttribute method to Engine.Build,
 * then loads IntroFork. Do then handles one script line at a time: it maps the first word to
 * engine steps, control taps, simulated touches, answers to plugin dialogs, or printouts of the
 * scene and prefs. The gesture helpers set Input touch and mouse state frame by frame and clear it
 * at the end. The input commands finish with Settle, so the game has reacted before the next line
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// One run of the game on the stand-in phone: each line is one thing the player does.
public class Session
{
	/// <summary>
	/// Seconds of game time that Settle runs after an input command. MOVE_FRAMES is how many steps
	/// a drag or two-finger gesture takes between its first and last positions.
	/// </summary>
	const float SETTLE = 0.1f;
	const int MOVE_FRAMES = 10;

	string m_DataDir;

	public static Session Start(string dataDir)
	{
		Session session = new Session();
		session.m_DataDir = Path.GetFullPath(dataDir);
		Engine.Reset();
		Prime31StandIn.Reset();
		// Prefs later reads PlayerPrefs.txt from this same full path, held in m_DataDir.
		Application.persistentDataPath = session.m_DataDir;
		// Looks at every static method of every type in this assembly, public or not.
		foreach (MethodInfo method in typeof(Session).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
		{
			foreach (SceneAttribute scene in method.GetCustomAttributes<SceneAttribute>())
			{
				// A method with several SceneAttributes is registered once under each name. It is
				// invoked with the scene name when it takes exactly one parameter, and with no
				// arguments otherwise.
				string name = scene.Name;
				MethodInfo build = method;
				Engine.RegisterScene(name, () => build.Invoke(null, build.GetParameters().Length == 1 ? new object[] { name } : null));
			}
			if (method.GetCustomAttribute<AssetsAttribute>() != null)
			{
				MethodInfo make = method;
				Engine.Build(() => make.Invoke(null, null));
			}
		}
		// Loads the first scene and runs one frame, so the scene is live before the first command.
		Application.LoadLevel("IntroFork");
		Engine.Frame();
		return session;
	}

	public void Do(string line)
	{
		// A null separator splits on any whitespace. Blank lines and lines whose first word starts
		// with # are ignored.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		// Everything after the command word, with its inner spacing kept. So "tap Play Button"
		// looks for a control named "Play Button", while slide reads only words[1] and its slider
		// name cannot contain spaces.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "wait": Engine.Run(Number(words[1])); break;
				// The count is truncated toward zero: "frames 2.7" runs 2 frames, and zero or a
				// negative count runs none.
				case "frames": for (int i = (int)Number(words[1]); i > 0; i--) Engine.Frame(); break;
				case "tap": Control(rest).Tap(); Settle(); break;
				case "slide": ((UISlider)Control(words[1])).SetValue(Number(words[2])); Settle(); break;
				case "click": Click(Number(words[1]), Number(words[2])); break;
				case "drag": Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
				case "pinch": Fingers(Number(words[1]), Number(words[2]), Number(words[3]), 0); break;
				case "twist": Fingers(Number(words[1]), Number(words[2]), 0, Number(words[3])); break;
				case "alert": EtceteraAndroid.AnswerAlert(rest); Settle(); break;
				case "photo": EtceteraAndroid.AnswerPhoto(rest); Settle(); break;
				case "away": Engine.SendApplicationPause(); Engine.Frame(); Engine.SendApplicationPause(); Settle(); break;
				case "look": Look(); break;
				case "prefs": Prefs(); break;
				case "scene": Console.WriteLine("scene: " + Engine.LoadedScene); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("cannot do \"" + line.Trim() + "\": " + e.Message);
		}
	}

	static float Number(string word)
	{
		// Invariant culture, so "0.5" parses the same on every machine locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Settle()
	{
		Engine.Run(SETTLE);
	}

	/// <summary>
	/// Returns the first object, in Engine.SceneObjects order, that is active in the hierarchy, has
	/// this exact name and carries an IUIObject. Inactive or non-control objects with the same name
	/// are skipped.
	/// </summary>
	static IUIObject Control(string name)
	{
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (go.name == name && go.activeInHierarchy)
			{
				IUIObject control = go.GetComponent(typeof(IUIObject)) as IUIObject;
				if (control != null)
				{
					return control;
				}
			}
		}
		throw new ArgumentException("no active control named " + name);
	}

	/// <summary>
	/// Two frames, Began then Ended at the same point, with the mouse held on the first and
	/// released on the second. Touches are then cleared so no finger stays down.
	/// </summary>
	static void Click(float x, float y)
	{
		Press(new Vector3(x, y, 0), TouchPhase.Began, Vector2.zero);
		Engine.Frame();
		Press(new Vector3(x, y, 0), TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
		Input.SetTouches();
		Settle();
	}

	/// <summary>
	/// Example: drag 0 0 100 50 gives 11 presses at t = 0, 0.1, …, 1. The first is Began with delta
	/// zero, because last starts at the start point; each Moved press has delta (10, 5). A final
	/// Ended at (100, 50) follows, so 12 frames run before Settle.
	/// </summary>
	static void Drag(float x1, float y1, float x2, float y2)
	{
		Vector3 last = new Vector3(x1, y1, 0);
		for (int i = 0; i <= MOVE_FRAMES; i++)
		{
			float t = (float)i / MOVE_FRAMES;
			Vector3 now = new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0);
			Press(now, i == 0 ? TouchPhase.Began : TouchPhase.Moved, now - last);
			Engine.Frame();
			last = now;
		}
		Press(last, TouchPhase.Ended, Vector2.zero);
		Engine.Frame();
		Input.SetTouches();
		Settle();
	}

	// One finger on the phone: a touch, and the mouse that Unity makes of it.
	static void Press(Vector3 at, TouchPhase phase, Vector2 delta)
	{
		// The mouse counts as held for Began and Moved and is released on Ended.
		Input.SetMouse(at, phase != TouchPhase.Ended);
		Touch touch = new Touch();
		touch.position = at;
		touch.deltaPosition = delta;
		touch.phase = phase;
		touch.tapCount = 1;
		Input.SetTouches(touch);
	}

	// Two fingers around x,y, 100 px apart at first, moving apart by distance and turning by degrees.
	static void Fingers(float x, float y, float distance, float degrees)
	{
		Vector2[] last = null;
		// Runs MOVE_FRAMES + 2 times. On the last pass t stays at 1, so the Ended touches sit
		// where the last Moved ones did, with zero delta. Example: pinch 200 300 100 moves the
		// fingers from (150,300) and (250,300) to (100,300) and (300,300). Twist 200 300 90 keeps
		// the radius at 50 and ends with them at (200,250) and (200,350).
		for (int i = 0; i <= MOVE_FRAMES + 1; i++)
		{
			float t = Math.Min(i, MOVE_FRAMES) / (float)MOVE_FRAMES;
			float radius = (100 + distance * t) / 2;
			float angle = degrees * t * Mathf.Deg2Rad;
			Vector2 offset = new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			Vector2[] now = { new Vector2(x - offset.x, y - offset.y), new Vector2(x + offset.x, y + offset.y) };
			TouchPhase phase = i == 0 ? TouchPhase.Began : i > MOVE_FRAMES ? TouchPhase.Ended : TouchPhase.Moved;
			Touch[] touches = new Touch[2];
			for (int f = 0; f < 2; f++)
			{
				touches[f].fingerId = f;
				touches[f].position = now[f];
				// Zero on the first pass, when there are no previous positions yet.
				touches[f].deltaPosition = last == null ? Vector2.zero : now[f] - last[f];
				touches[f].phase = phase;
			}
			Input.SetTouches(touches);
			Engine.Frame();
			last = now;
		}
		// The mouse state is never set by this gesture; only the touches are cleared.
		Input.SetTouches();
		Settle();
	}

	/// <summary>
	/// Lists every active object that is a control or has an enabled renderer. A control whose
	/// renderer is off is still listed, marked hidden.
	/// </summary>
	static void Look()
	{
		Camera cam = Camera.main;
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			Renderer renderer = go.renderer;
			IUIObject control = go.GetComponent(typeof(IUIObject)) as IUIObject;
			if (control == null && (renderer == null || !renderer.enabled))
			{
				continue;
			}
			string at = "";
			if (cam != null)
			{
				// Screen position through the main camera, printed to whole pixels; it is left out
				// when there is no main camera.
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				at = string.Format(CultureInfo.InvariantCulture, " at {0:0} {1:0}", p.x, p.y);
			}
			SpriteText text = go.GetComponent<SpriteText>();
			string shown = text != null ? " \"" + text.Text + "\"" : "";
			string hidden = renderer != null && !renderer.enabled ? " (hidden)" : "";
			Console.WriteLine("  " + go.name + at + shown + hidden);
		}
	}

	void Prefs()
	{
		string file = Path.Combine(m_DataDir, "PlayerPrefs.txt");
		if (!File.Exists(file))
		{
			Console.WriteLine("prefs: none");
			return;
		}
		// Lines are sorted ordinally, so the output order does not depend on file order or
		// culture.
		foreach (string entry in File.ReadAllLines(file).OrderBy(l => l, StringComparer.Ordinal))
		{
			string[] parts = entry.Split('\t');
			// Prints the first and last tab-separated fields and skips any in between: "a\tb\tc"
			// prints "a = c". A line with no tab prints as "x = x".
			Console.WriteLine("  " + parts[0] + " = " + parts[parts.Length - 1]);
		}
	}
}
