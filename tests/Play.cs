using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A player at the host: a fresh phone (data folder), typed lines, and what the game printed.
public class Play : IDisposable
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public Session Session;

	readonly TextWriter m_Console = Console.Out;
	StringWriter m_Output = new StringWriter();

	public Play()
	{
		Console.SetOut(m_Output);
		Session = Session.Start(Data);
	}

	// Past the first launch's splash, on the front end's main menu.
	public static Play AtFrontEnd()
	{
		Play play = new Play();
		play.Do("wait 1", "tap EnterButton", "wait 3");
		UnityEngine.Random.seed = 0;
		return play;
	}

	// Runs the lines and returns what was printed meanwhile.
	public string Do(params string[] lines)
	{
		m_Output.GetStringBuilder().Clear();
		foreach (string line in lines)
		{
			Session.Do(line);
		}
		return m_Output.ToString();
	}

	// The texts that `look` shows on the objects named name.
	public string[] Shown(string name)
	{
		return Regex.Matches(Do("look"), @"^\s+" + Regex.Escape(name) + @" at -?\d+ -?\d+ ""([^""]*)""", RegexOptions.Multiline)
			.Select(m => m.Groups[1].Value).ToArray();
	}

	// Plays on until the scene is loaded; returns what was printed meanwhile.
	public string WaitFor(string scene)
	{
		string printed = "";
		for (int i = 0; i < 200 && UnityEngine.Engine.LoadedScene != scene; i++)
		{
			printed += Do("wait 0.5");
		}
		Assert.Equal(scene, UnityEngine.Engine.LoadedScene);
		return printed;
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		UnityEngine.Engine.Reset();
		Directory.Delete(Data, true);
	}
}
