/*
 * Animates a background bird that flies left to right across the upper screen, waiting a random 1
 * to 5 s before each pass. Start places it just off the left edge at a random height and speed,
 * and after the wait starts Move and CheckIsOutOfBounds. Once the bird passes the right edge,
 * Reposition sends it back to the left with a new height, speed and facing, and Move pauses for
 * another random wait.
 */
using UnityEngine;
using System.Collections;

public class Bird : MonoBehaviour {
	
	tk2dSprite m_oSprite;

	/// <summary>
	/// Half of this width widens the screen bounds on each side (27.5 units), so the bird starts
	/// and resets fully out of view.
	/// </summary>
	private float m_fWidth =55f;
	
	private float m_fScreenBoundsLeft;
	private float m_fScreenBoundsRight;
		
	private float m_fSpeed;

	private float m_fSpeedMin = 8;
	private float m_fSpeedMax = 15;
	
	private float m_fTimeStopMin = 1;
	private float m_fTimeStopMax = 5;

	private float m_fPositionYMin = 48;
	private float m_fPositionYMax = 85;

	// Use this for initialization
	void Start () {

		m_oSprite = gameObject.GetComponent <tk2dSprite>();
		
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft - m_fWidth*0.5f; 
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight + m_fWidth*0.5f;

		float fPositionY = Mathf.Lerp(m_fPositionYMin, m_fPositionYMax, RandomClass.GetRandomFloat0_1());

		transform.localPosition = new Vector3(m_fScreenBoundsLeft, fPositionY, transform.localPosition.z);
		
		m_fSpeed = Mathf.Lerp(m_fSpeedMin, m_fSpeedMax, RandomClass.GetRandomFloat0_1());
		
		float fTimeStop = Mathf.Lerp(m_fTimeStopMin, m_fTimeStopMax, RandomClass.GetRandomFloat0_1());

		// Invoke takes the method name as a string, so renaming StartRutines breaks this call
		// without any compile error.
		Invoke("StartRutines", fTimeStop);
		
		

	}
	
	void StartRutines () {

		StartCoroutine ("Move");
		StartCoroutine ("CheckIsOutOfBounds");

	}


	/// <summary>
	/// Must be called again whenever DataCache.SLOW_MOTION changes, because the clip rate is set
	/// only here.
	/// </summary>
	public void UpdateFpsAnimationsWithSlowMotion()
	{
		gameObject.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_STANDARD*DataCache.SLOW_MOTION;
	}


	IEnumerator Move () {
		
		while(true) {
			
			// The bird always moves toward +x; the flip set in Reposition does not change its
			// direction.
			transform.localPosition = new Vector3 (transform.localPosition.x + m_fSpeed  * Time.deltaTime * DataCache.SLOW_MOTION  , transform.localPosition.y, transform.localPosition.z);
			yield return null;
		}	
	}


	IEnumerator CheckIsOutOfBounds () {
		
		while(true) {
			
			if(IsOutOfBounds()==false) {
				// With a 2 s poll, the bird can travel up to 2 × 15 = 30 units past the right
				// bound before it is reset.
				yield return new WaitForSeconds(2f);
				
			}
			else {
				
				Reposition();
				
				StopCoroutine("Move");
				
				float fTimeStop = Mathf.Lerp(m_fTimeStopMin, m_fTimeStopMax, RandomClass.GetRandomFloat0_1());
			
				// Move stays stopped during this wait, so the bird sits off the left edge until
				// the pause ends.
				yield return new WaitForSeconds(fTimeStop);
				
				StartCoroutine("Move");
				
			}
			
		}
	}


	private void Reposition(){


		if(RandomClass.GetRandom0_1() > 0) {
			m_oSprite.FlipX =true;
		} else {
			m_oSprite.FlipX =false;
		}
		
		float fPositionY = Mathf.Lerp(m_fPositionYMin, m_fPositionYMax, RandomClass.GetRandomFloat0_1());

		m_fSpeed =Mathf.Lerp(m_fSpeedMin, m_fSpeedMax, RandomClass.GetRandomFloat0_1());
		
		transform.localPosition = new Vector3(m_fScreenBoundsLeft, fPositionY, transform.localPosition.z);
		
	}
	
	private bool IsOutOfBounds () {
		if (transform.localPosition.x > m_fScreenBoundsRight) {
			return true;
		}
		
		return false;
		
	}
	
	
}
