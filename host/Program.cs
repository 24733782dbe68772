// The host's console: settings from options or environment variables, then one command per line from standard input.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string Opt(string name, string env, string def)
		{
			int i = Array.IndexOf(args, name);
			// A flag counts only when a value follows it; otherwise the environment variable is
			// used, then the default, so a trailing "--seed" with no value gives HOST_SEED or "1".
			return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(env) ?? def;
		}
		string[] size = Opt("--size", "HOST_SIZE", "1280x720").Split('x');
		var s = new HostSettings
		{
			Seed = int.Parse(Opt("--seed", "HOST_SEED", "1")),
			Prefs = Opt("--prefs", "HOST_PREFS", "playerprefs.txt"),
			Language = Enum.Parse<SystemLanguage>(Opt("--lang", "HOST_LANG", "English"), true),
			Width = int.Parse(size[0]),
			Height = int.Parse(size[1]),
			Cores = int.Parse(Opt("--cores", "HOST_CORES", "2")),
		};
		GameHost h = GameHost.Start(s);
		// Each line of standard input goes to Run until input ends or a quit command makes Run
		// return false.
		for (string l; (l = Console.ReadLine()) != null && h.Run(l);) { }
		return 0;
	}
}
