// Pause, resume, surrender, the app sent to the background; the first-run tutorial.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTutorialTests
{
	/// <summary>
	/// Builds a prefs file path in the temp folder for one named test and deletes any file left
	/// there, so the host starts as a first run.
	/// </summary>
	static string Prefs(string name)
	{
		string p = Path.Combine(Path.GetTempPath(), "pause-tests-" + name + ".txt");
		File.Delete(p);
		return p;
	}

	// A saved profile (the first run is the tutorial), then a second run at the main menu.
	static GameHost Menu(string name) => Profile.Menu("pause-" + name);

	/// <summary>
	/// Start, one second to reach the power-up window, skip it, then four seconds until the balls
	/// are up and the game runs.
	/// </summary>
	static void Play(GameHost h)
	{
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		h.Press("GameController.SkipPowerups");
		h.Wait(4);
	}

	static int State => Manager.Instance.GameState;
	static Vector2 PauseButton => GameHost.ToScreen(Manager.Instance.m_goButtonPause.transform.position);
	/// <summary>
	/// Counts the active X marks, the BadTutorial clones the tutorial puts on the hazards.
	/// </summary>
	static int Marks() => Engine.Objects.Count(g => g.activeInHierarchy && g.name == "BadTutorial(Clone)");
	/// <summary>
	/// The first active ball's position, used to show that a paused game does not move it.
	/// </summary>
	static Vector3 FirstBall => Engine.Objects.First(g => g.activeInHierarchy && g.GetComponent<Ball>() != null).transform.position;

	[Fact]
	public void ASwipeOnThePauseButtonPausesAndAPressResumes()
	{
		GameHost h = Menu("resume");
		Play(h);
		// A swipe that lands on the pause button's UI item pauses: time scale 0 freezes play, and
		// the black layer and the view-only board come up.
		Assert.True(h.SwipeAt("tk2dUIItem"));
		Assert.Equal((int)DEFS.GAME_STATE.PAUSE, State);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Manager.Instance.BlackLayer.gameObject.activeSelf);
		Assert.Contains("text m_oText01: ", h.Show());                  // the view-only mission board
		Vector3 ball = FirstBall;
		h.Wait(1);
		Assert.Equal(ball, FirstBall);
		h.Tap(PauseButton.x, PauseButton.y);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Manager.Instance.BlackLayer.gameObject.activeSelf);
		Assert.DoesNotContain("text m_oText01: ", h.Show());
	}

	[Fact]
	public void WhilePausedOnlyAPressOnTheButtonResumes()
	{
		GameHost h = Menu("press-off");
		Play(h);
		h.SwipeAt("tk2dUIItem");
		// Neither a tap away from the button nor a swipe that only ends on it counts as a press on
		// the button, so the game stays paused with time frozen.
		h.Tap(640, 360);                                                  // not on a button
		Vector2 b = PauseButton;
		h.Swipe(b.x - 100, b.y, b.x, b.y);                                // starts off the button, ends on it
		Assert.Equal((int)DEFS.GAME_STATE.PAUSE, State);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void BackWhilePausedSurrendersToTheMenuWithoutARecord()
	{
		GameHost h = Menu("surrender");
		Play(h);
		Assert.True(h.SwipeAt("Ball"));
		Assert.Equal("1", Manager.Instance.CurrentHitsText.text);
		h.SwipeAt("tk2dUIItem");
		// Back while paused surrenders: the state becomes END and the menu shows, while the saved
		// keys "6" and "7" stay 0 although one hit was scored.
		h.Press("MainMenuManager.Back");
		h.Wait(1);
		Assert.Equal((int)DEFS.GAME_STATE.END, State);
		Assert.Equal(1f, Time.timeScale);                                 // else the menu's tweens would stay frozen
		Assert.Contains("text m_oTextTapToPlay01: \"Tap\\nto play\"", h.Show());
		Assert.Equal(0, PlayerPrefs.GetInt("6"));
		Assert.Equal(0, PlayerPrefs.GetInt("7"));
		// The second Play checks that the next game starts from the menu with its hit counter
		// reset to 0.
		Play(h);                                                          // a new game starts from the menu
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, State);
		Assert.Equal("0", Manager.Instance.CurrentHitsText.text);
	}

	[Fact]
	public void TheAppSentToTheBackgroundPausesOnlyAGameInPlay()
	{
		GameHost h = Menu("background");
		// Sending the app to the background changes nothing at the menu or in the power-up window;
		// only a running game goes to PAUSE.
		Engine.SendToAll("OnApplicationPause", true);                     // at the menu
		Assert.Equal((int)DEFS.GAME_STATE.START, State);
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		Engine.SendToAll("OnApplicationPause", true);                     // in the power-up window
		Assert.Equal((int)DEFS.GAME_STATE.INTRO, State);
		h.Press("GameController.SkipPowerups");
		h.Wait(4);
		Engine.SendToAll("OnApplicationPause", true);
		Assert.Equal((int)DEFS.GAME_STATE.PAUSE, State);
		Assert.Equal(0f, Time.timeScale);
		// Coming back from the background does not resume, and a second pause signal keeps the
		// game paused; only the tap on the button resumes it.
		Engine.SendToAll("OnApplicationPause", false);                    // back: still paused until a press
		Engine.SendToAll("OnApplicationPause", true);
		Assert.Equal((int)DEFS.GAME_STATE.PAUSE, State);
		h.Tap(PauseButton.x, PauseButton.y);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, State);
	}

	[Fact]
	public void AFirstRunGetsTheTutorialAndASecondRunDoesNot()
	{
		string p = Prefs("tutorial");
		// A host started on an empty prefs file runs the tutorial, and key "0" is already set to 1
		// at start.
		GameHost h = GameHost.Start(new HostSettings { Prefs = p });
		Assert.True(DataCache.TUTORIAL_ENABLED);
		Assert.Equal(1, PlayerPrefs.GetInt("0"));
		h.Wait(1);
		h.Press("MainMenuManager.SkipIntro");
		h.Wait(1.5f);
		h.Press("MainMenuManager.StartGame");
		h.Wait(4);
		GameObject[] hands = Engine.Objects.Select(g => g.GetComponent<HandTutorial>()).Where(t => t != null)
			.Select(t => t.m_oHand).ToArray();
		// For each of the six kinds, a shown hand must sit within 0.5 of it sideways and 13 to 28
		// units below it before the swipe, and each kick counts: six kinds give six hits.
		foreach (string c in new[] { "Ball", "BallClassic", "Banana", "BallRugby", "BeachBall", "Watermelon" })
		{
			Vector3 at = Engine.Objects.First(g => g.activeInHierarchy && g.GetComponent(GameHost.TypeOf(c)) != null).transform.localPosition;
			Assert.Contains(hands, g => g.activeSelf && Mathf.Abs(g.transform.localPosition.x - at.x) < 0.5f
				&& g.transform.localPosition.y - at.y is > -28f and < -13f);   // 25 below it, bouncing up by 10
			Assert.True(h.SwipeAt(c));                                    // the hand points at it; the kick counts
		}
		Assert.Equal("6", Manager.Instance.CurrentHitsText.text);
		Vector3[] still = hands.Select(g => g.transform.localPosition).ToArray();
		// Waits up to 360 frames for the X marks; once there are four, all six hidden hands must
		// have kept their positions.
		for (int i = 0; i < 360 && Marks() == 0; i++) h.Frame();
		Assert.Equal(4, Marks());                                         // X marks on the four hazards
		Assert.Equal(6, Enumerable.Range(0, hands.Length)                 // the six hidden hands bounce no more
			.Count(i => !hands[i].activeSelf && hands[i].transform.localPosition == still[i]));
		// Waits up to 900 frames until hits are enabled and a vespa wheel is active; kicking that
		// wheel ends the tutorial.
		for (int i = 0; i < 900 && !(DataCache.ENABLE_HIT && Engine.Objects.Any(g => g.activeInHierarchy && g.GetComponent<VespaWheel>() != null)); i++)
			h.Frame();                                                    // the vespa breaks; a hand points at its wheel
		Assert.True(h.SwipeAt("VespaWheel"));
		h.Wait(3);
		Assert.False(DataCache.TUTORIAL_ENABLED);
		Assert.DoesNotContain(hands, g => g.activeSelf);
		Assert.Equal((int)DEFS.GAME_STATE.PAUSE, State);                  // the tutorial ends waiting for a press
		h.Tap(PauseButton.x, PauseButton.y);
		Assert.Equal((int)DEFS.GAME_STATE.RUNNING, State);
		Assert.Equal(1, PlayerPrefs.GetInt("0"));

		// A second start on the same prefs file skips the tutorial and creates no HandTutorial
		// objects.
		GameHost.Start(new HostSettings { Prefs = p });
		Assert.False(DataCache.TUTORIAL_ENABLED);
		Assert.DoesNotContain(Engine.Objects, g => g.GetComponent<HandTutorial>() != null);
	}

	[Fact]
	public void TutorialObjectsCountOnlyOnceTheirHandHasArrived()
	{
		GameHost h = GameHost.Start(new HostSettings { Prefs = Prefs("early") });
		h.Wait(1);
		h.Press("MainMenuManager.SkipIntro");
		h.Wait(1.5f);
		h.Press("MainMenuManager.StartGame");
		// At 2.8 seconds the balls are up but their hands have not arrived, so the first kick is
		// not counted; one second later the same kick counts.
		h.Wait(2.8f);                                                     // balls up, hands not yet there
		Assert.True(h.SwipeAt("Ball"));
		Assert.Equal("0", Manager.Instance.CurrentHitsText.text);
		h.Wait(1);
		Assert.True(h.SwipeAt("Ball"));
		Assert.Equal("1", Manager.Instance.CurrentHitsText.text);
		foreach (string c in new[] { "BallClassic", "Banana", "BallRugby", "BeachBall", "Watermelon" })
			h.SwipeAt(c);
		// After the other kinds are kicked, four seconds bring the hazards; a swipe on the bomb
		// must leave it active, with no explosion.
		h.Wait(4);                                                        // the hazards under their X marks
		Bomb bomb = Engine.Objects.Select(g => g.GetComponent<Bomb>()).First(b => b != null && b.gameObject.activeInHierarchy);
		Assert.True(bomb.IsActive);
		Assert.True(h.SwipeAt("Bomb"));
		Assert.True(bomb.IsActive);                                       // not hit: no explosion, no fail
	}
}
