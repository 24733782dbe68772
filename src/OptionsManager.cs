/*
 * Drives the main-menu options panel: it slides the panel in and out with a rotating options
 * button, swaps it for a credits panel with a back arrow, and toggles sound. m_bIsCurrentAnimation
 * is an input lock, set when an animation starts and cleared by a tween completion or by Unblock.
 * HitPanel, ShowCredits, HideCredits, Sound and UpdateShopOS return while it is set. ShowCredits
 * registers HideCredits as the main menu's back action and blocks the main menu until the credits
 * close.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class OptionsManager : MonoBehaviour 
{
	public GameObject m_oArrowRed;
	public GameObject m_oOptions;
	public GameObject m_oButtonOptions;
	public GameObject m_oCredits;
	public tk2dSprite m_oSound;
	public tk2dSprite m_oUpdate;
	
	private Vector3 m_vPosArrowRedFinised;
	private Vector3 m_vPosArrowRedInit;
	private Vector3 m_vPosOptionsButtonFinised;
	private Vector3 m_vPosOptionsButtonInit;
	
	private Vector3 m_vPosFinisedOptions = new Vector3(50.0f, -14.0f, 0.0f);
	private Vector3 m_vPosInitOptions = new Vector3(-60.0f, -14.0f, 0.0f);
	
	private Vector3 m_vRotationFinisedButtonOptions = new Vector3(0.0f, 0.0f, 60.0f);
	private Vector3 m_vRotationInitButtonOptions = new Vector3(0.0f, 0.0f, 0.0f);
	
	private Vector3 m_vPosCreditsFinised = new Vector3(0.0f, -21.0f, -5.0f);
	private Vector3 m_vPosCreditsInit = new Vector3(0.0f, -210.0f, -5.0f);
	
	/// <summary>
	/// True from ShowOptions until HideOptions. HitPanel uses it to choose which way to toggle.
	/// </summary>
	private bool m_bIsPanelShow;
	private bool m_bIsCreditsShow;
	private bool m_bIsSoundEnable = true;
	private bool m_bIsCurrentAnimation;
	
	void Start() 
	{	
		m_vPosArrowRedFinised = DEFS.POS_ARROW_RED_FINISED;
		m_vPosArrowRedInit = DEFS.POS_ARROW_RED_INIT;
		m_vPosOptionsButtonFinised = DEFS.POS_OPTIONS_FINISED;
		m_vPosOptionsButtonInit = DEFS.POS_OPTIONS_INIT;
		
		// Any positive stored value counts as enabled. The sprite name ends in "On" or "OFF".
		m_bIsSoundEnable = Manager.Instance.IsSoundEnabled > 0;
		m_oSound.SetSprite("OptionsSound" + (m_bIsSoundEnable ? "On" : "OFF"));
	}
	
	public void ShowOptions()
	{
		// Has no lock check of its own. HitPanel and HideCredits check the lock before calling.
		m_bIsPanelShow = true;
		m_bIsCurrentAnimation = true;
		m_oOptions.SetActive(true);
		float fTime = 0.3f;
		// Each tween is built right after Go.defaultEaseType is set, which gives it that easing.
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oOptions.transform, fTime, new GoTweenConfig().localPosition(m_vPosFinisedOptions)));
		Go.defaultEaseType = GoEaseType.BackOut;
		// Only the button rotation's completion clears the lock. Both tweens last 0.3 s.
		Go.addTween(new GoTween(m_oButtonOptions.transform, fTime, new GoTweenConfig().rotation(m_vRotationFinisedButtonOptions), (c)=>{
			m_bIsCurrentAnimation = false;
		}));
	}
	
	public void HideOptions()
	{
		// Returns when the panel is already hidden, so ShowCredits can call it in either state.
		if(!m_bIsPanelShow) return;
		m_bIsCurrentAnimation = true;
		m_bIsPanelShow = false;
		float fTime = 0.3f;
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oOptions.transform, fTime, new GoTweenConfig().localPosition(m_vPosInitOptions), (c)=>{
			m_oOptions.SetActive(false);
		}));
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oButtonOptions.transform, fTime, new GoTweenConfig().rotation(m_vRotationInitButtonOptions), (c)=>{
			m_bIsCurrentAnimation = false;
		}));
	}
	
	public void Block()
	{
		m_bIsCurrentAnimation = true;
	}
	
	public void Unblock()
	{
		m_bIsCurrentAnimation = false;
	}
	
	void HideCredits()
	{
		if(m_bIsCurrentAnimation)return;
		m_bIsCurrentAnimation = true;
		// Reopens the options panel while the credits leave. The credits tween completion, also at
		// 0.3 s, clears the lock and unblocks the main menu.
		ShowOptions();
		
		float fTime = 0.3f;
		Go.defaultEaseType = GoEaseType.Linear;
		// The arrow moves in half the time (0.15 s) and is then deactivated.
		Go.addTween(new GoTween(m_oArrowRed.transform, fTime*0.5f, new GoTweenConfig().localPosition(m_vPosArrowRedInit), (c)=>{
			m_oArrowRed.SetActive(false);
		}));
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oButtonOptions.transform, fTime, new GoTweenConfig().localPosition(m_vPosOptionsButtonFinised)));
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oCredits.transform, fTime, new GoTweenConfig().localPosition(m_vPosCreditsInit), (c)=>{
			m_bIsCurrentAnimation = false;
			m_oCredits.SetActive(false);
			m_bIsCreditsShow = false;
			Singleton<Manager>.Instance.MainMenuManager.Unblock();
		}));
		
	}
	
	public bool CreditsIsShow()
	{
		return m_bIsCreditsShow;	
	}
	
	void HitPanel()
	{
		if(m_bIsCurrentAnimation) return;
		
		MasterAudio.PlaySound("SFX_Boton");
		if(m_bIsPanelShow)
		{
			HideOptions();
		}
		else
		{
			ShowOptions();
		}
	}
	
	void ShowCredits()
	{
		if(m_bIsCurrentAnimation)return;
		
		m_bIsCurrentAnimation = true;
		m_bIsCreditsShow = true;
		Singleton<Manager>.Instance.MainMenuManager.Block();
		float fTime = 0.3f;
		// The main menu's back button now closes the credits.
		Singleton<Manager>.Instance.MainMenuManager.m_aCallButtonBack = HideCredits;
		HideOptions();
		Go.defaultEaseType = GoEaseType.Linear;
		Go.addTween(new GoTween(m_oButtonOptions.transform, fTime*0.5f, new GoTweenConfig().localPosition(m_vPosOptionsButtonInit)));
		m_oArrowRed.SetActive(true);
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oArrowRed.transform, fTime, new GoTweenConfig().localPosition(m_vPosArrowRedFinised)));
		// Reset to below the screen (y -210) before activation, so the slide always starts from
		// there.
		m_oCredits.transform.localPosition = m_vPosCreditsInit;
		m_oCredits.SetActive(true);
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oCredits.transform, fTime, new GoTweenConfig().localPosition(m_vPosCreditsFinised), (c)=>{
			m_bIsCurrentAnimation = false;
			Singleton<Manager>.Instance.MainMenuManager.UnblockRedArrow();
		}));
		
	}
	
	void Sound()
	{
		if(m_bIsCurrentAnimation) return;
		
		Singleton<Manager>.Instance.ToggleSound();
		// The local flag flips alongside Manager.ToggleSound so the sprite matches it.
		m_bIsSoundEnable = !m_bIsSoundEnable;
		m_oSound.SetSprite("OptionsSound" + (m_bIsSoundEnable ? "On" : "OFF"));
	}
	
	private void UpdateShopOS()
	{
		if(m_bIsCurrentAnimation) return;
		// Opens a Google Play leaderboard. Like the other buttons, it is blocked during
		// animations.
		SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById("YOUR_LEADERBOARD_ID");
	}
}
