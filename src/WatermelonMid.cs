/*
 * Simulates one broken watermelon half: Launch scales the incoming kick speed into a smaller
 * velocity and starts a flicker after 1.5 seconds, whose finish callback kills the piece.
 * UpdateMotion uses the same half-step integration as Watermelon, but the bounces lose energy. On
 * the first floor contact it emits red floor particles and starts a two-second rotation coroutine
 * that lerps the piece toward a flat orientation.
 */
using UnityEngine;
using System.Collections;

public class WatermelonMid : MonoBehaviour
{
	public CBRotate m_oRotation;
	public CBFlicker m_oFlicker;

	// Physics
	private Vector3 m_vPosition;
	private Vector2 m_vMaxVelocity;
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	private Vector2 m_vDrag;
	private float m_fFoorPositionY;
	public float m_fBallMarginY = -4f;
	
	//Game
	private bool m_bIsCooldown = true;
	private bool m_bIsDead = true;
	public bool IsDead {
		get { return m_bIsDead; }
		set { m_bIsDead = value; }
	}
	
	private float MAX_VELOCITY = 10000;
	
	//Shadow
	private int m_iShadowIndex = -1;

	public BoxCollider2D m_oWatermelonBounds;

	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;

	private Vector3 m_vInitialSpeed;
	private Vector3 m_vFinalRotation;
	private Vector3 m_vInitialRotation;
	
	private Transform m_tTransform;
	
	private float m_fTimeRotationFinished;
	private float m_fCurrentTimeRotationFinished;

	void Awake ()
	{
		Setup();
		Kill();
	}

	public void Setup ()
	{
		// Ties the piece's lifetime to the flicker: Kill runs when the flicker finishes.
		m_oFlicker.ActionFinised = Kill;

		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vAcceleration = new Vector2(0, -200f);

		// The spin speed is stored so each Launch can restore it.
		m_vInitialSpeed = m_oRotation.Speed;
		m_tTransform = transform;

		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oWatermelonBounds.center.y + 
			m_oWatermelonBounds.size.y * 0.5f + m_fBallMarginY;
	}

	/**
	 * Launch WaterMelon mid ball.
	 */
	public void Launch (DEFS.DIRECTION _eDirection, Vector3 _vPosition, Quaternion _qRotation, Vector2 _vSpeed)
	{
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;

		transform.localPosition = _vPosition;
		transform.rotation = _qRotation;
		m_vPosition = _vPosition;
		m_oRotation.Speed = m_vInitialSpeed;

		// The piece that moves in the kick direction keeps more speed. LEFT with negative x or
		// RIGHT with positive x scales by (0.2, 0.4), otherwise (0.15, 0.3); for example (150,
		// 120) becomes (30, 48) or (22.5, 36).
		if (_eDirection == DEFS.DIRECTION.LEFT) {
			if (_vSpeed.x > 0) {
				m_vVelocity = new Vector2 (_vSpeed.x * 0.15f, _vSpeed.y * 0.3f);
			} else {
				m_vVelocity = new Vector2 (_vSpeed.x * 0.2f, _vSpeed.y * 0.4f);
			}
		} else {
			if (_vSpeed.x > 0) {
				m_vVelocity = new Vector2 (_vSpeed.x * 0.2f, _vSpeed.y * 0.4f);
			} else {
				m_vVelocity = new Vector2 (_vSpeed.x * 0.15f, _vSpeed.y * 0.3f);
			}
		}

		gameObject.SetActive (true);
		m_bIsCooldown = true;
		m_bIsDead = false;
		m_oRotation.Play();
		
		if (!DataCache.SLOW_DEVICE) {
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch (transform, m_fFoorPositionY, -6f, 1);
		}

		Invoke ("StartFlicker", 1.5f);
	}

	private void StartFlicker ()
	{
		m_oFlicker.Play();
	}

	/**
	 * Kill WaterMelon mid ball. 
	 */
	public void Kill ()
	{
		StopCoroutine("Rotation");
		
		m_oRotation.Stop();
		gameObject.SetActive (false);
		// Re-enabled after deactivation so a reused piece always starts with its renderer on.
		gameObject.renderer.enabled = true;
		if (!DataCache.SLOW_DEVICE) {
			Singleton<Manager>.Instance.ShadowSystem.Kill (m_iShadowIndex);
		}
		
		m_bIsDead = true;
	}
	
