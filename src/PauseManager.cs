/*
 * Toggles pause. Pause flips the game state between RUNNING and PAUSE, stops or restarts time, and
 * shows or hides the pause view. Show moves the sound button under the red arrow's parent at a
 * fixed spot. Hide restores the parent and position captured in Start.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour 
{
	public GameObject m_oArrowRed;
	public GameObject m_oButtonSound;
	public GameObject m_oPauseText;
	
	private Vector3 m_vPosArrowRedInit;
	private Vector3 m_vPosArrowRedFinised;
	private Vector3 m_vPosButtonSoundInit;
	private Vector3 m_vPosButtonSoundFinised = new Vector3(40.0f, -15.0f, -5.0f);

	private Transform m_oParrentButtonSound;
	
	private Manager m_oManager;
	
	void Start () 
	{	
		m_oManager = Manager.Instance;
		
		// Captured once so Hide can put the sound button back.
		m_vPosButtonSoundInit = m_oButtonSound.transform.localPosition;
		m_oParrentButtonSound = m_oButtonSound.transform.parent;
		m_vPosArrowRedFinised = DEFS.POS_ARROW_RED_FINISED;
		m_vPosArrowRedInit = DEFS.POS_ARROW_RED_INIT;
		foreach(Transform oChild in m_oPauseText.transform)
		{
			// Pause text starts hidden.
			oChild.renderer.enabled = false;
		}
	}	
	
	void Show()
	{
		// While paused, the back button surrenders.
		m_oManager.MainMenuManager.m_aCallButtonBack = Surrender;
		m_oManager.BlackLayer.FadeIn(true);
		m_oArrowRed.SetActive(true);
		m_oArrowRed.transform.localPosition = m_vPosArrowRedFinised;
		m_oButtonSound.transform.parent = m_oArrowRed.transform.parent;
		m_oButtonSound.transform.localPosition = m_vPosButtonSoundFinised;
		Singleton<Manager>.Instance.MissionsManager.ShowViewMissions();
		foreach(Transform oChild in m_oPauseText.transform)
		{
			oChild.renderer.enabled = true;
		}
	}		
	
	void Hide()
	{	Singleton<Manager>.Instance.BlackLayer.FadeOut(true);
		m_oArrowRed.SetActive(false);
		m_oArrowRed.transform.localPosition = m_vPosArrowRedInit;
		m_oButtonSound.transform.parent = m_oParrentButtonSound;
		m_oButtonSound.transform.localPosition = m_vPosButtonSoundInit;
		Singleton<Manager>.Instance.MissionsManager.HideViewMissions();
		foreach(Transform oChild in m_oPauseText.transform)
		{
			oChild.renderer.enabled = false;
		}
	}
	
	public void Pause()
	{
		if(m_oManager.GameState == (int)DEFS.GAME_STATE.RUNNING)
		{
			m_oManager.GameState = (int)DEFS.GAME_STATE.PAUSE;
			m_oManager.BallManager.HighlightOffAllObjects();
			// A time scale of 0 freezes time-scaled updates until resuming sets it back to 1.
			Time.timeScale = 0;
			Show();
		}
		else if(m_oManager.GameState == (int)DEFS.GAME_STATE.PAUSE)
		{
			m_oManager.GameState = (int)DEFS.GAME_STATE.RUNNING;
			Time.timeScale = 1;
			m_oManager.BallManager.HighlightOnAllObjects();
			Hide();
		}
	}
	
	private void Surrender()
	{
		Hide();
		// Called while paused, this resumes: the state goes to RUNNING, the time scale to 1, and
		// Hide runs again.
		Pause();	
		m_oManager.GameController.Surrender();
		m_oManager.MainMenuManager.ShowMenu();
	}
}
