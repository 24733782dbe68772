/*
 * Drives one pooled ball that the player kicks. Launch places it, often off screen, and a
 * coroutine polls until it is on screen before making it active. While active, the ball bounces on
 * a floor line and only then can Hit take it. Hit picks a new random velocity, fires effects and
 * score, freezes motion briefly and makes the ball inactive, so leaving the screen after that is
 * not a miss. An outside caller must call UpdateMotion each frame. The out-of-bounds coroutine
 * reports a miss only for a ball never hit, then calls Kill to return it to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class Clock : MonoBehaviour
{
	//Color	
	private Color32 m_oColorWhite = new Color32(255, 255, 255, 255);

	/// <summary>
	/// Added to the floor height in Setup; a negative value lets the ball sink a little into the
	/// floor before it bounces.
	/// </summary>
	public float m_fBallMarginY = -4;

	//Children
	public GameObject m_oClockChild;
	public GameObject m_oTickGreen;

	//Motion
	private bool m_bIsActive;
	private bool m_bIsDead;
	/// <summary>
	/// Sentinel limit; ComputeVelocity skips its clamp when the limit equals this value, which is
	/// what Setup gives both axes.
	/// </summary>
	private float MAX_VELOCITY = 10000;
	
	/// <summary>
	/// Height the ball bounces at, from Setup. Example: floor 0, collider center 0, height 20,
	/// margin -4 gives 0 + 0 + 10 - 4 = 6.
	/// </summary>
	private float m_fFoorPositionY;
	
	//BoxCollider
	public BoxCollider2D m_oBallBounds;
	
	//Vectors
	private Vector2 m_vDrag;
	/// <summary>
	/// m_vDrag is never assigned, so it stays zero. With zero x acceleration, horizontal speed only
	/// changes at bounces and hits.
	/// </summary>
	private Vector2 m_vMaxVelocity;
	private Color32 m_cColor;
	private float m_fMaxThrust;
	private Vector3 m_vPosition;
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	public int m_iRebounds;
	
	//Compenents
	public CBRotate m_oCBRotate;
	
	/// <summary>
	/// Cached in Launch; LaunchBallParticles reads it, so that coroutine needs a prior Launch.
	/// </summary>
	private Manager m_oManager;
	
	private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	private tk2dParticleSystemFloor m_oFloorForegroundParticles;
	private tk2dParticleSystemLite m_oBallParticles;
	private tk2dParticleSystem m_oRageParticles;
	
	//Bounds variables
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	private float m_fScreenBoundsBottom;
	
	//StopMotion
	private bool m_bStopMotionActive;
	/// <summary>
	/// Time counted up during the freeze that Hit starts; UpdateMotion does nothing until it
	/// reaches DEFS.STOP_MOTION_TIME.
	/// </summary>
	private float m_fCurrentStopMotionTime;
	
	//ShadowIndex
	private int m_iShadowIndex;

	//Highlightable
	protected HighlightableObject m_oHighlightableObject;
	
	private bool m_bIsTouchGroud;

	//Properties	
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
		set{
			m_bIsDead = value;
		}
	}
	
	private void Awake()
	{
		// -1 marks no shadow yet; the Kill call below passes this value to the shadow system on
		// fast devices.
		m_iShadowIndex = -1;
		
		m_oHighlightableObject = m_oClockChild.AddComponent<HighlightableObject>();
		
		Setup();
		
		// Pool objects begin dead and hidden until the CoinManager-style owner calls Launch.
		Kill();
	}
	
	public void Setup()
	{		
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0.0f, 0.0f);
		m_vAcceleration = new Vector2(0.0f, -200.0f);
		
		m_vPosition = transform.localPosition;

		// Uses this object's collider so the bottom edge, not the center, meets the floor, then
		// adds the margin.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBallBounds.center.y + m_oBallBounds.size.y * 0.5f + m_fBallMarginY;
	}
	
	#region Pool management
	
	public void Launch(Vector3 _vPosition, Vector2 _vVelocity)
	{
		m_oTickGreen.SetActive(false);
		
		m_bIsTouchGroud = false;
		
		// Manager references and screen bounds are read again on each launch, so they follow any
		// change made between launches.
		m_oManager = Manager.Instance;
							
		m_oFloorBackgroundParticles = Manager.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Manager.Instance.FloorForegroundParticles;		
		m_oBallParticles = Manager.Instance.BallParticles;
		m_oRageParticles = Manager.Instance.RageParticles;
		
		m_fScreenBoundsLeft = Manager.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Manager.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Manager.Instance.ScreenBoundsBottom;
		
		if(!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);
		}
		
		transform.localPosition = _vPosition;
		
		// Random spin on the visible child only; the root transform keeps no rotation, so the
		// physics position is not affected.
		m_oClockChild.transform.eulerAngles = new Vector3(RandomClass.GetRandomFloat0_360(), UnityEngine.Random.Range(45,135), UnityEngine.Random.Range(-15,15) );
		
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;
	
		gameObject.SetActive(true);
		m_bIsDead = false;
		
		m_oCBRotate.Play();
		
		m_bStopMotionActive = false;
		// Starting at the full stop-motion time with the flag off means no freeze until a hit.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		
		if(!DataCache.SLOW_DEVICE)
		{
			//Create shadow
			m_iShadowIndex = Manager.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6, 1.0f);
		}
		
		// The ball stays inactive, so it neither bounces nor takes hits, until this coroutine sees
		// it inside the screen.
		StartCoroutine("CheckIsInBounds");
	}
		
	private void ShowTickGreen()
	{
		m_oTickGreen.SetActive(true);
		
		m_oTickGreen.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		m_oTickGreen.GetComponent<OccluderObject>().Occluse();
		
		float fTimeAnimation = 0.3f;
		
		Go.defaultEaseType = GoEaseType.BackOut;	
		// Scales from zero to 0.9 with a back-out ease, then the callback settles it to 0.75. This
		// sets the global default ease type, not just this tween's.
		Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.9f, 0.9f, 0.9f), false), delegate
		        (AbstractGoTween c){

			fTimeAnimation = 0.2f;
			Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.75f, 0.75f, 0.75f), false), null));
		}));		
	}
	
	public void Hit()
	{
		if(!DataCache.ENABLE_HIT)
		{
			return;
		}
		
		//Check if game is currently ending
		if( Manager.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Manager.Instance.GameState == (int)DEFS.GAME_STATE.END)
		{
			return;
		}
		
		//Check if is not active
		if(!m_bIsActive)
		{
			return;
		}
		
		// Cleared at once, so a second Hit in the same flight returns early; the floor bounce and
		// the miss report also stop for this ball.
		m_bIsActive = false;
	
		if(DataCache.SHOW_TICK)
		{
			ShowTickGreen();
		}
		
		Manager.Instance.CoinManager.Launch(transform.localPosition);
		
		m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);
		
		//Send coin data to clock
		DEFS.TYPE_KICK eType = Manager.Instance.Player.Hit(transform.localPosition);

		DEFS.DIRECTION eDirection;
		
		switch (eType)
		{
		    // A KICK_D sends the ball across to the other side of the player: a ball left of the
		    // player goes right.
		    case DEFS.TYPE_KICK.KICK_D:
				{
					if(m_vPosition.x < Manager.Instance.Player.transform.localPosition.x)
					{
						m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());		
						eDirection = DEFS.DIRECTION.RIGHT;
					}
					else
					{
						m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());	
						eDirection = DEFS.DIRECTION.LEFT;
					}
				
				}
		    	break;
			
		    // Any other kick sends the ball away on its own side: a ball left of the player goes
		    // left.
		    default:
				{
				
					if(m_vPosition.x < Manager.Instance.Player.transform.localPosition.x )
					{
					
						m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
						eDirection = DEFS.DIRECTION.LEFT;

					}		
					else
					{
						m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
						eDirection = DEFS.DIRECTION.RIGHT;
					}
				}
				break;
		}
		
		// Stop-then-start restarts the out-of-bounds watch, so only one copy runs. String-based
		// StopCoroutine only affects coroutines started by name, which is why every start here
		// uses a string.
		StopCoroutine("CheckIsInBounds");
		
		StopCoroutine("CheckIsOutOfBounds");	
		StartCoroutine("CheckIsOutOfBounds");
						
		Manager.Instance.HitParticles.LaunchWithPositionAndColor(
		                                                         transform.position, 
																 new Color32(255,232,79,255),
																 new Color32(255,174,0,255),
																 new Color32(255,232,79,0),
																 new Color32(255,174,0,0),
																 0);
				
		//Launch ball particle system
		if(!m_bIsDead)
		{
			StartCoroutine("LaunchBallParticles");
		}
		
		Manager.Instance.FeedbackTextManager.Launch(transform.localPosition, eDirection);
	
		Manager.Instance.HitEffectManager.Launch( transform.localPosition, Manager.Instance.Player.SpritePlayerBody.FlipX, eType);
		
		Manager.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r, DEFS.COLOR_GREEN.g, DEFS.COLOR_GREEN.b, DEFS.COLOR_GREEN.a, 0.4f);
		
		Manager.Instance.AddScoreHit();
		
		// Starts the freeze; UpdateMotion adds Time.deltaTime until DEFS.STOP_MOTION_TIME passes,
		// then motion resumes with the velocity chosen above.
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0.0f;
		
		MasterAudio.PlaySound("SFX_Patada1");

		Manager.Instance.EffectSlowMoution.Launch(7.5f);
		
		// m_bIsTouchGroud is reset in Launch and set on any floor bounce, so this counts whether
		// the ball landed before this hit.
		if(!m_bIsTouchGroud)
		{
			DEFS_MISSIONS.HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND++;
		}
		else
		{
			DEFS_MISSIONS.HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND++;
		}
		
		DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
	}
	
	public void Kill()
	{
		m_bIsActive = false;
		m_bIsDead = true;
		
		HighlightOff();
		
		StopCoroutine("LaunchBallParticles");
		
		m_oCBRotate.Stop();
		
		gameObject.SetActive(false);
		
		if(!DataCache.SLOW_DEVICE)
		{
			Manager.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
	}	
		#endregion
	
	#region Motion
	
	public void UpdateMotion()
	{
		// During the freeze the ball neither moves nor bounces; the frame that reaches the limit
		// clears the flag and moves as normal.
		if(m_bStopMotionActive)
		{
			m_fCurrentStopMotionTime += Time.deltaTime;
		
			if(m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME)
			{
				return;
			}
			else
			{
				m_bStopMotionActive = false;
			}
		}
	
		if(m_bIsActive)
		{
			// Bounces only while active; a hit ball falls through the floor until the bounds check
			// removes it.
			if(m_vPosition.y < m_fFoorPositionY)
			{
				//Check if its a dumb bounce
				if(m_vVelocity.x == 0)
				{
					// A zero horizontal speed gets a random sign and a size from
					// GetRandomFloat20_40. A small nonzero speed is raised to 35 in magnitude, so
					// the ball never bounces in place. Example: -10 becomes -35.
					m_vVelocity = new Vector3( RandomClass.GetRandom0_1() == 0 ? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(), m_vVelocity.y, 0);
				}
				else if(m_vVelocity.x < 0 && m_vVelocity.x > -35)
				{
					m_vVelocity = new Vector3(-35, m_vVelocity.y, 0);
				}
				else if(m_vVelocity.x > 0 && m_vVelocity.x < 35)
				{
					m_vVelocity = new Vector3(35, m_vVelocity.y, 0);
				}
				
				//Mark it was touch ground
				m_bIsTouchGroud = true;
				
				//Make a effect
				m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
				// The ball snaps to the floor and its vertical speed is mirrored, then clamped to
				// ±DEFS.MAX_BALL_Y.
				m_vVelocity = new Vector2(m_vVelocity.x, -m_vVelocity.y);
				
				if(m_vVelocity.y < -DEFS.MAX_BALL_Y)
				{
					m_vVelocity = new Vector2(m_vVelocity.x, -DEFS.MAX_BALL_Y);
				}
				else if(m_vVelocity.y > DEFS.MAX_BALL_Y)
				{
					m_vVelocity = new Vector2(m_vVelocity.x, DEFS.MAX_BALL_Y);
				}
			
				//Launch particle system				
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition, 0);
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition, 0);
			}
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
		
		// DataCache.SLOW_MOTION scales the distance moved but not the velocity change, so slow
		// motion shortens each step without changing how speed builds up.
		m_vPosition = new Vector3(m_vPosition.x + oDeltaPositionX * DataCache.SLOW_MOTION, m_vPosition.y + oDeltaPositionY * DataCache.SLOW_MOTION, transform.localPosition.z);
		transform.localPosition = m_vPosition;	
	}
	
	/// <summary>
	/// Acceleration wins over drag. Drag pulls speed toward zero and stops at exactly zero instead
	/// of crossing it. The final clamp to ±_fMax runs only for a limit other than MAX_VELOCITY.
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

	#region Bounds management	
	/// <summary>
	/// Polls twice a second. On the first on-screen check, it hands over to the out-of-bounds watch
	/// and activates the ball.
	/// </summary>
	IEnumerator CheckIsInBounds() 
	{
	    while(true)
	    {	
			if(!IsOutOfBounds())
		    {
				StartCoroutine("CheckIsOutOfBounds");
				StopCoroutine("CheckIsInBounds");
			
				m_bIsActive = true;

				yield break;								
			}

	        yield return new WaitForSeconds(0.50f);
	    }
	}	
	
	/// <summary>
	/// Polls every 0.2 s. A ball still active when it leaves was never hit, so a miss and a combo
	/// break are reported before Kill.
	/// </summary>
	IEnumerator CheckIsOutOfBounds() 
	{
	    while(true)
	    {	
			if(!IsOutOfBounds())
		    {
		        yield return new WaitForSeconds(0.2f);			
			}
			else
			{
				//Fail sucessfull
				if(m_bIsActive)
				{
					Manager.Instance.FailBar.Fail(transform, DEFS.FAIL.MISS);
					Manager.Instance.ComboBar.Fail();
				}
				
				Kill();
				
			    StopCoroutine("CheckIsOutOfBounds");
				
		        yield break;
			}
	    }
	}
	
	/// <summary>
	/// There is no top edge, so a ball kicked above the screen stays alive and can fall back.
	/// </summary>
	bool IsOutOfBounds()
	{		
		//Left		
		if(transform.localPosition.x < m_fScreenBoundsLeft)	
		{
			return true;
		}
		
		//Right
		if(transform.localPosition.x > m_fScreenBoundsRight)
		{
			return true;
		}
		
		//Bottom
		if(transform.localPosition.y < m_fScreenBoundsBottom)
		{
			return true;
		}
		
		return false;
	}
	
	#endregion
	
	#region Ball Particles
	
	/// <summary>
	/// Emits a trail at the ball each wait, moved by GetRandomFloat__9_9 on x and y, or rage
	/// particles at the exact position when rage is on. It stops once m_bIsDead is set, and Kill
	/// also stops it by name.
	/// </summary>
	IEnumerator LaunchBallParticles()
	{
		while(true)
		{
			if(m_bIsDead)
			{
				yield break;
			}
			
			Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);			
			Color32 oColor = m_oManager.GetRandomColorBallParticles();
			
			if(!DataCache.ENABLE_RAGE)
			{
				m_oBallParticles.LaunchWithPositionAndColor(
				                                            oTrasform, 
					                                        oColor,
						                                    oColor,
						                                    m_oColorWhite,
							                                m_oColorWhite,
										                   1);	 
			}
			else
			{
				m_oRageParticles.LaunchWithPosition(transform.localPosition, 1);
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	#endregion
			
	#region Highlightable	
	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}
	
	/// <summary>
	/// Has no effect in hard mode, matching the yellow highlight that Launch skips there.
	/// </summary>
	public void HighlightOn()
	{
		if(!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.On();
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}		
	#endregion	
}
