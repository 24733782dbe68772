/*
 * Moves a launched object under gravity, bounces it on the floor, lets the player kick it away and
 * hides it once it leaves the screen. Launch places it and starts CheckIsInBounds, which marks it
 * active once it is inside the screen bounds and then hands over to CheckIsOutOfBounds, which
 * calls Kill when it leaves. UpdateMotion is public and has to be called every frame from outside;
 * Hit and the floor bounce both depend on the active flag it shares with the coroutines. Awake
 * runs Setup and then Kill, so each instance starts hidden until Launch.
 */
using UnityEngine;
using System;
using System.Collections;
using DarkTonic.MasterAudio;

public class PigHead : MonoBehaviour {
	public GameObject m_oPigHeadChild;
	[HideInInspector]
	private bool m_bIsActive = false;
	[HideInInspector]
	private bool m_bIsDead = false;
	[HideInInspector]
	private float m_fFoorPositionY;
	public BoxCollider2D m_oPigHeadBounds;
	public float m_fPigHeadMarginY = -4;
	[HideInInspector]
	private Vector2 m_vDrag;
	[HideInInspector]
	private Vector2 m_vMaxVelocity;
	
	[HideInInspector]
	private Color32 m_cColor;
	[HideInInspector]
	private float m_fMaxThrust;
	[HideInInspector]
	private Vector3 m_vPosition;
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	
	public int m_iRebounds = 0;	
	
	// Rotación
	public CBRotate m_oCBRotate;
	public CBFlicker m_oFlicker;
	private bool m_bNotIsCooldown;
	
	private Vector3 m_vInitialSpeed;
	
	// Managers
	private Manager m_oManager;
	
	// Particles
	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;
	private tk2dParticleSystemLite m_oBallParticles;
	
	// Estados
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	private float m_fScreenBoundsBottom;
	
	// Rotar en x
	private Vector3 m_vFinalRotation;
	private Vector3 m_vInitialRotation;
	private float m_fTimeRotationFinished;
	private float m_fCurrentTimeRotationFinished;
	private Transform m_tTransforChildren;

	// Stop motion
	private bool m_bStopMotionActive;
	private float m_fCurrentStopMotionTime;

	// Shadow
	private int m_iShadowIndex;

	// Highligh object
	protected HighlightableObject m_oHighlightableObject;

	#region VARIABLES

	private float MAX_VELOCITY = 10000.0f;
	private Color32 m_oColorWhite = new Color32(255, 255, 255, 255);

	#endregion VARIABLES

	#region PROPERTIES

	public bool IsActive {
		get {
			return m_bIsActive;
		}
		set {
			m_bIsActive = value;
		}
	}

	public bool IsDead {
		get {
			return m_bIsDead;
		}
		set {
			m_bIsDead = value;
		}
	}

	#endregion PROPERTIES

	#region START_AND_UPDATE

	void Awake()
	{
		m_iShadowIndex = -1;
		
		// The highlight component must exist before Setup and Kill run, because Kill calls
		// HighlightOff, which uses it.
		m_oHighlightableObject = m_oPigHeadChild.AddComponent<HighlightableObject>();

		Setup();
		// At this point the shadow index is still -1, since no Launch has stored a real one.
		Kill();
	}

	#endregion START_AND_UPDATE
	
	#region SETUP
	public void Setup()
	{
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0.0f, 0.0f);
		m_vAcceleration = new Vector2(0.0f, -200.0f);
		m_vPosition = this.transform.localPosition;
		// Floor height is the manager floor plus the collider's centre offset and half its height,
		// plus the margin. For example, a floor of -100, centre 0, size 20 and margin -4 gives
		// -100 + 0 + 10 - 4 = -94.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oPigHeadBounds.center.y + m_oPigHeadBounds.size.y * 0.5f + m_fPigHeadMarginY;
		// The rotator's speed is captured once so that every Launch can restore it.
		m_vInitialSpeed = m_oCBRotate.Speed;
		// Touching the floor schedules PlayFlicker after 2 seconds, and the flicker's finish then
		// calls Kill.
		m_oFlicker.ActionFinised = Kill;

