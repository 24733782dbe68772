/*
 * Drives a panel that offers extra coins for a video. Start sets its text from the system
 * language. Show activates the panel and slides it up into view, and Hide slides it back down
 * below the screen.
 */
using UnityEngine;

public class ViewForCoinsManager : MonoBehaviour {

	public GameObject m_oViewForCoin;
	private Vector3 m_vPosViewForCoinFinised = new Vector3(0, -21f, 0f);
	private Vector3 m_vPosViewForCoinInit = new Vector3(0f, -210f, 0f);

	public tk2dTextMesh m_oTextVideo;

	void Start () {
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			m_oTextVideo.text = "Obtén 100 monedas extra!";
		}
		else
		{
			m_oTextVideo.text = "Get 100 extra coins!";
		}
	
	}
	
	public void Show(){
		m_oViewForCoin.SetActive (true);
		float fTimeAnimation = 0.3f;
		Go.defaultEaseType = GoEaseType.BackOut;  
		Go.addTween(new GoTween(m_oViewForCoin.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosViewForCoinFinised, false)));
	}

	public void Hide (){
		float fTimeAnimation = 0.3f;
		Go.defaultEaseType = GoEaseType.BackIn;  
		// The panel is deactivated and the end-game screen shown only when the slide-out tween
		// completes.
		Go.addTween(new GoTween(m_oViewForCoin.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosViewForCoinInit, false) , c=>{
			m_oViewForCoin.SetActive (false);
			Singleton<Manager>.Instance.EndGameManager.ShowEndGame();
			
		}));
	}
	
	private void Buy(){	
		DataCache.DisplayVideo();
	}
	
	private void Pull(){
		Hide();
	}
}
