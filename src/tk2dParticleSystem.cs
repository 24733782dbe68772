using UnityEngine;

/// <summary>
/// Particle pool (dust, coins, stars, rage) with the Lite pool's launch and update; Launch emits at the
/// system's own origin.
/// </summary>
public class tk2dParticleSystem : tk2dParticleSystemLite
{
	public void Launch(int _iNumberOfParticles = 0)
	{
		LaunchWithPosition(new Vector2(0f,0f), _iNumberOfParticles);
	}
}
