// Play, power-ups, kicks, hazards, combo and rage, fails and game over, the pitch invader; then the rules
// they rest on. Objects are put into play with BallManager's own launch methods.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	static readonly string[] Good = { "Ball", "BallClassic", "BallRugby", "BeachBall", "Watermelon", "Banana", "VespaWheel", "Clock" };
	static Manager M => Manager.Instance;

	// A saved profile (coins and other keys as given), the title tapped, Play pressed: the power-up window is open.
	static GameHost Begin(string name, params (string key, int value)[] keys)
	{
		GameHost h = Profile.Menu("gameplay-" + name, () => { foreach (var (k, v) in keys) PlayerPrefs.SetInt(k, v); });
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		return h;
	}

	// Skips the power-ups; with waves = false the game's own reset stops the waves, so only launched objects fly.
	static void Run(GameHost h, bool waves = false)
	{
		h.Press("GameController.SkipPowerups");
		h.Wait(0.5f);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, M.GameState);
		if (!waves) M.BallManager.ResetValues();
	}

	static MonoBehaviour Launch(DEFS.BALL_TYPES t, float x = 30, float y = 60, float vx = 0)
	{
		var before = Engine.Objects.Where(g => g.activeInHierarchy).ToHashSet();
		if (t == DEFS.BALL_TYPES.VESPA_WHEEL) M.BallManager.LaunchVespaWheel(new Vector3(x, y, 0));
		else M.BallManager.LaunchBalls(t, new Vector3(x, y, 0), new Vector2(vx, 0));
		return Engine.Objects.Where(g => g.activeInHierarchy && !before.Contains(g)).Select(g => g.GetComponent<MonoBehaviour>())
			.First(b => b != null && b.transform.parent == M.Camera2DAnchorLC.transform);
	}

	// A swipe across the object, following it while the finger moves.
	static void Kick(GameHost h, Component c)
	{
		Vector2 at = GameHost.ToScreen(c.transform.position);
		h.Swipe(-60, -30, 60, 30, () => at = c.gameObject.activeInHierarchy ? GameHost.ToScreen(c.transform.position) : at);
	}

	static void Swipe(GameHost h, Component c) => h.Swipe(0, 0, 0, 0, () => GameHost.ToScreen(c.transform.position));

	// A ball thrown out past the right edge: a miss.
	static void Miss(GameHost h)
	{
		Launch(DEFS.BALL_TYPES.BALL_STANDARD, M.ScreenBoundsRight - 1, 60, 300);
		h.Wait(0.5f);
	}

	static bool Lit(GameObject failSlot) => failSlot.GetComponent<tk2dSprite>().color.a == 1;
	static bool IsActive(MonoBehaviour b) => (bool)b.GetType().GetProperty("IsActive").GetValue(b);
	static object Private(object o, string field) =>
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	static int Live<T>() where T : Component => Engine.Objects.Count(g => g.activeInHierarchy && g.GetComponent<T>() != null);
	static string Text(string obj) => Engine.Objects.First(g => g.name == obj && g.activeInHierarchy).GetComponent<tk2dTextMesh>().text;

	// Kicks every good object in play, as a player keeping the balls up.
	static void AutoPlay(GameHost h, float seconds, Func<bool> stop)
	{
		for (float t = 0; t < seconds && !stop(); t += 0.1f)
		{
			var c = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
				.FirstOrDefault(b => Good.Contains(b.GetType().Name) && IsActive(b));
			if (c != null) Kick(h, c); else h.Wait(0.1f);
		}
	}

	[Fact]
	public void PlayOpensThePowerUpWindowThenLaunchesTheWaves()
	{
		GameHost h = Begin("play");
		Assert.Equal((int)DEFS.GAME_STATE.INTRO, M.GameState);
		Assert.True(M.PowerUpPlayManager.m_oPowerUp.activeSelf);
		Assert.Equal("250", M.PowerUpPlayManager.m_oPowerUp2xScore.m_oTextCoin.text);
		h.Wait(3);
		Assert.False(M.PowerUpPlayManager.m_oPowerUp.activeSelf);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, M.GameState);
		h.Wait(3.5f);
		Assert.Contains(Engine.Objects, g => g.activeInHierarchy && g.GetComponent<Ball>() != null);
	}

	[Fact]
	public void PowerUpsChargeTheirPricesAndTakeEffect()
	{
		GameHost h = Begin("powerups", ("8", 2000));
		PowerUpPlayManager p = M.PowerUpPlayManager;
		Swipe(h, p.m_oPowerUp2xScore);
		Assert.Equal(1750, M.GetCurrentCoins());
		Swipe(h, p.m_oPowerUp2xCoins);
		Assert.Equal(1000, M.GetCurrentCoins());
		Swipe(h, p.m_oPowerUpBlind);
		Assert.Equal(0, M.GetCurrentCoins());
		Swipe(h, p.m_oPowerUp2xScore);   // bought once a game: short of coins now, yet no coin shop
		Assert.False(M.ShopCoinsManager.IsShopCoinShow());
		Run(h);
		Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		Assert.Equal("400", M.ScoreText.text);
		Assert.Equal(2 * Live<Coin>(), M.GetCurrentCoins());
		Miss(h);   // blind: the first fail takes an extra slot
		Assert.True(Lit(M.FailBar.m_oFailExtra01));
		Assert.False(Lit(M.FailBar.m_oFail01));
	}

	[Fact]
	public void ShortOfCoinsThePowerUpOpensTheCoinShopAndTheGameStartsAfterIt()
	{
		GameHost h = Begin("short");
		Swipe(h, M.PowerUpPlayManager.m_oPowerUp2xScore);
		Assert.True(M.ShopCoinsManager.IsShopCoinShow());
		Assert.Equal(0, M.GetCurrentCoins());
		h.Wait(4);
		Assert.Equal((int)DEFS.GAME_STATE.INTRO, M.GameState);   // the window waits for the shop
		h.Press("MainMenuManager.Back");
		h.Wait(3);
		Assert.False(M.ShopCoinsManager.IsShopCoinShow());
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, M.GameState);
	}

	[Theory]
	[InlineData(DEFS.BALL_TYPES.BALL_STANDARD)]
	[InlineData(DEFS.BALL_TYPES.BALL_CLASSIC)]
	[InlineData(DEFS.BALL_TYPES.BALL_RUGBY)]
	[InlineData(DEFS.BALL_TYPES.BEACH_BALL)]
	[InlineData(DEFS.BALL_TYPES.WATERMELON)]
	[InlineData(DEFS.BALL_TYPES.BANANA)]
	[InlineData(DEFS.BALL_TYPES.VESPA_WHEEL)]
	[InlineData(DEFS.BALL_TYPES.CLOCK)]
	public void ASwipeKicksEachGoodObject(DEFS.BALL_TYPES t)
	{
		GameHost h = Begin("kick-" + t);
		Run(h);
		MonoBehaviour o = Launch(t);
		Kick(h, o);
		Assert.False(IsActive(o));
		Assert.Equal("1", M.CurrentHitsText.text);
		Assert.Equal("200", M.ScoreText.text);   // 200 x combo 1, no multipliers on a new profile
		Assert.Equal("1", M.RecordHitsText.text);
		Assert.Equal("200", Text("FeedbackText(Clone)"));
		Assert.True(Live<Coin>() > 0);
		Assert.Equal(Live<Coin>(), M.GetCurrentCoins());
		Assert.True(Live<HitEffect>() > 0);
		if (t == DEFS.BALL_TYPES.WATERMELON) Assert.Equal(2, Live<WatermelonMid>());
		if (t == DEFS.BALL_TYPES.CLOCK) Assert.True(DataCache.SLOW_MOTION < 0.5f);
		Assert.False(Lit(M.FailBar.m_oFail01));
	}

	[Theory]
	[InlineData(DEFS.BALL_TYPES.BOMB)]
	[InlineData(DEFS.BALL_TYPES.VESPA)]
	[InlineData(DEFS.BALL_TYPES.BOTTLEJB)]
	[InlineData(DEFS.BALL_TYPES.PIGHEAD)]
	[InlineData(DEFS.BALL_TYPES.LIGHTER)]
	public void AHazardHitAloneIsAFail(DEFS.BALL_TYPES t)
	{
		GameHost h = Begin("hazard-" + t);
		Run(h);
		Kick(h, Launch(t));
		Assert.True(Lit(M.FailBar.m_oFail01));
		Assert.Equal("0", M.CurrentHitsText.text);
		Assert.Equal(0.2f, DataCache.SLOW_MOTION);
		if (t == DEFS.BALL_TYPES.BOMB) Assert.Equal(1, Live<BombExplosion>());
		if (t == DEFS.BALL_TYPES.VESPA)
		{
			Assert.Equal(1, Live<VespaExplosion>());
			Kick(h, Engine.Objects.Single(g => g.activeInHierarchy && g.GetComponent<VespaWheel>() != null).transform);
		}
		h.Wait(3);
		Assert.Equal(1f, DataCache.SLOW_MOTION);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, M.GameState);
	}

	[Fact]
	public void KicksInARowClimbTheComboAndFillRage()
	{
		GameHost h = Begin("combo");
		Run(h);
		int[] gains = new int[5];
		for (int i = 0; i < 5; i++)
		{
			int before = M.GetTotalScore();
			Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
			gains[i] = M.GetTotalScore() - before;
		}
		// 200 x the combo before the kick x (1 + spectators / 67): the second kick still scores at x1, hence 402.
		Assert.Equal(new[] { 200, 202, 405, 411, 411 }, gains);
		Assert.Equal(3, M.ComboBar.GetCombo());
		Assert.True(M.ComboBar.m_oComboX3.activeSelf);
		for (int i = 0; i < 40 && !DataCache.ENABLE_RAGE; i++) Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		Assert.True(DataCache.ENABLE_RAGE);
		var wave = (IList)Private(M.BallManager, "m_leListSequenceTypes");
		Assert.Equal(12, wave.Count);
		int combo = M.ComboBar.GetCombo();
		h.Swipe(100, 600, 200, 650);   // nothing hit: in rage the combo holds
		Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		Assert.Equal(combo, M.ComboBar.GetCombo());
		Assert.NotEqual(new Color(1, 1, 1, 1), M.ComboBar.m_oComboBarBall.color);
		h.Wait(3.5f);
		Assert.False(DataCache.ENABLE_RAGE);
		h.Swipe(100, 600, 200, 650);   // an empty swipe breaks the combo but is no fail
		Assert.Equal(1, M.ComboBar.GetCombo());
		Assert.False(Lit(M.FailBar.m_oFail01));
	}

	// From empty each kick fills a step of 0.01 of the cap's 0.25; the second kick's move, 0.24 to 0.23, takes 0.012 s:
	// less than a frame, and the bar must still land on it.
	[Fact]
	public void KicksMoveTheComboBarByTheirSteps()
	{
		GameHost h = Begin("bar-step");
		Run(h);
		for (int i = 0; i < 2; i++) { Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD)); h.Wait(1); }
		Assert.Equal(0.23, M.ComboBar.m_oComboBarCap.scale.x, 4);
	}

	[Fact]
	public void X2ShownAgainWhileItsHideRunsStaysUp()
	{
		GameHost h = Begin("x2-again");
		Run(h);
		for (int i = 0; i < 2; i++) Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		h.Swipe(100, 600, 200, 650);   // nothing hit: the combo breaks and x2 starts its 0.6 s hide
		for (int i = 0; i < 2; i++) Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		Assert.Equal(2, M.ComboBar.GetCombo());
		h.Wait(1.5f);
		Assert.True(M.ComboBar.m_oComboX2.activeSelf);
		Assert.Equal(Vector3.one, M.ComboBar.m_oComboX2.transform.localScale);
	}

	// A long frame (a hitch of 0.25 s) in rage must end: the colour cycle may not spin on it for good. The frame runs
	// on a task, so that a hang fails the test instead of stopping the run.
	[Fact]
	public void ALongFrameInRageLetsTheGameGoOn()
	{
		GameHost h = Begin("rage-frame");
		Run(h);
		for (int i = 0; i < 40 && !DataCache.ENABLE_RAGE; i++) Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		Assert.True(DataCache.ENABLE_RAGE);
		h.Wait(0.2f);
		Assert.True(System.Threading.Tasks.Task.Run(() => Engine.Step(0.25f)).Wait(5000));
	}

	[Fact]
	public void ThreeFailsEndTheGameSaveTheRecordAndRetryPlaysAgain()
	{
		GameHost h = Begin("over");
		Run(h);
		Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD));
		Miss(h);
		Assert.True(Lit(M.FailBar.m_oFail01));
		h.Wait(2.6f);
		Kick(h, Launch(DEFS.BALL_TYPES.BOMB));
		Assert.True(Lit(M.FailBar.m_oFail02));
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, M.GameState);
		h.Wait(2.6f);
		Miss(h);
		Assert.Equal((int)DEFS.GAME_STATE.END, M.GameState);
		Assert.Equal(1, PlayerPrefs.GetInt("6"));
		Assert.Equal(200, PlayerPrefs.GetInt("7"));
		Assert.Contains("7=200", File.ReadAllLines(PlayerPrefs.FilePath));
		EndGameManager end = M.EndGameManager;
		for (int i = 0; i < 150 && !end.m_oEndGame.activeSelf; i++) h.Wait(0.1f);   // after the mission board
		Assert.Equal("Hits: 1", M.EndPanelHitText.text);
		Assert.Equal("Score: 200", M.EndPanelScoreText.text);
		Assert.Equal((true, true, true), (end.m_oEndGame.activeSelf, end.m_oNewRecordHit.activeSelf, end.m_oNewRecordScore.activeSelf));

		h.Wait(1.5f);   // the panel's buttons wait for its slide-in
		h.Press("EndGameManager.Retry");
		h.Wait(1);
		Assert.Equal((int)DEFS.GAME_STATE.INTRO, M.GameState);
		Assert.True(M.PowerUpPlayManager.m_oPowerUp.activeSelf);
		Assert.Equal("0", M.ScoreText.text);
		Assert.False(Lit(M.FailBar.m_oFail01));
		Run(h);
		for (int i = 0; i < 3; i++) { Miss(h); h.Wait(2.6f); }
		Assert.Equal((int)DEFS.GAME_STATE.END, M.GameState);
		h.Wait(4);
		Assert.Equal("Score: 0", M.EndPanelScoreText.text);   // this game's score, not the record
		Assert.Equal(200, PlayerPrefs.GetInt("7"));
		Assert.False(end.m_oNewRecordScore.activeSelf);
	}

	[Fact]
	public void ThePitchInvaderComesOnTheTenthWaveAndLocksThePlayerUntilTapped()
	{
		GameHost h = Begin("invader");
		Run(h, waves: true);
		Naked naked = M.Naked;
		AutoPlay(h, 60, () => naked.m_oBoxColider.enabled);
		Assert.True(naked.m_oBoxColider.enabled);
		Assert.Equal(11, Private(M.BallManager, "m_iCount"));
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, M.GameState);
		AutoPlay(h, 20, () => naked.transform.parent == M.Player.transform);
		Assert.Equal(M.Player.transform, naked.transform.parent);
		int hits = M.GetTotalHits();
		MonoBehaviour ball = Launch(DEFS.BALL_TYPES.BALL_STANDARD);
		Kick(h, ball);
		Assert.True(IsActive(ball));   // locked: the swipe is blocked
		Swipe(h, naked);
		Assert.False(naked.m_oBoxColider.enabled);
		Kick(h, ball);
		Assert.Equal(hits + 1, M.GetTotalHits());
	}

	[Fact]
	public void AGuardOnDutyKeepsTheInvaderOutToTheLastUse()
	{
		GameHost h = Begin("guard", ("47", 1));
		Run(h);
		Assert.Equal(0, M.Security.CurrentUses);   // the last use is taken by this game
		M.Naked.StartNaked();   // as the tenth wave does
		h.Wait(1);
		Assert.False(M.Naked.m_oBoxColider.enabled);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AHazardInTheSameSwipeHurtsOnlyBeforeAGoodKick(bool bombFirst)
	{
		GameHost h = Begin("order-" + bombFirst);
		Run(h);
		MonoBehaviour ball = Launch(DEFS.BALL_TYPES.BALL_STANDARD, bombFirst ? 50 : 10);
		MonoBehaviour bomb = Launch(DEFS.BALL_TYPES.BOMB, bombFirst ? 10 : 50);
		Vector2 a = GameHost.ToScreen(bombFirst ? bomb.transform.position : ball.transform.position);
		Vector2 b = GameHost.ToScreen(bombFirst ? ball.transform.position : bomb.transform.position);
		h.Swipe(a.x - 30, 0, b.x + 30, 0, () => new Vector2(0, GameHost.ToScreen(ball.transform.position).y));
		Assert.Equal(bombFirst, Lit(M.FailBar.m_oFail01));
		Assert.Equal(bombFirst ? 0 : 1, M.GetTotalHits());
		Assert.Equal(bombFirst, IsActive(ball));
		Assert.Equal(!bombFirst, IsActive(bomb));
	}

	// A swipe started soon after a tap has its own 0.3 s: the tap's time limit does not cut it short before the ball.
	[Fact]
	public void ASwipeRightAfterATapGetsItsFullTime()
	{
		GameHost h = Begin("cut");
		Run(h);
		MonoBehaviour ball = Launch(DEFS.BALL_TYPES.BALL_STANDARD);
		h.Tap(100, 600);
		h.Wait(0.25f);
		h.Swipe(-200, 0, 40, 0, () => GameHost.ToScreen(ball.transform.position));   // reaches the ball 0.1 s in
		Assert.False(IsActive(ball));
		Assert.Equal(1, M.GetTotalHits());
	}

	// Bleachers level 1 builds the centre, left and right stands; the band bought takes the centre's only row, so the
	// centre is full from the start and the fans the kicks call for are seated left and right, with nothing thrown.
	[Fact]
	public void WithTheBandOnTheFirstBleachersLevelTheFullCentreIsLeftOutOfTheDraw()
	{
		GameHost h = Begin("band", ("44", 1), ("48", 5));
		Run(h);
		string log = Profile.Log(() => { for (int i = 0; i < 10; i++) Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD)); });
		Assert.DoesNotContain("Exception", log);
		Assert.Equal("10", M.CurrentHitsText.text);
		Assert.Equal(5 + 8, M.TerracesManager.CurrentSpectatorsShow);   // the band, and two fans at each of calls 1, 3, 6, 10
	}

	// A banana facing back that lands with its tilt between the four bands bounces up like one facing front.
	[Fact]
	public void ABackFacingBananaLandingOutsideTheTiltBandsBouncesUp()
	{
		GameHost h = Begin("banana-bounce");
		Run(h);
		Banana b = (Banana)Launch(DEFS.BALL_TYPES.BANANA);
		h.Frame();   // the spin has started
		b.m_oCBRotate.Stop();
		b.m_oBananaChild.transform.rotation = Quaternion.Euler(0, 180, 0);
		for (int i = 0; i < 180 && b.m_vVelocity.y <= 0; i++) h.Frame();
		Assert.True(b.m_vVelocity.y > 0);
	}

	// After an air kick the figure falls back and stands on the floor where it stood before, not sunk below it.
	[Fact]
	public void AfterAnAirKickThePlayerLandsOnTheFloor()
	{
		GameHost h = Begin("land");
		Run(h);
		float standing = M.Player.transform.localPosition.y;
		Kick(h, Launch(DEFS.BALL_TYPES.BALL_STANDARD, 30, 70));
		Assert.True(M.Player.transform.localPosition.y > standing);
		h.Wait(3);
		Assert.Equal(standing, M.Player.transform.localPosition.y);
	}

	[Fact]
	public void MissesWithinTheFoulImmunityCountOnce()
	{
		GameHost h = Begin("immune");
		Run(h);
		Launch(DEFS.BALL_TYPES.BALL_STANDARD, M.ScreenBoundsRight - 1, 60, 300);
		Miss(h);
		h.Wait(1);
		Assert.True(Lit(M.FailBar.m_oFail01));
		Assert.False(Lit(M.FailBar.m_oFail02));
		h.Wait(1.5f);
		Miss(h);
		Assert.True(Lit(M.FailBar.m_oFail02));
	}
}
