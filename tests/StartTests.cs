// J1, J2: start-up reaches the main menu; Play starts a game with objects flying.
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpShowsTheMenuAndPlayStartsAGame()
	{
		GameHost h = Profile.Menu("start");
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
