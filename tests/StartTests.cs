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

	[Fact]
	public void ASlowDeviceStartsAGameToo()
	{
		GameHost h = Profile.Menu("start-slow");
		DataCache.SLOW_DEVICE = true;   // as on a one-core device: no bird flights, fewer particles
		Application.LoadLevel("GameScene");
		h.Wait(1);
		h.Press("MainMenuManager.SkipIntro");
		h.Wait(1.5f);
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		Assert.True(Manager.Instance.PowerUpPlayManager.m_oPowerUp.activeSelf);
		h.Press("GameController.SkipPowerups");
		h.Wait(1);
		Assert.Equal(2, Manager.Instance.GameState);
	}
}
