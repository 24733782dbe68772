// J1, J2: start-up reaches the main menu; Play starts a game with objects flying.
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpShowsTheMenuAndPlayStartsAGame()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "start-tests-prefs.txt");
		File.Delete(prefs);
		GameHost.Start(new HostSettings { Prefs = prefs });   // a first run saves a new profile
		GameHost h = GameHost.Start(new HostSettings { Prefs = prefs });
		h.Wait(1);
		h.Press("MainMenuManager.SkipIntro");
		h.Wait(1.5f);
		string menu = h.Show();
		Assert.Contains("text m_oTextTapToPlay01: \"Tap\\nto play\"", menu);
		Assert.Contains("text m_oCoinsCounterText: \"0\"", menu);
		h.Press("MainMenuManager.StartGame");
		h.Wait(7.5f);
		Assert.Equal(2, Manager.Instance.GameState);
		Assert.Contains(Engine.Objects, g => g.activeInHierarchy && g.GetComponent<Ball>() != null);
		Assert.True(h.SwipeAt("Ball"));
		Assert.Equal("1", Manager.Instance.CurrentHitsText.text);
	}
}
