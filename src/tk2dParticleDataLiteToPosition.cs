using UnityEngine;

/// <summary>
/// Particle data representing a single particle.
/// 
/// Upon having update called each frame, this data will simulate motion using the available data.
/// </summary>
public class tk2dParticleDataLiteToPosition
{
	// Values set after construction
	public float m_fStartSize = 1.0f;							// The size the particle starts at.
	public float m_fStartSizeVariance = 1.0f;					// The start size can vary slightly from this amount.	
	public Vector2 m_vVelocityStart = new Vector2 (0.0f, 0.0f);	// The velocity all particles begin with.
	public Vector2 m_vVelocityStartVariance = new Vector2 (0.0f, 0.0f);	// The particle's velocity can vary slightly from this amount.
	public Vector2 m_vAccelerationStart = new Vector2 (0.0f, 0.0f);		// The acceleration all particles start with.
	public Vector2 m_vAccelerationStartVariance = new Vector2 (0.0f, 0.0f);	// The particle's acceleration can vary slightly from this amount.
	public Vector2 m_vPositionStart = new Vector2 (0.0f, 0.0f);	// The position all particles begin with.
	public Vector2 m_vPositionStartVariance = new Vector2 (0.0f, 0.0f);	// The particle's position can vary slightly from this amount.
	public Vector2 m_vPositionEndVariance = new Vector2 (0.0f, 0.0f);	// The particle's end position is offset by this amount.
	public float m_fSpeed = 200.0f;
	public float m_fMaxForce = 400.0f;
	public float m_fMaxDist = 5.0f;
	public Color32 m_cColorStart = new Color32 (255, 255, 255, 255);	// The color all particles start with.
	public Color32 m_cColorStartVariance = new Color32 (255, 255, 255, 255);	// The particle's color can vary slightly from this amount.

	public float m_fLifeSpan = 0.0f;							// Time particles should live for when activated.
	public float m_fLifeSpanVariance = 0.0f;					// The life span can vary slightly from this amount.

	public bool m_bEmitInCircle = false;           // Indicates if particles should only be emitted randomly inside circle (true) or if they are not circle limited (false)
	public bool m_bIsAlive = false;							// Tells whether a particle has been activated.

	public Transform m_oPositionEnd;
	public tk2dParticleSystemLite m_oParticleSystemLiteCallback01;
	public tk2dParticleSystemLite m_oParticleSystemLiteCallback02;
	
	// Values internal to data-structure used during updates.
	public tk2dParticleSystemLiteToPosition m_oSystem;

	private Vector2 m_vDrag;			// The drag all particles have (0.0f, 0.0f) means unlimited speed.
	private Vector2 m_vMaxVelocity;		// Maximum velocity for all particles.
	private Color32 m_cColor;			// The current color of the particle.
	private float m_fMaxThrust;
	private float m_fParticleLifeSpan;	// Legnth of time this particle should live.
	private float m_fCurrentLifeSpan;	// How long the particle has currently been alive for.

	// We will keep track of certain values as they begin.
	// The goal is for size and color variance to not occur at every call of the update,
	// but rather when the particle parameter is set.
	private float m_fParticleSizeStart;	// The particle's starting size before being altered.

	public Vector2 m_vPosition;		// The current position of the particle.
	public Vector2 m_vEndPosition;		// The position the particle heads to.
	public Vector2 m_vVelocity;		// The current velocity of the particle.
	public Vector2 m_vAcceleration;	// The particle's current acceleration.
	public float m_fCurrentSize;		// The particle's size at this point in the simulation.
	public Color32 m_cCurrentColor;	// The particle's color at this point in the simulation.
	
	/// <summary>
	/// Constructor
	/// </summary>
	public tk2dParticleDataLiteToPosition()
	{
		m_bIsAlive = false;
		m_vDrag = new Vector2 ();
		// This cap applies only during the lifetime phase. While steering, velocity is clamped to
		// m_fSpeed instead.
		m_vMaxVelocity = new Vector2(1000, 1000);
	}

