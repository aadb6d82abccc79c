using System;

// The start: plays the part of the Unity player on the phone. It loads the first scene, runs
// frames and passes in what the player does, one line of standard input at a time.
public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
			{
				data = args[i + 1];
			}
		}

		Session session = Session.Start(data);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			session.Do(line);
		}
		return 0;
	}
}
