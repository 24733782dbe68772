/*
 * Drives the combo and rage meter. Hit raises a fill value and steps through the x2..x10 labels.
 * Fail resets the combo and halves the fill, and reaching the cap starts rage. The fill lives in
 * m_fProgressBar, but the drawn bar is the cap sprite's X scale, set to m_fLeftComboCapValue minus
 * the fill, so the cap shrinks as the fill grows. SeralizeValue turns each fill change into a
 * MoveBar animation, PowerDown drains the fill while it is above half, and FullDown regrows the
 * cap during rage before RageFinished restores the colours.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComboBar : MonoBehaviour
{
	public GameObject m_oComboX2;
	public GameObject m_oComboX3;
	public GameObject m_oComboX4;
	public GameObject m_oComboX5;
	public GameObject m_oComboX6;
	public GameObject m_oComboX7;
	public GameObject m_oComboX8;
	public GameObject m_oComboX9;
	public GameObject m_oComboX10;
	public tk2dSprite m_oComboBarBase;
	public tk2dSprite m_oComboBarBall;
	public tk2dSprite m_oComboBarCap;
	private float m_fTimeMoveAminationMethodTime;
	private float m_fTimeMoveAnimatiomMethodToX;
	private float m_fTimeMoveAnimatiomMethodOriginToX;
	private float m_fRightComboCapValue;
	private Vector3 m_vValueBar;
	private float m_fAlphaIn = 1.0f;
	private float m_fAlphaOut = .25f;
	private Vector3 m_vScaleNormal = new Vector3(1.0f, 1.0f, 1.0f);
	private Vector3 m_vScaleOut = new Vector3(.6f, .6f, .6f);
	private Vector3 m_vScaleIn = new Vector3(1.4f, 1.4f, 1.4f);
	private float m_fProgressBar;

	/// <summary>
	/// The three arrays share one index: slot i holds the label for multiplier i+2, its sprite and
	/// its pending hide tween.
	/// </summary>
	private GameObject[] m_oGameObjectArrayCombo = new GameObject[9];
	private tk2dSprite[] m_oSpriteArrayCombo = new tk2dSprite[9];
	private GoTween[] m_oTweenArrayHideCombo = new GoTween[9];
	/// <summary>
	/// -1 means no label is showing; HideCombo and FadeOutCombo return early on it.
	/// </summary>
	private int m_iIndexCurrentCombo = -1;
	private Transform m_oCurrentTransform;
	private int m_iCurrentCombo = 0;

	private GoTween m_oTweenRageBarBase;
	private GoTween m_oTweenRageBarBall;
	private GoTween m_oTweenRageBarCap;

	public float m_fMinPoint = 0.01f;
	public float m_fFailDivisor = 2.0f;
	/// <summary>
	/// Each hit adds (cap minus fill) divided by this, but at least m_fMinPoint; with the 0.25 cap
	/// and the defaults the quotient is at most 0.0025, so every hit adds 0.01.
	/// </summary>
	public float m_fHitMultiplier = 100;
	public float m_fSpeedDecrement = 0.005f;
	/// <summary>
	/// Seconds of RUNNING time, scaled by SLOW_MOTION, that FullDown takes to regrow the cap once
	/// rage starts.
	/// </summary>
	public float m_fTimeAnimationRage = 3;
	public float m_fTimeMoveAnimation = 0.3f;

	//condicionales para evitar recargar varias veces algunas funciones u objetos
	private bool m_bInRage = false;
	
	private Color32 m_cColorDefault = new Color32(255, 255, 255, 255);

	//总中计数 
	private int m_iValueCombo = 1;
	/// <summary>
	/// Starts at 1 and rises by one per label change, so while labels advance it equals the
	/// multiplier on screen; Fail and Reset set it back to 1.
	/// </summary>
	public int GetCombo(){
		return m_iValueCombo;
	}

	//scaleX to fill the combo
	private float m_fLeftComboCapValue = 0.25f;

	private float m_fTimer = 0.5f;
	private float m_fIntensity = 0.25f;
	private int m_iInitialCombo = 1;
	/// <summary>
	/// Hits needed beyond this count before the next label appears; it grows by one per label, so
	/// each step takes one hit more than the last.
	/// </summary>
	private int m_iNextCurrentCombo = 1;
	
	/// <summary>
	/// Returns to the idle state: stops any refill, clears the combo, hides the label, animates the
	/// cap back to full width and restores the default colours through RageFinished.
	/// </summary>
	public void Reset()
	{
		StopCoroutine("FullDown");
		m_iValueCombo = 1;
		
		m_iCurrentCombo = 0;
		m_iNextCurrentCombo = m_iInitialCombo;
		HideCombo();
		
		m_fProgressBar = 0;
		SeralizeValue();
		RageFinished();
	}
	
	// Use this for initialization
	void Start ()
	{
		m_vValueBar = new Vector3(m_fLeftComboCapValue, 0.25f, 0.25f);
		
		//array with all combo sprites and GameObjects
		m_oGameObjectArrayCombo[0] = m_oComboX2;
		m_oGameObjectArrayCombo[1] = m_oComboX3;
		m_oGameObjectArrayCombo[2] = m_oComboX4;
		m_oGameObjectArrayCombo[3] = m_oComboX5;
		m_oGameObjectArrayCombo[4] = m_oComboX6;
		m_oGameObjectArrayCombo[5] = m_oComboX7;
		m_oGameObjectArrayCombo[6] = m_oComboX8;
		m_oGameObjectArrayCombo[7] = m_oComboX9;
		m_oGameObjectArrayCombo[8] = m_oComboX10;
		
		// Both arrays have 9 slots, so all nine label fields are read here, and every label starts
		// inactive.
		int iNLength = m_oSpriteArrayCombo.Length;
		for (int i = 0; i < iNLength; i ++)
		{
			m_oSpriteArrayCombo[i] = m_oGameObjectArrayCombo[i].GetComponent<tk2dSprite>();
			m_oGameObjectArrayCombo[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Animates the current label away using the transform kept from ShowCombo, stops its shake,
	/// and marks no label as current so a pending FadeOutCombo does nothing.
	/// </summary>
	private void HideCombo()
	{
		if (m_iIndexCurrentCombo == -1)
		{
			return;
		}

		GameObject oBreakCombo = m_oGameObjectArrayCombo[m_iIndexCurrentCombo];
		float fTimeAnimation = 0.6f;
		
		// Go.defaultEaseType is shared, so each tween site in this class sets it right before
		// building its tweens.
		Go.defaultEaseType = GoEaseType.BackIn;
		
		// One tween turns, drops and shrinks the label, then deactivates it; it is kept so that
		// showing the label again stops it.
		m_oTweenArrayHideCombo[m_iIndexCurrentCombo] = new GoTween(m_oCurrentTransform, fTimeAnimation, new GoTweenConfig().rotation(new Vector3(0, 0, -125)).localPosition(new Vector3(0, -125, 0)).scale(new Vector3(0, 0, 0)), c => oBreakCombo.SetActive(false));
		Go.addTween(m_oTweenArrayHideCombo[m_iIndexCurrentCombo]);
		StopCoroutine("UpdateCoroutine");
		
		m_iIndexCurrentCombo = -1;
	}
	
	/// <summary>
	/// Needs m_iIndexCurrentCombo set to a valid slot. Removing the stored hide tween keeps an
	/// earlier hide from deactivating the label being reused.
	/// </summary>
	private void ShowCombo()
	{
		m_oGameObjectArrayCombo[m_iIndexCurrentCombo].SetActive(true);
		Go.removeTween(m_oTweenArrayHideCombo[m_iIndexCurrentCombo]);
		
		Color cInitialColor = m_oSpriteArrayCombo[m_iIndexCurrentCombo].color;
		Color cInitialColorLowAlpha = new Color(cInitialColor.r, cInitialColor.g, cInitialColor.b, m_fAlphaOut);
		Color cInitialColorFullAlpha = new Color(cInitialColor.r, cInitialColor.g, cInitialColor.b, m_fAlphaIn);
		m_oSpriteArrayCombo[m_iIndexCurrentCombo].color = cInitialColorLowAlpha;

		m_oCurrentTransform = m_oGameObjectArrayCombo[m_iIndexCurrentCombo].transform;
		// Each higher label rests 5 units higher, e.g. x4 (index 2) at y = 10; UpdateCoroutine
		// eases back to this same spot.
		m_oCurrentTransform.localPosition = new Vector3(0, 0 + 5 * m_iIndexCurrentCombo, 0);
		m_oCurrentTransform.eulerAngles = new Vector3(0 ,0 , 0);

		float fTimeAnimation = 0.3f;
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.addTween(new GoTween(m_oSpriteArrayCombo[m_iIndexCurrentCombo], fTimeAnimation, new GoTweenConfig().colorProp("color", cInitialColorFullAlpha)));
		
		// The label pops from 0.6 to 1.4 scale while fading from 0.25 to full alpha over 0.3 s;
		// FadeOutCombo later settles it at scale 1 and 0.25 alpha.
		m_oCurrentTransform.localScale = m_vScaleOut;
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oCurrentTransform, fTimeAnimation, new GoTweenConfig().scale(m_vScaleIn)));
		
		// Shake time and strength grow with the label: x4 (index 2) shakes for 0.3 s at intensity
		// 0.4, while x2 (index 0) gets a zero timer and goes straight to its rest tween.
		m_fTimer = 0.15f * m_iIndexCurrentCombo;
		m_fIntensity = 0.2f + 0.1f * m_iIndexCurrentCombo;
		StopCoroutine("UpdateCoroutine");
		StartCoroutine("UpdateCoroutine");
		
		// The fade starts 0.45 s later, after the pop; ChangeCombo cancels it if another label
		// arrives first.
		Invoke("FadeOutCombo", fTimeAnimation * 1.5f);
	}
	
	private void FadeOutCombo()
	{
		if (m_iIndexCurrentCombo == -1)
		{
			return;
		}

		Color cInitialColor = m_oSpriteArrayCombo[m_iIndexCurrentCombo].color;
		Color cInitialColorLowAlpha = new Color(cInitialColor.r, cInitialColor.g, cInitialColor.b, m_fAlphaOut);
		
		
		float fTimeAnimation = 0.5f;
		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.addTween(new GoTween(m_oSpriteArrayCombo[m_iIndexCurrentCombo], fTimeAnimation, new GoTweenConfig().colorProp("color", cInitialColorLowAlpha)));
		Go.addTween(new GoTween(m_oCurrentTransform, fTimeAnimation, new GoTweenConfig().scale(m_vScaleNormal)));
	}

	/// <summary>
	/// Ignores the label already shown and any index past x10, so the multiplier and MAX_COMBO stop
	/// rising at x10 even though hits keep counting.
	/// </summary>
	private void ChangeCombo(int _iIndex)
	{
		if (m_iIndexCurrentCombo == _iIndex)
		{
			return;
		}
		if (_iIndex >= m_oGameObjectArrayCombo.Length)
		{
			return;
		}
		StopCoroutine("UpdateCoroutine");
		CancelInvoke("FadeOutCombo");
		
		m_iValueCombo++;
		if (m_iValueCombo > DEFS_MISSIONS.MAX_COMBO)
			DEFS_MISSIONS.MAX_COMBO = m_iValueCombo;
		
		if (m_iIndexCurrentCombo != -1)
		{
			// The previous label is switched off at once rather than tweened away, so labels
			// replace one another without overlapping.
			m_oGameObjectArrayCombo[m_iIndexCurrentCombo].SetActive(false);	
		}
		
		m_iIndexCurrentCombo = _iIndex;
		
		ShowCombo();

	}

	public void Hit()
	{
		// While GameState is PAUSE or END, hits change neither the tutorial nor the bar.
		if (Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE || 
			Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
		{
			return;
		}
		
		// In the tutorial, with hits enabled, the hits at which Manager reports 6 and 7 each set
		// slow motion to 1 and advance the tutorial step.
		if (DataCache.TUTORIAL_ENABLED  && Singleton<Manager>.Instance.GetCurrentHits() == 6 && DataCache.ENABLE_HIT)
		{
			Singleton<Manager>.Instance.SetSlowMotion(1);
			DataCache.NEXT_STEP_TUTO++;
		}
		if (DataCache.TUTORIAL_ENABLED  && Singleton<Manager>.Instance.GetCurrentHits() == 7 && DataCache.ENABLE_HIT)
		{
			Singleton<Manager>.Instance.SetSlowMotion(1);
			DataCache.NEXT_STEP_TUTO++;
		}
		
		// Rage and tutorial hits change neither the combo nor the fill.
		if (m_bInRage || DataCache.TUTORIAL_ENABLED)
		{
			return;
		}
		m_iCurrentCombo++;
		
		// With m_iNextCurrentCombo starting at 1, the second hit shows x2 and the counter becomes
		// 2; three more hits then show x3, four more show x4, and so on.
		if (m_iCurrentCombo > m_iNextCurrentCombo)
		{
			ChangeCombo(m_iNextCurrentCombo - 1);
			m_iNextCurrentCombo++;
			m_iCurrentCombo = 0;
		}

		float fValueMore = m_fLeftComboCapValue - m_fProgressBar;
		float fProgressIncrement = fValueMore / m_fHitMultiplier;
		if (fProgressIncrement < m_fMinPoint)
			fProgressIncrement = m_fMinPoint;
		m_fProgressBar += fProgressIncrement;

		// With the defaults, about 25 hits take an empty bar here. The fill is then pinned at the
		// cap so the cap sprite shrinks to 0, and FullDown restarts in place of the half-bar
		// drain.
		if (m_fProgressBar >= m_fLeftComboCapValue)
		{
			Rage();
			
			m_fProgressBar = m_fLeftComboCapValue;
			SeralizeValue();
			StopCoroutine("PowerDown");
			StopCoroutine("FullDown");
			StartCoroutine("FullDown");
		}
		else
		{
			SeralizeValue();
			
			// Above half the cap (0.125), PowerDown is restarted to drain the fill back toward
			// half.
			if (m_fProgressBar > m_fLeftComboCapValue / 2)
			{
				StopCoroutine("PowerDown");
				StartCoroutine("PowerDown");
			}
		}
	}
	
	/// <summary>
	/// Keeps the colour-reset tweens in step with a changed DataCache.SLOW_MOTION; RageFinished
	/// always creates all three together, so checking one covers all.
	/// </summary>
	public void UpdateFpsAnimationsWithSlowMotion()
	{
		if (m_oTweenRageBarBall != null)
		{
			m_oTweenRageBarBall.timeScale = DataCache.SLOW_MOTION;
			m_oTweenRageBarCap.timeScale = DataCache.SLOW_MOTION;
			m_oTweenRageBarBase.timeScale = DataCache.SLOW_MOTION;
		}
	}

	/// <summary>
	/// m_bInRage blocks Hit and Fail until RageFinished clears it, and it is the loop condition
	/// that ends ChangeColor and LaunchRageScreenParticles.
	/// </summary>
	public void Rage()
	{
		m_bInRage = true;
		DataCache.ENABLE_RAGE = true;

		Singleton<Manager>.Instance.BallManager.LaunchSequenceRage();

		if (!DataCache.SLOW_DEVICE)
		{
			StopCoroutine("ChangeColor");
			StartCoroutine("ChangeColor");
			
			StopCoroutine("LaunchRageScreenParticles");
			StartCoroutine("LaunchRageScreenParticles");
		}
		
		DEFS_MISSIONS.GET_RAGE ++ ;
	}
	
	/// <summary>
	/// Tweens all three bar sprites back to white over 0.15 s scaled by slow motion; clearing
	/// m_bInRage last lets Hit and Fail work again.
	/// </summary>
	public void RageFinished()
	{
		StopCoroutine("ChangeColor");
		DataCache.ENABLE_RAGE = false;

		float fTime = 0.15f;
		
		m_oTweenRageBarBall = new GoTween(m_oComboBarBall, fTime, new GoTweenConfig().colorProp("color", (Color)m_cColorDefault));
		m_oTweenRageBarCap = new GoTween(m_oComboBarCap, fTime, new GoTweenConfig().colorProp("color", (Color)m_cColorDefault));
		m_oTweenRageBarBase = new GoTween(m_oComboBarBase, fTime, new GoTweenConfig().colorProp("color", (Color)m_cColorDefault));
		
		m_oTweenRageBarBall.timeScale = DataCache.SLOW_MOTION;
		m_oTweenRageBarCap.timeScale = DataCache.SLOW_MOTION;
		m_oTweenRageBarBase.timeScale = DataCache.SLOW_MOTION;
		
		Go.addTween(m_oTweenRageBarBall);
		Go.addTween(m_oTweenRageBarCap);
		Go.addTween(m_oTweenRageBarBase);
		
		m_bInRage = false;
	}

	/// <summary>
	/// Drops the combo to its start and hides the label. Halving the fill with the default divisor
	/// turns 0.2 into 0.1, below half, so a running PowerDown ends on its next check.
	/// </summary>
	public void Fail()
	{
		//在rage期间 combo是没有变化的。
		if (m_bInRage)
			return;

		m_iValueCombo = 1;
		m_iCurrentCombo = 0;
		m_iNextCurrentCombo = m_iInitialCombo;
		HideCombo();
		
		//从右向左运动。
		m_fProgressBar /= m_fFailDivisor;
		SeralizeValue();
	}
	
	/// <summary>
	/// Sets the cap target to cap minus fill and a duration in proportion to the distance: from X
	/// 0.25 to 0.24 the move takes 0.01 / 0.25 * 0.3 = 0.012 s. MoveBar is restarted so it begins
	/// from the cap's current scale.
	/// </summary>
	private void SeralizeValue()
	{
		//gradual variable change
		//target value
		m_fTimeMoveAnimatiomMethodToX = m_fLeftComboCapValue - m_fProgressBar;

		//time
		float fDeltaAbs = Mathf.Abs(m_oComboBarCap.scale.x - m_fTimeMoveAnimatiomMethodToX);
		m_fTimeMoveAminationMethodTime = fDeltaAbs / m_fLeftComboCapValue * m_fTimeMoveAnimation;

		StopCoroutine("MoveBar");
		StartCoroutine("MoveBar");
	}
	
	protected IEnumerator MoveBar()
	{
		// The start X is kept in a field so PowerDown can tell whether a move is still pending.
		m_fTimeMoveAnimatiomMethodOriginToX = m_oComboBarCap.scale.x;
		float fTime = 0;
		while (fTime < m_fTimeMoveAminationMethodTime)
		{
			m_vValueBar.x = Mathf.Lerp(m_fTimeMoveAnimatiomMethodOriginToX, 
									   m_fTimeMoveAnimatiomMethodToX, 
									   fTime / m_fTimeMoveAminationMethodTime);
			m_oComboBarCap.scale = m_vValueBar;
			yield return 0;
			fTime += Time.deltaTime;
		} 
		// The loop stops short of the target, and a move shorter than a frame stops at its start.
		m_vValueBar.x = m_fTimeMoveAnimatiomMethodToX;
		m_oComboBarCap.scale = m_vValueBar;

		yield return null;
	}

	/// <summary>
	/// Each pass lowers the fill by m_fSpeedDecrement per second and restarts the cap animation; it
	/// ends once the fill is at or below half the cap.
	/// </summary>
	private IEnumerator PowerDown()
	{
		while (m_fProgressBar > m_fLeftComboCapValue  / 2)
		{
			// While the last MoveBar started at a different X than its target, one extra frame is
			// waited before draining.
			if (m_fTimeMoveAnimatiomMethodOriginToX != m_fTimeMoveAnimatiomMethodToX)
			{
				yield return 0;
			}
			
			m_fProgressBar -= m_fSpeedDecrement * Time.deltaTime;
			SeralizeValue();
			yield return 0;
		}
		
		yield return null;
	}
	 	
	/// <summary>
	/// Grows the cap from m_fRightComboCapValue to full width over m_fTimeAnimationRage, using
	/// tk2dUITime scaled by SLOW_MOTION, then empties the fill and ends rage through RageFinished.
	/// </summary>
	protected IEnumerator FullDown()
	{
		float fTime = 0;

		Manager oManager = Singleton<Manager>.Instance;

		// The drain time only advances while GameState is RUNNING, so pausing freezes the bar.
		while (fTime < m_fTimeAnimationRage )
		{
			if (oManager.GameState != (int)DEFS.GAME_STATE.RUNNING)
			{
				yield return 0;
			}
			else
			{
				fTime += tk2dUITime.deltaTime * DataCache.SLOW_MOTION;
			
				m_vValueBar.x = Mathf.Lerp(m_fRightComboCapValue, m_fLeftComboCapValue, fTime / m_fTimeAnimationRage);
				m_oComboBarCap.scale = m_vValueBar;
				yield return 0;
			}
		}
		m_fProgressBar = 0;
		RageFinished();
		yield return null;
	}

	//cada 0.1s se lanzan particulas
	protected IEnumerator LaunchRageScreenParticles()
	{
		Manager oManager = Singleton<Manager>.Instance;
		// Checked once per 0.1 s wait, so particles stop within one wait after rage ends.
		while(m_bInRage)
		{
			oManager.m_oRageScreenParticles.Launch(1);
			yield return new WaitForSeconds(0.1f);	
		}
		yield return null;
	}

	/// <summary>
	/// Blends the three bar sprites from the colour they had at the last switch toward the next
	/// DEFS.COLOR_RAGE entry, wrapping at the end. With fTimeColor at 6.5, a blend completes after
	/// 1/6.5 ≈ 0.154 s of slowed time, about two waits.
	/// </summary>
	private IEnumerator ChangeColor()
	{
		int iCurrentColor = 0;
		
		float fCurrentTimeColor = 0;
		float fTimeColor = 6.5f;
		float fLastTime = Time.time;
		Color cColorInit = m_oComboBarBall.color;
		while (m_bInRage)
		{
			// The time since the last pass, so the 0.1 s waits count in full and a pass right after
			// a colour switch adds nothing.
			fCurrentTimeColor += (Time.time - fLastTime) * DataCache.SLOW_MOTION;
			fLastTime = Time.time;
			
			Color32 cColor = DEFS.COLOR_RAGE[iCurrentColor];
			float fFact = fCurrentTimeColor * fTimeColor;
			
			// When a blend completes, no wait is taken; the loop at once starts the next colour
			// from the sprite's current colour.
			if (fFact >= 1)
			{
				fCurrentTimeColor = 0;
				iCurrentColor = (iCurrentColor + 1) % DEFS.COLOR_RAGE.Length;
				
				cColorInit = m_oComboBarBall.color;
			}
			else
			{
				cColor = Color32.Lerp(cColorInit, cColor, fFact);
				m_oComboBarBall.color = (Color)cColor;
				m_oComboBarCap.color = (Color)cColor;
				m_oComboBarBase.color = (Color)cColor;

				yield return new WaitForSeconds(0.1f);
			}
		}
		
		
		yield return null;
	}

	/// <summary>
	/// Shakes the current label each frame by a random offset times m_fIntensity, with the offsets
	/// adding up, until m_fTimer runs out; it then eases the label back to its rest position and
	/// ends.
	/// </summary>
	private IEnumerator UpdateCoroutine() 
	{
		while (true)
		{
			m_fTimer -= Time.deltaTime;
			if (m_fTimer <= 0)
			{
				float fTimeAnimation = 0.2f;
				
				Go.defaultEaseType = GoEaseType.BackOut;
				Go.addTween(new GoTween(m_oCurrentTransform, fTimeAnimation, new GoTweenConfig().localPosition(new Vector3(0, 0 + 5 * m_iIndexCurrentCombo, 0))));

				yield break;
			}
			float fX = (RandomClass.GetRandom0_2() - 1) * m_fIntensity;
			float fY = (RandomClass.GetRandom0_2() - 1) * m_fIntensity;
			float fnewX = m_oCurrentTransform.localPosition.x - fX;
			float fnewY = m_oCurrentTransform.localPosition.y - fY;
			m_oCurrentTransform.localPosition = new Vector3( fnewX, fnewY, 0);

			yield return null;
		}
	}
}
