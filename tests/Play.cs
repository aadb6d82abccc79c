using System;
using System.IO;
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

	public void Dispose()
	{
		Console.SetOut(m_Console);
		UnityEngine.Engine.Reset();
		Directory.Delete(Data, true);
	}
}
