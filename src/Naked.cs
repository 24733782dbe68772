/*
 * Runs one chasing enemy that enters from a random side just off screen, steers toward the player
 * each frame in the Move coroutine, and on contact locks the player, parents itself to the player
 * and starts a looping hand animation. StartNaked begins a run, and HitNaked counts hits against a
 * limit that rises by one per launch, up to five. StopNaked, or the hit that reaches that limit,
 * sends the enemy off screen through ExitNaked. m_bShowNaked marks a run in progress, and
 * m_bHitNaked makes the grab and hand steps return early once the run is ending. Tween time scales
 * and clip speed follow DataCache.SLOW_MOTION.
 */
using UnityEngine;
using System.Collections;

public class Naked : MonoBehaviour 
{
	public tk2dSpriteAnimator m_aNaked;
	public tk2dSprite m_sNaked;
	public Transform m_tPlayer;
	public BoxCollider2D m_oBoxColider;
	public GameObject m_oHand;
	public CBRotate m_oRotation;
	
	private tk2dSprite m_oSprite;
	/// <summary>
	/// Sprite width. Half of it is added beyond each screen bound so the enemy starts and ends
	/// fully out of view.
	/// </summary>
	private float m_fWidth = 100.0f;
	private float m_fPositionY = 37.5f;
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	/// <summary>
	/// Hits needed to drive the enemy off. Each launch in StartNaked raises it, and ResetLevel
	/// clears it.
	/// </summary>
	private int m_iHitFinished;
	private int m_iCurrentHits;
	private Transform m_tTransform;
	private bool m_bGetPlayer;
	
	/// <summary>
	/// Half of m_fDistanceForJump (6.25 with the defaults), set in Start. An axis only moves while
	/// its gap to the player exceeds it.
	/// </summary>
	private float m_fHalfDistanceForJump;
	
	/// <summary>
	/// Offset from the player that the enemy jumps to when grabbing. GetPlayer sets the sign of x
	/// from the facing.
	/// </summary>
	private Vector3 m_vPosGetPlayer = new Vector3(6.0f, 4.0f, 0.0f);
	private Vector3 m_vPosInitHand = new Vector3(0.0f, -30.0f, 0.0f);
	
	private DEFS.DIRECTION m_eDirection;
	
	private float m_fSpeedX = 45.0f;
	private float m_fSpeedY = 15.0f;
	private float m_fDistanceForJump = 12.5f;
	private float m_fTimeAnimationJump = 0.1f;
	private float m_fMaxTop = 41.0f;
	
	private int m_iCurrentNaked;
	private string[] m_sArrayNakeds = {"A", "B", "C", "D", "E"};
	private GoTween m_oCurrentGoTweenHand;
	private GoTween m_oTweenExitNaked;
	private GoTween m_oTweenGetPlayer;
	private float m_fTimeExitNaked = 1.25f;
	private float m_fTimeMoveHand = 0.15f;
	
	private bool m_bShowNaked;
	private bool m_bHitNaked;
	
	private int m_iShadowIndex;
	private float m_fFoorPositionY;
	
	void Start() 
	{	
		m_tTransform = transform;
		m_oSprite = gameObject.GetComponent<tk2dSprite>();
		
		// With a width of 100, the left start point is 50 units left of the screen bound, and the
		// right one 50 units right of it.
		m_fScreenBoundsLeft = Manager.Instance.ScreenBoundsLeft - m_fWidth * 0.5f;
		m_fScreenBoundsRight = Manager.Instance.ScreenBoundsRight + m_fWidth * 0.5f;
		m_tTransform.localPosition = new Vector3(m_fScreenBoundsLeft, m_fPositionY, transform.localPosition.z);
		
		m_oBoxColider.enabled = false;
		m_oHand.SetActive(false);
		
		m_fHalfDistanceForJump = m_fDistanceForJump / 2.0f;
		
		m_bShowNaked = false;
		m_bHitNaked = false;
	}
	
	public void ResetLevel()
	{
		m_iHitFinished = 0;
	}
	
	public void StartNaked()
	{
		// A launch happens only when no enemy is on screen, the security check reports false and the
		// game is not over.
		if(!m_bShowNaked && !Manager.Instance.Security.EnableSecurity() && Manager.Instance.GameState != (int)DEFS.GAME_STATE.END)
		{
			StartLaunch();
			m_iHitFinished++;
			// Successive launches need 1, 2, 3, 4, 5, 5... hits. After ResetLevel the next launch
			// needs one hit again.
			m_iHitFinished = Mathf.Clamp(m_iHitFinished, 1, 5);
		}
	}
	
	void StartLaunch()
	{
		// The shadow index is kept so ExitNaked kills the same shadow. Both steps are skipped on
		// slow devices.
		if(!DataCache.SLOW_DEVICE)m_iShadowIndex = Manager.Instance.ShadowSystem.Launch(m_tTransform, 31.0f, -16.0f, 1.0f);
		m_bGetPlayer = false;
		Launch();
		m_iCurrentHits = 0;
	}
	
