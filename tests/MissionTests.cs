// Missions, the end screen, the ad for coins; then the mission rules: per-game missions, levels and the index
// wrap over many boards, the time-of-day missions.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MissionTests
{
	// The pause shows the board to look at; the game's last hit finishes the first board (the saved profile has 9
	// of the 10 hits and the shirt shop seen), which pays 10 + 25 + 50 and is replaced by three new missions, saved.
	[Fact]
	public void AFinishedBoardPaysItsRewardsAndIsReplacedAndSaved()
	{
		GameHost h = Profile.Menu("mission-board", () => { PlayerPrefs.SetInt("15", 9); PlayerPrefs.SetInt("35", 1); });
		MissionsManager mm = Manager.Instance.MissionsManager;
		Play(h, "MainMenuManager.StartGame");
		h.Wait(3);
		int coins = Manager.Instance.GetCurrentCoins();
		h.SwipeAt("tk2dUIItem");
		Assert.Equal((int)DEFS.GAME_STATE.PAUSE, Manager.Instance.GameState);
		string view = h.Show();
		Assert.Contains("text m_oProgress01: \"1/1\"", view);
		Assert.Contains("text m_oProgress02: \"9/10\"", view);
		Assert.True(mm.m_oLine01.activeSelf && !mm.m_oLine02.activeSelf && mm.m_oLine03.activeSelf);
		Vector2 pause = GameHost.ToScreen(Manager.Instance.m_goButtonPause.transform.position);
		h.Tap(pause.x, pause.y);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, Manager.Instance.GameState);
		Assert.Equal(coins, Manager.Instance.GetCurrentCoins());
		Assert.True(h.SwipeAt("Ball"));
		Profile.WaitFor(h, () => mm.m_oMissions.activeSelf);
		coins = Manager.Instance.GetCurrentCoins();
		Assert.Contains("text m_oProgress02: \"10/10\"", h.Show());
		TapBoard(h);   // after the cross-outs: the paper swap
		TapBoard(h);   // then the end screen
		Profile.WaitFor(h, () => Manager.Instance.EndGameManager.m_oEndGame.activeSelf);
		Assert.Equal(coins + 85, Manager.Instance.GetCurrentCoins());
		Assert.Equal(new[] { "Hit 2 bananas.", "Hit 2 motorcycle wheel.", "Active rage 3 times." },
			new[] { mm.m_oText01.text, mm.m_oText02.text, mm.m_oText03.text });
		Assert.Equal(3, Manager.Instance.m_oPlayerData.m_iMissionDone);
		Assert.Equal(coins + 85, PlayerPrefs.GetInt("8"));
		Assert.Equal(3, PlayerPrefs.GetInt("14"));
		Assert.Equal(new[] { 2, 2, 1, 1 }, PlayerPrefsX.GetIntArray("41")[0..4]);   // the shirt-shop mission's limit is 1
		Assert.Equal(new[] { false, false, false }, PlayerPrefsX.GetBoolArray("13"));
	}

	// A first game with a hit is a record: both marks flicker and the score goes to the leaderboard; each button
	// of the end screen leads to its screen.
	[Theory]
	[InlineData("EndGameManager.Retry")]
	[InlineData("EndGameManager.Closet")]
	[InlineData("EndGameManager.Updates")]
	[InlineData("MainMenuManager.Back")]
	public void EndScreenShowsTheRecordAndItsButtonsLeadToTheirScreens(string button)
	{
		GameHost h = Profile.Menu("mission-end-" + button);
		GooglePlayManager.Calls.Clear();
		Play(h, "MainMenuManager.StartGame");
		h.Wait(3);
		Assert.True(h.SwipeAt("Ball"));
		EndOfGame(h);
		EndGameManager end = Manager.Instance.EndGameManager;
		Assert.True(end.m_oEndGame.activeSelf);
		Assert.True(end.m_oNewRecordHit.activeSelf && end.m_oNewRecordScore.activeSelf);
		Assert.Equal(new[] { "submitScoreById YOUR_LEADERBOARD_ID 200" }, GooglePlayManager.Calls.Where(c => c.StartsWith("submit")));
		Assert.Contains("text m_oEndPanelScoreText: \"Score: 200\"", h.Show());
		Assert.Contains("text m_oEndPanelHitText: \"Hits: 1\"", h.Show());
		h.Wait(1.5f);
		h.Press(button);
		h.Wait(1.5f);
		Assert.False(end.m_oEndGame.activeSelf);
		GameObject screen = button switch
		{
			"EndGameManager.Retry" => Manager.Instance.PowerUpPlayManager.m_oPowerUp,
			"EndGameManager.Closet" => Manager.Instance.ShopManager.m_oShop,
			"EndGameManager.Updates" => Manager.Instance.ShopUpdatesManager.m_oShopUpdate,
			_ => Manager.Instance.MainMenuManager.m_oPlay,
		};
		Assert.True(screen.activeInHierarchy);
		if (button == "MainMenuManager.Back")   // the menu shows its coin counter, with the profile's coins
			Assert.Contains("text m_oCoinsCounterText: \"" + PlayerPrefs.GetInt("8") + "\"", h.Show());
	}

	// Back tapped while the end panel's arrow is still sliding in is ignored, as the panel's other buttons are; the
	// coin shop opened just after keeps the back arrow that closes it, back to the end panel.
	[Fact]
	public void BackWhileTheEndPanelSlidesInIsIgnoredAndTheCoinShopKeepsItsArrow()
	{
		GameHost h = Profile.Menu("mission-end-early-back");
		Play(h, "MainMenuManager.StartGame");
		MissionsManager mm = Manager.Instance.MissionsManager;
		Profile.WaitFor(h, () => mm.m_oMissions.activeSelf);
		while (mm.m_oMissions.activeSelf)
			TapBoard(h);
		EndGameManager end = Manager.Instance.EndGameManager;
		Profile.WaitFor(h, () => end.m_oArrowRed.activeSelf);
		h.Wait(0.2f);
		h.Press("MainMenuManager.Back");
		h.Wait(0.45f);
		h.Press("ShopCoinsManager.ShowShopCoin");
		h.Wait(1);
		Assert.True(Manager.Instance.ShopCoinsManager.IsShopCoinShow());
		Assert.True(end.m_oArrowRed.activeSelf);
		h.Press("MainMenuManager.Back");
		h.Wait(1);
		Assert.False(Manager.Instance.ShopCoinsManager.IsShopCoinShow());
		Assert.True(end.m_oEndGame.activeSelf);
	}

	// A record mark set to blink once stays up for its blink, one RepeatFrequency shown and one hidden, then goes.
	[Fact]
	public void ARecordMarkSetToBlinkOnceBlinksBeforeItGoes()
	{
		GameHost h = Profile.Menu("mission-blink");
		MissionsManager mm = Manager.Instance.MissionsManager;
		EndGameManager end = Manager.Instance.EndGameManager;
		CBFlicker mark = end.m_oNewRecordHit.GetComponent<CBFlicker>();
		mark.RepeatTimes = 1;
		Play(h, "MainMenuManager.StartGame");
		h.Wait(3);
		Assert.True(h.SwipeAt("Ball"));
		Profile.WaitFor(h, () => mm.m_oMissions.activeSelf);
		int frames = 0;
		for (int i = 0; i < 60 * 10 && !end.m_oEndGame.activeSelf; i++)
		{
			if (mm.m_oMissions.activeSelf && mm.m_oBoxColider.enabled)
				h.Press("MissionsManager.Next");
			h.Frame();
		}
		for (int i = 0; i < 60; i++, h.Frame())
			frames += end.m_oNewRecordHit.activeSelf ? 1 : 0;
		Assert.True(end.m_oEndGame.activeSelf);
		Assert.False(end.m_oNewRecordHit.activeSelf);
		Assert.InRange(frames / 60f, 2 * mark.RepeatFrequency - 0.05f, 2 * mark.RepeatFrequency + 0.05f);
	}

	// The third game's end offers the ad; the finished ad gives 100 coins, Pull closes the offer for the end screen.
	[Fact]
	public void EveryThirdEndOffersTheAdThatPays100Coins()
	{
		GameHost h = Profile.Menu("mission-ad");
		ViewForCoinsManager ad = Manager.Instance.ViewForCoinsManager;
		for (int game = 1; game <= 3; game++)
		{
			Play(h, game == 1 ? "MainMenuManager.StartGame" : "EndGameManager.Retry");
			EndOfGame(h);
			Assert.Equal(game == 3, ad.m_oViewForCoin.activeSelf);
			Assert.Equal(game != 3, Manager.Instance.EndGameManager.m_oEndGame.activeSelf);
			h.Wait(1.5f);
		}
		Assert.Contains("text m_oTextVideo: \"Get 100 extra coins!\"", h.Show());
		int coins = Manager.Instance.GetCurrentCoins();
		h.Press("ViewForCoinsManager.Buy");
		Assert.Equal(coins + 100, Manager.Instance.GetCurrentCoins());
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("8"));
		h.Press("ViewForCoinsManager.Pull");
		h.Wait(1);
		Assert.False(ad.m_oViewForCoin.activeSelf);
		Assert.True(Manager.Instance.EndGameManager.m_oEndGame.activeSelf);
	}

	// Missions judged on this game's counts at the end board: "hit just 3", "between" at level 2 (its text says 20 to
	// 30 hits), "without touching the floor" and "in a single game". Counts are set as the game's hits would set them.
	[Theory]
	[InlineData(18, 0, 1, "hits", 3, true)]
	[InlineData(18, 0, 1, "hits", 4, false)]
	[InlineData(24, 0, 2, "hits", 25, true)]
	[InlineData(24, 0, 2, "hits", 15, false)]
	[InlineData(12, 1, 1, "air", 2, true)]
	[InlineData(8, 0, 1, "hits", 5, true)]
	public void PerGameMissionsAreJudgedOnThisGamesCounts(int index, int row, int level, string count, int n, bool done)
	{
		GameHost h = Profile.Menu("mission-per-game", () =>
		{
			PlayerPrefs.SetInt("14", index);
			PlayerPrefsX.SetIntArray("41", Enumerable.Range(0, 45).Select(i => i == index + row ? level : 1).ToArray());
		});
		Play(h, "MainMenuManager.StartGame");
		for (int i = 0; i < n && count == "hits"; i++)
		{
			Manager.Instance.AddScoreHit();
			DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
		}
		if (count == "air") DEFS_MISSIONS.MAX_HITS_PLAYER_IN_AIR = n;
		EndOfGame(h);
		Assert.Equal(done, Manager.Instance.MissionsManager.ViewMissionsCompletedArray[row]);
		Assert.Equal(done, PlayerPrefsX.GetBoolArray("13")[row]);
	}

	// Each full board raises its three missions and moves on three slots; after 15 boards the index wraps to the first
	// board, whose missions come back raised (target and reward × level), and a raised one-off is not offered again.
	// Every new board starts with its progress reset.
	[Fact]
	public void LevelsRiseAndTheIndexWrapsOverManyBoards()
	{
		Profile.Menu("mission-wrap");
		MissionsManager mm = Manager.Instance.MissionsManager;
		MethodInfo next = typeof(MissionsManager).GetMethod("NewMissions", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int board = 1; board <= 30; board++)
		{
			next.Invoke(mm, null);
			Assert.Equal(board * 3 % 45, DEFS_MISSIONS.m_iIndexCurrnetMissions);
			Assert.Equal(DEFS_MISSIONS.NUM_MAX_MISSIONS, DEFS_MISSIONS.CurrentMissions.Count);
			Assert.DoesNotContain(DEFS_MISSIONS.CurrentMissions, m => m.m_iLevel > 1 && m.m_eMissionType == DEFS.MISSION_TYPES.BUY_1_HAIR);
			if (board == 11)   // a new board's progress starts over: nothing was bought in the store
			{
				mm.CheckCompledMission();
				Assert.Equal("Get something at the store.", mm.m_oTextNew02.text);
				Assert.False(mm.MissionsCompletedArray[1]);
			}
			if (board == 15)
				Assert.Equal(new[] { "Play 2 times.", "20", "Hit 20 balls.", "50" },
					new[] { mm.m_oTextNew01.text, mm.m_oPriceNew01.text, mm.m_oTextNew02.text, mm.m_oPriceNew02.text });
		}
		Assert.Equal(3, DEFS_MISSIONS.Missions[1].m_iLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("14"));
		Assert.Equal(3, PlayerPrefsX.GetIntArray("41")[1]);
	}

	// "Play before 2 pm" (hour ≤ 14) and "after 3 pm" (hour ≥ 15), seen on the pause board; a saved flag keeps one done.
	[Theory]
	[InlineData(14, "59", false)]
	[InlineData(43, "58", false)]
	[InlineData(14, "59", true)]
	[InlineData(43, "58", true)]
	public void TimeOfDayMissionsFollowTheClockAndStayDone(int index, string key, bool saved)
	{
		GameHost h = Profile.Menu("mission-time", () => { PlayerPrefs.SetInt("14", index); PlayerPrefs.SetInt(key, saved ? 1 : 0); });
		int hour = DateTime.Now.Hour;
		Play(h, "MainMenuManager.StartGame");
		h.SwipeAt("tk2dUIItem");
		Assert.Equal(saved || (index == 14 ? hour <= 14 : hour >= 15), Manager.Instance.MissionsManager.m_oLine02.activeSelf);
	}


	// Play (or Retry), past the power-up window, until the game runs.
	static void Play(GameHost h, string button)
	{
		h.Press(button);
		Profile.WaitFor(h, () => Manager.Instance.PowerUpPlayManager.m_oPowerUp.activeSelf);
		h.Press("GameController.SkipPowerups");
		Profile.WaitFor(h, () => Manager.Instance.GameState == (int)DEFS.GAME_STATE.RUNNING);
	}

	// The game runs out, the board shows its missions and is tapped away (twice for a full board) for what comes next.
	static void EndOfGame(GameHost h)
	{
		Profile.WaitFor(h, () => Manager.Instance.MissionsManager.m_oMissions.activeSelf);
		while (Manager.Instance.MissionsManager.m_oMissions.activeSelf)
			TapBoard(h);
		h.Wait(1);
	}

	static void TapBoard(GameHost h)
	{
		Profile.WaitFor(h, () => Manager.Instance.MissionsManager.m_oBoxColider.enabled);
		h.Press("MissionsManager.Next");
		h.Wait(0.5f);
	}

}
