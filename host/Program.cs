// The host's console: settings from options or environment variables, then one command per line from standard input.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string Opt(string name, string env, string def)
		{
			int i = Array.IndexOf(args, name);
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
		Debug.Output = new OneLine(Console.Out);
		GameHost h = GameHost.Start(s);
		for (string l; (l = Console.ReadLine()) != null && h.Run(l);) { }
		return 0;
	}
}

// Like Unity's console: an exception that a message threw is one line, its type, message and first game frame.
sealed class OneLine : TextWriter
{
	readonly TextWriter o;
	public OneLine(TextWriter o) { this.o = o; }
	public override System.Text.Encoding Encoding => o.Encoding;
	public override void Write(char c) => o.Write(c);
	public override void Write(string s) => o.Write(s);
	public override void WriteLine(string s)
	{
		string[] l = (s ?? "").Split('\n');
		if (l.Length < 2 || !l[1].TrimStart().StartsWith("at ")) { o.WriteLine(s); return; }
		string at = l.Skip(1).FirstOrDefault(x => x.TrimStart().StartsWith("at ") && x.Contains("/src/"));
		string head = l[0].Trim().Substring(l[0].LastIndexOf('.', Math.Max(0, l[0].IndexOf(':'))) + 1);
		o.WriteLine(head + (at == null ? "" : " (" + Regex.Replace(at.Trim(), " in .*/src/", " in src/") + ")"));
	}
}
