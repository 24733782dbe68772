/*
 * Simulates a pooled bomb that is launched with a position and velocity, falls under gravity,
 * bounces off the floor and explodes when struck. Launch fetches shared particle systems and
 * screen bounds from the Manager singleton. It also starts the spin, a shadow on devices not
 * marked slow, and the wick-spark loop, then polls until the bomb is on screen. Only then does the
 * bomb become active, which enables both floor rebounds and Hit. UpdateMotion moves the bomb from
 * its velocity, and a bomb that leaves the side or bottom bounds, or is hit, goes through Kill,
 * which deactivates the GameObject for reuse.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class Bomb : MonoBehaviour
{
	public GameObject m_oBombChild;
	public GameObject m_oWick;	
	/// <summary>
	/// Sentinel limit: ComputeVelocity skips its clamp when the limit equals this value, and Setup
	/// fills m_vMaxVelocity with it, so the bomb's speed is not clamped there.
	/// </summary>
	float MAX_VELOCITY = 10000f;
	/// <summary>
	/// Set true by CheckIsInBounds once the bomb is on screen, and false by Hit and Kill; it gates
	/// both floor rebounds and Hit.
	/// </summary>
	bool m_bIsActive = false;
	bool m_bIsDead = false;
	float m_fFoorPositionY;
	public BoxCollider2D m_oBombBounds;
	public float m_fBombMarginY = -4f;

	Vector2 m_vDrag;
	Vector2 m_vMaxVelocity;
	
	Color32 m_cColor;
	
	float m_fMaxThrust; 
	
	Vector3 m_vPosition;
	
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	public int m_iRebounds;
	public CBRotate m_oCBRotate;
	
	tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	tk2dParticleSystemFloor m_oFloorForegroundParticles;
	tk2dParticleSystemLite m_oBombParticles;
	
	float m_fScreenBoundsLeft;
	float m_fScreenBoundsRight;
	float m_fScreenBoundsBottom;
	
	/// <summary>
	/// While true, UpdateMotion holds the bomb still until m_fCurrentStopMotionTime reaches
	/// DEFS.STOP_MOTION_TIME.
	/// </summary>
	bool m_bStopMotionActive;
	float m_fCurrentStopMotionTime;
	
	/// <summary>
	/// Handle returned by the shadow system; -1 until a shadow is launched, and handed back to it
	/// in Kill.
	/// </summary>
	int m_iShadowIndex;
	
	protected HighlightableObject m_oHighlightableObject;
	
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

	/// <summary>
	/// Adds the highlight component, computes the floor height and then deactivates the object, so
	/// a pooled bomb starts hidden and is shown only through Launch.
	/// </summary>
	void Awake()
	{
		// INIT ATTRIBUTTES
		m_iShadowIndex = -1;
		
		// HighLight	
		m_oHighlightableObject = m_oBombChild.AddComponent<HighlightableObject>();
		
		// INIT
		Setup();
		
		// - DEACTIVE BOMB
		Kill();
	}

	public void Setup()
	{
		// IN
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0f,0f);
		m_vAcceleration = new Vector2(0f,-200f);
		
		m_vPosition = transform.localPosition;
		
		// Floor line for the bomb's pivot: the shared floor height raised by the collider's top
		// edge, plus the margin. Example: floor 0, collider center 0, height 20, margin -4 gives 0
		// + 0 + 10 - 4 = 6.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBombBounds.center.y + m_oBombBounds.size.y * 0.5f + m_fBombMarginY;
	}

	/// <summary>
	/// Reuses a pooled bomb: the Manager references are refreshed on every launch, then the
	/// transform, a random child orientation and the velocity are set before the object is
	/// activated.
	/// </summary>
	public void Launch(Vector3 _vPosition,Vector2 _vVelocity)
	{
		// GET MANAGER
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBombParticles = Singleton<Manager>.Instance.BallParticles;
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
		
		// SET HIGHLIGHT COLOR RED
		if(!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_RED);
		}
		
		// IN
		// - ANIMATION
		if(!DataCache.SLOW_DEVICE)
		{
			m_oBombChild.renderer.material.SetFloat("_Blend1",0f);
		}
		
		
		// - POSITION	
		transform.localPosition = _vPosition;
		m_oBombChild.transform.rotation = Random.rotation;
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;

		gameObject.SetActive(true);
		
		// FLAGS
		m_bIsDead = false;
		
		// CB_ROTATE LAUNCH
		m_oCBRotate.Play();
		
		// - STOP MOTION
		m_bStopMotionActive = false;
		// Starting the timer at its limit with the flag off means a freshly launched bomb never
		// begins frozen.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		
		// SHADOW
		if(!DataCache.SLOW_DEVICE)
		{
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform,m_fFoorPositionY,-6f,1f);
		}
		
		// The bomb stays inactive, neither bouncing nor hittable, until this coroutine sees it
		// inside the screen bounds.
		StartCoroutine("CheckIsInBounds");
		
		// BOMB PARTICLES
		StopCoroutine("LaunchBombParticles");
		StartCoroutine("LaunchBombParticles");
	}
	
	/// <summary>
	/// Explodes the bomb when the player strikes it, but only while hits are enabled, the game is
	/// neither paused nor ended, and the bomb is active; otherwise it returns with no effect.
	/// </summary>
	public void Hit()
	{
		// CHECK IF  ENABLE HIT
		if(!DataCache.ENABLE_HIT)
		{
			return;
		}
		
		// CHEK GAME STATE
		if(Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
		{
			return;
		}
		
		// CHECK IS BOMB IS ACTIVE
		if(!m_bIsActive)
		{
			return;
		}
		
		// FLAGS
		m_bIsActive = false;
		
		// HIGHLIGHT BACK NORMAL
		HighlightOff();
		
		
		// FAIL
		Singleton<Manager>.Instance.FailBar.Fail(transform,DEFS.FAIL.HIT_STATIC);
		
		// BOMB EXPLOSION MANAGER
		Singleton<Manager>.Instance.BombExplosionManager.Launch(new Vector3 (m_vPosition.x, m_vPosition.y, 0f));
		
		// LAUNCH DUST PARTICLES
		Singleton<Manager>.Instance.DustParticles.LaunchWithPosition(new Vector3 (m_vPosition.x, m_vPosition.y, 0f),16);
		
		
		// CAMERA SHAKE METHOD 4
		Thinksquirrel.Utilities.CameraShake.ShakeAll();

		// FLAGS
		m_bIsActive = false;
		
		// IN
		StopCoroutine("CheckIsInBounds");
		// The player reacts at the bomb's position; the returned kick type is not used here.
		Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
		
		// STOP MOTION CONFIG
		m_bStopMotionActive = true;
		m_fCurrentStopMotionTime = 0f;
		
		// SOUND PATADA
		MasterAudio.PlaySound("SFX_Patada1");
		
		// EXPLOSION SOUND
		MasterAudio.PlaySound("SFX_Explosion");
		
		//MISSIONS
		DEFS_MISSIONS.HIT_BALLS_BOMBS++;
		DEFS_MISSIONS.EXPLOSION_IN_GAME = true;
		
		DEFS_MISSIONS.DONT_EXPLOSION_FOR_GAME = 0;
		
		// DEACTIVE
		Kill();
	}
	
	/// <summary>
	/// Returns the bomb to the pool: clears both flags, removes the highlight, stops the spark loop
	/// and the spin, and deactivates the object, which in Unity also ends its remaining coroutines.
	/// The shadow is released only on devices where one was launched.
	/// </summary>
	public void Kill()
	{
		// FLAGS
		m_bIsActive = false;
		m_bIsDead = true;
		
		// HIGHLIGHT BACK NORMAL
		HighlightOff();
		
		// BOMB PARTICLES
		StopCoroutine("LaunchBombParticles");
		
		// - ANIMATION - CB_ROTATE STOP
		m_oCBRotate.Stop();
		
		// - POOLING
		gameObject.SetActive(false);
		
		// SHADOW KILL
		if(!DataCache.SLOW_DEVICE)
		{
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
	}
	
	/// <summary>
	/// Advances the bomb by one step of Time.deltaTime. While stop motion runs, it only counts time
	/// and leaves the bomb in place.
	/// </summary>
	public void UpdateMotion()
	{	
		// CHECK MOTION ACTIVE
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
		
		// REBOUND
		if(m_bIsActive)
		{
			// CHECK FOR POSILBE POSITION OUT OF FLOOR
			if(m_vPosition.y < m_fFoorPositionY)
			{
				// CHECK IF VELOCITY'S X POSITION IS 0
				if(m_vVelocity.x == 0f)
				{
					// Below the floor while active, the bomb gets a minimum sideways speed so it
					// never bounces straight up. A zero x gets a random value with a random sign,
					// and any x between -35 and 35 is pushed out to ±35.
					m_vVelocity = new Vector3(RandomClass.GetRandom0_1() == 0? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(),m_vVelocity.y);
				}
				else if(m_vVelocity.x < 0f && m_vVelocity.x > -35f)
				{
					m_vVelocity = new Vector3(-35f,m_vVelocity.y);
				}
				else if(m_vVelocity.x > 0f && m_vVelocity.x < 35f)
				{
					m_vVelocity = new Vector3(35f,m_vVelocity.y);
				}
				
				// Snaps the bomb to the floor, reflects the vertical speed and clamps it to
				// ±DEFS.MAX_BALL_Y. For example, a downward -150 becomes 150, or MAX_BALL_Y if
				// that is smaller.
				m_vPosition = new Vector2(m_vPosition.x,m_fFoorPositionY);
				
				m_vVelocity = new Vector2(m_vVelocity.x,- m_vVelocity.y);
				
				if(m_vVelocity.y < -DEFS.MAX_BALL_Y)
				{
					m_vVelocity = new Vector2(m_vVelocity.x,- DEFS.MAX_BALL_Y);
				}
				else if(m_vVelocity.y > DEFS.MAX_BALL_Y)
				{
					m_vVelocity = new Vector2(m_vVelocity.x, DEFS.MAX_BALL_Y);
				}
				
				// BOMB PARTICLES LUNCH FOREGROUND AND BACKGROUND
				m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition,0);
				m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition,0);
			}
		}		

		// COMPUTES X VELOCITY
		float _oAddVelX = ( ComputeVelocity (Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
			
		// Only half the change from ComputeVelocity is applied. With y speed 100, gravity -200 and
		// deltaTime 0.02, ComputeVelocity returns 96 and half the change is -2. The new speed of
		// 98 moves the bomb 1.96 units, which is then scaled by DataCache.SLOW_MOTION.
		float _ofXAxisVelocity =  m_vVelocity.x + _oAddVelX;
			
		float _ofXAxisDistance = _ofXAxisVelocity * Time.deltaTime;
			
		m_vVelocity.x = _ofXAxisVelocity;
			
		// COMPUTES Y VELOCITY
		float _oAddVelY = ( ComputeVelocity (Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) -m_vVelocity.y) * 0.5f;
			
		float _ofYAxisVelocity = m_vVelocity.y + _oAddVelY;
			
		float _ofYAxisDistance = _ofYAxisVelocity * Time.deltaTime;
			
		m_vVelocity.y = _ofYAxisVelocity;
		
		// SET NEW POSITION
		m_vVelocity = new Vector2(_ofXAxisVelocity,_ofYAxisVelocity);
		// Keeps the transform's current z, so only x and y are simulated.
		m_vPosition = new Vector3(m_vPosition.x + _ofXAxisDistance * DataCache.SLOW_MOTION,m_vPosition.y + _ofYAxisDistance * DataCache.SLOW_MOTION,transform.localPosition.z);
		
		transform.localPosition = m_vPosition;
	}
	
	
	/*
	 * 	Without a sense of timing, motion animations are a hodge-podge of jolts and pauses that are a true misrepresentation of real world motion. 
	 * To maintain the sense of motion it drops the velocity value ever frame by the appropriate amount (depending on frame rate).
	 */
	
	// It computes the new velocity value for the current time frame.
	public float ComputeVelocity(float _oDeltaTime,float _fVelocity,float _fAcceleration,float _fDrag,float _fMax)
	{
		// Acceleration takes priority: drag is applied only when that axis has no acceleration.
		if(_fAcceleration != 0f)
		{
			_fVelocity += _fAcceleration * _oDeltaTime;
		}
		else if(_fDrag != 0f)
		{
			// Drag pulls velocity toward zero and stops at zero rather than crossing it. For
			// example, velocity 3 with drag 100 and deltaTime 0.05 gives a total drag of 5, so the
			// result is 0.
			float _fTotalDrag = _fDrag * _oDeltaTime;
			
			if(_fVelocity - _fTotalDrag > 0f)
			{
				_fVelocity -= _fTotalDrag;
			}
			else if(_fVelocity + _fTotalDrag < 0f)
			{
				_fVelocity += _fTotalDrag;
			}
			else
			{
				_fVelocity = 0f;
			}
		}
		
		// CHECK IF MOVEMENT IS MAX
		if(_fVelocity != 0f && _fMax != MAX_VELOCITY)
		{
			// The clamp runs only for a limit other than MAX_VELOCITY, so passing MAX_VELOCITY
			// means no limit.
			if(_fVelocity > _fMax)
			{
				_fVelocity = _fMax;
			}
			else if(_fVelocity < -_fMax)
			{
				_fVelocity = -_fMax;
			}
		}
			
		return _fVelocity;
	}
	
	/// <summary>
	/// Polls every half second until the bomb is on screen, then hands over to CheckIsOutOfBounds
	/// and marks the bomb active.
	/// </summary>
	IEnumerator CheckIsInBounds()
	{
		while(true)
		{
			if(!IsOutOfBounds())
			{
				StartCoroutine("CheckIsOutOfBounds");
				
				// STOP CORROUTINE
				StopCoroutine("CheckIsInBounds");
				
				// FLAGS
				m_bIsActive = true;

				yield break;
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	// Checks the bounds.
	IEnumerator CheckIsOutOfBounds()
	{
		// Polls every 0.2 seconds and kills the bomb as soon as it leaves the bounds.
		while(true)
		{
			if(!IsOutOfBounds())
			{
				yield return new WaitForSeconds(0.2f);
				
				continue;
			}
			else
			{
				// IN
				Kill();
				
				// STOP CORROUTINE
				StopCoroutine("CheckIsOutOfBounds");
				
				yield break;
			}
		}
	}
	
	/// <summary>
	/// Tests only the left, right and bottom edges on the local position, so a bomb above the
	/// screen still counts as in bounds.
	/// </summary>
	bool IsOutOfBounds()
	{
		// CHECK LEFT BOUND
		if(transform.localPosition.x < m_fScreenBoundsLeft)
		{
			return true;
		}
		
		// CHECK RIGHT BOUND
		if(transform.localPosition.x > m_fScreenBoundsRight)
		{
			return true;
		}
		
		// CHECK BOTTOM BOUND
		if(transform.localPosition.y < m_fScreenBoundsBottom)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Emits a wick spark about every 0.01 seconds until the bomb dies. The wick's local offset
	/// gets ±2 jitter on x and y, is rotated by the child's current rotation and is added to the
	/// bomb's position, so the sparks follow the spinning wick.
	/// </summary>
	IEnumerator LaunchBombParticles()
	{
		while(true)
		{
			if(m_bIsDead)
			{
				yield break;
			}

			Vector3 _oWickTransform = new Vector3(m_oWick.transform.localPosition.x + Random.Range(-2f,2f),m_oWick.transform.localPosition.y + Random.Range(-2f,2f),m_oWick.transform.localPosition.z);
			
			Quaternion oRotation = m_oBombChild.transform.rotation;
			
			_oWickTransform = oRotation * _oWickTransform;
			
			Vector3 _oTrasform = new Vector3(transform.localPosition.x + _oWickTransform.x,transform.localPosition.y + _oWickTransform.y,transform.localPosition.z);

			m_oBombParticles.LaunchWithPositionAndColor(_oTrasform,new Color32(255,108,0,255),new Color32(255,192,0,255),new Color32(253,240,99,255),new Color32(255,249,178,255),1);
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}
	
	/// <summary>
	/// Hard mode suppresses the highlight.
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
