/*
 * Simulates a pooled glass bottle that is launched, falls under gravity, bounces on the floor and
 * can be kicked away by the player. Launch pulls shared particle systems and bounds from the
 * Manager singleton and starts a bounds poll that activates the bottle once it is on screen. Its
 * first floor contact plays floor particles, starts a tip-over rotation of the child and schedules
 * a flicker two seconds later; when the flicker finishes, it calls Kill. Each bounce scales the
 * velocity by 0.6. After a kick, the bottle no longer bounces and is killed when it leaves the
 * bounds.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class BottleJB : MonoBehaviour
{
	public GameObject m_oBottleJBChild;
	
	float MAX_VELOCITY = 10000f;
	
	/// <summary>
	/// Set true once CheckIsInBounds sees the bottle on screen, and false by Hit and Kill; only an
	/// active bottle bounces or can be kicked.
	/// </summary>
	bool m_bIsActive = false;
	bool m_bIsDead = false;
	
	float m_fFoorPositionY;
	
	public BoxCollider2D m_oBottleJBBounds;
	public float m_fBottleJBMarginY = -4f;
	
	UnityEngine.Color32 m_oColorWhite = new UnityEngine.Color32(255, 255, 255, 255);
	Vector2 m_vDrag;
	Vector2 m_vMaxVelocity;
	
	Color32 m_cColor;
	
	float m_fMaxThrust; 
	
	Vector3 m_vPosition;
	
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	
	public int m_iRebounds;
	
	public CBFlicker m_oFlicker;
	/// <summary>
	/// False until the first floor contact after a launch. That contact plays floor particles,
	/// schedules the flicker and starts the rotation, and later bounces skip all three.
	/// </summary>
	bool m_bNotIsCooldown = false;	
	
	/// <summary>
	/// Spin speed of the CBRotate, saved in Setup and restored on every Launch.
	/// </summary>
	Vector3 m_vInitialSpeed;
	
	public CBRotate m_oCBRotate;
	
	Manager m_oManager;
	
	tk2dParticleSystemFloor m_oFloorBackgroundParticles;
	tk2dParticleSystemFloor m_oFloorForegroundParticles;
	tk2dParticleSystemLite m_oBallParticles;
	
	float m_fScreenBoundsLeft;
	float m_fScreenBoundsRight;
	float m_fScreenBoundsBottom;
	
	
	Vector3 m_vFinalRotation;
	Vector3 m_vInitialRotation;
	float m_fTimeRotationFinished;
	float m_fCurrentTimeRotationFinished;
	
	/// <summary>
	/// Remaining crystal bounce sounds. Kill resets the count to 3 and Awake calls Kill, so each
	/// launch gets at most three.
	/// </summary>
	int m_iNumMaxSounds = 5;
	Transform m_tTransforChildren;
	
	bool m_bStopMotionActive;
	float m_fCurrentStopMotionTime;
	
	int m_iShadowIndex;
	
	protected HighlightableObject m_oHighlightableObject;
	
	bool m_bCoolDownSoundCristal;
	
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
	/// Adds the highlight component, runs Setup and deactivates the bottle, so it waits hidden
	/// until Launch.
	/// </summary>
	void Awake()
	{	
		// INIT ATTTIBUTES
		m_iShadowIndex = -1;
		
		// HighLight	
		m_oHighlightableObject = m_oBottleJBChild.AddComponent<HighlightableObject>();
		
		// INIT
		Setup();
		
		// - DEACTIVE BALL
		Kill();
	}

	public void Setup()
	{
		// IN
		m_vMaxVelocity = new Vector2(MAX_VELOCITY, MAX_VELOCITY);
		m_vVelocity = new Vector2(0f,0f);
		m_vAcceleration = new Vector2(0f,-200f);
		
		m_vPosition = transform.localPosition;
		
		// Same floor line as the bomb's: the collider's top edge above the shared floor, plus the
		// margin. Floor 0, center 0, height 20 and margin -4 give 6.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oBottleJBBounds.center.y + m_oBottleJBBounds.size.y * 0.5f + m_fBottleJBMarginY;
		
		// GET LAUNCH SPEED
		m_vInitialSpeed = m_oCBRotate.Speed;
		
		// SET DELEGATES
		m_oFlicker.ActionFinised = Kill;
		
		// GET COMPONENTS
		m_tTransforChildren = m_oBottleJBChild.transform;
	}
	
	/// <summary>
	/// Reuses a pooled bottle: refreshes the Manager references, shows the child renderer, and sets
	/// the position, a random child orientation and the velocity before activating the object.
	/// </summary>
	public void Launch(Vector3 _vPosition,Vector2 _vVelocity)
	{
		// GET MANAGER
		m_oManager = Singleton<Manager>.Instance;
		
		m_oFloorBackgroundParticles = Singleton<Manager>.Instance.FloorBackgroundParticles;
		m_oFloorForegroundParticles = Singleton<Manager>.Instance.FloorForegroundParticles;
		m_oBallParticles = Singleton<Manager>.Instance.BallParticles;
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
		
		// SET HIGHLIGHT COLOR RED
		if(!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.ConstantOnImmediate(DEFS.COLOR_RED);
		}


		// IN
		
		// BOTTLEJB IS ACTIVE
		m_oBottleJBChild.renderer.enabled = true;
		
		// - POSITION	
		transform.localPosition = _vPosition;
		m_oBottleJBChild.transform.rotation = Random.rotation;
		m_vPosition = _vPosition;
		m_vVelocity = _vVelocity;

		gameObject.SetActive(true);
		
		// FLAGS
		m_bIsDead = false;
		
		// CB_ROTATE LAUNCH
		m_oCBRotate.Play();
		
		// - STOP MOTION
		m_bStopMotionActive = false;
		// With the flag off and the timer at its limit, a new launch never starts frozen.
		m_fCurrentStopMotionTime = DEFS.STOP_MOTION_TIME;
		
		// SHADOW
		if(!DataCache.SLOW_DEVICE)
		{
			m_iShadowIndex = Singleton<Manager>.Instance.ShadowSystem.Launch(transform,m_fFoorPositionY,-6f,1f);
		}
		
		// Clears the first-contact state and restores the saved spin speed, so a reused bottle
		// behaves like a new one.
		m_bNotIsCooldown = false;
		m_oCBRotate.Speed = m_vInitialSpeed;
		
		// The bottle stays inactive, neither bouncing nor kickable, until this coroutine finds it
		// on screen.
		StartCoroutine("CheckIsInBounds");
	}
	
	/// <summary>
	/// Kicks the bottle if hits are enabled, the game is neither paused nor ended, and the bottle
	/// is active. Unlike the bomb, it is not killed here: it gets a new random velocity and stays
	/// inactive from then on. It therefore no longer rebounds and falls past the floor until the
	/// out-of-bounds check kills it.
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
		
		// CHECK IS BALL IS ACTIVE
		if(!m_bIsActive)
		{
			return;
		}
		
		// FLAGS
		m_bIsActive = false;
		
		// HIGHLIGHT BACK NORMAL
		HighlightOff();
		
		// FAIL
		Singleton<Manager>.Instance.FailBar.Fail(transform,DEFS.FAIL.HIT);
		
		// ANIMATION PLAYER
		DEFS.TYPE_KICK _oTypeKick = Singleton<Manager>.Instance.Player.Hit(transform.localPosition);
		
		// CHANGE BALL VELOCITY
		switch(_oTypeKick)
		{
			// The kick type and the bottle's side of the player choose the sign of x. For KICK_D,
			// a bottle left of the player gets a positive x; for other kicks it gets a negative x.
			// The y speed comes from RandomClass in both cases.
			case DEFS.TYPE_KICK.KICK_D:	
			{
				if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
				{
					m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(),RandomClass.GetRandomFloatBallVelocityY());
				}
				else
				{
					m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(),RandomClass.GetRandomFloatBallVelocityY());
				}
				
				break;
			}
			
			default:
			{
				if(m_vPosition.x < Singleton<Manager>.Instance.Player.transform.localPosition.x)
				{
					m_vVelocity = new Vector2(-RandomClass.GetRandomFloatBallVelocityX(),RandomClass.GetRandomFloatBallVelocityY());
				}
				else
				{
					m_vVelocity = new Vector2(RandomClass.GetRandomFloatBallVelocityX(),RandomClass.GetRandomFloatBallVelocityY());
				}
				
				break;
			}
		}
		
		// IN
		StopCoroutine("CheckIsInBounds");
		// Stopping before starting keeps a single out-of-bounds poll running.
		StopCoroutine("CheckIsOutOfBounds");
		StartCoroutine("CheckIsOutOfBounds");
		
		// LAUNCH HIT PARTICLES WITH COLOR
		Singleton<Manager>.Instance.HitParticles.LaunchWithPositionAndColor(transform.position,new Color32(255,232,79,255),new Color32(255,174, 0,255),new Color32(255,232,79, 0),new Color32(255,174, 0,0),0);
		
		// LAUNCH HIT EFFECT
		Singleton<Manager>.Instance.HitEffectManager.Launch(transform.localPosition,Singleton<Manager>.Instance.Player.SpritePlayerBody.FlipX,_oTypeKick);
		
		// LAUNCH FXCORNER
		Singleton<Manager>.Instance.CornerFXManager.Launch(DEFS.COLOR_GREEN.r,DEFS.COLOR_GREEN.g,DEFS.COLOR_GREEN.b,DEFS.COLOR_GREEN.a,0.4f);
		
		// STOP MOTION CONFIG
		m_bStopMotionActive = true;
		// Holds the bottle still in UpdateMotion until DEFS.STOP_MOTION_TIME has passed.
		m_fCurrentStopMotionTime = 0f;
		
		// PATADA SOUND
		MasterAudio.PlaySound("SFX_Patada1");
		
		// CRISTALTOCADO
		MasterAudio.PlaySound("SFX_Cristal", 1f, null, 0.1f);
	}
	
	/// <summary>
	/// Returns the bottle to the pool: clears the flags and resets the sound budget. It also
	/// cancels a pending PlayFlicker and the rotation so neither acts on a reused bottle, stops the
	/// spin and deactivates the object. The shadow is released only where one was launched.
	/// </summary>
	public void Kill()
	{
		// FLAGES
		m_bIsActive = false;
		m_bIsDead = true;
		
		m_iNumMaxSounds = 3;
		
		// HIGHLIGHT BACK NORMAL
		HighlightOff();
		
		// IN ANIMATION
		StopCoroutine("LaunchBallParticles");
		CancelInvoke("PlayFlicker");
		StopCoroutine("Rotation");
		
		// ANIMATION
		m_oCBRotate.Stop();
		
		// POOKING
		gameObject.SetActive(false);
		
		// SHADOW KILL
		if(!DataCache.SLOW_DEVICE)
		{
			Singleton<Manager>.Instance.ShadowSystem.Kill(m_iShadowIndex);
		}
	}
	
	public void PlayFlicker()
	{
		m_oFlicker.Play();
	}
	
	/// <summary>
	/// Advances the bottle by one step of Time.deltaTime. It holds still while stop motion runs and
	/// rebounds from the floor only while active.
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
					// A bottle below the floor gets a minimum sideways speed: a zero x becomes a
					// random value with a random sign, and any x between -35 and 35 is pushed out
					// to ±35.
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
				
				//CHECK FOR COOLDOWN
				if(!m_bNotIsCooldown)
				{
					// START PARTICLES EFFECT (SLAM	 BACKGROUND AND FOREGROUND)
					m_oFloorBackgroundParticles.LaunchWithPosition(m_vPosition,0);
					// Only the first floor contact after a launch reaches this block. It marks the
					// cooldown, queues PlayFlicker after 2 seconds and starts the tip-over
					// rotation.
					m_oFloorForegroundParticles.LaunchWithPosition(m_vPosition,0);
					
					// SET COOLDOWN
					m_bNotIsCooldown = true;
					
					// PLAY HIGHLIGHT_WARN ANIMATION
					Invoke("PlayFlicker",2f);
					
					// TURN ON ROTATION
					StartRotation();
				}
				
				m_vPosition = new Vector2(m_vPosition.x,m_fFoorPositionY);
				
				// Each bounce keeps 60% of the speed and reflects y, so velocity (50, -100)
				// becomes (30, 60). Because the ±35 minimum on x runs first, a slow bottle still
				// leaves at 35 × 0.6 = 21.
				m_vVelocity = new Vector2(m_vVelocity.x * 0.6f,- m_vVelocity.y * 0.6f);
				
				// PLAY CRISTAL SOUND
				if(!m_bCoolDownSoundCristal && m_iNumMaxSounds > 0)
				{
					// Plays only while the sound budget has sounds left.
					MasterAudio.PlaySound("SFX_Cristal");
					
					m_iNumMaxSounds --;
				}
			}
		}		

		// COMPUTES X VELOCITY
		float _oAddVelX = ( ComputeVelocity (Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
			
		// Only half the change from ComputeVelocity is applied. With y speed 60, gravity -200 and
		// deltaTime 0.02, ComputeVelocity returns 56, so the new speed is 58 and the bottle moves
		// 1.16 units before DataCache.SLOW_MOTION scaling.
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
		// Keeps the transform's current z; only x and y are simulated.
		m_vPosition = new Vector3(m_vPosition.x + _ofXAxisDistance * DataCache.SLOW_MOTION,m_vPosition.y + _ofYAxisDistance * DataCache.SLOW_MOTION,transform.localPosition.z);
		
		transform.localPosition = m_vPosition;
	}
	
	/// <summary>
	/// Replaces the continuous spin with a 2.5 second tween of the child from its current Euler
	/// angles to x 270, with y and z each turned 90 degrees further. Lerp works per component, so
	/// the angles do not wrap.
	/// </summary>
	void StartRotation()
	{
		// STOP CBROTATOR
		m_oCBRotate.Stop();
		
		// GET INITIAL VECTOR
		m_vInitialRotation = m_tTransforChildren.rotation.eulerAngles;
		
		// SET FINAL POSITION
		m_vFinalRotation = new Vector3(270f,m_vInitialRotation.y + 90f,m_vInitialRotation.z + 90);
		
		// SET TIME OF FINISH
		m_fTimeRotationFinished = 2.5f;
		
		// RESET TIMER
		m_fCurrentTimeRotationFinished = 0f;
		
		// STARTCORROUTINE
		StopCoroutine("Rotation");
		// Restarting avoids two rotation loops competing over the child.
		StartCoroutine("Rotation");
	}
	
	/*
	 * 	Without a sense of timing, motion animations are a hodge-podge of jolts and pauses that are a true misrepresentation of real world motion. 
	 * To maintain the sense of motion it drops the velocity value ever frame by the appropriate amount (depending on frame rate).
	 */
	
	// It computes the new velocity value for the current time frame.
	public float ComputeVelocity(float _oDeltaTime,float _fVelocity,float _fAcceleration,float _fDrag,float _fMax)
	{
		// Acceleration takes priority; drag applies only when that axis has no acceleration,
		// pulling velocity toward zero without crossing it.
		if(_fAcceleration != 0f)
		{
			_fVelocity += _fAcceleration * _oDeltaTime;
		}
		else if(_fDrag != 0f)
		{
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
			// Clamping is skipped when the limit equals MAX_VELOCITY, which is the value Setup
			// stores in m_vMaxVelocity.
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
	/// Polls every half second until the bottle is on screen, then starts CheckIsOutOfBounds and
	/// marks the bottle active.
	/// </summary>
	IEnumerator CheckIsInBounds()
	{
		while(true)
		{
			if(!IsOutOfBounds())
			{
				// START CHECK OUT OF BOUNDS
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
	
	// Rotates the child towards its final rotation.
	IEnumerator Rotation()
	{
		// The last step can push the fraction past 1; Vector3.Lerp clamps it, so the child ends
		// exactly at the final angles.
		while(m_fCurrentTimeRotationFinished <= m_fTimeRotationFinished)
		{
			m_fCurrentTimeRotationFinished += Time.deltaTime;
			
			m_tTransforChildren.eulerAngles = Vector3.Lerp(m_vInitialRotation,m_vFinalRotation,m_fCurrentTimeRotationFinished/m_fTimeRotationFinished);
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Polls every 0.2 seconds and kills the bottle once it leaves the bounds.
	/// </summary>
	IEnumerator CheckIsOutOfBounds()
	{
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
	/// Tests only the left, right and bottom edges, so a bottle above the screen counts as in
	/// bounds.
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
	/// Emits a particle about every 0.01 seconds at the bottle's position with random offsets,
	/// using a color from the Manager together with white, until the bottle dies.
	/// </summary>
	IEnumerator LaunchBallParticles()
	{
		while(true)
		{
			if(m_bIsDead)
			{
				yield break;
			}

			Vector3 _oTrasform = new Vector3(transform.localPosition.x + RandomClass.GetRandomFloat__9_9(),transform.localPosition.y + RandomClass.GetRandomFloat__9_9(),transform.localPosition.z);
			Color32 _oColor = m_oManager.GetRandomColorBallParticles();
			
			m_oBallParticles.LaunchWithPositionAndColor(_oTrasform,_oColor,_oColor,m_oColorWhite,m_oColorWhite,1);
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	public void HighlightOff()
	{
		m_oHighlightableObject.ConstantOffImmediate();
	}
	
	public void HighlightOn()
	{
		// Hard mode suppresses the highlight.
		if(!DataCache.HARD_MODE_ON)
		{
			m_oHighlightableObject.On();
			m_oHighlightableObject.ConstantOnImmediate();
		}
	}
}
