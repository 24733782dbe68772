/*
 * Drives one pooled kick-hit sprite. Launch places and shows it, then waits DEFS.STOP_MOTION_TIME
 * before StartUpdateCoroutine picks a clip from the current combo. The clip's completion callback
 * hides the object again.
 */
using UnityEngine;
using System.Collections;

public class HitEffect : MonoBehaviour
{
	#region - Float Vars -
	private float m_fCurrentTime;
	
	private float m_fDurationTime = 0.25f;
	#endregion
	
	#region Special Vars
	private string[] 				m_sArrayAnimations = new string[]{"FXKickWhite", "FXKickYellow", "FXKickBlue", "FXKickGreenBlue"};

	private tk2dSprite				m_oSprite;
	private tk2dSpriteAnimator		m_oAnimation;
	
	private int						m_iRandomHitAnimation;
    #endregion
	
    #region Awake, Initialize & Kill

	private void Awake(){		
		// Takes the first sprite and animator on this object, then hides it until Launch.
		m_oSprite		= transform.GetComponents<tk2dSprite>()[0];
		m_oAnimation	= transform.GetComponents<tk2dSpriteAnimator>()[0];
		Kill();
	}
	
	public void Launch(Vector3 _vPosition, bool _bFlipX, DEFS.TYPE_KICK _eTypeKick){
		gameObject.SetActive(true);
		
		Vector3 	vOffset;
		vOffset 		= new Vector3();
		// KICK_D flips the sense of _bFlipX; the effect goes 14 units toward the flipped side and
		// 6 units up.
		if((_eTypeKick != DEFS.TYPE_KICK.KICK_D) ? _bFlipX : !_bFlipX){
			vOffset 	= new Vector3(_vPosition.x - 14f,  _vPosition.y + 6f, transform.localPosition.z);
		}else{
			vOffset 	= new Vector3(_vPosition.x + 14f,  _vPosition.y + 6f, transform.localPosition.z);	
		}
			
		transform.localPosition = vOffset;
		m_oSprite.FlipX = (_eTypeKick != DEFS.TYPE_KICK.KICK_D) ? _bFlipX : !_bFlipX;
		m_oSprite.color	= new Color(1, 1, 1, 0.8f);
		m_fCurrentTime	= 0;
		// A relaunch cancels any pending start, so only the latest launch plays its clip.
		StopCoroutine("UpdateCoroutine");
		CancelInvoke("StartUpdateCoroutine");
		Invoke("StartUpdateCoroutine", DEFS.STOP_MOTION_TIME);
	}
	
	public void Kill(){
		gameObject.SetActive(false);
	}
	
	private void StartUpdateCoroutine(){
		
		int 	iCurrentCombo 	= Manager.Instance.ComboBar.GetCombo();
		
		int iRandomHitAnimation;
		
		// Combo 1 to 3 uses the first clip at half alpha, 4 to 6 the second and 7 to 9 the third.
		// Combo 0 or 10 and up falls to the last clip.
		if(iCurrentCombo > 0 && iCurrentCombo < 4){
			iRandomHitAnimation = 0;
			m_oSprite.color = new Color(1, 1, 1, 0.5f);
		}else if(iCurrentCombo > 3 && iCurrentCombo < 7){
			iRandomHitAnimation = 1;
		}else if(iCurrentCombo > 6 && iCurrentCombo < 10){
			iRandomHitAnimation = 2;
		}else{
			iRandomHitAnimation = 3;
		}
		
		// Rage always forces the last clip.
		if(DataCache.ENABLE_RAGE){
			iRandomHitAnimation = 3;
		}
		
		m_oAnimation.Play(m_sArrayAnimations[iRandomHitAnimation]);
		// Hides the effect when the clip finishes.
		m_oAnimation.AnimationCompleted = HitCompleteDelegate;
	}
	
	private void HitCompleteDelegate(tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip){
		Kill();
	}
	
    #endregion

    #region Methods

    /// <summary>
    /// Fades alpha linearly from 1 to 0 over m_fDurationTime and then hides the effect; for
    /// example, 0.1 s into 0.25 s gives alpha 0.6.
    /// </summary>
    private IEnumerator UpdateCoroutine(){
        while (true){
            m_fCurrentTime += Time.deltaTime;
			
			if(m_fCurrentTime < m_fDurationTime){
				float	fAlpha 	= 1 - (m_fCurrentTime / m_fDurationTime);
				m_oSprite.color	= new Color(1, 1, 1, fAlpha);
            	yield return null;
			}else{
				Kill();
				StopCoroutine("UpdateCoroutine");
				break;
			}
        }
    }
    #endregion

}
