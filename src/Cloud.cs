/*
 * Loops a background cloud across the screen. It drifts left at a random speed each frame, and a
 * slower check moves it back to the right edge once it has passed the left edge. On return it gets
 * a new height, speed and flip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour
{
	private tk2dSprite m_oSprite;
	
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
	
	private float m_fSpeed;
	
	/// <summary>
	/// Bounds are pushed out by half this width, so the cloud is fully off screen before it wraps.
	/// Example: a left bound of -160 becomes -260.
	/// </summary>
	private float m_fWidth = 200;
	
	private float m_fSpeedStart = 1.0f;
	private float m_fSpeedEnd = 14.0f;
	
	private float m_fPositionYMin = 55;
	private float m_fPositionYMax = 90;
	
	// Use this for initialization
	private void Start () 
	{
		m_oSprite = gameObject.GetComponent<tk2dSprite>();
		
		// Speed ranges from 1 to 14 units per second.
		m_fSpeed = Mathf.Lerp(m_fSpeedStart, m_fSpeedEnd, RandomClass.GetRandomFloat0_1());
		
		m_fScreenBoundsLeft = Manager.Instance.ScreenBoundsLeft - m_fWidth * 0.5f;
		m_fScreenBoundsRight = Manager.Instance.ScreenBoundsRight + m_fWidth * 0.5f;
		
		StartCoroutine("Move");
		StartCoroutine("CheckIsOutOfBounds");
	}
	
	IEnumerator Move() 
	{
		while(true)
	    {
		 	// Scaled by DataCache.SLOW_MOTION, so clouds slow down with the game.
		 	transform.localPosition = new Vector3(transform.localPosition.x - m_fSpeed * Time.deltaTime * DataCache.SLOW_MOTION, transform.localPosition.y, transform.localPosition.z);
			
			yield return null;
		}
	}
	
	IEnumerator CheckIsOutOfBounds()
	{
		while(true)
		{
			if(!IsOutOfBounds())
		    {
		        // The check runs only every 2 s, so a cloud can drift up to 2 s past the left
		        // bound before it wraps.
		        yield return new WaitForSeconds(2.0f);			
			}
			else
			{
				Reposition();
				
				yield return new WaitForSeconds(2.0f);
			}
		}
	}
	
	private void Reposition()
	{
		if(RandomClass.GetRandom0_1() > 0)
		{
			m_oSprite.FlipX = true;
		}
		else
		{
			m_oSprite.FlipX = false;
		}
		
		float fPosY = Mathf.Lerp(m_fPositionYMin, m_fPositionYMax, RandomClass.GetRandomFloat0_1());
		
		m_fSpeed = Mathf.Lerp(m_fSpeedStart, m_fSpeedEnd, RandomClass.GetRandomFloat0_1());
		
		// Placed at the widened right bound, just outside the screen, at a random height between
		// 55 and 90.
		transform.localPosition = new Vector3(m_fScreenBoundsRight, fPosY, transform.localPosition.z);
	}

	private bool IsOutOfBounds()
	{		
		//Left		
		if(transform.localPosition.x < m_fScreenBoundsLeft)	
		{
			return true;
		}
		
		return false;
	}	
}
