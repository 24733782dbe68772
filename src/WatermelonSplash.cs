/*
 * Plays a one-shot splash animation for a broken watermelon and hides the object when the clip
 * completes.
 */
using UnityEngine;

/**
 * Class for WaterMelon Splash.
 */
public class WatermelonSplash : MonoBehaviour {
	
	tk2dSpriteAnimator m_oAnimation;
	
	void Awake() {
		m_oAnimation = gameObject.GetComponent<tk2dSpriteAnimator>();
		Kill ();
	}
	
	/**
	 * Launch the WatermelonSplash.
	 */
	public void Launch () {
		gameObject.SetActive (true);
		
		/* Play the Animation. */
		m_oAnimation.Play();
		// Assignment replaces any earlier handler, so each launch hides the splash once its clip
		// ends.
		m_oAnimation.AnimationCompleted = HitCompleteDelegate;
	}
	
	void HitCompleteDelegate (tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip)
	{
		Kill();
	}
	
	public void Kill()
	{
		gameObject.SetActive (false);
	}
}
