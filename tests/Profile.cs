// Where the tests start: a fresh PlayerPrefs file per test, a saved profile, the main menu.
using System;
using System.IO;
using UnityEngine;
using Xunit;

static class Profile
{
	public static string Prefs(string name) => Path.Combine(Path.GetTempPath(), "tests-" + name + ".txt");

	// A first run saves a new profile (its first game is the tutorial), with the keys that saved sets; a second run
	// taps the title and shows the main menu.
	public static GameHost Menu(string name, Action saved = null)
	{
		File.Delete(Prefs(name));
		GameHost.Start(new HostSettings { Prefs = Prefs(name) });
		saved?.Invoke();
		PlayerPrefs.Save();
		GameHost h = GameHost.Start(new HostSettings { Prefs = Prefs(name) });
		h.Wait(1);
		h.Press("MainMenuManager.SkipIntro");
		h.Wait(1.5f);
		return h;
	}

	// Frames until done holds, a minute of game time at most.
	public static void WaitFor(GameHost h, Func<bool> done)
	{
		for (int i = 0; i < 60 * 60 && !done(); i++) h.Frame();
		Assert.True(done());
	}

	// What the game logs while play runs: the console text, for tests that check nothing was thrown.
	public static string Log(Action play)
	{
		var log = new StringWriter();
		TextWriter was = Debug.Output;
		Debug.Output = log;
		try { play(); }
		finally { Debug.Output = was; }
		return log.ToString();
	}
}
