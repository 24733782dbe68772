/*
 * One pooled explosion sprite. It hides itself on Awake, plays its animation when launched and
 * deactivates again through the completion callback.
 */
using UnityEngine;

public class VespaExplosion : MonoBehaviour
{
    tk2dSpriteAnimator m_oAnimation;

    private void Awake()
    {
        m_oAnimation = gameObject.GetComponent<tk2dSpriteAnimator>();
        Kill();
    }

    public void Launch()
    {
        gameObject.SetActive(true);
        m_oAnimation.Play();
        m_oAnimation.AnimationCompleted = HitCompleteDelegate;
    }

    private void HitCompleteDelegate(tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip)
    {
        Kill();
    }

    public void Kill()
    {
        gameObject.SetActive(false);
    }
}