	public void UpdateMotion ()
	{
		// No activity gate here: every frame below the floor line is snapped to it and bounces.
		if (m_vPosition.y < m_fFoorPositionY) {
			if (m_bIsCooldown) {
				m_oFloorBackgroundParticles.LaunchWithPositionAndColor(m_vPosition,
				                                 								new Color32(186, 22, 28, 255),
				                               									new Color32(137, 26, 30, 255),
				                               									1);
				
				m_oFloorForegroundParticles.LaunchWithPositionAndColor(m_vPosition,
				                                 								new Color32(186, 22, 28, 255),
				                               									new Color32(137, 26, 30, 255),
				                               									1);

				m_bIsCooldown = false;
				
				StartRotation();
			}
			m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);

			// Each bounce halves vertical speed. When vy is at least -10, x is also multiplied by
			// 0.8, so slow pieces slide to rest; for example vy -40 becomes 20, and vy -6 becomes
			// 3 with x damped.
			if (m_vVelocity.y >= -10f) {
				m_vVelocity = new Vector2 (m_vVelocity.x * 0.8f, -m_vVelocity.y * 0.5f);
			} else {
				m_vVelocity = new Vector2 (m_vVelocity.x, -m_vVelocity.y * 0.5f);
			}
		}
		
		// Same half-step update as Watermelon.UpdateMotion: the position uses v + Δv/2, and the
		// stored velocity keeps only half the change.
		float _fVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
		float _fVelocityX = m_vVelocity.x + _fVelocityDelta;
		float _fDeltaX = _fVelocityX * Time.deltaTime;
		_fVelocityX = m_vVelocity.x + _fVelocityDelta;
		
		_fVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
		float _fVelocityY = m_vVelocity.y + _fVelocityDelta;
		float _fDeltaY = _fVelocityY * Time.deltaTime;
		_fVelocityY = m_vVelocity.y + _fVelocityDelta;

		m_vVelocity = new Vector2 (_fVelocityX, _fVelocityY);
		m_vPosition = new Vector3 (
			m_vPosition.x + _fDeltaX  * DataCache.SLOW_MOTION,
			m_vPosition.y + _fDeltaY * DataCache.SLOW_MOTION,
			transform.localPosition.z);

		transform.localPosition = m_vPosition;
	}
	
	public float ComputeVelocity ( float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax) {
		
		if (_fAcceleration != 0) {
			_fVelocity += _fAcceleration * _oDeltaTime;
		} else if (_fDrag != 0) {
			float _fDrag2 = _fDrag * _oDeltaTime;
			if (_fVelocity - _fDrag2 > 0) {
				_fVelocity = _fVelocity - _fDrag2;
			} else if (_fVelocity + _fDrag2 < 0) {
				_fVelocity = _fVelocity + _fDrag2;
			} else {
				_fVelocity = 0;
			}
		}
		
		// Limits equal to MAX_VELOCITY, as set in Setup, skip this clamp.
		if (_fVelocity != 0 && _fMax != MAX_VELOCITY) { 
			if (_fVelocity > _fMax) {
				_fVelocity = _fMax;
			} else if (_fVelocity < -_fMax) {
				_fVelocity = -_fMax;
			}
		}
		
		return _fVelocity;
	}

	private void StartRotation ()
	{
		m_oRotation.Stop();
		
		// The end pose keeps the current yaw plus 90 and sets x and z to 180, reached over two
		// seconds.
		m_vInitialRotation = m_tTransform.rotation.eulerAngles;
		m_vFinalRotation = new Vector3(180, m_vInitialRotation.y + 90, 180);
		
		m_fTimeRotationFinished = 2f;
		m_fCurrentTimeRotationFinished = 0;
		
		StopCoroutine("Rotation");
		StartCoroutine("Rotation");
	}
	
	private IEnumerator Rotation()
	{
		while (m_fCurrentTimeRotationFinished <= m_fTimeRotationFinished)
		{
			m_fCurrentTimeRotationFinished += Time.deltaTime;
			// Interpolates each Euler angle linearly; Vector3.Lerp clamps the ratio, so the last
			// frame past two seconds lands exactly on the target.
			m_tTransform.eulerAngles = Vector3.Lerp(m_vInitialRotation, m_vFinalRotation, 
			                                    m_fCurrentTimeRotationFinished / m_fTimeRotationFinished);
			yield return null;
		}
	}
}
