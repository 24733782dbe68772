/*
 * Simulates a kickable object that flies and bounces: Launch places it at a given position with a
 * random sideways and upward velocity, and a coroutine waits until it is inside the screen bounds
 * before marking it active. UpdateMotion is public and not called here; each call applies gravity,
 * bounces the object off a floor height computed in Setup, and holds it still for a short time
 * after a hit. Hit is accepted only while the object is active; it gives the object a new
 * velocity, fires particles, score, sound and mission counters, and switches to watching for the
 * object leaving the screen. Leaving the bounds calls Kill, which hides the object and releases
 * its shadow, and reports a miss only if the object was never hit.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class VespaWheel : MonoBehaviour {
	public GameObject m_oVespaWheelChild;
	public GameObject m_oTickGreen;
	public bool IsActive{ get{ return m_bIsActive; } set{ m_bIsActive = value; } }
	public bool IsDead{ get{ return m_bIsDead; } set{ m_bIsDead = value; } }
	
	private bool m_bIsActive;
	private bool m_bIsDead;

	public float m_fVespaWheelMarginY = -4f;	
	private float m_fFoorPositionY;

	public BoxCollider2D m_oVespaWheelBounds;
	
	private Vector2 m_vDrag;
	private Vector2 m_vMaxVelocity;
	private float MAX_VELOCITY = 10000f;
	private Color32 m_cColor;
	private float m_fMaxThrust;
	private Vector3 m_vPosition;
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;	
	public int m_iRebounds;	
	public CBRotate m_oCBRotate;
	
	private Manager m_oManager;
	private BallManager m_oBallManager;
	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;
	private tk2dParticleSystemLite m_oBallParticles;
	private tk2dParticleSystem m_oRageParticles;
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	private float m_fScreenBoundsBottom;
	private bool m_bStopMotionActive;
	private float m_fCurrentStopMotionTime;
	private int m_iShadowIndex;
	private Color32 m_oColorWhite = new Color32(255, 255, 255, 255);
	protected HighlightableObject m_oHighlightableObject;
	private bool m_bIsTouchGroud;
	/// <summary>
	/// Setup computes the floor height before anything moves, and the Kill call leaves a fresh
	/// object hidden and inactive until Launch.
	/// </summary>
	void Awake(){
		m_iShadowIndex = -1;
		m_oHighlightableObject = m_oVespaWheelChild.AddComponent<HighlightableObject>();

		Setup();	
		
		Kill();
	}

	public void Setup(){
		m_vMaxVelocity = new Vector2 (MAX_VELOCITY,MAX_VELOCITY);
		m_vVelocity = new Vector2 (0f,0f);
		m_vAcceleration = new Vector2(0,-200.0f);
		
		m_vPosition = transform.localPosition;

		// The floor is the manager's floor Y raised by the collider's center and half its height,
		// plus the margin. For example, floor 0, center 0, height 20 and margin -4 give 6, and
		// UpdateMotion bounces whenever y drops below that.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oVespaWheelBounds.center.y + m_oVespaWheelBounds.size.y*0.5f + m_fVespaWheelMarginY;
	}

	public void Launch(Vector3 _vPosition){
		m_bIsTouchGroud = false;
		
		m_oTickGreen.SetActive (false);
		/**** VARS *****/
		m_oManager = Singleton<Manager>.Instance;
		m_oBallManager = Singleton<Manager>.Instance.BallManager;
		
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
		m_oRageParticles = Singleton<Manager>.Instance.RageParticles;
		
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;

		/**** Highlighter ****/		
		if(!DataCache.HARD_MODE_ON){
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);
		}
		
		/**** Default Values ****/
		int iLaunch = RandomClass.GetRandom0_2();
		// A positive random value launches to the right and anything else launches to the left,
		// using the BallManager ranges with x scaled by 1.5 and y by 2.5.
		if(iLaunch > 0){
			transform.localPosition = _vPosition;
			m_vPosition = transform.localPosition;
			m_vVelocity = new Vector2(Random.Range(m_oBallManager.m_vLaunchVelocityMin.x, m_oBallManager.m_vLaunchVelocityMax.x)*1.5f, 
				Random.Range(m_oBallManager.m_vLaunchVelocityMin.y, m_oBallManager.m_vLaunchVelocityMax.y)*2.5f);
		}else{
			transform.localPosition = _vPosition;
			m_vPosition = transform.localPosition;
			m_vVelocity = new Vector2 (Random.Range(-m_oBallManager.m_vLaunchVelocityMax.x, -m_oBallManager.m_vLaunchVelocityMin.x)*1.5f, 
				Random.Range(m_oBallManager.m_vLaunchVelocityMin.y, m_oBallManager.m_vLaunchVelocityMax.y)*2.5f);
		}
	
		
		m_oVespaWheelChild.transform.rotation = Random.rotation;
		
		gameObject.SetActive(true);


		IsDead = false;
		m_oCBRotate.Play ();
		/**** STOP MOTION ****/
		m_bStopMotionActive = false;
		// With the flag cleared and the timer already at its full duration, a new launch starts
		// without any freeze.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		
		/**** Shadow ****/
		if(!DataCache.SLOW_DEVICE){
			// The index is kept so that Kill can release this shadow; on slow devices no shadow is
			// requested.
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6f, 1f);
		}
		
		/**** Active ****/
		StartCoroutine("CheckIsInBounds");
	}

	/// <summary>
	/// The tick pops from zero to 0.9 scale over 0.3 s and then settles to 0.75 over 0.2 s. Setting
	/// Go.defaultEaseType changes the ease for any later tween that relies on the default.
	/// </summary>
	private void ShowTickGreen(){
		m_oTickGreen.SetActive (true);
		
		m_oTickGreen.transform.localScale = new Vector3 (0f, 0f, 1f);
		m_oTickGreen.GetComponent<OccluderObject> ().Occluse ();
		float fTimeAnimation = 0.3f;
		Go.defaultEaseType = GoEaseType.BackOut;  
		Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.9f, 0.9f, 0.9f), false) , c=>{
			fTimeAnimation = 0.2f;
			Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.75f, 0.75f, 0.75f), false)));
		}));
	}

	/// <summary>
	/// The guards run in order (hits disabled, paused or ended game, object not yet active) and
	/// return silently. Once past them, the object is marked inactive, so a second Hit does nothing
	/// and a later exit from the screen is not counted as a miss.
	/// </summary>
	public void Hit(){
		/**** ENABLE HIT ****/
		if (!DataCache.ENABLE_HIT){
			return;
		}

		/**** GAME OVER ****/
		if (Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END ){
			return;
		}
		
		/**** IS ACTIVE ****/
		if (!m_bIsActive){
			return;
		}

		/**** TUTORIAL ****/
		if (DataCache.TUTORIAL_ENABLED){
			Singleton<Manager>.Instance.BallManager.KillHandTutorial(DEFS.BALL_TUTORIAL.VESPA_WHEEL);
		}

		/**** ACTIVE ****/
		m_bIsActive = false;				

		if(DataCache.SHOW_TICK){
			ShowTickGreen();
		}
		
		Singleton<Manager>.Instance.CoinManager.Launch(transform.localPosition);
		
		/**** Highlighter ****/
		m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);
		
		/**** HIT ****/
		DEFS.TYPE_KICK iKick = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
		DEFS.DIRECTION iDirection;
		// The side is decided from m_vPosition, which matches the transform after each
		// UpdateMotion. With KICK_D, an object left of the player is sent right, across the
		// player, and one on the right is sent left. Any other kick sends it away from the player.
		switch(iKick)
		{
		case DEFS.TYPE_KICK.KICK_D:
			if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x){
				m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				iDirection = DEFS.DIRECTION.RIGHT;
			}else{
				m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				iDirection = DEFS.DIRECTION.LEFT;
			}
			break;
		default:
			if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x){
				m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				iDirection = DEFS.DIRECTION.LEFT;
			}else{
				m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				iDirection = DEFS.DIRECTION.RIGHT;
			}
			break;
		}

	
		/**** Check is In Bounds ****/
		StopCoroutine("CheckIsInBounds");
		// Both watchers are stopped before one is restarted, so only one exit check runs even if
		// the entry check had not finished yet.
		StopCoroutine("CheckIsOutOfBounds");
		StartCoroutine("CheckIsOutOfBounds");
	


		/**** HIT PARTICLES ****/
		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position, new Color32(255, 232, 79, 255), new Color32(255, 174, 0, 255), new Color32(255, 232, 79, 0), new Color32(255, 174, 0, 0), 0);
		
		// The particle trail runs until Kill marks the object dead.
		if(!m_bIsDead){
			StartCoroutine("LaunchBallParticles");
		}
		
		/**** BALL_BAR_SCORE ****/
		Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, iDirection);
		
		/**** EFFECT ****/
		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, iKick);
		/**** FX ****/
		Singleton<Manager>.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b, DEFS.COLOR_GREEN.a, 0.4f);
		
		/**** SCORE ****/
		Singleton<Manager>.Instance.AddScoreHit();
		
		
		/**** STOP MOTION ****/
		m_bStopMotionActive = true;
		// Resetting the timer to zero while the flag is set freezes UpdateMotion for
		// DEFS.STOP_MOTION_TIME seconds, measured from the next UpdateMotion call.
		m_fCurrentStopMotionTime = 0f;
		
		
		MasterAudio.PlaySound("SFX_Patada1");
		/**** MISSION ****/
		if(m_bIsTouchGroud == false){
			// m_bIsTouchGroud is set on any floor bounce since Launch, so each hit adds to exactly
			// one of these two counters.
			DEFS_MISSIONS.HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND++;
		}else{
			DEFS_MISSIONS.HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND++;
		}
		DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
		
	}
	
	/// <summary>
	/// Kill stops the particle coroutine and hides the object. Deactivating the GameObject also
	/// stops its other coroutines.
	/// </summary>
	public void Kill(){
		m_bIsActive = false;
		IsDead = true;
		/**** Highlighter ****/
		HighlightOff();
		
		StopCoroutine("LaunchBallParticles");
		
		m_oCBRotate.Stop ();
		gameObject.SetActive(false);
		
		/**** SHADOW ****/
		if(!DataCache.SLOW_DEVICE){
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
	}

	
	public void UpdateMotion(){
		/**** STOP MOTION ****/
		if(m_bStopMotionActive == true){
			// During a freeze the method returns before any bounce or movement, so the object
			// stays exactly in place until the accumulated time reaches the duration.
			m_fCurrentStopMotionTime+= Time.deltaTime;
			if(m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME){
				return;
			}else{
				m_bStopMotionActive = false;
			}
		}
		
		/**** IS ACTIVE ****/
		if(m_bIsActive){
			/**** Bounce ****/
			if(m_vPosition.y < m_fFoorPositionY){
				/**** Bounce X ****/
				if(m_vVelocity.x == 0){
					// A zero horizontal speed gets the value from GetRandomFloat20_40 with a
					// random sign. Nonzero speeds below 35 in size are raised to 35, for example
					// -10 becomes -35. This keeps the object from bouncing straight up and down.
					m_vVelocity = new Vector3((RandomClass.GetRandom0_1() == 0)?-RandomClass.GetRandomFloat20_40():RandomClass.GetRandomFloat20_40(), m_vVelocity.y);
				}else if(m_vVelocity.x < 0 && m_vVelocity.x > -35f){
					m_vVelocity = new Vector3(-35f, m_vVelocity.y);
				}else if(m_vVelocity.x > 0 && m_vVelocity.x < 35f){
					m_vVelocity = new Vector3(35f, m_vVelocity.y);
				}

				
				/**** Bounce Y ****/
				m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
				// The object is snapped to the floor and its vertical speed is reflected, then
				// clamped to plus or minus DEFS.MAX_BALL_Y. A fall at -300 becomes +300 unless
				// that limit is lower.
				m_vVelocity = new Vector2(m_vVelocity.x, -m_vVelocity.y);
				
				if(m_vVelocity.y < -DEFS.MAX_BALL_Y){
					m_vVelocity = new Vector2(m_vVelocity.x, -DEFS.MAX_BALL_Y);
				}else if(m_vVelocity.y > DEFS.MAX_BALL_Y){
					m_vVelocity = new Vector2(m_vVelocity.x, DEFS.MAX_BALL_Y);
				}
				
				/**** BOUNCE PARTICLES ****/
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition, 0);
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition, 0);
				m_bIsTouchGroud = true;
			}
		}
		
		// fSpeed is half the change that ComputeVelocity returns, and the same half step is both
		// stored and used for the move. For example, vy 100, acceleration -200 and dt 0.02 give
		// 96, so fSpeedY is -2, the new vy is 98 and the move is 1.96. The stored velocity
		// therefore changes at half of m_vAcceleration.
		float fSpeedX = ((ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x)/2f);
		float fNewVelocityX = m_vVelocity.x + fSpeedX;
		float fDeltaX = fNewVelocityX * Time.deltaTime;
		fNewVelocityX = m_vVelocity.x + fSpeedX;

		float fSpeedY = ((ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y)/2f);
		float fNewVelocityY = m_vVelocity.y + fSpeedY;
		float fDeltaY = fNewVelocityY * Time.deltaTime;
		fNewVelocityY = m_vVelocity.y + fSpeedY;
		
		m_vVelocity = new Vector2(fNewVelocityX, fNewVelocityY);
		// Only the displacement is scaled by DataCache.SLOW_MOTION, and the z value is taken from
		// the current transform.
		m_vPosition = new Vector3(m_vPosition.x + (fDeltaX*DataCache.SLOW_MOTION), 
		                          m_vPosition.y + (fDeltaY*DataCache.SLOW_MOTION),
		                          transform.localPosition.z);
		
		transform.localPosition = m_vPosition;
	}
	
	/// <summary>
	/// A nonzero acceleration takes priority, and drag applies only when acceleration is zero,
	/// pulling velocity toward zero without crossing it. The clamp is skipped when the maximum
	/// equals MAX_VELOCITY. Setup uses exactly that maximum, so calls from UpdateMotion never
	/// clamp.
	/// </summary>
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax){
		if(_fAcceleration != 0){
			_fVelocity += _fAcceleration * _oDeltaTime;
		}else if(_fDrag != 0){
			float fDrag = _fDrag * _oDeltaTime;
			if(_fVelocity - fDrag > 0){
				_fVelocity = _fVelocity - fDrag;
			}else if(_fVelocity + fDrag < 0){
				_fVelocity = _fVelocity + fDrag;
			}else{
				_fVelocity = 0f;
			}
		}
		if(_fVelocity != 0 && _fMax != MAX_VELOCITY){ //Max != limitless
			if(_fVelocity > _fMax){
				_fVelocity = _fMax;
			}else if(_fVelocity < -_fMax){
				_fVelocity = -_fMax;
			}
		}
		return _fVelocity;
	}
	
	/// <summary>
	/// Polls every 0.5 s. The object cannot be hit until it first lies inside the bounds; at that
	/// point the exit watcher takes over.
	/// </summary>
	private IEnumerator CheckIsInBounds() {
		while(true){
			if(!IsOutOfBounds()){
				StartCoroutine("CheckIsOutOfBounds");
				StopCoroutine("CheckIsInBounds");
				m_bIsActive = true;
				yield break;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
	
	/// <summary>
	/// Polls every 0.2 s. On exit, the fail bar and combo bar are notified only if the object is
	/// still active, meaning it was never hit.
	/// </summary>
	private IEnumerator CheckIsOutOfBounds() {
		while(true){
			if(!IsOutOfBounds()){
				yield return new WaitForSeconds (0.2f);
			} else {
				if(m_bIsActive){
					/**** SHOW / FAIL SCORE ****/
					Singleton<Manager>.Instance.FailBar.Fail(transform, DEFS.FAIL.MISS);
					/**** COMBO BAR ****/
					Singleton<Manager>.Instance.ComboBar.Fail();	
				}
		
				Kill();
				StopCoroutine("CheckIsOutOfBounds");
				yield break;
			}
		}
	}
	/// <summary>
	/// There is no top bound, so an object above the screen still counts as in bounds.
	/// </summary>
	private bool IsOutOfBounds(){
	  if(transform.localPosition.x < m_fScreenBoundsLeft){
			return true;
		}else if(transform.localPosition.x > m_fScreenBoundsRight){
			return true;
		}
		else if( transform.localPosition.y < m_fScreenBoundsBottom){
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Emits every 0.01 s until the object is dead. Normal particles are jittered around the
	/// position with a random color fading to white, while rage particles use the exact position.
	/// </summary>
	private IEnumerator LaunchBallParticles(){
		while(true){
			if(m_bIsDead){
				yield break;
			}
			
			Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);
			Color32 oColor = m_oManager.GetRandomColorBallParticles();
			
			if(!DataCache.ENABLE_RAGE){
				m_oBallParticles.LaunchWithPositionAndColor(
					oTrasform,
					oColor,
					oColor,
					m_oColorWhite,
					m_oColorWhite,
					1);
			}else{
				m_oRageParticles.LaunchWithPosition(transform.localPosition, 1);
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	/**** HIGHLIGHTER ****/
	public void HighlightOff(){
		m_oHighlightableObject.ConstantOffImmediate();
	}
	
	/// <summary>
	/// In hard mode this does nothing, matching Launch, which skips the yellow highlight in hard
	/// mode.
	/// </summary>
	public void HighlightOn(){
		if(!DataCache.HARD_MODE_ON){
			m_oHighlightableObject.On();
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}
}
