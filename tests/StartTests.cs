// Start-up reaches the main menu; Play starts a game with objects flying.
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
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, Manager.Instance.GameState);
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
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, Manager.Instance.GameState);
	}

	// The menu's "Tap to play" rests, then bounces up by its increment and back in bursts, NumberLoop of them (the
	// scene's 0: without end); each leg waits FrecuenceTimes first, so each stay at the top is one such wait.
	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 1)]
	public void TapToPlayBouncesInItsBursts(int loops, int rises)
	{
		GameHost h = Profile.Menu("start-tap-" + loops);
		Application.LoadLevel("GameScene");
		h.Frame();
		GameObject text = Manager.Instance.MainMenuManager.m_oTextTapToPlay01;
		CBAlertMovement bounce = text.GetComponent<CBAlertMovement>();
		bounce.NumberLoop = loops;
		h.Wait(1);
		h.Press("MainMenuManager.SkipIntro");
		Profile.WaitFor(h, () => text.activeInHierarchy);
		float rest = text.transform.position.y, high = rest + bounce.PositionIncrement.y * 0.75f;
		int ups = 0, frames = 0, longest = 0;
		for (int i = 0; i < 60 * 6; i++)
		{
			h.Frame();
			bool up = text.transform.position.y > high;
			ups += up && frames == 0 ? 1 : 0;
			frames = up ? frames + 1 : 0;
			longest = System.Math.Max(longest, frames);
		}
		Assert.Equal(rises, ups);
		Assert.InRange(longest / 60f, bounce.FrecuenceTimes, bounce.FrecuenceTimes + 0.25f);
	}
}
