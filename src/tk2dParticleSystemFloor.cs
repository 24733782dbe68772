using UnityEngine;

/// <summary>
/// Particle pool for bits kicked up from the floor: each particle stays at or above the height it was
/// launched at, and a coloured launch fades from its colour to transparent.
/// </summary>
public class tk2dParticleSystemFloor : tk2dParticleSystemLite
{
	protected override bool IsOnFloor { get { return true; } }
	
	public void LaunchWithPositionAndColor(Vector2 _vPosition, Color32 _cColorStart, Color32 _cColorStartVariance, int _iNumberOfParticles = 0)
	{
		Emit(_vPosition, _cColorStart, _cColorStartVariance, new Color32(_cColorStart.r, _cColorStart.g, _cColorStart.b, 0), new Color32(_cColorStartVariance.r, _cColorStartVariance.g, _cColorStartVariance.b, 0), _iNumberOfParticles);
	}
}
