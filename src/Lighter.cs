/*
 * Drives one pooled falling object: it flies with hand-integrated gravity, bounces on a floor, can
 * be kicked away by the player, and is disabled when it leaves the screen or its flicker ends.
 * Awake runs Setup and then Kill, so the object waits inactive until Launch places it, gives it a
 * velocity and starts the in-bounds watcher. Each frame UpdateMotion moves it. The first floor
 * contact schedules the flicker, whose finish callback is Kill. Hit flips it to inactive, swaps in
 * a new random velocity and freezes motion briefly for a stop-motion effect.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class Lighter : MonoBehaviour {

	#region EDITOR VARIABLES
	public GameObject m_oLighterChild;
	public BoxCollider2D m_oLighterBounds;
	/// <summary>
	/// Units per second in local space. UpdateMotion scales the per-frame movement by
	/// DataCache.SLOW_MOTION but not the velocity itself.
	/// </summary>
	public Vector2 m_vVelocity; 			
	public Vector2 m_vAcceleration;			
	public int m_iRebounds;					
	public CBFlicker m_oFlicker;
	public CBRotate m_oCBRotate;
	public float m_fLighterMarginY = -4f;
	#endregion EDITOR VARIABLES

	#region PRIVATE VARIABLES
	// Physics
	private float m_fFoorPositionY;
	private Vector2 m_vDrag;
	private readonly float MAX_VELOCITY = 10000f;
	/// <summary>
	/// Both components equal MAX_VELOCITY, which ComputeVelocity reads as "no clamp", so speed is
	/// never capped as set up here.
	/// </summary>
	private Vector2 m_vMaxVelocity;
	private Color32 m_cColor;
	private float m_fMaxThrust;
	private Vector3 m_vPosition;

	// General
	private bool m_bIsActive = false;
	private bool m_bIsDead = false;
	/// <summary>
	/// Despite its name, this is true once the first floor contact has fired its particles, flicker
	/// and rotation. Launch resets it so each launch gets one such contact.
	/// </summary>
	private bool m_bNotIsCooldown = false;
	private Vector3 m_vInitialSpeed;	

	// References
	private Manager m_oManager;
	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;
	private tk2dParticleSystemLite m_oBallParticles;

	// Screen Bounds
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	private float m_fScreenBoundsBottom;

	// Rotation
	private Vector3 m_vFinalRotation;
	private Vector3 m_vInitialRotation;
	private float m_fTimeRotationFinished = 0f; 
	private float m_fCurrentTimeRotationFinished = 0f;
	private Transform m_tTransforChildren;

	// StopMoton
	private bool m_bStopMotionActive;
	private float m_fCurrentStopMotionTime;

	// Shadows
	private int m_iShadowIndex;

	// Highlight
	protected HighlightableObject m_oHighlightableObject;

	// Colors
	Color32 m_oColorWhite = new Color32(255, 255, 255, 255);
	#endregion PRIVATE VARIABLES



	#region PROPERTIES
	public bool IsActive
	{
		get { return m_bIsActive; }
		set { m_bIsActive = value; }
	}

	public bool IsDead
	{
		get { return m_bIsDead; }
		set { m_bIsDead = value; }
	}
	#endregion PROPERTIES



	void Awake()
	{
		// Stays -1 until a Launch on a non-slow device registers a shadow.
		m_iShadowIndex = -1;
		m_oHighlightableObject = m_oLighterChild.AddComponent<HighlightableObject>();
		Setup();
		Kill();
	}

	public void Setup()
	{	
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0, 0);
		m_vAcceleration = new Vector2(0, -200);
		m_vPosition = transform.localPosition;
		// Floor height for the object's pivot: manager floor plus the collider's centre offset and
		// half height plus the margin. Example: floor -100, center 0, size 10, margin -4 gives
		// -100 + 0 + 5 - 4 = -99.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oLighterBounds.center.y + m_oLighterBounds.size.y * 0.5f + m_fLighterMarginY;
		m_vInitialSpeed = m_oCBRotate.Speed;
		// Kill runs when the flicker finishes, which ends the life started by the first floor
		// contact.
		m_oFlicker.ActionFinised = Kill;
		m_tTransforChildren = m_oLighterChild.transform;
	}

	public void Launch(Vector3 _vPosition, Vector2 _vVelocity)
	{
		m_oManager = Singleton<Manager>.Instance;
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;

		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;

		// The constant red highlight marks the object only outside hard mode. HighlightOn follows
		// the same rule.
		if (!DataCache.HARD_MODE_ON)
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_RED);

		m_oLighterChild.renderer.enabled = true;
		transform.localPosition = _vPosition;
		m_oLighterChild.transform.rotation = Random.rotation;
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;
		gameObject.SetActive(true);
		m_bIsDead = false;
		m_oCBRotate.Play();
		m_bStopMotionActive = false;
		// With the flag false this value is not read; Hit later restarts the count from zero.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		if (!DataCache.SLOW_DEVICE)
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6f, 1f);
		m_bNotIsCooldown = false;
		m_oCBRotate.Speed = m_vInitialSpeed;
		
		// m_bIsActive stays false until this watcher sees the object inside the screen bounds.
		// Until then Hit ignores it and the floor bounce does not apply.
		StartCoroutine("CheckIsInBounds");
	}

	public void Hit()
	{
		if (!DataCache.ENABLE_HIT)
			return;

		// Hits are ignored in game states PAUSE and END.
		if (Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || 
		    Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
			return;

		if (!m_bIsActive)
		    return;
		// Clearing the flag first makes a second Hit a no-op. It also stops UpdateMotion's floor
		// bounce, so a kicked object falls through and is killed by the out-of-bounds watcher.
		m_bIsActive = false;
		HighlightOff();
		Singleton<Manager>.Instance.FailBar.Fail(transform, DEFS.FAIL.HIT);
		DEFS.TYPE_KICK l_eTypeKick = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
		switch (l_eTypeKick)
		{
		// With KICK_D the horizontal direction points toward the player's side (left of player
		// goes right). Every other kick type sends it away from the player.
		case DEFS.TYPE_KICK.KICK_D:
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
				m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
			else
				m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
			break;
		default:
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
				m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
			else
				m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
			break;
		}
		// Both watchers are stopped before one out-of-bounds watcher is restarted, so only one
		// instance polls after the kick whichever was running.
		StopCoroutine("CheckIsInBounds");
		StopCoroutine("CheckIsOutOfBounds");
		StartCoroutine("CheckIsOutOfBounds");			
		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position,
		                                                                    new Color32(255, 232, 79, 255), new Color32(255, 174, 0, 255),
		                                                                    new Color32(255, 232, 79, 0), new Color32(255, 174, 0, 0), 0);
		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition,
		                                                    Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX,
		                                                    l_eTypeKick);
		Singleton<Manager>.Instance.CornerFXManager.Launch(
			DEFS.COLOR_GREEN.r,
			DEFS.COLOR_GREEN.g,
			DEFS.COLOR_GREEN.b,
			DEFS.COLOR_GREEN.a,
			0.4f);
		// Setting the timer to zero freezes UpdateMotion until DEFS.STOP_MOTION_TIME has passed.
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0f;
		MasterAudio.PlaySound("SFX_Patada1");
	}

	public void Kill()
	{
		m_bIsActive = false;
		m_bIsDead = true;
		HighlightOff();
		StopCoroutine("LaunchBallParticles");
		CancelInvoke("PlayFlicker");
		StopCoroutine("Rotation");
		m_oCBRotate.Stop();
		// Deactivating the GameObject also halts any coroutine still running on this behaviour,
		// including the bounds watchers.
		gameObject.SetActive(false);
		if (!DataCache.SLOW_DEVICE)
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
	}

	public void PlayFlicker()
	{
		m_oFlicker.Play();
	}

	public void UpdateMotion()
	{
		if (m_bStopMotionActive)
		{
			m_fCurrentStopMotionTime += Time.deltaTime;
			if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME)
				return;
			m_bStopMotionActive = false;
		}
		// Floor bounce applies only while active, that is after entering the screen and before
		// being hit.
		if (m_vPosition.y < m_fFoorPositionY && m_bIsActive)
		{
			// A near-vertical bounce gets at least 35 units per second of sideways speed, or a
			// random 20 to 40 either way if it had none.
			if (m_vVelocity.x == 0f)
				m_vVelocity = new Vector3(RandomClass.GetRandom0_1() == 0 ? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(), m_vVelocity.y);
			else
				if (m_vVelocity.x < 0f && m_vVelocity.x > -35f)
					m_vVelocity = new Vector3(-35f, m_vVelocity.y);
				else if (m_vVelocity.x > 0f && m_vVelocity.x < 35f)
					m_vVelocity = new Vector3(35f, m_vVelocity.y);

			if (!m_bNotIsCooldown)
			{
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition, 0);		
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition, 0);		
				m_bNotIsCooldown = true;
				Invoke("PlayFlicker", 2f);
				StartRotation();
			}
			m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
			// Example: landing at vy -100 leaves at +65, and vx 50 becomes 32.5.
			m_vVelocity = new Vector2(m_vVelocity.x * 0.65f, -m_vVelocity.y * 0.65f);
		}
		float l_oDeltaTime = Time.deltaTime;
		// Half of the velocity change from ComputeVelocity is applied, and the movement uses that
		// mid value. Example: vy 100, ay -200, dt 0.02 gives 96, a delta of -2, a new vy of 98 and
		// a move of 1.96. Only half the acceleration is kept in the stored velocity each frame.
		float l_fVelocityDelta = (ComputeVelocity(
			l_oDeltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x
			) - m_vVelocity.x) * 0.5f;
		float l_fNewVelocity  = m_vVelocity.x + l_fVelocityDelta;
		float l_fMovement = l_fNewVelocity * l_oDeltaTime;
		l_fNewVelocity = m_vVelocity.x + l_fVelocityDelta;
		// x += (vel aceleration + vel anterior/2 + gravedad media) * deltatiempo
		l_fVelocityDelta = (ComputeVelocity(
			l_oDeltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y
			) - m_vVelocity.y) * 0.5f;
		float l_fNewVelocity2  = m_vVelocity.y + l_fVelocityDelta;
		float l_fMovement2 = l_fNewVelocity2 * l_oDeltaTime;
		l_fNewVelocity2 = m_vVelocity.y + l_fVelocityDelta;
		// x += (vel  aceleration + vel anterior/2 + gravedad media) * deltatiempo
		m_vVelocity = new Vector2(l_fNewVelocity, l_fNewVelocity2);
		// z is taken from the transform so depth is never changed by the motion.
		m_vPosition = new Vector3(m_vPosition.x + l_fMovement * DataCache.SLOW_MOTION, m_vPosition.y  + l_fMovement2 * DataCache.SLOW_MOTION, transform.localPosition.z);
		transform.localPosition = m_vPosition;
	}

	private void StartRotation()
	{
		m_oCBRotate.Stop();
		m_vInitialRotation = m_tTransforChildren.rotation.eulerAngles;
		// The target tips the child onto one side or the other depending on its current x angle.
		// Both branches offset y and z as well, so it lands turned.
		if (m_vInitialRotation.x < 180f) 
			m_vFinalRotation = new Vector3(270f, m_vInitialRotation.y + 90f, m_vInitialRotation.z + 90f);
		else
			m_vFinalRotation = new Vector3(90f, m_vInitialRotation.y + 100f, m_vInitialRotation.z + 100f);
		
		m_fTimeRotationFinished = 3.2f;
		m_fCurrentTimeRotationFinished = 0f;
		StopCoroutine("Rotation");
		StartCoroutine("Rotation");
	}
	
	// Computes the new velocity based on velocity, acceleration, drag, and max.
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		// Acceleration wins over drag: drag is only applied when acceleration is exactly zero. It
		// pulls the velocity toward zero without crossing it. Example: v 3 with drag*dt 5 gives 0.
		if (_fAcceleration != 0)
			_fVelocity += _fAcceleration * _oDeltaTime;
		else if (_fDrag != 0)
		{
			float l_fDrag = _fDrag * _oDeltaTime;
			if (_fVelocity - l_fDrag > 0f)
				_fVelocity = _fVelocity - l_fDrag;
			else if (_fVelocity + l_fDrag < 0)
				_fVelocity = _fVelocity + l_fDrag;
			else
				_fVelocity = 0f;
		}
		// Clamping to plus or minus _fMax is skipped when _fMax is MAX_VELOCITY, and for zero
		// velocity.
		if (_fVelocity != 0 && _fMax != MAX_VELOCITY)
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
	
	IEnumerator Rotation()
	{
		while (m_fCurrentTimeRotationFinished <= m_fTimeRotationFinished)
		{
			m_fCurrentTimeRotationFinished += Time.deltaTime;
			// Vector3.Lerp clamps t to 1, so the final frame, where elapsed exceeds 3.2 s, lands
			// exactly on m_vFinalRotation.
			m_tTransforChildren.eulerAngles = Vector3.Lerp(m_vInitialRotation, m_vFinalRotation, m_fCurrentTimeRotationFinished / m_fTimeRotationFinished);
			yield return null;
		}
	}

	/// <summary>
	/// Polls every 0.5 s. Once the object is inside, it hands over to CheckIsOutOfBounds and marks
	/// the object active.
	/// </summary>
	IEnumerator CheckIsInBounds()
	{
		while (true)
		{
			if (!IsOutOfBounds())
			{
				StartCoroutine("CheckIsOutOfBounds");
				StopCoroutine("CheckIsInBounds");
				m_bIsActive = true;
				yield break;
			}
			else
				yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Polls every 0.2 s and kills the object when it leaves.
	/// </summary>
	IEnumerator CheckIsOutOfBounds()
	{
		while (true)
		{
			if (IsOutOfBounds())
			{
				Kill();
				StopCoroutine("CheckIsOutOfBounds");
				yield break;
			}
			else
				yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Only left, right and bottom are tested, so the object may rise above the screen without
	/// being killed.
	/// </summary>
	bool IsOutOfBounds()
	{
		if (transform.localPosition.x < m_fScreenBoundsLeft)
			return true;
		if (transform.localPosition.x > m_fScreenBoundsRight)
			return true;
		if (transform.localPosition.y < m_fScreenBoundsBottom)
			return true;
		return false;
	}

	/// <summary>
	/// Emits one randomly coloured particle near the object roughly every 0.01 s until m_bIsDead is
	/// set.
	/// </summary>
	IEnumerator LaunchBallParticles()
	{
		while (true)
		{
			if (m_bIsDead)
				yield break;
			Vector3 l_oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);
			Color32 l_oColor = m_oManager.GetRandomColorBallParticles();
			m_oBallParticles.LaunchWithPositionAndColor(l_oTrasform, l_oColor, l_oColor, m_oColorWhite, m_oColorWhite, 1);
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}
	
	public void HighlightOn()
	{
		if (!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.On();
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}
}
