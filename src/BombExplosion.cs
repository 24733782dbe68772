/*
 * Plays a pooled explosion sprite animation once: Launch activates the object and starts the
 * animator, and the completion callback deactivates it again. Awake hides it at start.
 */
using UnityEngine;

public class BombExplosion : MonoBehaviour
{
	tk2dSpriteAnimator m_oAnimation;
	
	void Awake()
	{
		m_oAnimation = gameObject.GetComponent<tk2dSpriteAnimator>();
		
		// DEACTIVE BOMB
		Kill();
	}
	
	public void Launch()
	{
		// ACTIVATION
		gameObject.SetActive(true);
		
		m_oAnimation.Play();
		
		m_oAnimation.AnimationCompleted = HitCompleteDelegate;
	}
	
	void HitCompleteDelegate(tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip)
	{
		Kill();
	}
	
	public void Kill()
	{		
		// DISABLE
		gameObject.SetActive(false);
	}
}
