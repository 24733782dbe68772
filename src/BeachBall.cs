/*
 * Simulates a kickable beach ball. Launch places the ball and starts a coroutine that waits until
 * it is inside the screen bounds; after that the ball becomes hittable and a second coroutine
 * watches for it leaving. The owner calls UpdateMotion each frame, which applies gravity, damping
 * and a short freeze after a hit, and stops the ball once it reaches the floor. Hit, when allowed,
 * sends the ball off with a random velocity whose side depends on the kick type, fires score,
 * mission and effect calls, then shrinks the ball before Kill hides it. A ball that leaves the
 * screen while still hittable counts as a miss.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class BeachBall : MonoBehaviour {

	/// <summary>
	/// Added to the floor height computed in Setup; negative values let the ball sink lower before
	/// it counts as touching the floor.
	/// </summary>
	public float m_fBallMarginY=-4f;
	public GameObject m_oBeachBallChild; 
	public GameObject m_oTickGreen;

	/// <summary>
	/// True only from the moment CheckIsInBounds finds the ball on screen until it is hit or
	/// killed; both Hit and the miss report depend on it.
	/// </summary>
	private bool m_bIsActive;
	public bool IsActive {
		get { return m_bIsActive; }
        set { m_bIsActive = value; }
	}

	private bool m_bIsDead;
	public bool IsDead {
		get { return m_bIsDead; }
        set { m_bIsDead = value; }
	}
	/// <summary>
	/// Lowest y of the simulated position, computed in Setup; going below it counts as floor
	/// contact.
	/// </summary>
	private float m_fFoorPositionY;
	public BoxCollider2D m_oBallBounds;
	

	/// <summary>
	/// UpdateMotion passes this same value as the limit, so the clamp in ComputeVelocity never runs
	/// for this ball.
	/// </summary>
	private float MAX_VELOCITY=10000;
	
	private Vector2 m_vDrag;
	private Vector2 m_vMaxVelocity;
	
	private Color32 m_cColor;

	private float m_fMaxThrust; 
	
	/// <summary>
	/// Simulated position that UpdateMotion advances and copies into transform.localPosition.
	/// </summary>
	private Vector3 m_vPosition;
	
	public Vector2 m_vVelocity;
	/// <summary>
	/// Set to (0, -200) by Setup; UpdateMotion applies only half of each velocity change, so the
	/// effective fall rate is 100 units per second squared.
	/// </summary>
	public Vector2 m_vAcceleration;
	
	public int m_iRebounds;
	
	public CBRotate m_oCBRotate;

	Color32 m_oColorWhite = new Color32 (255, 255, 255, 255);
	
	Manager m_oManager;
	tk2dParticleSystemLite m_oBallParticles;
	tk2dParticleSystem m_oRageParticles;


	float m_fScreenBoundsLeft;
	float m_fScreenBoundsRight;
	float m_fScreenBoundsBottom;
	bool m_bStopMotionActive;
	float m_fCurrentStopMotionTime;

	/// <summary>
	/// Stays -1 until Launch registers a shadow; it is passed back to ShadowSystem.Kill.
	/// </summary>
	int m_iShadowIndex; 

	/// <summary>
	/// Rotation speed saved in Setup and restored by Launch, because UpdateMotion decays the speed
	/// every frame before a hit.
	/// </summary>
	private Vector3 m_vInitialSpeed;
	/// <summary>
	/// Set by Hit; it turns off the per-frame damping in UpdateMotion.
	/// </summary>
	private bool m_bIsBallHit;
	/// <summary>
	/// Cleared on floor contact, which freezes the ball in place.
	/// </summary>
	private bool m_bIsMoving;
	protected HighlightableObject m_oHighlightableObject;

	/// <summary>
	/// Records floor contact so Hit can increment the matching mission counter.
	/// </summary>
	private bool m_bIsTouchGroud;


	/// <summary>
	/// Setup must run before Kill so the floor height and rotation speed exist; Kill leaves the
	/// ball hidden until Launch.
	/// </summary>
	void Awake () {
		m_iShadowIndex = -1;
		m_oHighlightableObject = m_oBeachBallChild.AddComponent<HighlightableObject>();
		Setup();
		Kill();
	}



	public void Setup () {
		
		m_vMaxVelocity = new Vector2 (MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2 (0, 0);
		m_vAcceleration = new Vector2 (0, -200);
		m_vPosition = transform.localPosition;


		m_vInitialSpeed = m_oCBRotate.Speed;

		// Example: floor -100, collider center 0, height 40 and margin -4 give -100 + 0 + 20 - 4 =
		// -84.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBallBounds.center.y + (m_oBallBounds.size.y * 0.5f) +m_fBallMarginY;
		
	}
	
	/// <summary>
	/// Resets all per-flight state so a killed ball can be reused. The ball is not hittable yet
	/// here; m_bIsActive is set only once CheckIsInBounds finds it on screen.
	/// </summary>
	public void Launch (Vector3 _vPosition, Vector2 _vVelocity) {

		m_bIsTouchGroud = false;
		
		m_oTickGreen.SetActive(false);
		m_oManager = Singleton<Manager>.Instance;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
		m_oRageParticles = Singleton<Manager>.Instance.RageParticles;

		// Bounds are cached on each launch for IsOutOfBounds.
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
		
		if (!DataCache.HARD_MODE_ON) {
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);
		}
		
		transform.localPosition = _vPosition;
		
		Transform oTransform = m_oBeachBallChild.transform;
		oTransform.rotation = Random.rotation;
		
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;
		
		gameObject.SetActive (true);
		m_bIsDead=false;

		m_oCBRotate.Play ();

		m_bStopMotionActive = false;
		// Starting at the full freeze time means there is no freeze until Hit resets this value to
		// zero.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;

		if (!DataCache.SLOW_DEVICE) {
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch (transform, m_fFoorPositionY, -6f, 1);
		}

		m_bIsMoving = true;
		m_bIsBallHit = false;
		
		m_oCBRotate.Speed = m_vInitialSpeed; 
		
		// Started by name so that StopCoroutine with the same string can end it.
		StartCoroutine ("CheckIsInBounds");
		
	}


	/// <summary>
	/// Pops the tick from zero to 0.9 scale with a BackOut ease over 0.3 s, then settles it at 0.75
	/// over 0.2 s.
	/// </summary>
	private void ShowTickGreen() {
		
		m_oTickGreen.SetActive(true);
		
		m_oTickGreen.transform.localScale = new Vector3(0f, 0f, 1f);
		
		m_oTickGreen.GetComponent<OccluderObject>().Occluse();
		
		float fTimeAnimation = 0.3f;
		// Go.defaultEaseType is shared by all tweens, so it is set just before each tween that
		// needs it.
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.9f, 0.9f, 0.9f)), 
			delegate(AbstractGoTween goTween) {
				
				fTimeAnimation = 0.2f;
				Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.75f, 0.75f, 0.75f))));
				
			}));
		
	}
	

	
	/// <summary>
	/// Ignored when hits are disabled, when the game is paused or over, or when the ball is not
	/// hittable. Clearing m_bIsActive first prevents a second hit on the same ball.
	/// </summary>
	public void Hit () {
		if (!DataCache.ENABLE_HIT) {
			return;
		}
		if (Singleton<Manager>.Instance.GameState ==  (int)DEFS.GAME_STATE.PAUSE ||  Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END) {
			return;
		}
		if(!m_bIsActive) {
			return;
		}
		if(DataCache.TUTORIAL_ENABLED) {
			Singleton<Manager>.Instance.BallManager.KillHandTutorial(DEFS.BALL_TUTORIAL.BEACH_BALL);
		}
		
		m_bIsActive = false;
		
		m_bIsMoving = true;
		
		m_bIsBallHit = true;
		
		if (DataCache.SHOW_TICK) {
			ShowTickGreen();
		}
		
		Singleton<Manager>.Instance.CoinManager.Launch(transform.localPosition);
		
		m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);
		
		DEFS.TYPE_KICK eType = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
		
		DEFS.DIRECTION eDirection;
		
		// KICK_D sends the ball toward the player's side, so a ball left of the player goes right.
		// Any other kick sends it away, so a ball left of the player goes left.
		switch (eType) {
		case DEFS.TYPE_KICK.KICK_D : 
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
				m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY()); 
				eDirection = DEFS.DIRECTION.RIGHT;
			}
			else {
				m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				eDirection = DEFS.DIRECTION.LEFT;
			}
			break;
			
		default : 
			if (m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x) {
				m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY()); 
				eDirection = DEFS.DIRECTION.LEFT;
			}
			else {
				m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
				eDirection = DEFS.DIRECTION.RIGHT;
			}
			break;
		}
		
		Go.defaultEaseType = GoEaseType.ElasticInOut;
		// Four chained scale tweens lasting 0.3 + 0.2 + 0.3 + 0.15 = 0.95 s shrink the ball to
		// zero. Kill then hides it, and the scale is reset to 1 for the next Launch.
		Go.addTween(new GoTween(gameObject.transform, 0.3f, new GoTweenConfig().scale(new Vector3(Random.Range(0.8f,1f), Random.Range(0.8f,1f), Random.Range(0.8f,1f))), 
			delegate(AbstractGoTween go0) {
			Go.addTween(new GoTween(gameObject.transform, 0.2f, new GoTweenConfig().scale(new Vector3(Random.Range(0.4f,0.7f), Random.Range(0.4f,0.7f), Random.Range(0.4f,0.7f))), 
				delegate(AbstractGoTween go1) {
				Go.addTween(new GoTween(gameObject.transform, 0.3f, new GoTweenConfig().scale(new Vector3(Random.Range(0.1f,0.3f), Random.Range(0.1f,0.3f), Random.Range(0.1f,0.3f))), 
					delegate(AbstractGoTween goCompleteTween) {
					Go.addTween(new GoTween(gameObject.transform, 0.15f, new GoTweenConfig().scale(new Vector3(0f,0f,0f)), 
						delegate(AbstractGoTween goTweenComplete) {
						Kill();
						gameObject.transform.localScale = new Vector3(1,1,1);
					}));
				}));
			}));
		}));
		
		// Stopping both watchers before restarting one leaves a single out-of-bounds check
		// running. Because m_bIsActive is now false, a hit ball that leaves the screen is killed
		// without a miss.
		StopCoroutine ("CheckIsInBounds");
		StopCoroutine ("CheckIsOutOfBounds");
		StartCoroutine ("CheckIsOutOfBounds");
		

		Singleton<Manager>.Instance.HitParticles.
			LaunchWithPositionAndColor(transform.position,new Color32(255, 232, 79, 255), new Color32(255, 174, 0, 255), new Color32(255, 232, 79, 0), new Color32(255, 174, 0, 0));

		if(!m_bIsDead) {
			StartCoroutine("LaunchBallParticles");
		}
				
		Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, eDirection);

		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, eType);


		Singleton<Manager>.Instance.CornerFXManager.Launch (DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b , DEFS.COLOR_GREEN.a, 0.4f);

		Singleton<Manager>.Instance.AddScoreHit();

		// Starts the hit freeze: UpdateMotion holds the ball still until DEFS.STOP_MOTION_TIME
		// seconds have built up.
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0;

		MasterAudio.PlaySound("SFX_Patada1");

		// Missions are split by whether the ball reached the floor before this hit.
		if(!m_bIsTouchGroud) {
			DEFS_MISSIONS.HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND++;	
		} else {
			DEFS_MISSIONS.HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND++;	
		}
		
		DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
		
	}
	
	

	
	
	/// <summary>
	/// Deactivating the GameObject also stops every coroutine Unity is running on it, including the
	/// bounds watchers.
	/// </summary>
	public void Kill () {

		m_bIsActive = false;
		m_bIsDead=true;
		
		HighlightOff();
		
		StopCoroutine("LaunchBallParticles");
		
		m_oCBRotate.Stop();
		
		gameObject.SetActive(false);

		if (!DataCache.SLOW_DEVICE) {
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
		
	}
	
	/// <summary>
	/// Does nothing once the ball has bounced off the floor (m_bIsMoving is false). After that the
	/// ball keeps its last position until the bounds check or the hit tween kills it.
	/// </summary>
	public void UpdateMotion () {

		if(!m_bIsMoving) {
			return;
		}
		
		// Time builds up only while frozen; once it reaches DEFS.STOP_MOTION_TIME the freeze ends
		// and motion resumes in the same frame.
		if (m_bStopMotionActive) {
			m_fCurrentStopMotionTime += Time.deltaTime;
			if (m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME) {
				return;
			} 
			m_bStopMotionActive = false;
		}
	
		// On floor contact the position is clamped, vertical velocity is reversed and the ball
		// stops moving. This frame still integrates once; after that UpdateMotion returns early.
		if (m_vPosition.y < m_fFoorPositionY) {
			m_bIsTouchGroud = true;
			m_vPosition = new Vector2 (m_vPosition.x, m_fFoorPositionY);
			m_vVelocity = new Vector2 (m_vVelocity.x, -m_vVelocity.y);
			
			m_bIsMoving = false;
			
			m_oCBRotate.Stop();
		}
		
		
		// Only half of the velocity change from ComputeVelocity is applied. Example with dt 0.02
		// and acceleration -200: vy 50 would become 46, half the change is -2, so vy becomes 48
		// and y moves 48 * 0.02 = 0.96.
		float fTempVelX = (ComputeVelocity (Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
		float fNewVelocityX = m_vVelocity.x + fTempVelX;
		
		float fDistanceX = fNewVelocityX * Time.deltaTime;
		
		fNewVelocityX = m_vVelocity.x + fTempVelX;
		
		float fTempVelY = (ComputeVelocity (Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
		float fNewVelocityY = m_vVelocity.y + fTempVelY;
		
		float fDistanceY = fNewVelocityY * Time.deltaTime;
		
		fNewVelocityY = m_vVelocity.y + fTempVelY;
		
		// Before a hit the ball slows every frame: x speed by 0.991, spin by 0.9985, and y speed
		// by 0.99 while above 45. Because this is per frame, the slowdown rate depends on frame
		// rate.
		if(!m_bIsBallHit) {
			fNewVelocityX *= 0.991f;
			
			m_oCBRotate.Speed = new Vector3(m_oCBRotate.Speed.x*0.9985f, m_oCBRotate.Speed.y*0.9985f, m_oCBRotate.Speed.z*0.9985f);
			
			if(Mathf.Abs(fNewVelocityY)>45f) {
				fNewVelocityY *= 0.99f;
			}
		}
			
		m_vVelocity = new Vector2 (fNewVelocityX, fNewVelocityY);
		
		// SLOW_MOTION scales the distance moved but not the stored velocity; z is kept from the
		// transform.
		m_vPosition = new Vector3 ( m_vPosition.x + fDistanceX*DataCache.SLOW_MOTION, m_vPosition.y + fDistanceY*DataCache.SLOW_MOTION, transform.localPosition.z);
		
		
		transform.localPosition = m_vPosition;
		
	}
	
	
	
	/// <summary>
	/// A nonzero acceleration takes priority over drag. Drag pulls velocity toward zero without
	/// crossing it, so velocity 3 with drag 5 becomes 0. The clamp to plus or minus _fMax applies
	/// only when _fMax differs from MAX_VELOCITY.
	/// </summary>
	public float ComputeVelocity (float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax) {

		if (_fAcceleration != 0) {
			_fVelocity += _fAcceleration *  _oDeltaTime;
		}
		else if (_fDrag != 0) {
			float drag = _fDrag * _oDeltaTime;
			if(_fVelocity - drag > 0)
				_fVelocity -= drag;
			else if(_fVelocity + drag < 0)
				_fVelocity += drag;
			else
				_fVelocity = 0;
		}
		if((_fVelocity != 0) && (_fMax != MAX_VELOCITY)) {
			if(_fVelocity>_fMax) {
				_fVelocity = _fMax;
			}
			else if(_fVelocity<-_fMax) {
				_fVelocity = -_fMax;
			}
		}
		return _fVelocity;
	}

	
	/// <summary>
	/// Polls every 0.5 s until the ball is on screen, then makes it hittable and hands over to
	/// CheckIsOutOfBounds.
	/// </summary>
	IEnumerator CheckIsInBounds () {
		
		while(true) {
			if(IsOutOfBounds()==false ) {
				StartCoroutine ("CheckIsOutOfBounds");
				StopCoroutine ("CheckIsInBounds");
				m_bIsActive = true;
				yield break;
			}
			yield return new WaitForSeconds(.5f);
			
		}
	}


	/// <summary>
	/// Polls every 0.2 s. If the ball leaves the screen while still hittable, it reports a miss to
	/// the fail and combo bars; either way it then kills the ball.
	/// </summary>
	IEnumerator CheckIsOutOfBounds () {

		while(true) {
			
			if(IsOutOfBounds()==false) {
				yield return new WaitForSeconds(.2f);
				
			}
			else {
				if (m_bIsActive  ) {
					Singleton<Manager>.Instance.FailBar.Fail(transform, DEFS.FAIL.MISS);
					Singleton<Manager>.Instance.ComboBar.Fail ();
				}
				Kill();
				StopCoroutine ("CheckIsOutOfBounds");
				yield break;
			}
			
		}
	}
	
	/// <summary>
	/// No top bound is checked, so the ball can rise above the screen without being killed.
	/// </summary>
	private bool IsOutOfBounds () {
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



	/// <summary>
	/// Emits a particle about every 0.01 s, never more than once per frame, until m_bIsDead is set.
	/// The rage system replaces the ball particles while DataCache.ENABLE_RAGE is on.
	/// </summary>
	IEnumerator LaunchBallParticles () {
		
		while(true) {
			
			if(m_bIsDead) {
				yield break;
			}
		
			// Each particle is offset randomly in x and y from the ball's position.
			Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9() ,transform.localPosition.y + RandomClass.GetRandomFloat__9_9() , transform.localPosition.z);
			Color32 oColor =m_oManager.GetRandomColorBallParticles();

			if(!DataCache.ENABLE_RAGE) {
				
				m_oBallParticles.
					LaunchWithPositionAndColor(oTrasform, oColor,
			                           	oColor,
			                           	m_oColorWhite,
			                           	m_oColorWhite, 1);
			} else {
				m_oRageParticles.LaunchWithPosition(transform.localPosition, 1);
			}
			yield return new WaitForSeconds(.01f);
		}
		
	}


	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}

	
	/// <summary>
	/// Like Launch, skips the highlight in hard mode.
	/// </summary>
	public void HighlightOn()
	{
		if(DataCache.HARD_MODE_ON) {
			return;
		}
		m_oHighlightableObject.On();
		m_oHighlightableObject.ConstantOnImmediate();
	}
	
}