	public void StopNaked(bool _bIsForHit = false)
	{
		if(!m_bShowNaked)return;
		
		StopCoroutine("Move");
		
		Manager.Instance.GameController.PlayerFree();
		
		m_oHand.SetActive(false);
		m_oBoxColider.enabled = false;
		
		m_bGetPlayer = false;
		
		// GetPlayer parents the enemy to the player. Moving it back under the camera anchor lets
		// it leave the screen independently of the player.
		m_tTransform.parent = Manager.Instance.Camera2DAnchorLC.transform;
		
		Go.removeTween(m_oTweenGetPlayer);
		Go.removeTween(m_oCurrentGoTweenHand);
		
		ExitNaked(_bIsForHit);
		
		// Set here so a later GetPlayer or StartHand call returns early.
		m_bHitNaked = true;
	}
	
	public void ExitNaked(bool _bIsForHit)
	{	
		// bFlipX is true when the sprite faces right (FlipX false), so the enemy then heads to the
		// left bound, turning away from where it was facing.
		bool bFlipX = !m_sNaked.FlipX;
		
		Go.defaultEaseType = GoEaseType.Linear;
		float fDiff = FindDifference(m_tTransform.localPosition.x, bFlipX ? m_fScreenBoundsLeft : m_fScreenBoundsRight);
		// Duration scales with distance. For example, 150 units gives 150 / 300 × 1.25 = 0.625 s.
		float fTime = (fDiff / 300.0f) * m_fTimeExitNaked;
		// When hit, the target height is doubled (75 instead of 37.5), so the enemy leaves upward
		// as well as sideways. The completion hides the object, ends the run and frees its shadow.
		m_oTweenExitNaked = new GoTween(m_tTransform, fTime, new GoTweenConfig().localPosition(new Vector3(bFlipX ? m_fScreenBoundsLeft : m_fScreenBoundsRight, m_fPositionY * (_bIsForHit ? 2.0f : 1.0f), 700.0f)), (c)=>{
			gameObject.SetActive(false);
			m_oRotation.Stop();
			m_oTweenExitNaked = null;
			m_bShowNaked = false;
			if(!DataCache.SLOW_DEVICE)Manager.Instance.ShadowSystem.Kill(m_iShadowIndex);
		});
		
		if(_bIsForHit)
		{
			m_aNaked.Play("NakedTrap"+m_sArrayNakeds[m_iCurrentNaked]);
			m_oRotation.Speed = new Vector3(0.0f, 0.0f, bFlipX ? 65 : -65);
			m_oRotation.Play();
		}
		else
		{
			m_aNaked.Play("NakedRun"+m_sArrayNakeds[m_iCurrentNaked]);
			// Turns the sprite to face the exit direction.
			m_sNaked.FlipX = !m_sNaked.FlipX;
		}
		
		m_oTweenExitNaked.timeScale = DataCache.SLOW_MOTION;
		Go.addTween(m_oTweenExitNaked);
	}
	
	public void UpdateFpsAnimationsWithSlowMotion()
	{
		m_oSprite.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_NAKED * DataCache.SLOW_MOTION;
		if(m_oCurrentGoTweenHand != null) m_oCurrentGoTweenHand.timeScale = DataCache.SLOW_MOTION;
		if(m_oTweenExitNaked != null)m_oTweenExitNaked.timeScale = DataCache.SLOW_MOTION;
	}
	
	void Launch()
	{
		if(m_bShowNaked)return;
		m_tTransform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		m_bShowNaked = true;
		m_bHitNaked = false;
		// A positive result starts the enemy from the right bound, any other from the left.
		if(RandomClass.GetRandom0_1() > 0)
		{
			LaunchRight();	
		}
		else
		{
			LaunchLeft();
		}
		
		gameObject.SetActive(true);
		
		// The int overload of Random.Range excludes the maximum, so the index is 0 to 4. The same
		// index later picks the matching trap clip.
		m_iCurrentNaked = Random.Range(0, m_sArrayNakeds.Length);
		m_aNaked.Play("NakedRun"+m_sArrayNakeds[m_iCurrentNaked]);
		m_aNaked.Resume();
		
		// Stopping first keeps only one Move coroutine running.
		StopCoroutine("Move");
		StartCoroutine("Move");
	}
	
	void LaunchLeft()
	{
		m_eDirection = DEFS.DIRECTION.LEFT;
		m_sNaked.FlipX = false;
		m_tTransform.localPosition = new Vector3(m_fScreenBoundsLeft, m_fPositionY, 700.0f);
	}
	
	void LaunchRight()
	{
		m_eDirection = DEFS.DIRECTION.RIGHT;
		m_sNaked.FlipX = true;
		m_tTransform.localPosition = new Vector3(m_fScreenBoundsRight, m_fPositionY, 700.0f);
	}
	
