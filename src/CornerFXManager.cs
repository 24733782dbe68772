/*
 * Flashes four corner sprites in one colour and fades them out. Launch sets the colour and alpha
 * and, after DEFS.STOP_MOTION_TIME, starts UpdateCoroutine, which lowers alpha over the duration
 * scaled by DataCache.SLOW_MOTION. When the fade ends, Stop clears the alpha and Kill deactivates
 * the corners. R, G, B and A hold the current flash colour in the 0 to 1 range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CornerFXManager : MonoBehaviour
{
	private float m_fDurationTime;
	private float m_fCurrentTime;
	
	public GameObject m_oCornerFXUL;
	public GameObject m_oCornerFXUR;
	public GameObject m_oCornerFXLL;
	public GameObject m_oCornerFXLR;
	
	private tk2dSprite m_oCornerFXULSprite;
	private tk2dSprite m_oCornerFXURSprite;
	private tk2dSprite m_oCornerFXLLSprite;
	private tk2dSprite m_oCornerFXLRSprite;
	private float R;
	private float G;
	private float B;
	private float A;
	
	/// <summary>
	/// Caches the sprites and hides the corners with Stop, so nothing shows before the first
	/// Launch.
	/// </summary>
	private void Awake()
	{
		m_oCornerFXULSprite = m_oCornerFXUL.GetComponent<tk2dSprite>();
		m_oCornerFXURSprite = m_oCornerFXUR.GetComponent<tk2dSprite>();
		m_oCornerFXLLSprite = m_oCornerFXLL.GetComponent<tk2dSprite>();
		m_oCornerFXLRSprite = m_oCornerFXLR.GetComponent<tk2dSprite>();
		R = 1;
		G = 1;
		B = 1;
		A = 0;
		
		Stop();
	}
	
	private void Stop()
	{
		m_oCornerFXULSprite.color = new Color(R,G,B,0);
		m_oCornerFXURSprite.color = new Color(R,G,B,0);
		m_oCornerFXLLSprite.color = new Color(R,G,B,0);
		m_oCornerFXLRSprite.color = new Color(R,G,B,0);
		Kill();
	}
	
	public void Launch(byte _R, byte _G, byte _B, byte _A, float _fDurationTime = 0.4f)
	{
		m_fDurationTime = _fDurationTime;
		m_oCornerFXUL.SetActive(true);
		m_oCornerFXUR.SetActive(true);
		m_oCornerFXLL.SetActive(true);
		m_oCornerFXLR.SetActive(true);
		// Byte channels become values from 0 to 1, e.g. 255 gives 1 and 51 gives 0.2.
		R = _R/255f;
		G = _G/255f;
		B = _B/255f;
		A = _A/255f;
		m_oCornerFXULSprite.color = new Color(R,G,B,A);
		m_oCornerFXURSprite.color = new Color(R,G,B,A);
		m_oCornerFXLLSprite.color = new Color(R,G,B,A);
		m_oCornerFXLRSprite.color = new Color(R,G,B,A);

		m_fCurrentTime = 0;
		// Relaunching cancels any running fade and any pending start, so the new flash restarts at
		// its launch alpha.
		StopCoroutine("UpdateCoroutine");

		CancelInvoke("StartUpdateCoroutine");
		Invoke("StartUpdateCoroutine", DEFS.STOP_MOTION_TIME);
	}
	
	public void Kill()
	{
		m_oCornerFXUL.SetActive(false);
		m_oCornerFXUR.SetActive(false);
		m_oCornerFXLL.SetActive(false);
		m_oCornerFXLR.SetActive(false);
	}
	
	private void StartUpdateCoroutine()
	{
		StartCoroutine("UpdateCoroutine");
	}

	private IEnumerator UpdateCoroutine()
	{
		while (true)
		{
			m_fCurrentTime += Time.deltaTime * DataCache.SLOW_MOTION;
			if (m_fCurrentTime < m_fDurationTime)
			{
				// The fade runs from the launch alpha down to 0.
				float fAlpha = A * (1 - m_fCurrentTime / m_fDurationTime);
				m_oCornerFXULSprite.color = new Color(R,G,B,fAlpha);
				m_oCornerFXURSprite.color = new Color(R,G,B,fAlpha);
				m_oCornerFXLLSprite.color = new Color(R,G,B,fAlpha);
				m_oCornerFXLRSprite.color = new Color(R,G,B,fAlpha);
				yield return null;
			}
			else
			{
				Stop();
				StopCoroutine("UpdateCoroutine");
				yield break;
			}
		}
	}
}
