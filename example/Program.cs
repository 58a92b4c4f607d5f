// The host example: it loads the game's scenes, takes one typed action a line on standard input, and
// prints the screen after each. Usage: Example [scene] [--prefs FILE] [--system-language Russian|English] [--seed N]
using System;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string scene = "1", prefs = "example.prefs";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--system-language") Application.systemLanguage = Enum.Parse<SystemLanguage>(args[++i], true);
			else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
			else scene = args[i];
		}
		Host.Start(scene, prefs);
		Console.Write(Host.Screen());
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (!Host.Do(line)) { Console.WriteLine("? press NAME | axis NAME VALUE | click NAME | tap NAME | type N TEXT | wait SECONDS"); continue; }
			Console.Write(Host.Screen());
		}
		if (Engine.QuitCalled) Console.WriteLine("-- Application.Quit --");
		PlayerPrefs.WriteFile(prefs);
		return 0;
	}
}
