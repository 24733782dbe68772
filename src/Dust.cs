/*
 * Pooled dust puff that starts hidden. A launch call shows it at a height based on the floor line
 * and plays a one-shot tk2d clip. When the clip completes, the puff deactivates itself so the pool
 * can reuse it.
 */
using UnityEngine;

public class Dust : MonoBehaviour
{
    private tk2dSprite m_oSprite;
    private tk2dSpriteAnimator m_oAnimation;

    private void Awake()
    {
        // Takes the first tk2dSprite and tk2dSpriteAnimator on this object; indexing [0] throws if
        // either is absent, so both must sit on the same GameObject.
        m_oSprite = transform.GetComponents< tk2dSprite >()[0];
        m_oAnimation = transform.GetComponents< tk2dSpriteAnimator >()[0];
        // Deactivated at once so a new instance stays invisible until launched.
        Kill();
    }

    //--------------------------------------------------------------------------
    public void LaunchLand( Vector3 _vPosition)
    {
        gameObject.SetActive( true);
        m_oAnimation.Play( "DustLand");
        // Plain assignment replaces any earlier completion handler instead of adding another.
        m_oAnimation.AnimationCompleted = HitCompleteDelegate;
        m_oSprite.scale = new Vector3( 0.5f, 0.5f, 0.5f);
        // Landing dust sits 6 units above the floor line, while jump dust sits on the line itself.
        // Only x comes from the argument, and the world z is written into the local position.
        transform.localPosition = new Vector3( _vPosition.x, Singleton<Manager>.Instance.FloorPositionY + 6, transform.position.z);
    }

    //--------------------------------------------------------------------------
    public void LaunchJump( Vector3 _vPosition)
    {
        gameObject.SetActive( true);
        m_oAnimation.Play( "DustJump");
        m_oAnimation.AnimationCompleted = HitCompleteDelegate;
        m_oSprite.scale = new Vector3( 0.5f, 0.5f, 0.5f);
        transform.localPosition = new Vector3( _vPosition.x, Singleton<Manager>.Instance.FloorPositionY, transform.position.z);
    }

    //--------------------------------------------------------------------------
    public void Kill()
    {
        gameObject.SetActive( false);
    }

    //--------------------------------------------------------------------------
    private void HitCompleteDelegate( tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip)
    {
        Kill();
    }
}
