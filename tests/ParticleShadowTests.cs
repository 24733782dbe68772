// The game's particle pools and floor shadows, through the callers that use them in play.
using System.Linq;
using UnityEngine;
using Xunit;

public class ParticleShadowTests
{
	/// <summary>
	/// Starts a game from the saved menu profile, skips the power-up window and waits four seconds
	/// so that balls are in play before each test acts.
	/// </summary>
	static GameHost Play()
	{
		GameHost h = Profile.Menu("particle-shadow");
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		h.Press("GameController.SkipPowerups");
		h.Wait(4);
		return h;
	}

	[Fact]
	public void AKickLaunchesHitParticlesThatAreAdvancedAndExpire()
	{
		GameHost h = Play();
		tk2dParticleSystemLite hits = Manager.Instance.HitParticles;
		Assert.True(h.SwipeAt("Ball"));
		Assert.True(hits.m_iParticlesActive > 0);
		// Waiting out the longest a particle can live, its lifespan plus the variance with half a
		// second spare, must leave no particle active.
		h.Wait(hits.m_fLifeSpan + hits.m_fLifeSpanVariance + 0.5f);
		Assert.Equal(0, hits.m_iParticlesActive);
	}

	[Fact]
	public void AShadowFollowsItsBallAndAKilledSlotIsReused()
	{
		GameHost h = Play();
		tk2dShadowSystem shadows = Manager.Instance.ShadowSystem;
		Ball ball = Engine.Objects.Select(g => g.GetComponent<Ball>()).First(b => b != null && !b.IsDead);
		int slot = shadows.m_lShadows.FindIndex(s => s.m_tTarget == ball.transform);
		Assert.True(slot >= 0);
		h.Wait(0.5f);
		Assert.Equal(ball.transform.localPosition.x, shadows.m_lShadows[slot].m_vPosition.x);
		// Kill is called twice on purpose; after the repeat the ball's shadow slot must still be
		// left with no target.
		ball.Kill();
		ball.Kill();
		Assert.Null(shadows.m_lShadows[slot].m_tTarget);
		int count = shadows.m_lShadows.Count;
		// Relaunching the killed ball must put its shadow back into the list without the list
		// growing, so the count stays the same.
		ball.Launch(new Vector3(0, 60, 0), new Vector2(10, 20));
		Assert.Equal(count, shadows.m_lShadows.Count);
		Assert.Contains(shadows.m_lShadows, s => s.m_tTarget == ball.transform);
	}
}
