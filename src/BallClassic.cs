/*
 * Simulates one ball that enters from off screen, falls under gravity, bounces on the floor and
 * can be kicked by the player. Awake prepares and hides it, and Launch places it and starts
 * CheckIsInBounds. Once the ball is on screen, that coroutine marks it active and hands over to
 * CheckIsOutOfBounds. Other code calls UpdateMotion to step the physics and Hit when the player
 * strikes it. Hit throws the ball away, triggers effects and scoring, freezes motion briefly, and
 * swaps the bounds check. Leaving the bounds while still active counts as a miss, and Kill then
 * deactivates the object until the next Launch.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class BallClassic : MonoBehaviour
{
	public GameObject m_oBallClassicChild;

	public GameObject m_oTickGreen;

	/// <summary>
	/// True only after the ball has entered the screen bounds and before it is hit or killed; Hit
	/// and the floor bounce both require it.
	/// </summary>
	bool m_bIsActive = false;				    
	public bool IsActive {
		get {
			return m_bIsActive;
		}
		set {
			m_bIsActive = value;
		}
	}

	/// <summary>
	/// Set by Kill and cleared by Launch; LaunchBallParticles stops looping once it is set.
	/// </summary>
	bool m_bIsDead = false;
	public bool IsDead {
		get {
			return m_bIsDead;
		}
		set {
			m_bIsDead = value;
		}
	}

	public float m_fBallClassicMarginY = -4.0f;
	/// <summary>
	/// Computed in Setup as the manager's floor plus collider center y, half the collider height
	/// and the margin; e.g. floor -100, center 0, height 20, margin -4 gives -94.
	/// </summary>
	float m_fFoorPositionY;

	public BoxCollider2D m_oBallClassicBounds;
	/// <summary>
	/// Left at its zero default, so with zero x acceleration ComputeVelocity leaves horizontal
	/// speed unchanged between bounces and hits.
	/// </summary>
	Vector2 m_vDrag;
	Vector2 m_vMaxVelocity;
	Color32 m_cColor;
	/// <summary>
	/// Also acts as a marker: ComputeVelocity skips clamping when the max equals this value, and
	/// Setup uses it for both axes.
	/// </summary>
	float MAX_VELOCITY = 10000.0f;
	float m_fMaxThrust;

	Vector3 m_vPosition;

	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	public int m_iRebounds = 0;


	public CBRotate m_oCBRotate;

	Manager m_oManager;
	tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	tk2dParticleSystemFloor m_oFloorForegroundParticles;
	tk2dParticleSystemLite m_oBallParticles;
	tk2dParticleSystem m_oRageParticles;

	float m_fScreenBoundsLeft;
	float m_fScreenBoundsRight;
	float m_fScreenBoundsBottom;

	/// <summary>
	/// Hit starts a freeze by setting the flag and zeroing the timer; UpdateMotion returns early
	/// until the timer reaches STOP_MOTION_TIME.
	/// </summary>
	bool m_bStopMotionActive = false;
	float m_fCurrentStopMotionTime = 0;

	/// <summary>
	/// Handle returned by ShadowSystem.Launch and handed back in Kill; Awake calls Kill before any
	/// Launch, so that first Kill passes -1.
	/// </summary>
	int m_iShadowIndex = -1;

	Color32 m_oColorWhite = new Color32 (255, 255, 255, 255);

	protected HighlightableObject m_oHighlightableObject;

	void Awake ()
	{
		m_oHighlightableObject = m_oBallClassicChild.AddComponent<HighlightableObject>();

		// Setup reads the transform and floor first; Kill then hides the ball so it waits for
		// Launch.
		Setup ();
		Kill ();
	}

	public void Setup ()
	{
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0.0f, 0.0f);
		m_vAcceleration = new Vector2(0.0f, -200.0f);

		// Simulated position; UpdateMotion writes it back to the transform every step.
		m_vPosition = transform.localPosition;

		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBallClassicBounds.center.y + m_oBallClassicBounds.size.y * 0.5f + m_fBallClassicMarginY;
	}
	
	/// <summary>
	/// Reset on Launch and set on each floor bounce; Hit uses it to choose which mission counter to
	/// increment.
	/// </summary>
	bool m_bIsTouchGroud = false;

	public void Launch (Vector3 _vPosition, Vector2 _vVelocity)
	{
		m_bIsTouchGroud = false;
		m_oTickGreen.SetActive (false);
		m_oManager = Singleton<Manager>.Instance;

		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
		m_oRageParticles = Singleton<Manager>.Instance.RageParticles;

		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;

		if (!DataCache.HARD_MODE_ON) {
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);
		}

		transform.localPosition = _vPosition;
		m_oBallClassicChild.transform.rotation = Random.rotation;

		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;

		gameObject.SetActive (true);
		m_bIsDead = false;

		m_oCBRotate.Play ();

		m_bStopMotionActive = false;
		// Starting the timer at its limit with the flag off means no freeze right after a launch.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;

		if (!DataCache.SLOW_DEVICE) {
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6, 1.0f);
		}

		// The ball stays inactive, so Hit is ignored and bounces are skipped, until this coroutine
		// sees it inside the bounds.
		StartCoroutine ("CheckIsInBounds");
	}



	/// <summary>
	/// Pops the tick from zero scale to 0.9 over 0.3 s, then settles it to 0.75 over 0.2 s; Hit
	/// only calls it when SHOW_TICK is on.
	/// </summary>
	void ShowTickGreen(){
		if (DataCache.SHOW_TICK) {
			m_oTickGreen.SetActive (true);
			m_oTickGreen.transform.localScale = new Vector3 (0, 0, 1);
			m_oTickGreen.GetComponent<OccluderObject> ().Occluse ();
		}



		float fTimeAnimation = 0.3f;
		// This is a static default, so it stays in effect for later tweens that do not set their
		// own ease.
		Go.defaultEaseType = GoEaseType.BackOut;
		var tween = new GoTween( m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale( new Vector3( 0.9f, 0.9f, 0.9f), false ), c =>
		{
			fTimeAnimation = 0.2f;
			Go.addTween( new GoTween( m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale( new Vector3( 0.75f, 0.75f, 0.75f), false ) ) );
		} );
		
		Go.addTween( tween );
	}

	public void Hit ()
	{
		if (!DataCache.ENABLE_HIT) {
			return;
		}

		if ((Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE) ||
		    (Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)) {
			
			return;
		}

		if (!m_bIsActive) {
			return;
		}

		if(DataCache.TUTORIAL_ENABLED){
			Singleton<Manager>.Instance.BallManager.KillHandTutorial(DEFS.BALL_TUTORIAL.BALL_CLASSIC);
		}

		// Clearing the flag first makes any further Hit on this ball return early until it is
		// launched again.
		m_bIsActive = false;

		if (DataCache.SHOW_TICK) {
			ShowTickGreen();
		}

		Singleton<Manager>.Instance.CoinManager.Launch (transform.localPosition);

		m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);

		DEFS.TYPE_KICK oTypeKick = Singleton<Manager>.Instance.Player.Hit (transform.localPosition);

		DEFS.DIRECTION oDirection;
		
		// KICK_D sends the ball across the player: a ball left of the player goes right. Any other
		// kick returns it to its own side, so a ball left of the player goes left.
		if (oTypeKick == DEFS.TYPE_KICK.KICK_D) {
			
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
				m_vVelocity = new Vector2 (RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				oDirection = DEFS.DIRECTION.RIGHT;
			} else {
				m_vVelocity = new Vector2 (-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				oDirection = DEFS.DIRECTION.LEFT;
			}
		} else {
			
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
				m_vVelocity = new Vector2 (-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				oDirection = DEFS.DIRECTION.LEFT;
			} else {
				m_vVelocity = new Vector2 (RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				oDirection = DEFS.DIRECTION.RIGHT;
			}
		}

		// Stops both checkers and restarts the out-of-bounds one, so exactly one instance runs
		// after the hit.
		StopCoroutine ("CheckIsInBounds");
		StopCoroutine ("CheckIsOutOfBounds");
		StartCoroutine ("CheckIsOutOfBounds");

		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position, 
		                                                                    new Color32 (255, 232, 79, 255), 
		                                                                    new Color32 (255, 174, 0, 255), 
		                                                                    new Color32 (255, 232, 79, 0), 
		                                                                    new Color32 (255, 174, 0, 0), 
		                                                                    0);

		// The particle loop runs until Kill marks the ball dead.
		if (!m_bIsDead) {
			StartCoroutine ("LaunchBallParticles");
		}

		// Feedback text manager
		Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, oDirection);

		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, 
		                                                    Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, 
		                                                    oTypeKick);

		Singleton<Manager>.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b, DEFS.COLOR_GREEN.a, 0.4f);

		Singleton<Manager>.Instance.AddScoreHit ();

		// Freezes the ball in place for STOP_MOTION_TIME after the kick.
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0.0f;

		MasterAudio.PlaySound("SFX_Patada1");

		if (m_bIsTouchGroud == false) {
			DEFS_MISSIONS.HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND++;
		} else {
			DEFS_MISSIONS.HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND++;
		}

		DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
	}

	public void Kill ()
	{
		m_bIsActive = false;
		m_bIsDead = true;

		HighlightOff ();

		StopCoroutine ("LaunchBallParticles");
		m_oCBRotate.Stop ();

		// Deactivating the GameObject also halts its coroutines, so the bounds checks end here
		// too.
		gameObject.SetActive (false);

		if (!DataCache.SLOW_DEVICE) {
			Singleton<Manager>.Instance.ShadowSystem.Kill (m_iShadowIndex);
		}
	}

	public void UpdateMotion ()
	{
		if (m_bStopMotionActive) {
			m_fCurrentStopMotionTime += Time.deltaTime;
			if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME) {
				return;
			}

			m_bStopMotionActive = false;
		}

		if (m_bIsActive) {
			// Bounce: a horizontal speed of exactly zero gets a random value with a random sign,
			// and a nonzero speed under 35 is raised to ±35. Then the ball snaps to the floor and
			// vertical speed is mirrored and clamped to ±MAX_BALL_Y.
			if (m_vPosition.y < m_fFoorPositionY) {
				if (m_vVelocity.x == 0.0f) {
					m_vVelocity =  new Vector3 (RandomClass.GetRandom0_1() == 0 ? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(), m_vVelocity.y); 
				} else if ((m_vVelocity.x < 0.0f) && (m_vVelocity.x > -35.0f)) {
					m_vVelocity = new Vector3 (-35.0f, m_vVelocity.y);
				} else if ((m_vVelocity.x > 0.0f) && (m_vVelocity.x < 35.0f)) {
					m_vVelocity = new Vector3 (35.0f, m_vVelocity.y);
				}

				m_vPosition = new Vector2 (m_vPosition.x, m_fFoorPositionY);
				m_vVelocity = new Vector2 (m_vVelocity.x, -m_vVelocity.y);

				if (m_vVelocity.y < -DEFS.MAX_BALL_Y) {
					m_vVelocity = new Vector2 (m_vVelocity.x, -DEFS.MAX_BALL_Y);
				} else if (m_vVelocity.y > DEFS.MAX_BALL_Y) {
					m_vVelocity = new Vector2 (m_vVelocity.x, DEFS.MAX_BALL_Y);
				}

				m_bIsTouchGroud = true;

				m_oFloorBackgroundParticles.LaunchWithPosition (m_vPosition, 0);
				m_oFloorForegroundParticles.LaunchWithPosition (m_vPosition, 0);
			}
		}

		float fVelocity, fDelta;

		// Only half the change from ComputeVelocity is applied, and that half-changed velocity is
		// both used for movement and stored.
		fDelta = (ComputeVelocity (Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
		fVelocity = m_vVelocity.x + fDelta;
		float fX = fVelocity * Time.deltaTime;
		fVelocity = m_vVelocity.x + fDelta;

		fDelta = (ComputeVelocity (Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
		// Example: vy 100, acceleration -200, dt 0.1 gives 80 from ComputeVelocity, delta -10, fY
		// 90, a move of 9 and a stored velocity of 90.
		float fY = m_vVelocity.y + fDelta;
		float fYPos = fY * Time.deltaTime;
		fY = m_vVelocity.y + fDelta;

		m_vVelocity = new Vector2 (fVelocity, fY);
		// SLOW_MOTION scales only the displacement, not the stored velocity; z is kept from the
		// transform.
		m_vPosition = new Vector3 (m_vPosition.x + fX * DataCache.SLOW_MOTION, m_vPosition.y + fYPos * DataCache.SLOW_MOTION, transform.localPosition.z);
		transform.localPosition = m_vPosition;
	}

	/// <summary>
	/// Acceleration takes priority over drag, and drag moves speed toward zero without crossing it.
	/// The result is clamped to ±max unless max equals MAX_VELOCITY.
	/// </summary>
	public float ComputeVelocity (float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		if (_fAcceleration != 0.0f) {
			_fVelocity += _fAcceleration * _oDeltaTime;
		} else if (_fDrag != 0.0f) {
			float _fDrag2 = _fDrag * _oDeltaTime;
			if (_fVelocity - _fDrag2 > 0.0f) {
				_fVelocity -= _fDrag2;
			} else if (_fVelocity + _fDrag2 < 0.0f) {
				_fVelocity += _fDrag2;
			} else {
				_fVelocity = 0.0f;
			}
		}

		if ((_fVelocity != 0.0f) && (_fMax != MAX_VELOCITY)) {
			if (_fVelocity > _fMax) {
				_fVelocity = _fMax;
			} else if (_fVelocity < -_fMax) {
				_fVelocity = -_fMax;
			}
		}
		
		return _fVelocity;
	}

	/// <summary>
	/// Polls every 0.5 s until the ball is inside the bounds, then activates it and starts the
	/// out-of-bounds check.
	/// </summary>
	IEnumerator CheckIsInBounds ()
	{
		while (true) {
			
			if (!IsOutOfBounds ()) {
				StartCoroutine ("CheckIsOutOfBounds");
				StopCoroutine ("CheckIsInBounds");
				
				m_bIsActive = true;
				
				yield break;
			}

			yield return new WaitForSeconds (0.5f);
		}
	}

	IEnumerator CheckIsOutOfBounds ()
	{
		while (true) {
			
			if (IsOutOfBounds ()) {

				// A ball already hit is inactive, so leaving the screen after a kick is not
				// reported as a miss.
				if (m_bIsActive) {
					Singleton<Manager>.Instance.FailBar.Fail (transform, DEFS.FAIL.MISS);
					Singleton<Manager>.Instance.ComboBar.Fail ();
				}

				Kill ();
				StopCoroutine ("CheckIsOutOfBounds");
				
				yield break;
			}
			
			yield return new WaitForSeconds (0.2f);
		}
	}

	/// <summary>
	/// Only left, right and bottom are tested, so a ball above the screen still counts as in
	/// bounds.
	/// </summary>
	bool IsOutOfBounds ()
	{
		if (transform.localPosition.x < m_fScreenBoundsLeft) {
			return true;
		} else if (transform.localPosition.x > m_fScreenBoundsRight) {
			return true;
		} else if (transform.localPosition.y < m_fScreenBoundsBottom) {
			return true;
		}
		
		return false;
	}

	IEnumerator LaunchBallParticles ()
	{
		while (true) {
			if (m_bIsDead) {
				yield break;
			}

			// Each burst is offset randomly from the ball's current position on x and y.
			var oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(),
			                       			transform.localPosition.y + RandomClass.GetRandomFloat__9_9(),
			                       			transform.localPosition.z);

			Color32 oColor = m_oManager.GetRandomColorBallParticles();

			// In rage mode, rage particles spawn at the exact ball position instead of coloured
			// ball particles.
			if (!DataCache.ENABLE_RAGE) {
				m_oBallParticles.LaunchWithPositionAndColor(oTrasform, oColor, oColor, m_oColorWhite, m_oColorWhite, 1);
			} else {
				m_oRageParticles.LaunchWithPosition(transform.localPosition, 1);
			}
			
			yield return new WaitForSeconds (0.01f);
		}
	}

	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}

	public void HighlightOn()
	{
		// Like Launch, this skips highlighting in hard mode.
		if (!DataCache.HARD_MODE_ON) {
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}
}