	IEnumerator Move()
	{
		m_oBoxColider.enabled = true;
		while(!m_bGetPlayer)
		{
			Vector3 vPosPlayer = m_tPlayer.localPosition;
			float fPosNakedY = m_tTransform.localPosition.y;
			// The height used for steering is capped at m_fMaxTop (41).
			if(fPosNakedY >  m_fMaxTop)
			{
				fPosNakedY =  m_fMaxTop;
			}
			
			float fSpeedX = 0.0f;
			float fSpeedY = 0.0f;
			
			float fDiffX = FindDifference(vPosPlayer.x, m_tTransform.localPosition.x);
			float fDiffY = FindDifference(vPosPlayer.y, fPosNakedY);
			
			// The facing lines below reduce to FlipX false when the player is to the right and
			// true when to the left, whatever the launch direction.
			if(fDiffX > m_fHalfDistanceForJump)
			{
				if(vPosPlayer.x > m_tTransform.localPosition.x) 
				{
					if(m_eDirection == DEFS.DIRECTION.LEFT)m_sNaked.FlipX = (m_eDirection != DEFS.DIRECTION.LEFT);
					if(m_eDirection == DEFS.DIRECTION.RIGHT)m_sNaked.FlipX = (m_eDirection != DEFS.DIRECTION.RIGHT);
					fSpeedX = m_fSpeedX;
				}
				else 
				{
					if(m_eDirection == DEFS.DIRECTION.LEFT)m_sNaked.FlipX = (m_eDirection == DEFS.DIRECTION.LEFT);
					if(m_eDirection == DEFS.DIRECTION.RIGHT)m_sNaked.FlipX = (m_eDirection == DEFS.DIRECTION.RIGHT);
					fSpeedX = -m_fSpeedX;
				}
			}
			
			if(fDiffY > m_fHalfDistanceForJump)
			{
				if(vPosPlayer.y > fPosNakedY)
				{
					fSpeedY = m_fSpeedY;
				}
				else
				{
					fSpeedY = -m_fSpeedY;
				}
			}
			
			// Speeds are per second, scaled by slow motion.
			float fX = fSpeedX * Time.deltaTime * DataCache.SLOW_MOTION;
			float fY = fSpeedY * Time.deltaTime * DataCache.SLOW_MOTION;
			
			m_tTransform.localPosition = new Vector3(m_tTransform.localPosition.x + fX, fPosNakedY + fY, 700.0f);
			
			// Both gaps are measured before this frame's step. For example, gaps of 5 and 6 sum to
			// 11, which is under 12.5, so the grab fires even though neither axis moved.
			if(fDiffX + fDiffY < m_fDistanceForJump)
			{
				m_bGetPlayer = true;
				GetPlayer();
			}
				
			yield return null;
		}
	}
	
	void StartHand()
	{
		if(m_bHitNaked)return;
		m_oHand.SetActive(true);
		
		Go.defaultEaseType = GoEaseType.Linear;
		m_oHand.transform.localPosition = m_vPosInitHand;
		m_oHand.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// The tween is relative to (0, -30). The hand bobs +10 in y and squashes to 1.1 × 0.8,
		// ping-ponging every 0.15 s. The -1 iteration count loops it until StopNaked removes it.
		m_oCurrentGoTweenHand = new GoTween(m_oHand.transform, m_fTimeMoveHand, new GoTweenConfig().localPosition(new Vector3(0.0f, 10.0f, 0.0f), true).scale(new Vector3(1.1f, 0.8f, 1.0f)).setIterations(-1, GoLoopType.PingPong));
		m_oCurrentGoTweenHand.timeScale = DataCache.SLOW_MOTION;
		Go.addTween(m_oCurrentGoTweenHand);
		
		
	}
	
	void GetPlayer()
	{
		if(m_bHitNaked)return;
		
		Manager.Instance.GameController.PlayerLock();
		m_tTransform.parent = m_tPlayer;
		
		m_aNaked.Play("NakedTrap"+m_sArrayNakeds[m_iCurrentNaked]);
		Manager.Instance.Player.NakedGetPlayer();
		
		Go.defaultEaseType = GoEaseType.Linear;
		// Facing right (FlipX false) gives x = -6, and facing left gives x = 6.
		float fX =  m_vPosGetPlayer.x * (!m_sNaked.FlipX ? -1 : 1);
		// StartHand runs only after the 0.1 s jump finishes.
		m_oTweenGetPlayer = new GoTween(m_tTransform, m_fTimeAnimationJump, new GoTweenConfig().localPosition(new Vector3(fX, m_vPosGetPlayer.y, 0.0f)), (c)=>{ StartHand();});
		Go.addTween(m_oTweenGetPlayer);
	}
	
	float FindDifference(float _fN1, float _fN2)
	{
		return Mathf.Abs(_fN1 - _fN2);
	}
	
	public void HitNaked()
	{
		m_iCurrentHits ++;
		// Rage mode ends the run on the first hit. Otherwise, for example, the third launch needs
		// three hits.
		if(m_iCurrentHits >= m_iHitFinished || DataCache.ENABLE_RAGE)
		{	
			m_bHitNaked = true;
			StopNaked(true);	
		}
	}	
}
