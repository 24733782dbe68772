/*
 * Moves one pooled coin that pops out of a kicked ball. It falls under gravity and bounces on the
 * floor, losing speed on each bounce. The first floor contact fires floor particles and, 0.3 s
 * later, starts a flicker whose end calls Kill. The owning manager calls Launch and UpdateMotion
 * each frame and checks IsDead.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Coin : MonoBehaviour
{	
	public GameObject m_oCoinChildren;
	
	public CBRotate m_oRotation;
	public CBFlicker m_oFlicker;
	
	private Vector3 m_vPosition;
	
	private Vector2 m_vMaxVelocity;
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	private Vector2 m_vDrag;
	
	private float MAX_VELOCITY = 10000;
	
	public float m_fBallMarginY = -4;
	
	private float m_fFoorPositionY;
	//BoxCollider
	public BoxCollider2D m_oCoinBounds;
	
	//Particle
	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;
	
	//Pool
	private Vector3 m_vInitialSpeed;
	
	//Cooldown	
	private bool m_bIsCooldown = true;
	
	//Dead
	private bool m_bIsDead = true;

	//ShadowIndex
	private int m_iShadowIndex = -1;
	
	//Properties	
	public bool IsDead {
		get {
			return m_bIsDead;
		}
		set{
			m_bIsDead = value;
		}
	}
	
	private void Awake()
	{
		Setup();
		
		Kill();
	}
	
	public void Setup()
	{
		// The flicker's finish callback ends the coin's life, so a coin that has landed removes
		// itself without a bounds check.
		m_oFlicker.ActionFinised = Kill;
		
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		
		m_vAcceleration = new Vector2(0.0f, -500.0f);

		// Same floor formula as the ball: floor height, plus this coin's collider center and half
		// height, plus the margin.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oCoinBounds.center.y + m_oCoinBounds.size.y * 0.5f + m_fBallMarginY;
	}
	
	public void Launch(Vector3 _vPosition, Vector2 _vSpeed)
	{
		m_oFloorBackgroundParticles = Manager.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Manager.Instance.FloorForegroundParticles;
				
		// The z value comes from the manager rather than the given position, which sets how coins
		// layer against each other.
		m_vPosition = new Vector3(_vPosition.x, _vPosition.y, Singleton<Manager>.Instance.GetCurrentCoinPositionZ());
		transform.localPosition = m_vPosition;
		
		m_vVelocity = new Vector2(_vSpeed.x, _vSpeed.y);
	
		gameObject.SetActive(true);
		m_oCoinChildren.SetActive(true);
		m_bIsCooldown = true;
		
		m_bIsDead = false;
		
		m_oRotation.Play();
		
		if(!DataCache.SLOW_DEVICE)
		{
			//Create shadow
			m_iShadowIndex = Manager.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -4, 0.6f);
		}
		
		MasterAudio.PlaySound("SFX_Monedas", 1, null, 0.1f);
	}
	
	void StartFlicker()
	{
		m_oFlicker.Play();
	}
	
	public void Kill()
	{
		StopCoroutine("Rotation");
		m_oRotation.Stop();
			
		gameObject.SetActive(false);
		// The first child's renderer is left enabled, so a reused coin starts visible.
		transform.GetChild(0).renderer.enabled = true;
		
		if(!DataCache.SLOW_DEVICE)
		{
			//Destroy shadow
			Manager.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
		
		m_bIsDead = true;
	}
	
	#region Motion
	
	public void UpdateMotion()
	{
		// There is no dead check here; the caller skips dead coins.
		if(m_vPosition.y < m_fFoorPositionY)
		{
			if(m_bIsCooldown)
			{
				//Make a effect				
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition, 0);
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition, 0);
							
				m_bIsCooldown = false;
				
				//Start a invoque to start flickering after 0.3s
				Invoke("StartFlicker", 0.3f);
			}
		
			//Make a effect
			m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
			// Each bounce keeps 35% of horizontal and 65% of vertical speed. Example: (30, -100)
			// becomes (10.5, 65), so the bounces shrink until the flicker ends the coin. The sound
			// below plays on every contact, not just the first.
			m_vVelocity = new Vector2(m_vVelocity.x * 0.35f, -m_vVelocity.y * 0.65f);
		
			MasterAudio.PlaySound("SFX_Monedachiptune");
		}
		
		//X
		
		//Compute Velocity = VelocityX
		float fVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
		float fVelocityX = m_vVelocity.x + fVelocityDelta;
		float oDeltaPositionX = fVelocityX * Time.deltaTime;
		fVelocityX = m_vVelocity.x + fVelocityDelta;
		
		//Compute Velocity = VelocityY
		fVelocityDelta = ( ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y ) * 0.5f;
		float fVelocityY = m_vVelocity.y + fVelocityDelta;
		float oDeltaPositionY = fVelocityY * Time.deltaTime;
		fVelocityY = m_vVelocity.y + fVelocityDelta;
		
		m_vVelocity = new Vector2(fVelocityX, fVelocityY);
		
		m_vPosition = new Vector3(m_vPosition.x + oDeltaPositionX * DataCache.SLOW_MOTION, m_vPosition.y + oDeltaPositionY * DataCache.SLOW_MOTION, transform.localPosition.z);
		transform.localPosition = m_vPosition;	
	}
	
	/// <summary>
	/// Acceleration takes priority over drag. Drag stops at zero without reversing. The clamp is
	/// skipped when the limit equals MAX_VELOCITY, as Setup sets it.
	/// </summary>
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		if (_fAcceleration != 0.0f)
		{
			_fVelocity += _fAcceleration * _oDeltaTime;
		}
		else if (_fDrag != 0.0f)
		{
			float drag =_fDrag * _oDeltaTime;
			if (_fVelocity - drag > 0.0f)
			{
				_fVelocity -= drag;
			}
			else if (_fVelocity + drag < 0.0f)
			{
				_fVelocity += drag;
			}
			else
			{
				_fVelocity = 0.0f;
			}
		}
		
		if ((_fVelocity != 0.0f) && (_fMax != MAX_VELOCITY))
		{
			if (_fVelocity > _fMax)
			{
				_fVelocity = _fMax;
			}
			else if (_fVelocity < -_fMax)
			{
				_fVelocity = -_fMax;
			}
		}
		
		return _fVelocity;
	}
	#endregion	
}