	/// <summary>
	/// The particle will be set as being active with any values that should begin with variance.
	/// </summary>
	public void Initialize(Vector2 _vPosition)
	{
		m_bIsAlive = true;				// Let everyone know that the particle has been activated.
		// This is paired with the decrement made on arrival in UpdateMotion. Call Initialize only
		// on a particle that is not alive, or the count will drift.
		m_oSystem.m_iParticlesActive++;
		// Lifetime falls in [m_fLifeSpan, m_fLifeSpan + m_fLifeSpanVariance]. With zero variance
		// it is fixed.
		m_fParticleLifeSpan = Mathf.Lerp(m_fLifeSpan, m_fLifeSpan + m_fLifeSpanVariance, RandomClass.GetRandomFloat0_1());
		m_fCurrentLifeSpan = 0;
		m_fParticleSizeStart = Random.Range(m_fStartSize, m_fStartSize + m_fStartSizeVariance);
		m_fCurrentSize = m_fParticleSizeStart;
		// m_cColorStartVariance is the second end of the blend, not an offset. A single random t
		// is applied to all four channels.
		m_cCurrentColor = Color32.Lerp(m_cColorStart, m_cColorStartVariance, RandomClass.GetRandomFloat0_1());

		// Position Start
		float fPositionXTemp = Mathf.Lerp(m_vPositionStart.x, m_vPositionStart.x + m_vPositionStartVariance.x, RandomClass.GetRandomFloat0_1());
		float fPositionYTemp = Mathf.Lerp(m_vPositionStart.y, m_vPositionStart.y + m_vPositionStartVariance.y, RandomClass.GetRandomFloat0_1());
		// The start position is the given point plus a random offset in [start, start + variance]
		// on each axis.
		m_vPosition = new Vector2(fPositionXTemp + _vPosition.x, fPositionYTemp + _vPosition.y);

		// Position End
		float fPositionEndXTemp = m_oPositionEnd.position.x - m_oSystem.transform.position.x + m_vPositionEndVariance.x;
		float fPositionEndYTemp = m_oPositionEnd.position.y - m_oSystem.transform.position.y + m_vPositionEndVariance.y;
		m_vEndPosition = new Vector2(fPositionEndXTemp, fPositionEndYTemp);

		// Velocity
		float fVelocityXTemp = Mathf.Lerp(m_vVelocityStart.x, m_vVelocityStart.x + m_vVelocityStartVariance.x, RandomClass.GetRandomFloat0_1());
		float fVelocityYTemp = Mathf.Lerp(m_vVelocityStart.y, m_vVelocityStart.y + m_vVelocityStartVariance.y, RandomClass.GetRandomFloat0_1());
		
		// if we want to emit particles in a circle. For this we use x and y values scaled for the angle
		if(m_bEmitInCircle)
		{
			float angleTemp = RandomClass.GetRandomFloat0_360();
			fVelocityXTemp   = Mathf.Cos(angleTemp) * fVelocityXTemp;
			fVelocityYTemp   = Mathf.Sin(angleTemp) * fVelocityYTemp;
		}
		
		m_vVelocity = new Vector2(fVelocityXTemp , fVelocityYTemp );

		// Acceleration
		float fAccelerationXTemp = Mathf.Lerp(m_vAccelerationStart.x, m_vAccelerationStart.x + m_vAccelerationStartVariance.x, RandomClass.GetRandomFloat0_1());
		float fAccelerationYTemp = Mathf.Lerp(m_vAccelerationStart.y, m_vAccelerationStart.y + m_vAccelerationStartVariance.y, RandomClass.GetRandomFloat0_1());
		m_vAcceleration = new Vector2(fAccelerationXTemp, fAccelerationYTemp);
	}

	/// <summary>
	/// This function sets the start color
	/// </summary>
	public void SetColorStart (Color32 _cColorStart, Color32 _cColorStartVariance)
	{
		// Initialize overwrites m_cCurrentColor, so call this after Initialize for it to take
		// effect.
		m_cCurrentColor = Color32.Lerp(_cColorStart, _cColorStartVariance, RandomClass.GetRandomFloat0_1());
	}