		m_tTransforChildren = m_oPigHeadChild.transform;
	}
	#endregion SETUP

	
	#region INIT CLASS METHODS

	public void Launch(Vector3 _vPosition, Vector2 _vVelocity) 
	{
		// Set bars
		m_oManager = Singleton<Manager>.Instance;
		
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
		
		// Set states
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
		if (DataCache.HARD_MODE_ON == false)
		{
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_RED);
		}
		m_oPigHeadChild.renderer.enabled = true;
		
		transform.localPosition = _vPosition;
		m_oPigHeadChild.transform.rotation = UnityEngine.Random.rotation;

		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;
		
		gameObject.SetActive(true);
		
		// Set is dead
		m_bIsDead = false;

		// Start rotation
		m_oCBRotate.Play();

		// Start stop motion hit
		m_bStopMotionActive = false;
		// The flag is false and the timer is already at its limit, so the object does not pause on
		// launch.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;

		if(!DataCache.SLOW_DEVICE)
		{
			// The index is kept so that Kill can release the same shadow.
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6.0f, 1.0f);
		}

		// Clearing the cooldown lets the next floor touch fire particles, the flicker and the
		// rotation again.
		m_bNotIsCooldown = false;
		m_oCBRotate.Speed = m_vInitialSpeed;

		// The object stays inactive, so it cannot be hit or bounce, until this check sees it
		// inside the bounds.
		StartCoroutine("CheckIsInBounds");
	}

	public void Hit()
	{
		if (!DataCache.ENABLE_HIT)
			return;
		if(Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
			return;
		if(!m_bIsActive)
			return;

		// Clearing the active flag makes repeated Hit calls do nothing. It also disables the floor
		// bounce in UpdateMotion, so the kicked object falls until it leaves the screen.
		m_bIsActive = false;
		HighlightOff();

		// Call fail bar
		Singleton<Manager>.Instance.FailBar.Fail(transform, DEFS.FAIL.HIT);

		// Reverse velocity
		DEFS.TYPE_KICK iTypeKick = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
		// The x direction depends on the kick type and on which side of the player the object is.
		// If the object is left of the player, KICK_D gives it a positive x speed and any other
		// kick gives it a negative one.
		switch(iTypeKick)
		{
			case DEFS.TYPE_KICK.KICK_D:
			{
				if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
				{
					m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				}
				else
				{
					m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				}
				break;
			}
			default:
			{
				if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
				{
					m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				}
				else
				{
					m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				}
				break;
			}
		}

		// Both watchers are stopped before the out-of-bounds one is restarted, so only one copy of
		// that loop runs.
		StopCoroutine("CheckIsInBounds");
		StopCoroutine("CheckIsOutOfBounds");
		StartCoroutine("CheckIsOutOfBounds");

		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position, 
		                                                   new Color32(255, 232, 79, 255),
		                                                   new Color32(255, 174, 0, 255),
		                                                   new Color32(255, 232, 79, 0),
		                                                   new Color32(255, 174, 0, 0), 0);

		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, iTypeKick);

		// Particles and  Hit effects
		Singleton<Manager>.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b, DEFS.COLOR_GREEN.a, 0.4f);

		// Init stop motion effect
		m_bStopMotionActive = true;
		// Resetting the timer makes UpdateMotion freeze all movement for STOP_MOTION_TIME seconds
		// after the kick.
		m_fCurrentStopMotionTime = 0.0f;

		MasterAudio.PlaySound("SFX_Patada1");
	}

	public void Kill() 
	{
		m_bIsActive = false;
		m_bIsDead = true;
		HighlightOff();

		StopCoroutine("LaunchBallParticles");
		// Cancelling the pending flicker and stopping the rotation keeps a floor touch from an
		// earlier launch from acting on a relaunched object.
		CancelInvoke("PlayFlicker");
		StopCoroutine("Rotation");

		m_oCBRotate.Stop();

		// Down
		gameObject.SetActive(false);

		if(!DataCache.SLOW_DEVICE)
		{
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
	}

	public void PlayFlicker() 
	{
		m_oFlicker.Play();
	}
	
	public void UpdateMotion()
	{
		// Time stop
		if (m_bStopMotionActive)
		{
			// Freeze time builds up from frame deltas, and the method returns before any movement
			// until the limit is reached.
			m_fCurrentStopMotionTime += Time.deltaTime;
			
			if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME)
			{
				return;
			}
			
			m_bStopMotionActive = false;
		}
		
		// Collides with the floor?
		if (m_bIsActive && m_vPosition.y < m_fFoorPositionY)
		{
			
			// Ball moves randomly along the floor
			if (m_vVelocity.x == 0.0f)
			{
				// A zero x speed gets a random magnitude from GetRandomFloat20_40, made negative
				// when GetRandom0_1 returns 0.
				m_vVelocity = new Vector3((RandomClass.GetRandom0_1() == 0) ? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(), m_vVelocity.y);
			}
			else
			{
				// A nonzero x speed smaller than 35 in magnitude is raised to 35 with its sign
				// kept, so -10 becomes -35.
				if (m_vVelocity.x < 0.0f && m_vVelocity.x > -35.0f)
				{
					m_vVelocity = new Vector3(-35.0f, m_vVelocity.y);
				}
				else if (m_vVelocity.x > 0.0f && m_vVelocity.x < 35.0f)
				{
					m_vVelocity = new Vector3(35.0f, m_vVelocity.y);
				}
			}

			// Only the first floor touch after a Launch fires particles, schedules the flicker and
			// starts the flip rotation.
			if(!m_bNotIsCooldown)
			{
				// Particles
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition);
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition);
				
				// Start rotation
				m_bNotIsCooldown = true;
				Invoke("PlayFlicker", 2.0f);
				StartRotation();
			}

			// The object is snapped onto the floor, its y speed is reversed and both components
			// keep 60 percent. For example, (50, -100) becomes (30, 60).
			m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
			m_vVelocity = new Vector2(m_vVelocity.x * 0.6f, -m_vVelocity.y * 0.6f);
		}

		// The object moves with the average of its old speed and its fully integrated speed. For y
		// with v = -100, a = -200 and dt = 0.02: the integrated speed is -104, the half change is
		// -2, the new speed is -102 and the move is -2.04. X acceleration is 0 and m_vDrag is
		// never assigned, so the x speed changes only on bounces and hits.
		float fVx = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
		float fNewVelocityX = (m_vVelocity.x + fVx);
		float fMoveX = fNewVelocityX * Time.deltaTime;
		fNewVelocityX = (m_vVelocity.x + fVx);
		
		float fVy = (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
		float fNewVelocityY = (m_vVelocity.y + fVy);
		float fMoveY = fNewVelocityY * Time.deltaTime;
		fNewVelocityY = (m_vVelocity.y + fVy);
		
		// Now that the velocity and drag are set, we can do the motion math and apply it to the 4 motion properties above
		m_vVelocity = new Vector2(fNewVelocityX, fNewVelocityY);
		// Only the displacement is scaled by SLOW_MOTION; the stored velocity is not. Z is kept
		// from the current transform.
		m_vPosition = new Vector3(m_vPosition.x + fMoveX * DataCache.SLOW_MOTION, m_vPosition.y + fMoveY * DataCache.SLOW_MOTION, this.transform.localPosition.z);

		this.transform.localPosition = m_vPosition;
		
	}
	
	private void StartRotation()
	{
		// The continuous spin stops, and the child turns from its current Euler angles to x = 180
		// with y and z each 90 degrees further, over 2.5 seconds.
		m_oCBRotate.Stop();

		m_vInitialRotation = m_tTransforChildren.rotation.eulerAngles;
		m_vFinalRotation = new Vector3(180.0f, m_vInitialRotation.y + 90.0f, m_vInitialRotation.z + 90.0f);
		
		m_fTimeRotationFinished = 2.5f;
		m_fCurrentTimeRotationFinished = 0.0f;
		
		StopCoroutine("Rotation");
		StartCoroutine("Rotation");
	}
	
	/// <summary>
	/// Acceleration overrides drag. Drag moves the speed toward zero without crossing it: with drag
	/// 10, dt 0.1 and speed 0.5, the result is 0. No clamping happens when the max equals
	/// MAX_VELOCITY, which Setup sets on both axes.
	/// </summary>
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		if (_fAcceleration != 0.0f)
		{
			_fVelocity += _fAcceleration * _oDeltaTime;
		}
		else if (_fDrag != 0.0f)
		{
			float drag = _fDrag * _oDeltaTime;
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
		
		if (_fVelocity != 0.0f && _fMax != MAX_VELOCITY)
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
	
	#endregion INIT CLASS METHODS
	
	#region COROUTINES

	private IEnumerator Rotation() 
	{
		while (m_fCurrentTimeRotationFinished <= m_fTimeRotationFinished) 
		{
			m_fCurrentTimeRotationFinished += Time.deltaTime;

			// The ratio can pass 1 on the last frame; Vector3.Lerp clamps it, so the rotation
			// stops exactly at the final angles.
			m_tTransforChildren.eulerAngles = Vector3.Lerp(m_vInitialRotation, m_vFinalRotation, m_fCurrentTimeRotationFinished/m_fTimeRotationFinished);
			
			yield return null;
		}
	}

	private IEnumerator CheckIsInBounds()
	{
		// The check runs every 0.5 seconds until the object is inside the bounds, and only then
		// makes it active.
		while(true)
		{
			if(!IsOutOfBounds())
			{
				StartCoroutine("CheckIsOutOfBounds");
				StopCoroutine("CheckIsInBounds");
				m_bIsActive = true;
				break;
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	private IEnumerator CheckIsOutOfBounds()
	{
		while(true)
		{
			if(IsOutOfBounds())
			{
				// Kill pig
				Kill();
				StopCoroutine("CheckIsOutOfBounds");
				break;
			}
			// The object is killed within about 0.2 seconds of crossing a bound.
			yield return new WaitForSeconds(0.2f);
		}
	}

	private bool IsOutOfBounds()
	{
		// There is no top bound, so an object above the screen still counts as in bounds.
		if(transform.localPosition.x < m_fScreenBoundsLeft)
		{
			return true;
		}

		if(transform.localPosition.x > m_fScreenBoundsRight)
		{
			return true;
		}

		if(transform.localPosition.y < m_fScreenBoundsBottom)
		{
			return true;
		}

		return false;
	}

	private IEnumerator LaunchBallParticles()
	{
		// A colored particle is spawned near the object every 0.01 seconds, jittered by
		// GetRandomFloat__9_9 on x and y, until the object is dead.
		while(true)
		{
			if(m_bIsDead)
			{
				break;
			}
			
			Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);
			Color32 oColor = m_oManager.GetRandomColorBallParticles();
			m_oBallParticles.LaunchWithPositionAndColor(oTrasform, oColor, oColor, m_oColorWhite, m_oColorWhite, 1);
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void HighlightOff() 
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}
	
	public void HighlightOn() 
	{
		// Highlighting is skipped entirely in hard mode, which matches the red highlight being set
		// in Launch only in that case.
		if(DataCache.HARD_MODE_ON == false)
		{
			m_oHighlightableObject.On();
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}

	#endregion COROUTINES
}
