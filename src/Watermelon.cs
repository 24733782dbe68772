/*
 * Simulates one whole watermelon ball from launch to removal; its position is advanced through the
 * public UpdateMotion, and the result is written to the transform. Launch places the ball, arms
 * its highlight and shadow, and starts the CheckIsInBounds poll. Once that poll sees the ball on
 * screen, it sets m_bIsActive and hands over to CheckIsOutOfBounds, which reports a miss when the
 * ball leaves the screen unhit. m_bIsActive is the shared gate: it blocks hits and floor bounces
 * until the ball is on screen, and Hit and Kill clear it. Hit turns the player's kick into a new
 * velocity, spawns the broken pieces through WatermelonBreakingManager, fires the feedback effects
 * and mission counters, then kills the ball.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using DarkTonic.MasterAudio;

public class Watermelon : MonoBehaviour
{

	/// <summary>
	/// Added to the floor height in Setup, so a negative value lowers the line the ball bounces on.
	/// </summary>
	public float m_fWatermelonMarginY = -4f;
	public GameObject m_oWatermelonChild = null;
	/// <summary>
	/// Gate for Hit and for floor bounces; Kill clears it and CheckIsInBounds sets it again.
	/// </summary>
	private bool m_bIsActive = true;
	public bool IsActive {
		get { return m_bIsActive; }
		set { m_bIsActive = value; }
	}
	private bool m_bIsDead = true;
	public bool IsDead {
		get { return m_bIsDead; }
		set { m_bIsDead = value; }
	}
	/// <summary>
	/// Lowest y the ball may reach before it bounces, computed once in Setup from the collider.
	/// </summary>
	private float m_fFoorPositionY = 0;

	public BoxCollider2D m_oWatermelonBounds;

	/// <summary>
	/// Nothing here assigns this, so it keeps its default of zero and ComputeVelocity never enters
	/// its drag branch.
	/// </summary>
	private Vector2 m_vDrag;
	private Vector2 m_vMaxVelocity;
	/// <summary>
	/// Also serves as a marker value: ComputeVelocity skips clamping when the limit equals it,
	/// which is always the case for m_vMaxVelocity.
	/// </summary>
	private float MAX_VELOCITY = 10000;
	private Color32 m_cColor;
	private float m_fMaxThrust = 0.0f;

	/// <summary>
	/// Simulated position; UpdateMotion integrates it and copies it to transform.localPosition.
	/// </summary>
	private Vector3 m_vPosition = new Vector3(0, 0, 0);
	public Vector2 m_vVelocity = new Vector2(0, 0);
	public Vector2 m_vAcceleration = new Vector2(0, 0);

	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;

	public int m_iRebounds = 0;

	public CBRotate m_oCBRotate;

	private float m_fScreenBoundsLeft = 0.0f;
	private float m_fScreenBoundsRight = 0.0f;
	private float m_fScreenBoundsBottom = 0.0f;

	/// <summary>
	/// While set, UpdateMotion freezes the ball until m_fCurrentStopMotionTime reaches
	/// DEFS.STOP_MOTION_TIME.
	/// </summary>
	private bool m_bStopMotionActive = false;
	private float m_fCurrentStopMotionTime;

	private int m_iShadowIndex;
	protected HighlightableObject m_oHighlightableObject = null;

	/// <summary>
	/// Records whether the ball bounced on the floor since Launch, and selects which mission
	/// counter Hit increments.
	/// </summary>
	private bool m_bIsTouchGroud;

	void Awake ()
	{
		// -1 marks that no shadow has been launched yet.
		m_iShadowIndex = -1;
		m_oHighlightableObject = m_oWatermelonChild.AddComponent<HighlightableObject> ();
		Setup ();
		// Starts the ball hidden and inactive until Launch is called.
		Kill ();
	}

	public void Setup ()
	{
		m_vMaxVelocity = new Vector2 (MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2 (0, 0);
		// Only y has acceleration, so horizontal speed is constant between kicks.
		m_vAcceleration = new Vector2 (0, -200f);
		m_vPosition = transform.localPosition;

		// Floor line = manager floor + collider centre y + half collider height + margin; for
		// example floor 0, centre 0, height 20 and margin -4 give 6.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oWatermelonBounds.center.y + 
			m_oWatermelonBounds.size.y * 0.5f + m_fWatermelonMarginY;
	}

	public void Launch (Vector3 _vPosition, Vector2 _vVelocity)
	{
		m_bIsTouchGroud = false;
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;

		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;

		// The yellow highlight is only shown outside hard mode.
		if (!DataCache.HARD_MODE_ON) {
			m_oHighlightableObject.ConstantOnImmediate (DEFS.COLOR_YELLOW);
		}
		if (!DataCache.SLOW_DEVICE) {
			m_oWatermelonChild.renderer.material.SetFloat ("_Blend1", 0);
		}

		transform.localPosition = _vPosition;
		m_oWatermelonChild.transform.rotation = UnityEngine.Random.rotation;
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;

		gameObject.SetActive (true);
		m_bIsDead = false;
		m_oCBRotate.Play();
		
		m_bStopMotionActive = false;
		// Stop motion starts off, and the timer is already at full duration, so UpdateMotion does
		// not pause.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		if (!DataCache.SLOW_DEVICE) {
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch (transform, m_fFoorPositionY, -6f, 1);
		}
		// m_bIsActive is still false from Kill, so the ball ignores hits and floor contact until
		// this poll sees it on screen.
		StartCoroutine ("CheckIsInBounds");
	}

	public void Hit ()
	{
		if (!DataCache.ENABLE_HIT) {
			return;
		}

		#region Discard conditions
		// Game states PAUSE and END ignore kicks.
		if ((Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE) ||
			(Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)) {
			return;
		}
		if (!m_bIsActive) {
			return;
		}
		#endregion

		if (DataCache.TUTORIAL_ENABLED) {
			Singleton<Manager>.Instance.BallManager.KillHandTutorial (DEFS.BALL_TUTORIAL.WATERMELON);
		}
		
		/* Important to set this status to false before he hit. */
		m_bIsActive = false;
		Singleton<Manager>.Instance.CoinManager.Launch(transform.localPosition);
		HighlightOff();
		// The player resolves the kick and returns its type, which decides the direction below.
		DEFS.TYPE_KICK eTypeKick = Singleton<Manager>.Instance.Player.Hit (transform.localPosition);
		DEFS.DIRECTION eDirectionKick;
		// KICK_D sends the ball to the player's far side: a ball left of the player gets positive
		// x. Any other kick pushes it away, so that ball gets negative x. Vertical speed is always
		// positive.
		switch (eTypeKick) {
		case DEFS.TYPE_KICK.KICK_D:
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
				m_vVelocity = new Vector2 (RandomClass.GetRandomFloat100_200 (), RandomClass.GetRandomFloat100_150 ());
				Singleton<Manager>.Instance.WatermelonBreakingManager.Launch (transform.localPosition, m_oWatermelonChild.transform.localRotation, m_vVelocity);
				eDirectionKick = DEFS.DIRECTION.RIGHT;
			} else {
				m_vVelocity = new Vector2 (-RandomClass.GetRandomFloat100_200 (), RandomClass.GetRandomFloat100_150 ());
				Singleton<Manager>.Instance.WatermelonBreakingManager.Launch (transform.localPosition, m_oWatermelonChild.transform.localRotation, m_vVelocity);
				eDirectionKick = DEFS.DIRECTION.LEFT;
			}
			break;
		default:
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
				m_vVelocity = new Vector2 (-RandomClass.GetRandomFloat100_200 (), RandomClass.GetRandomFloat100_150 ());
				Singleton<Manager>.Instance.WatermelonBreakingManager.Launch (transform.localPosition, m_oWatermelonChild.transform.localRotation, m_vVelocity);
				eDirectionKick = DEFS.DIRECTION.LEFT;
			} else {
				m_vVelocity = new Vector2 (RandomClass.GetRandomFloat100_200 (), RandomClass.GetRandomFloat100_150 ());
				Singleton<Manager>.Instance.WatermelonBreakingManager.Launch (transform.localPosition, m_oWatermelonChild.transform.localRotation, m_vVelocity);
				eDirectionKick = DEFS.DIRECTION.RIGHT;
			}
			break;
		}

		// Once hit, the ball no longer needs the on-screen poll; the Kill call below also
		// deactivates the object.
		StopCoroutine ("CheckIsInBounds");
		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position,
		                                                                    new Color32(255, 232, 79, 255), 
		                                                                    new Color32(255, 174, 0, 255),
		                                                                    new Color32(255, 232, 79, 0), 
		                                                                    new Color32(255, 174, 0, 0),
		                                                                    0);
		Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, eDirectionKick);
		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, eTypeKick);
		Singleton<Manager>.Instance.CornerFXManager.Launch (DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b, DEFS.COLOR_GREEN.a, 0.4f);
		Singleton<Manager>.Instance.AddScoreHit ();

		// Arms the hit-pause that UpdateMotion checks.
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0;
		
		MasterAudio.PlaySound("SFX_Patadamenosvolumen");
		MasterAudio.PlaySound("SFX_Fruta_Cortada", 1f, null, 0.1f);
		
		// Hits are counted separately for balls kicked before and after their first floor bounce.
		if (!m_bIsTouchGroud) {
			DEFS_MISSIONS.HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND ++;
		} else {
			DEFS_MISSIONS.HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND ++;
		}
		DEFS_MISSIONS.HIT_BALLS_IN_GAME ++;
		
		Kill();
	}

	/**
	 * Kill WaterMelon ball. 
	 */
	public void Kill ()
	{
		m_bIsActive = false;
		m_bIsDead = true;
		HighlightOff();

		m_oCBRotate.Stop();
		// Deactivating the GameObject also halts any of its running coroutines, including the
		// bounds polls.
		gameObject.SetActive (false);
		if (!DataCache.SLOW_DEVICE) {
			Singleton<Manager>.Instance.ShadowSystem.Kill (m_iShadowIndex);
		}
	}

	public void UpdateMotion ()
	{
		// Hit-pause: the ball does not move until the accumulated frame time reaches
		// DEFS.STOP_MOTION_TIME.
		if (m_bStopMotionActive) {
			m_fCurrentStopMotionTime += Time.deltaTime;
			if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME) {
				return;
			}

			m_bStopMotionActive = false;
		}

		// The floor bounce only applies once the ball is active. The ball is snapped to the floor
		// line and its vertical speed is reflected with no loss, then capped at ±DEFS.MAX_BALL_Y.
		if (m_bIsActive && m_vPosition.y < m_fFoorPositionY) {
			m_vPosition = new Vector2 (m_vPosition.x, m_fFoorPositionY);
			m_vVelocity = new Vector2 (m_vVelocity.x, -m_vVelocity.y);

			if (m_vVelocity.y < -DEFS.MAX_BALL_Y) {
				m_vVelocity = new Vector2 (m_vVelocity.x, -DEFS.MAX_BALL_Y);
			} else if (m_vVelocity.y > DEFS.MAX_BALL_Y) {
				m_vVelocity = new Vector2 (m_vVelocity.x, DEFS.MAX_BALL_Y);
			}

			m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition, 0);
			m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition, 0);
			m_bIsTouchGroud = true;
		}
		
		// Only half of the velocity change from ComputeVelocity is applied. For example, vy 0, dt
		// 0.02 and acceleration -200 give -4, so delta is -2; the step moves by -2×0.02 = -0.04
		// and the stored vy becomes -2.
		float _fVelocityDelta = (ComputeVelocity (Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
		float _fVelocityX = m_vVelocity.x + _fVelocityDelta;
		float _fDeltaX = _fVelocityX * Time.deltaTime;
		_fVelocityX = m_vVelocity.x + _fVelocityDelta;
		
		_fVelocityDelta = (ComputeVelocity (Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
		float _fVelocityY = m_vVelocity.y + _fVelocityDelta;
		float _fDeltaY = _fVelocityY * Time.deltaTime;
		_fVelocityY = m_vVelocity.y + _fVelocityDelta;

		m_vVelocity = new Vector2 (_fVelocityX, _fVelocityY);
		// Displacement is scaled by DataCache.SLOW_MOTION but the velocity update is not; z is
		// kept from the transform.
		m_vPosition = new Vector3 (m_vPosition.x + _fDeltaX * DataCache.SLOW_MOTION,
		                           m_vPosition.y + _fDeltaY * DataCache.SLOW_MOTION,
		                           transform.localPosition.z);
		transform.localPosition = m_vPosition;
	}

	/// <summary>
	/// Acceleration takes priority over drag. Drag moves the velocity toward zero and snaps it to
	/// zero rather than crossing it; for example v 3 and drag step 5 give 0. The clamp to ±_fMax
	/// runs only for a non-zero velocity and a limit other than MAX_VELOCITY.
	/// </summary>
	public float ComputeVelocity (float _oDeltaTime, float _fVelocity,
	                                     float _fAcceleration, float _fDrag, float _fMax)
	{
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
		
		if (_fVelocity != 0 && _fMax != MAX_VELOCITY) {
			if (_fVelocity > _fMax) {
				_fVelocity = _fMax;
			} else if (_fVelocity < -_fMax) {
				_fVelocity = -_fMax;
			}
		}
		return _fVelocity;
	}

	/** 
	 * Check is the ball is in screen to start to check if it is out of bounds.
	 */
	IEnumerator CheckIsInBounds ()
	{
		while (true) {
			// The first check runs as soon as the coroutine starts; after that it is repeated
			// every half second while the ball stays off screen.
			if (!IsOutOfBounds ()) {
				StartCoroutine ("CheckIsOutOfBounds");
				StopCoroutine ("CheckIsInBounds");
				// From here on the ball can be hit and can bounce.
				m_bIsActive = true;
				break;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}

	/**
	 * Check if the ball is going to left, right or down screen bounds and kill it.
	 */
	IEnumerator CheckIsOutOfBounds ()
	{
		while (true) {
			if (!IsOutOfBounds ()) {
				yield return new WaitForSeconds (0.2f);
			} else {
				// A ball still active when it leaves the screen was never hit, so the exit counts
				// as a miss and breaks the combo before the ball is removed.
				if (m_bIsActive) {
					Singleton<Manager>.Instance.FailBar.Fail (transform, DEFS.FAIL.MISS);
					Singleton<Manager>.Instance.ComboBar.Fail ();
				}
				Kill ();
				StopCoroutine ("CheckIsOutOfBounds");
				break;
			}
		}
	}

	/**
	 * Check if the ball is going is out of bounds.
	 */
	bool IsOutOfBounds ()
	{
		// Uses the bounds cached in Launch; there is no top limit, so a ball above the screen
		// still counts as in bounds.
		if (transform.localPosition.x < m_fScreenBoundsLeft) {
			return true;
		}
		if (transform.localPosition.x > m_fScreenBoundsRight) {
			return true;
		}
		if (transform.localPosition.y < m_fScreenBoundsBottom) {
			return true;
		}
		return false;
	}

	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate ();
	}

	public void HighlightOn()
	{
		// Like Launch, hard mode suppresses the highlight; this variant calls On and
		// ConstantOnImmediate without a colour argument.
		if (!DataCache.HARD_MODE_ON) {
			m_oHighlightableObject.On();
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}
}
