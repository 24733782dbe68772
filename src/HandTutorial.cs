/*
 * Shows a tutorial hand that slides from below the screen to a target point and then bounces there
 * until killed. Initialize must run first to set the start point and parent the hand to the camera
 * anchor. After the slide, Launch sets the global hit flag and starts the endless bounce. Kill
 * stops the bounce and hides the hand.
 */
using UnityEngine;

public class HandTutorial : MonoBehaviour {
	public GameObject		m_oHand;
	private Vector3			m_vPosInitHand;
	
	#region - GoTween Vars -
	private GoTween			m_oCurrentGoTweenHand;
	#endregion

	#region - Float Vars -
	private float			m_fTimeMoveHand							= 0.35f;
	private float			m_fTimeMoveHandToPosition				= 0.3f;
	#endregion

	#region - Bool Vars -
	private bool			m_bIsDead;
	#endregion

	public void Initialize(){
		m_bIsDead 			= false;
		// Start point is 50 units below the screen bottom, at x 0.
		m_vPosInitHand 		= new Vector3(0, Manager.Instance.ScreenBoundsBottom - 50, 0);
		m_oHand.transform.parent = Manager.Instance.Camera2DAnchorLC.transform;
	}
	
	public void Launch(Vector3 _vPosFinished){
		m_oHand.transform.localPosition = m_vPosInitHand;
		
		Go.addTween(new GoTween(m_oHand.transform, m_fTimeMoveHandToPosition, new GoTweenConfig()
			.localPosition(new Vector3(_vPosFinished.x , _vPosFinished.y - 25, 0), false)
			, (AbstractGoTween c) => {
				DataCache.ENABLE_HIT = true;
				EffectMove();
		}));
	}
	
	private void EffectMove(){
		// Kill can run during the slide; this check stops the bounce from starting after it.
		if(m_bIsDead) return;
		m_oHand.transform.localScale = new Vector3(1, 1, 1);
		
		m_oCurrentGoTweenHand = new GoTween(m_oHand.transform, m_fTimeMoveHand, new GoTweenConfig()
			.localPosition(new Vector3(0, 10, 0), true)
			.scale(new Vector3(1.2f, 0.85f, 1f), false)
			.setIterations(-1, GoLoopType.PingPong)
		);
		
		Go.addTween(m_oCurrentGoTweenHand);
	}
	
	public void Kill(){
		m_bIsDead = true;
		// The endless bounce is taken out of the tween system, or it would go on moving the hidden hand.
		Go.removeTween(m_oCurrentGoTweenHand);
		m_oCurrentGoTweenHand = null;
		m_oHand.SetActive(false);
	}
}
