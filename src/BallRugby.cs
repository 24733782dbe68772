/*
 * Drives one pooled rugby ball through its life: Awake prepares it and leaves it inactive, and
 * Launch places it with a starting velocity. CheckIsInBounds then waits until the ball is on
 * screen before it can be hit, and CheckIsOutOfBounds later kills it when it leaves, reporting a
 * miss if it was never hit. UpdateMotion is public and has no Update of its own here, so something
 * else must call it each frame; it applies gravity, the hit-stop pause and floor bounces. Hit
 * turns a kick into a new velocity and fires the score, effects and mission counters.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class BallRugby : MonoBehaviour
{
		public GameObject								m_oBallRugbyChild;
		public GameObject								m_oTickGreen;
		private bool									m_bIsActive;
		public	bool									IsActive { get { return m_bIsActive; } set { m_bIsActive = value; } }
		private bool									m_bIsDead;
		public	bool									IsDead { get { return m_bIsDead; } set { m_bIsDead = value; } }
		/// <summary>
		/// Height where the ball's lowest point meets the floor, computed once in Setup and used
		/// for bounces and the shadow.
		/// </summary>
		private float									m_fFoorPositionY;
		public	BoxCollider2D							m_oBallRugbyBounds;
	
		private Vector2									m_vDrag						= new Vector2(0.0f, 0.0f);
		private Vector2									m_vMaxVelocity;
		/// <summary>
		/// Acts as a "no limit" marker: ComputeVelocity skips clamping when the max equals it, and
		/// Setup uses it for both axes, so UpdateMotion never clamps through that path.
		/// </summary>
		private float									MAX_VELOCITY				= 10000;
		
		private Color32									m_cColor;
		private float									m_fMaxThrust;
		private Vector3									m_vPosition;
		public 	Vector2									m_vVelocity;
		/// <summary>
		/// Rebound velocity fixed at the first floor contact of each life; Kill clears
		/// m_bVelocityChangeIsDefined so the next life recomputes it.
		/// </summary>
		private Vector2									m_vVelocityChange			= new Vector2(0.0f, 0.0f);
		public 	Vector2									m_vAcceleration;
		public 	int										m_iRebounds;
		private bool									m_bVelocityChangeIsDefined;
		public	CBRotate								m_oCBRotate;
		public 	float									m_fBallRugbyMarginY			= -4.0f;
		
		private Manager									m_oManager;
		
		private tk2dParticleSystemFloor					m_oFloorBackgroundParticles;
		private tk2dParticleSystemFloor					m_oFloorForegroundParticles;
		private tk2dParticleSystemLite					m_oBallParticles;
		private tk2dParticleSystem						m_oRageParticles;
		
		private float									m_fScreenBoundsLeft;
		private float									m_fScreenBoundsRight;
		private float									m_fScreenBoundsBottom;
		
		/// <summary>
		/// Hit-stop state: after a hit, UpdateMotion freezes the ball until
		/// m_fCurrentStopMotionTime reaches DEFS.STOP_MOTION_TIME.
		/// </summary>
		private bool									m_bStopMotionActive;
		private float									m_fCurrentStopMotionTime;
		
		private Color32									m_oColorWhite				= new Color32(255, 255, 255, 255);
		
		/// <summary>
		/// Stays -1 until the shadow system hands out a slot in Launch.
		/// </summary>
		private int										m_iShadowIndex;
		
		protected HighlightableObject 					m_oHighlightableObject;
		
		/// <summary>
		/// Set on any floor bounce; Hit uses it to choose which mission counter to increase.
		/// </summary>
		private bool									m_bIsTouchGroud 			= false;
		
		/// <summary>
		/// While true, floor bounces skip the rotation-based sideways choice; ChangeRebound clears
		/// it 0.2 s after it is set.
		/// </summary>
		private bool									m_bTineReboundNormal		= false;
	
		void Awake()
		{
				m_iShadowIndex = - 1;				
				m_oHighlightableObject = m_oBallRugbyChild.AddComponent<HighlightableObject>();
				Setup();
				// Ends Awake with the object deactivated so it waits in the pool until Launch.
				Kill();
		}

		public void Setup()
		{
				m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
				m_vVelocity = new Vector2(0.0f, 0.0f);
				m_vAcceleration = new Vector2(0, -200.0f);
				
				m_vPosition = transform.localPosition;
		
				// Example: floor -300, collider center y 0, height 40, margin -4 gives -300 + 0 +
				// 20 - 4 = -284.
				m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBallRugbyBounds.center.y + (m_oBallRugbyBounds.size.y * 0.5f) + m_fBallRugbyMarginY;
		}
	
		public void Launch(Vector3 _vPosition, Vector2 _vVelocity)
		{
				m_bIsTouchGroud 	= false;
				m_bTineReboundNormal = false;
				
				m_oTickGreen.SetActive(false);
				
				// Manager references are fetched again on every launch rather than in Awake.
				m_oManager = Singleton<Manager>.Instance;

				m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
				m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
				m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
				m_oRageParticles = Singleton<Manager>.Instance.RageParticles;
				m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
				m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
				m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
				
				if(DataCache.HARD_MODE_ON == false)
				{
						m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_YELLOW);
				}
			
				transform.localPosition = _vPosition;
		
				// The random child rotation later decides which way the ball kicks sideways on a
				// floor bounce.
				m_oBallRugbyChild.transform.rotation = Random.rotation;
		
				m_vPosition	= _vPosition;
				m_vVelocity	= _vVelocity;
				gameObject.SetActive(true);
		
				m_bIsDead 	= false;

				m_oCBRotate.Play();

				m_bStopMotionActive = false;
				// Setting the timer to its limit means no leftover hit-stop can pause the new
				// flight.
				m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
				
				if(!DataCache.SLOW_DEVICE)
				{
						m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, -6.0f, 1.0f);	
				}
				
				// The ball stays inactive and unhittable until this coroutine sees it inside the
				// screen bounds.
				StartCoroutine("CheckIsInBounds");			
		}
		
		private void ShowTickGreen()
		{
				m_oTickGreen.SetActive(true);
				m_oTickGreen.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
				
				m_oTickGreen.GetComponent<OccluderObject>().Occluse();
			
				float fTimeAnimation = 0.3f;
		
				// This sets the tween library's default ease, so it also applies to any later
				// tweens that rely on the default.
				Go.defaultEaseType = GoEaseType.BackOut;

				// Pops the tick from scale 0 to 0.9 over 0.3 s, then settles to 0.75 over 0.2 s
				// when the first tween completes.
				Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.9f, 0.9f, 0.9f), false), delegate(AbstractGoTween c)
				{
						fTimeAnimation = 0.2f;

						Go.addTween(new GoTween(m_oTickGreen.transform, fTimeAnimation, new GoTweenConfig().scale(new Vector3(0.75f, 0.75f, 0.75f), false)));
				}));
		}
		
		public void Hit()
		{
				if(!DataCache.ENABLE_HIT)
				{
						return ;
				}
				
				if(Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
				{
						return ;
				}
				
				if(!m_bIsActive)
				{
						return ;
				}
			
				if(DataCache.TUTORIAL_ENABLED)
				{
						Singleton<Manager>.Instance.BallManager.KillHandTutorial(DEFS.BALL_TUTORIAL.BALL_RUGBY);
				}

				// Clearing the active flag first blocks a second hit and means the coming exit off
				// screen is not counted as a miss.
				m_bIsActive = false;
			
				if(DataCache.SHOW_TICK)
				{
						ShowTickGreen();
				}
			
				Singleton<Manager>.Instance.CoinManager.Launch(transform.localPosition);
		
				m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_GREEN);
		
				DEFS.TYPE_KICK tkKick;
				DEFS.DIRECTION dPlayerDirection;
				
				tkKick = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
				
				// KICK_D sends the ball across to the player's other side, while any other kick
				// keeps it moving away on the side it is on. Example: ball left of the player with
				// KICK_D gets a positive x velocity (RIGHT); with another kick it gets a negative
				// one (LEFT).
				switch(tkKick)
				{
				case DEFS.TYPE_KICK.KICK_D: 
						if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
						{
								m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());	
								dPlayerDirection = DEFS.DIRECTION.RIGHT;
						}
						else
						{
								m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());	
								dPlayerDirection = DEFS.DIRECTION.LEFT;
						}
						break ;
				default:
						if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
						{
								m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());	
								dPlayerDirection = DEFS.DIRECTION.LEFT;
						}
						else
						{
								m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(), RandomClass.GetRandomFloatBallVelocityY());
								dPlayerDirection = DEFS.DIRECTION.RIGHT;
						}
						break ;
				}

				// Swaps the watchers: the enter check is dropped and the exit check restarted, so
				// only one exit check runs.
				StopCoroutine("CheckIsInBounds");

				StopCoroutine("CheckIsOutOfBounds");
				StartCoroutine("CheckIsOutOfBounds");

				Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position, new Color32(255, 232, 79, 255), new Color32(255, 174, 0, 255), new Color32(255, 232, 79, 0), new Color32(255, 174, 0, 0), 0);

				if(!m_bIsDead)
				{
						StartCoroutine("LaunchBallParticles");
				}
				
				Singleton<Manager>.Instance.FeedbackTextManager.Launch(transform.localPosition, dPlayerDirection);
		
				Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition, Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX, tkKick);

				Singleton<Manager>.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r,DEFS.COLOR_GREEN.g,DEFS.COLOR_GREEN.b,DEFS.COLOR_GREEN.a, 0.4f);

				Singleton<Manager>.Instance.AddScoreHit();
		
				// Starts the hit-stop pause that UpdateMotion counts down.
				m_bStopMotionActive = true;
				m_fCurrentStopMotionTime = 0;

				MasterAudio.PlaySound("SFX_Patada1");

				if(!m_bIsTouchGroud)
				{
						DEFS_MISSIONS.HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND++;
				}
				else
				{
						DEFS_MISSIONS.HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND++;
				}

				DEFS_MISSIONS.HIT_BALLS_IN_GAME++;
		}
	
		/// <summary>
		/// Deactivating the GameObject also ends every coroutine running on this component,
		/// including the bounds checks.
		/// </summary>
		public void Kill()
		{
				m_bIsActive 				= false;
				m_bIsDead 					= true;
				// Reset so the next life recomputes its rebound velocity at its first bounce.
				m_bVelocityChangeIsDefined 	= false;
		
				HighlightOff();

				StopCoroutine("LaunchBallParticles");
				
				m_oCBRotate.Stop();
		
				gameObject.SetActive(false);
				
				if(DataCache.SLOW_DEVICE == false)
				{
						Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
				}
		}
	
		/// <summary>
		/// Called by Invoke from UpdateMotion to allow the rotation-based rebound again.
		/// </summary>
		private void ChangeRebound()
		{
				m_bTineReboundNormal		= false;	
		}
		
		public void UpdateMotion()
		{
				// Time still accumulates during the pause; motion resumes on the first frame the
				// total reaches the limit.
				if(m_bStopMotionActive == true)
				{
						m_fCurrentStopMotionTime += Time.deltaTime;
				
						if(m_fCurrentStopMotionTime < DEFS.STOP_MOTION_TIME)
						{
								return ;
						}
						else
						{
								m_bStopMotionActive = false;
						}
				}
		
				// Only active balls bounce; a hit ball is inactive, so it passes through the floor
				// and leaves by the bottom bound.
				if(m_bIsActive && m_vPosition.y < m_fFoorPositionY)
				{
						if(m_vVelocity.x == 0)
						{
								// A ball with no sideways speed gets a random horizontal speed of
								// roughly 25 to 35, picking left or right at random.
								m_vVelocity = new Vector3((RandomClass.GetRandom0_1() == 0) ? Random.Range(-25, -35) : Random.Range(25, 35), m_vVelocity.y);
						}
						
						if(!m_bVelocityChangeIsDefined)
						{			
								// Example: velocity (100, -400) gives a rebound of (140, -300); it
								// is kept for later bounces of this life.
								m_vVelocityChange = new Vector2(m_vVelocity.x * 1.4f, m_vVelocity.y * 0.75f);
								m_bVelocityChangeIsDefined = true;
						}

						if(!m_bTineReboundNormal)
						{
								m_bTineReboundNormal		= true;
								
								Invoke("ChangeRebound", 0.2f);
								
								float fZRotation 	= m_oBallRugbyChild.transform.rotation.eulerAngles.z;
								float fYRotation 	= m_oBallRugbyChild.transform.rotation.eulerAngles.y;
						
								float fAbsVelocity	= Mathf.Abs(m_vVelocityChange.x);
								
								// A y rotation between 90 and 270 means the ball is turned around,
								// so the left and right choices are mirrored. Z angles of 20-70
								// and 200-250 go one way, 290-340 and 110-160 the other; any other
								// angle leaves the current velocity as it is.
								if(fYRotation > 90 && fYRotation < 270)
								{
										if(fZRotation > 20 && fZRotation < 70)
										{
												m_vVelocity 			= new Vector2(-fAbsVelocity, m_vVelocityChange.y);
										}
										else if(fZRotation > 290 && fZRotation < 340)
										{
												m_vVelocity 			= new Vector2(fAbsVelocity, m_vVelocityChange.y);
										}
										else if(fZRotation > 110 && fZRotation < 160)
										{
												m_vVelocity 			= new Vector2(fAbsVelocity, m_vVelocityChange.y);
										}
										else if(fZRotation > 200 && fZRotation < 250)
										{
												m_vVelocity 			= new Vector2(-fAbsVelocity, m_vVelocityChange.y);
										}
								}
								else
								{
										if(fZRotation > 20 && fZRotation < 70)
										{
												m_vVelocity 			= new Vector2(fAbsVelocity, m_vVelocityChange.y);
										}
										else if(fZRotation > 290 && fZRotation < 340)
										{
												m_vVelocity 			= new Vector2(-fAbsVelocity, m_vVelocityChange.y);
										}
										else if(fZRotation > 110 && fZRotation < 160)
										{
												m_vVelocity 			= new Vector2(-fAbsVelocity, m_vVelocityChange.y);
										}
										else if(fZRotation > 200 && fZRotation < 250)
										{
												m_vVelocity 			= new Vector2(fAbsVelocity, m_vVelocityChange.y);
										}
								}
						}
			
						// Example: y rotation 0, z 45 and rebound (140, -300) give (140, -300)
						// above, and flipping y here yields (140, 300), moving upward.
						m_vVelocity = new Vector2(m_vVelocity.x, -m_vVelocity.y);
						
						// Keeps the bounce speed within plus or minus DEFS.MAX_BALL_Y.
						if(m_vVelocity.y < -DEFS.MAX_BALL_Y)
						{
								m_vVelocity = new Vector2(m_vVelocity.x, -DEFS.MAX_BALL_Y);
						}
						else if(m_vVelocity.y > DEFS.MAX_BALL_Y)
						{
								m_vVelocity = new Vector2(m_vVelocity.x, DEFS.MAX_BALL_Y);
						}
						
						// Snaps the ball onto the floor height so it does not start the next frame
						// below it.
						m_vPosition = new Vector2(m_vPosition.x, m_fFoorPositionY);
				
						m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition, 0);
						m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition, 0);
						
						m_bIsTouchGroud = true;
				}
				
				float fVelocityDelta;
				float fNewY;
				float fYDisp;
				float fNewX;
				float fXDisp;
	
				// The displacement uses the old velocity plus half the change. The stored velocity
				// is also old plus half, so each frame adds only half of acceleration times delta.
				// Example: a.y -200, dt 0.02: change -4, v goes -100 to -102, and the move is
				// -2.04.
				fVelocityDelta 	= (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
				fNewX			= m_vVelocity.x + fVelocityDelta;
				fXDisp			= fNewX * Time.deltaTime;
				fNewX			= m_vVelocity.x + fVelocityDelta;
				
				fVelocityDelta 	= (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
				fNewY			= m_vVelocity.y + fVelocityDelta;
				fYDisp			= fNewY * Time.deltaTime;
				fNewY			= m_vVelocity.y + fVelocityDelta;
			
				m_vVelocity		= new Vector2(fNewX, 			fNewY);
				// SLOW_MOTION scales only the displacement, not how velocity changes.
				m_vPosition		= new Vector3(m_vPosition.x + (fXDisp * DataCache.SLOW_MOTION), 	m_vPosition.y + (fYDisp * DataCache.SLOW_MOTION),	transform.localPosition.z);
		
				transform.localPosition = new Vector3(m_vPosition.x, m_vPosition.y, transform.localPosition.z);
		}

		/// <summary>
		/// Acceleration takes priority; drag applies only when acceleration is zero and pulls
		/// toward zero without crossing it. Example: drag 10, dt 0.1 removes 1, so 0.5 becomes 0.
		/// The clamp is skipped when the max equals MAX_VELOCITY.
		/// </summary>
		public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
		{
				if(_fAcceleration != 0)
				{
						_fVelocity += (_fAcceleration * _oDeltaTime);
				}
				else if(_fDrag != 0)
				{
						float fDrag = _fDrag * _oDeltaTime;
			
						if(_fVelocity - fDrag > 0)
						{
							_fVelocity = _fVelocity - fDrag;
						}
						else if(_fVelocity + fDrag < 0)
						{
							_fVelocity = _fVelocity + fDrag;
						}
						else
						{
							_fVelocity = 0;
						}
				}
		
				if(_fVelocity != 0 && _fMax != MAX_VELOCITY)
				{
						if(_fVelocity > _fMax)
						{
							_fVelocity = _fMax;
						}
						else if(_fVelocity < -_fMax)
						{
							_fVelocity = -_fMax;
						}
				}
		
				return(_fVelocity);
		}
		
		/// <summary>
		/// Polls every 0.5 s; the first time the ball is inside the screen it becomes active and
		/// hands over to the exit check.
		/// </summary>
		private IEnumerator CheckIsInBounds()
		{
				while(true)
				{
						if(!IsOutOfBounds())
						{
								StartCoroutine("CheckIsOutOfBounds");
								StopCoroutine("CheckIsInBounds");

								m_bIsActive = true;
						
								yield break ;								
						}
			
						yield return new WaitForSeconds(0.5f);
				}
		}
	
		/// <summary>
		/// Polls every 0.2 s; on exit a miss goes to the fail and combo bars only if the ball was
		/// still active, and the ball is killed either way.
		/// </summary>
		private IEnumerator CheckIsOutOfBounds()
		{
				while(true)
				{
						if(!IsOutOfBounds())
						{
								yield return new WaitForSeconds(0.2f);
								
								continue ;
						}
						
						if(m_bIsActive)
						{
								Singleton<Manager>.Instance.FailBar.Fail(transform, DEFS.FAIL.MISS);
																
								Singleton<Manager>.Instance.ComboBar.Fail();
						}
						
						Kill();
						
						StopCoroutine("CheckIsOutOfBounds");
						
						yield break ;
				}
		}
		
		/// <summary>
		/// There is no top bound, so a ball above the screen stays alive.
		/// </summary>
		private bool IsOutOfBounds()
		{
				if(transform.localPosition.x < m_fScreenBoundsLeft)
				{
						return(true);
				}
				if(transform.localPosition.x > m_fScreenBoundsRight)
				{
						return(true);
				}
				
				if(transform.localPosition.y < m_fScreenBoundsBottom)
				{
						return(true);
				}
				
				return(false);
		}
		
		/// <summary>
		/// Emits particles every 0.01 s until the ball dies, at a randomly offset position, or
		/// plain rage particles at the ball's exact position in rage mode.
		/// </summary>
		private IEnumerator LaunchBallParticles()
		{
				while(true)
				{
						if(m_bIsDead)
						{
								yield break ;
						}
						
						Color32 oColor;
				
						Vector3 oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(), transform.localPosition.y + RandomClass.GetRandomFloat__9_9(), transform.localPosition.z);
					
						oColor = m_oManager.GetRandomColorBallParticles();

						if(!DataCache.ENABLE_RAGE)
						{
								m_oBallParticles.LaunchWithPositionAndColor(oTrasform, oColor, oColor, m_oColorWhite, m_oColorWhite, 1);
						}
						else
						{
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
		/// Uses the highlight's default color and does nothing in hard mode, matching Launch.
		/// </summary>
		public void HighlightOn()
		{
				if(!DataCache.HARD_MODE_ON)
				{
						m_oHighlightableObject.ConstantOnImmediate();
				}
		}
}