	/// <summary>
	/// This function simulates physics using Euler's Method. This is a euler intsgration over two time steps.
	/// </summary>
	public void UpdateMotion()
	{
        m_fCurrentLifeSpan += Time.deltaTime;

        // Once its lifetime is over, the particle no longer dies on a timer. It steers until it
        // comes within m_fMaxDist of the target, so it may stay alive for an unbounded time.
        if (m_fCurrentLifeSpan > m_fParticleLifeSpan)
        {
			// Create a Burst when dying close
			// to the destination
            float fDistance = Vector2.Distance (m_vPosition, m_vEndPosition);

            if (fDistance < m_fMaxDist)
            {
				// The burst keeps this particle's RGB and uses fixed alpha values of 100 and 0.
				Color32 cColorTemp01 = new Color32(m_cCurrentColor.r, 
				                         		   m_cCurrentColor.g, 
				                         		   m_cCurrentColor.b, 
				                         		   100);

				Color32 cColorTemp02 = new Color32(m_cCurrentColor.r, 
				                         		   m_cCurrentColor.g, 
				                         		   m_cCurrentColor.b, 
				                         		   0);

				// The integer overload excludes its upper bound, so this yields 0 or 1 with even
				// odds.
				int iRndIndex = Random.Range(0, 2);

				if (iRndIndex > 0)
				{
					// If the chosen callback is null, no burst is launched, but the particle is
					// still released below.
					if (m_oParticleSystemLiteCallback01 != null)
						m_oParticleSystemLiteCallback01.LaunchWithPositionAndColor(new Vector2(0.0f, 0.0f), 
				                                                        		   cColorTemp01, 
				                                                        		   cColorTemp01, 
				                                                        		   cColorTemp02, 
				                                                        		   cColorTemp02,
				                                                        		   1);
				}
				else
				{
					if (m_oParticleSystemLiteCallback02 != null)
						m_oParticleSystemLiteCallback02.LaunchWithPositionAndColor(new Vector2(0.0f, 0.0f), 
				                                                        		   cColorTemp01, 
				                                                        		   cColorTemp01, 
				                                                        		   cColorTemp02, 
				                                                        		   cColorTemp02,
				                                                        		   1);
				}

				m_bIsAlive = false;
				m_oSystem.m_iParticlesActive--;
			}
			else
			{
	            // Update the end position
				float fPositionEndXTemp = m_oPositionEnd.position.x - m_oSystem.transform.position.x + m_vPositionEndVariance.x;
				float fPositionEndYTemp = m_oPositionEnd.position.y - m_oSystem.transform.position.y + m_vPositionEndVariance.y;
				m_vEndPosition = new Vector2(fPositionEndXTemp, fPositionEndYTemp);

				// This is the target velocity at full m_fSpeed, pointing straight at the end
				// position.
				Vector2 vDesired = (m_vEndPosition - m_vPosition).normalized * m_fSpeed;
				Vector2 vSteer = vDesired - m_vVelocity;

				//limit max force per axis

				vSteer = new Vector2(Mathf.Clamp(vSteer.x, -m_fMaxForce, m_fMaxForce), Mathf.Clamp(vSteer.y, -m_fMaxForce, m_fMaxForce));
				// The steering step is not scaled by Time.deltaTime, so turning is faster at
				// higher frame rates. With the defaults, velocity changes by at most 400 * 0.05 =
				// 20 per axis per frame.
				vSteer *= 0.05f;

				// The clamp is per axis, so the overall speed can reach m_fSpeed * 1.41. With the
				// default of 200 that is about 283.
				m_vVelocity = new Vector2(Mathf.Clamp(m_vVelocity.x + vSteer.x, -m_fSpeed, m_fSpeed), Mathf.Clamp(m_vVelocity.y + vSteer.y, -m_fSpeed, m_fSpeed));

				// Update the position
				m_vPosition = new Vector2(m_vPosition.x + m_vVelocity.x * Time.deltaTime, m_vPosition.y + m_vVelocity.y * Time.deltaTime);
			}


		}
		else
		{
			// The position moves by the velocity halfway through the Euler change, and the velocity
			// takes the whole change. For example, v = 10, a = 4 and dt = 0.5 give 12 from
			// ComputeVelocity, so the position moves 11 * 0.5 = 5.5 and the velocity becomes 12.
			float fDeltaHalf = ( ComputeVelocity (Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, 
			                                      m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
			
			float fVelocityHalfX = m_vVelocity.x + fDeltaHalf;
			float fDistanceX = fVelocityHalfX * Time.deltaTime;
			float fVelocityX = fVelocityHalfX + fDeltaHalf;
			
			fDeltaHalf = ( ComputeVelocity (Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, 
			                                m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
			
			float fVelocityHalfY = m_vVelocity.y + fDeltaHalf;
			float fDistanceY = fVelocityHalfY * Time.deltaTime;
			float fVelocityY = fVelocityHalfY + fDeltaHalf;
			
			m_vVelocity = new Vector2(fVelocityX, fVelocityY);
			m_vPosition = new Vector2(m_vPosition.x + fDistanceX, m_vPosition.y + fDistanceY);
		}
	}

	/// <summary>
	/// Computes the velocity of the particle over the next change in time using Euler's Method.
	/// Following equation: v_1 = v_0 + a * delta_t
	/// </summary>
	/// <returns>
	/// The resulting value from Euler's Method. The maximum magnitude is capped at _fMax.
	/// </returns>
	/// <param name='_oDeltaTime'>
	/// The interval of change of time. The next time -- current time.
	/// </param>
	/// <param name='_fVelocity'>
	/// The velocity at the current time.
	/// </param>
	/// <param name='_fAcceleration'>
	/// The acceleration.
	/// </param>
	/// <param name='_fDrag'>
	/// The drag.
	/// </param>
	/// <param name='_fMax'>
	/// The maximum magnitude.
	/// </param>
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		// Speed up 
		if (_fAcceleration != 0.0f)
		{
			// Drag only applies when the acceleration is exactly zero.
			_fVelocity += _fAcceleration * _oDeltaTime;
		}
		// Drag Coefficient
		else if (_fDrag != 0.0f)
		{
			float fDrag = _fDrag * _oDeltaTime;
			// Drag moves the velocity toward zero and stops at zero instead of crossing it. For
			// example, v = 3 with a drag step of 5 gives 0.
			if (_fVelocity - fDrag > 0) 
			{
				_fVelocity -= fDrag;
			}
			else if (_fVelocity + fDrag < 0) 
			{
				_fVelocity += fDrag;
			}
			else 
			{
				_fVelocity = 0.0f;
			}
		}
		
		// Limit the max magnitude
		if (_fVelocity != 0 && _fMax != 10000.0f)
		{
			if (_fVelocity > _fMax) _fVelocity = _fMax;
			else if (_fVelocity < -_fMax) _fVelocity = -_fMax;
		}
		return _fVelocity;
	}
}
