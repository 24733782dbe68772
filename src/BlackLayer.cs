/*
 * Controls a full-screen black overlay that dims the scene. Initialize sizes the sprite to the
 * camera's screen extents and hides it; FadeIn and FadeOut show or hide it, tweening alpha over
 * 0.15 s unless the device is slow or a fast change is requested. Initialize must run before
 * either fade, because it fetches the sprite.
 */
using UnityEngine;

public class BlackLayer : MonoBehaviour 
{
	
	private tk2dSprite m_oSprite;
	
	/// <summary>
	/// Alpha 100 of 255, about 39 percent.
	/// </summary>
	private Color m_oColorIn = new Color32(0,0,0, 100);
	private Color m_oColorOut = new Color32(0,0,0, 0);
	
	public void Initialize () {
		
		m_oSprite = gameObject.GetComponent <tk2dSprite>();

		m_oSprite.scale = new Vector3(Singleton<Manager>.Instance.Camera2D.ScreenExtents.width, Singleton<Manager>.Instance.Camera2D.ScreenExtents.height,1);
		
		m_oSprite.color = m_oColorOut;
		
		gameObject.SetActive(false);
	}
	
	

	
	public void FadeIn(bool _bFast = false)
	{	
		
		gameObject.SetActive(true);
		

		if (!DataCache.SLOW_DEVICE && !_bFast) {
			float fTimeAnimation = 0.15f;
			
			Go.defaultEaseType = GoEaseType.Linear;
			Go.addTween(new GoTween(m_oSprite, fTimeAnimation, new GoTweenConfig().colorProp("color", m_oColorIn)));
			
		}
		else {
			m_oSprite.color = m_oColorIn;
		}
		
	}
	
	public void FadeOut(bool _bFast = false)
	{
		

		if (!DataCache.SLOW_DEVICE && !_bFast) {
			float fTimeAnimation = 0.15f;
			
			Go.defaultEaseType = GoEaseType.Linear;
			// The object is deactivated only when the fade finishes, so the dimming stays visible
			// during the tween.
			Go.addTween(new GoTween(m_oSprite, fTimeAnimation, new GoTweenConfig().colorProp("color", m_oColorOut), 
				delegate(AbstractGoTween goTween) {
					gameObject.SetActive(false);
				}));
		
		}
		else {
			gameObject.SetActive(false);
			m_oSprite.color = m_oColorOut;
		}

	}

}
