/*
 * Drives one kickable banana: Launch places it with a start velocity, UpdateMotion applies gravity
 * and bounces it off a floor line, and Hit turns a player kick into a new random velocity plus
 * score, sound and effects. Two coroutines started by name share the IsActive flag:
 * CheckIsInBounds waits until the banana is on screen and only then makes it hittable, and
 * CheckIsOutOfBounds kills it once it passes the left, right or bottom edge, reporting a miss only
 * if it was still unhit. Awake ends with Kill, so a banana stays hidden until Launch. The class
 * has no Update of its own, so it moves only when its owner calls UpdateMotion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Banana : MonoBehaviour
{	
	/// <summary>
	/// Added to the floor line in Setup, so the default of -4 lowers the bounce height by four
	/// units.
	/// </summary>
	public float m_fBallMarginY = -4;
	
	/// <summary>
	/// Both a cap and a sentinel: ComputeVelocity skips clamping whenever the max equals this
	/// value, and Setup passes exactly this value on both axes.
	/// </summary>
	private float MAX_VELOCITY = 10000.0f;

	public GameObject m_oBananaChild;
	public GameObject m_oTickGreen;

	private bool m_bIsActive;
	private bool m_bIsDead;
	/// <summary>
	/// Gates the floor dust in UpdateMotion: a landing launches floor particles only while this is
	/// false, then sets it. Launch sets it and Kill clears it.
	/// </summary>
	public bool m_bInColdown = true;

	/// <summary>
	/// Height below which an active, unhit banana bounces; computed once in Setup from the
	/// Manager's floor and the collider.
	/// </summary>
	private float m_fFoorPositionY;
	public BoxCollider2D m_oBallBounds;
	/// <summary>
	/// Assigned nowhere in this class, so it stays (0,0) and ComputeVelocity applies no drag.
	/// </summary>
	private Vector2 m_vDrag;
	private Vector2 m_vMaxVelocity;
	private Color32 m_cColor;
	private float m_fMaxThrust;
	/// <summary>
	/// The position UpdateMotion integrates; it is copied to transform.localPosition at the end of
	/// each call.
	/// </summary>
	private Vector3 m_vPosition;

	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration	;
	
	public System.Int32 m_iRebounds;
	/// <summary>
	/// Once set, floor bounces are skipped, so a kicked banana falls through the floor line and
	/// leaves through the bottom bound.
	/// </summary>
	public bool m_bIsHit;
	private Vector3 m_vInitialSpeed;
	
	public CBRotate m_oCBRotate;

	private Manager m_oManager;
	
	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;
	private tk2dParticleSystemLite m_oBallParticles;
	private tk2dParticleSystem m_oRageParticles;
	private Color32 m_oColorWhite = new Color32(255, 255, 255, 255);

	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	private float m_fScreenBoundsBottom;
	
	private bool m_bStopMotionActive;
	/// <summary>
	/// Seconds elapsed since the last kick; UpdateMotion freezes the banana until this reaches
	/// DEFS.STOP_MOTION_TIME.
	/// </summary>
	private float m_fCurrentStopMotionTime;
	
	/// <summary>
	/// -1 until the ShadowSystem hands out a slot in Launch; Kill passes it back.
	/// </summary>
	private System.Int32 m_iShadowIndex;
	protected HighlightableObject m_oHighlightableObject;

	/// <summary>
	/// Set on any floor bounce and reset by Launch; Hit uses it to choose which mission counter to
	/// raise.
	/// </summary>
	private bool m_bIsTouchGroud;
	
	public bool IsActive
	{
		get
		{
			return m_bIsActive;
		}
		
		set
		{
			m_bIsActive = value;
		}
	}
	
	public bool IsDead
	{
		get
		{
			return m_bIsDead;
		}
		
		set
		{
			m_bIsDead = value;
		}
	}

	private void Awake()
	{
		m_iShadowIndex = -1;
		
		m_oHighlightableObject = m_oBananaChild.AddComponent<HighlightableObject>();
		
		// Setup reads the Manager's floor height, so the Manager singleton must already exist when
		// Awake runs.
		Setup();
		Kill();
	}

	public void Setup()
	{
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0.0f, 0.0f);
		m_vAcceleration = new Vector2(0.0f, -200.0f);
		m_vPosition = transform.localPosition;

		// Example: floor at 0, collider center 0 and height 20 give 0 + 0 + 10 - 4 = 6.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBallBounds.center.y + (m_oBallBounds.size.y) * 0.5f + m_fBallMarginY;
		// Captured once so Launch and Hit can restore the spin that floor bounces damp.
		m_vInitialSpeed = m_oCBRotate.Speed;
	}

	public void Launch(Vector3 _vPosition, Vector2 _vVelocity)
	{
		m_bIsTouchGroud = false;

		m_oTickGreen.SetActive(false);
		
		m_oManager = Singleton<Manager>.Instance;

		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
		m_oRageParticles = Singleton<Manager>.Instance.RageParticles;
		
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
		
		if(!DataCache.HARD_MODE_ON)
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);

		transform.localPosition = _vPosition;
		m_oBananaChild.transform.rotation = Random.rotation;
		
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;
		
		gameObject.SetActive(true);

		m_bIsDead = false;
		
		m_oCBRotate.Play();
		m_oCBRotate.Speed	= m_vInitialSpeed;
		
		m_bStopMotionActive = false;
		// The freeze is off and the timer already at its limit, so a new launch starts moving at
		// once.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		
		if(!DataCache.SLOW_DEVICE)
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6.0f, 1.0f);
		
		// IsActive stays false until this coroutine sees the banana inside the bounds, so Hit
		// ignores kicks before then.
		StartCoroutine("CheckIsInBounds");

		m_bInColdown = true;
		
		m_bIsHit = false;
	}

	void ShowTickGreen()
	{
		m_oTickGreen.SetActive(true);
		m_oTickGreen.transform.localScale = new Vector3(0,0,1);
		
        m_oTickGreen.GetComponent<OccluderObject> ().Occluse ();
		
		float fTimeAnimation = 0.3f;
		// Pops the tick from scale 0 to 0.9 over 0.3 seconds, then the completion callback settles
		// it to 0.75 over 0.2 seconds.
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.9f,0.9f,0.9f), false),
			(delegate(AbstractGoTween c){
				fTimeAnimation = 0.2f;
				Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.75f,0.75f,0.75f), false), null));
				}
			)));		
	}	
	
	public void Hit()
	{
		if( !DataCache.ENABLE_HIT )
			return;
		
		// Kicks are ignored while the game is paused or over and before the banana has entered the
		// screen.
		if(Manager.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Manager.Instance.GameState == (int)DEFS.GAME_STATE.END)
			return;
		
		// Hit clears IsActive below, so this also rejects a second kick on the same banana.
		if( !IsActive )
			return;
		
		if(DataCache.TUTORIAL_ENABLED)
			Singleton<Manager>.Instance.BallManager.KillHandTutorial(DEFS.BALL_TUTORIAL.BANANA);
			
		IsActive = false;
		m_bIsHit = true;
		m_oCBRotate.Speed = m_vInitialSpeed;
		
		if(DataCache.SHOW_TICK)
			ShowTickGreen();
		
		Singleton<Manager>.Instance.CoinManager.Launch(transform.localPosition);
		
		m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);

		DEFS.TYPE_KICK hit = Manager.Instance.Player.Hit(this.transform.localPosition);
		DEFS.DIRECTION direction;
		// A KICK_D sends the banana toward the player's side, crossing over; every other kick type
		// sends it further out on the side it is already on.
		switch(hit)
		{
			case DEFS.TYPE_KICK.KICK_D:
			{
				if( m_vPosition.x < Manager.Instance.Player.transform.localPosition.x )
				{
						m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
										
					direction = DEFS.DIRECTION.RIGHT;
				}else{
					m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
					direction = DEFS.DIRECTION.LEFT;
				}
				break;
			}
			default:
			{
				if( m_vPosition.x < Manager.Instance.Player.transform.localPosition.x )
				{
						m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
					
					direction = DEFS.DIRECTION.LEFT;
				}else{
					m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
					direction = DEFS.DIRECTION.RIGHT;
				}
				break;
			}	
		}
			
		// Stopping both before restarting leaves exactly one out-of-bounds check running whichever
		// phase the banana was in.
		StopCoroutine("CheckIsInBounds");
		StopCoroutine("CheckIsOutOfBounds");
		StartCoroutine("CheckIsOutOfBounds");
		
		// SEND PARTICLES
		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position,
															new Color32(255, 232, 79, 255), 
															new Color32(255, 174, 0, 255), 
															new Color32(255, 232, 79, 0), 
															new Color32(255, 174, 0, 0),0);
		
		if(!m_bIsDead)
			StartCoroutine("LaunchBallParticles");
		
		Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, direction);
		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX,hit);
		Singleton<Manager>.Instance.CornerFXManager.Launch ( DEFS.COLOR_GREEN.r,
	                                                         DEFS.COLOR_GREEN.g,
	                                                         DEFS.COLOR_GREEN.b,
	                                                         DEFS.COLOR_GREEN.a, 0.4f);
		
		Singleton<Manager>.Instance.AddScoreHit();
		
		// Freezes motion for DEFS.STOP_MOTION_TIME; the new velocity is applied only when
		// UpdateMotion resumes.
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0.0f;
		
		MasterAudio.PlaySound("SFX_Patada1");
		

		if(!m_bIsTouchGroud)
			DEFS_MISSIONS.HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND++;
		else
			DEFS_MISSIONS.HIT_BALLS_BANANA_AFTER_TOUCH_GROUND++;
			
		DEFS_MISSIONS.HIT_BALLS_IN_GAME++;

	}

	public void Kill()
	{
		IsActive = false;
		
		m_bIsDead = true;
		
		m_bInColdown = false;
		
		HighlightOff();
		
		StopCoroutine("LaunchBallParticles");
		
		m_oCBRotate.Stop();
		
		gameObject.SetActive(false);
		
		if(!DataCache.SLOW_DEVICE)
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
	}

	public void UpdateMotion()
	{
		// While the freeze runs, the method returns before any bounce or integration, so position
		// and velocity stay untouched.
		if(m_bStopMotionActive)
		{
			m_fCurrentStopMotionTime += Time.deltaTime;
			if( m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME )
				return;
			m_bStopMotionActive = false;
		}
		
		if(IsActive && m_vPosition.y < m_fFoorPositionY && !m_bIsHit)
		{			
			// The bounce damps before reflecting: vy = -300 becomes -75 here and then +75 after
			// the sign flip below.
			m_vVelocity = new Vector2(m_vVelocity.x * 0.45f, m_vVelocity.y * 0.25f);
			m_oCBRotate.Speed = new Vector3(m_oCBRotate.Speed.x * 0.45f, m_oCBRotate.Speed.y * 0.25f, m_oCBRotate.Speed.z * 0.35f);
			
			float zRotation = m_oBananaChild.transform.rotation.eulerAngles.z;
			float yRotation = m_oBananaChild.transform.rotation.eulerAngles.y;
			float velocityAbsolute = Mathf.Abs(m_vVelocity.x);

			// A Y angle between 90 and 270 means the child is turned round, so each Z band below
			// picks the mirrored horizontal side of the else branch.
			if( yRotation > 90 && yRotation < 270 )
			{
				// In these Z bands only the sign of vx is set, never its size, so a tilted landing
				// picks the side but keeps the damped speed; Z angles between the bands keep vx and
				// only reverse vy, as in the front-facing branch.
				if(zRotation > 20.0f && zRotation < 70.0f)
					m_vVelocity =  new Vector2(-velocityAbsolute, -m_vVelocity.y);
				else
					if(zRotation > 290.0f && zRotation < 340.0f)
						m_vVelocity =  new Vector2(velocityAbsolute, -m_vVelocity.y);
				else
					if(zRotation > 110.0f && zRotation < 160.0f)
						m_vVelocity =  new Vector2(velocityAbsolute, -m_vVelocity.y);
				else
					if(zRotation > 200.0f && zRotation < 250.0f)
						m_vVelocity =  new Vector2(-velocityAbsolute, -m_vVelocity.y);
				else
					m_vVelocity =  new Vector2(m_vVelocity.x, -m_vVelocity.y);
					
			}else{	
					if(zRotation > 20.0f && zRotation < 70.0f)
						m_vVelocity =  new Vector2(velocityAbsolute, -m_vVelocity.y);
					else
						if(zRotation > 290.0f && zRotation < 340.0f)
							m_vVelocity =  new Vector2(-velocityAbsolute, -m_vVelocity.y);
					else
						if(zRotation > 110.0f && zRotation < 160.0f)
							m_vVelocity =  new Vector2(-velocityAbsolute, -m_vVelocity.y);
					else
						if(zRotation > 200.0f && zRotation < 250.0f)
							m_vVelocity =  new Vector2(velocityAbsolute, -m_vVelocity.y);
					else
						m_vVelocity =  new Vector2(m_vVelocity.x, -m_vVelocity.y);
			}
			
			// Keeps the reflected vertical speed within plus or minus DEFS.MAX_BALL_Y.
			if(m_vVelocity.y < -DEFS.MAX_BALL_Y)
				m_vVelocity = new Vector2(m_vVelocity.x, -DEFS.MAX_BALL_Y);
			else if(m_vVelocity.y > DEFS.MAX_BALL_Y)
					m_vVelocity = new Vector2(m_vVelocity.x, DEFS.MAX_BALL_Y);
			
			m_bIsTouchGroud = true;		
			
			// Snapping back to the floor line stops the banana staying below it and bouncing again
			// next frame.
			m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
			
			// Launch sets the cooldown flag, so dust appears only after something clears it.
			if(!m_bInColdown)
			{
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition,0);
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition,0);
				m_bInColdown = true;
			}
		}
		
		// Only half of ComputeVelocity's change is kept. With gravity -200 and a frame of 0.02
		// seconds, vy = 10 gives 10 - 4 = 6, a delta of -2, and a stored vy of 8, so gravity acts
		// at -100 per second.
		float velocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;

		float newVelocityX = m_vVelocity.x + velocityDelta;
		// positionDeltaX is taken from the velocity after the half step, while the stored velocity
		// gets the same value, so position and velocity stay in step.
		float positionDeltaX = newVelocityX * Time.deltaTime;

		
		newVelocityX = m_vVelocity.x + velocityDelta;
		velocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
		float newVelocityY = m_vVelocity.y + velocityDelta;
		float positionDeltaY = newVelocityY * Time.deltaTime;

		newVelocityY = m_vVelocity.y + velocityDelta;

		m_vVelocity = new Vector2(newVelocityX, newVelocityY);
		// DataCache.SLOW_MOTION scales only the distance moved, not the stored velocity.
		m_vPosition =  new Vector3(m_vPosition.x + positionDeltaX * DataCache.SLOW_MOTION, m_vPosition.y + positionDeltaY * DataCache.SLOW_MOTION, transform.localPosition.z);
		
		transform.localPosition = m_vPosition;
		return;
	}
	
	/// <summary>
	/// Acceleration, when non-zero, takes precedence and drag is ignored. Drag pulls velocity
	/// toward zero without crossing it, and clamping happens only for a max other than
	/// MAX_VELOCITY.
	/// </summary>
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		if(_fAcceleration != 0.0f)
		{
			_fVelocity += _fAcceleration * _oDeltaTime;
		}else{
			if(_fDrag != 0.0f)
			{
				float fDragValue = _fDrag * _oDeltaTime;
				// Example: velocity 3 with drag step 5 gives 3 - 5 < 0 and 3 + 5 > 0, so the
				// velocity is set to 0 rather than flipping sign.
				if(_fVelocity - fDragValue > 0.0f)
					_fVelocity -= fDragValue;
				else
					if(_fVelocity + fDragValue < 0.0f)
						_fVelocity += fDragValue;
					else
						_fVelocity = 0.0f;
			}
		}
		
		if(_fVelocity != 0.0f && _fMax != MAX_VELOCITY)
		{
			if(_fVelocity > _fMax)
				_fVelocity = _fMax;
			else
				if(_fVelocity < -_fMax)
					_fVelocity = -_fMax;
		}
		
		return _fVelocity;
	}
	
	/// <summary>
	/// Polls every 0.5 seconds. The first on-screen check hands over to CheckIsOutOfBounds and
	/// makes the banana hittable.
	/// </summary>
	IEnumerator CheckIsInBounds()
	{	
		while(true)
		{
			if(!IsOutOfBounds())
			{
				StartCoroutine("CheckIsOutOfBounds");
				StopCoroutine("CheckIsInBounds");
				IsActive = true;

				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Polls every 0.2 seconds. On leaving, a miss counts only if the banana was still active,
	/// meaning never kicked; a kicked banana is just removed.
	/// </summary>
	IEnumerator CheckIsOutOfBounds()
	{
		while(true)
		{
			if(!IsOutOfBounds())
			{
				yield return new WaitForSeconds(0.2f);
			}else{
				if(IsActive == true)
				{
					// SHOW GAMEOVER !!!
					Manager.Instance.FailBar.Fail(this.transform, DEFS.FAIL.MISS);
					Singleton<Manager>.Instance.ComboBar.Fail();
				}
				// Kill deactivates the GameObject, and Unity stops a MonoBehaviour's coroutines
				// when its object is deactivated.
				Kill();
				StopCoroutine("CheckIsOutOfBounds");
				yield break;
			}
		}
	}
	
	/// <summary>
	/// There is no top bound, so a banana kicked above the screen stays alive until it falls out
	/// through a side or the bottom.
	/// </summary>
	private bool IsOutOfBounds()
	{
		if(transform.localPosition.x < m_fScreenBoundsLeft){
			return true;
		}else{
				if(transform.localPosition.x > m_fScreenBoundsRight){
					return true;
				}else{
					if(transform.localPosition.y < m_fScreenBoundsBottom){
						return true;
					}
				}
			}
		
		return false;
	}

	/// <summary>
	/// Spawns one particle every 0.01 seconds near the banana, jittered on X and Y, until Kill
	/// marks it dead.
	/// </summary>
	IEnumerator LaunchBallParticles()
	{
		while(true)
		{
			if(IsDead == true)
				yield break;
			
			Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);
			Color32 oColor = m_oManager.GetRandomColorBallParticles();
			
			// In rage mode the rage system replaces the coloured ball particles and spawns at the
			// exact position without jitter.
			if(!DataCache.ENABLE_RAGE)
			{
				m_oBallParticles.LaunchWithPositionAndColor(oTrasform  ,  oColor, oColor, m_oColorWhite,m_oColorWhite, 1);
			}else{
				m_oRageParticles.LaunchWithPosition(transform.localPosition, 1);
			}
				
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate(); 
	}
	
	/// <summary>
	/// Does nothing in hard mode, matching Launch, which skips the yellow highlight there.
	/// </summary>
	public void HighlightOn()
	{
		if(!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.On(); 
			m_oHighlightableObject.ConstantOnImmediate(); 
		}
	}
}
