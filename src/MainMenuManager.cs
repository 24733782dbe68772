/*
 * Animates the main menu with GoKit tweens and routes its buttons to other managers held by the
 * singleton Manager. SkipIntro hides the title (HideIntro) and calls ShowMenu. ShowMenu resets
 * start positions and runs three staggered "in" phases chained by Invoke. A menu button runs
 * HideMenu's three "out" phases and stores a callback, which the last out-tween calls.
 * m_bIsCurrentAnimation blocks overlapping transitions. A logo effect replays at random 2 to 4 s
 * intervals throughout.
 */
using System;
using UnityEngine;
using MiniJSON;
using DarkTonic.MasterAudio;

public class MainMenuManager : MonoBehaviour 
{
	#region EDITOR VARIABLES

	public GameObject 	m_oCloset;
	public GameObject 	m_oBlackboard;
	public GameObject 	m_oPlay;
	public GameObject 	m_oCointCount;
	public GameObject 	m_oOptions;
	public GameObject 	m_oTitleGame;
	public GameObject 	m_oLogoFX;
	public GameObject 	m_oPlayer;
	public GameObject   m_oTextTapToPlay01;
	public GameObject   m_oTextTapToPlay02;
	
	#endregion EDITOR VARIABLES
	
	// ANIMS
	private tk2dSpriteAnimator 	m_AnimatorLogoFX; 
	private Vector3 			m_vPosFinishedCloset = new Vector3(-23, 50, 0);
	private Vector3 			m_vPosFinishedBlackboard = new Vector3(23, 45, 0);
	private Vector3 			m_vPosFinishedCointCount;
	private Vector3 			m_vPosFinishedOptions;
	private Vector3 			m_vPosInitCloset = new Vector3(50, 50, 0);
	private Vector3 			m_vPosInitBlackboard = new Vector3(-45, 45, 0);
	private Vector3 			m_vPosInitOptions;
	private Vector3 			m_vScaleFinishedPlay = new Vector3(1f, 1f, 1f);
	private Vector3 			m_vScaleInitPlay = new Vector3(0f, 0f, 1f);
	private Vector3 			m_vPosInitTitleGame = new Vector3(0f, 30f, 0f);
	private Vector3 			m_vScaleFinisedTitleGame = new Vector3(0.75f, 0.75f, 0.75f);
	private Vector3 			m_vScaleInitTitleGame = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Called by Back. It is public and assigned from outside, so it must be set before the back
	/// button is used.
	/// </summary>
	public 	System.Action 		m_aCallButtonBack; 
	/// <summary>
	/// Set by StartGame, ShowCloset or ShowUpdates and called only when Phase03Out's tween
	/// completes.
	/// </summary>
	private System.Action 		m_aCallBackShowSubmenu;
	private bool 				m_bIsCurrentAnimation;
	private bool 				m_bIsFirstTimeTitle = true;
	private bool 				m_bIsBlockedMenus;
	private bool 				m_bIsBlockedRedArrow;
	private float 				m_fMinTimeLogoFX = 2f;			
	private float 				m_fMaxTimeLogoFX = 4f;			
	
	void Start()
	{
		m_vPosFinishedCointCount = DEFS.POS_COIN_COUNT_FINISED;
		m_vPosFinishedOptions = DEFS.POS_OPTIONS_FINISED;
		m_vPosInitOptions = DEFS.POS_OPTIONS_INIT;
		m_AnimatorLogoFX = m_oLogoFX.GetComponent<tk2dSpriteAnimator>();
		m_oPlay.transform.localScale = new Vector3(0f, 0f, 1f);
		
		m_oPlayer.SetActive(false);
		m_oPlay.SetActive(false);

		// Delay is Lerp(2, 4, r). Example: r 0.5 waits 3 s. LogoFXShow then reschedules itself, so
		// the effect repeats for the life of the menu.
		Invoke("LogoFXShow", Mathf.Lerp(m_fMinTimeLogoFX, m_fMaxTimeLogoFX, RandomClass.GetRandomFloat0_1()));	

		// Only Spanish gets a localized label; every other system language uses English.
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			m_oTextTapToPlay01.GetComponent<tk2dTextMesh>().text = "Pulsa\npara jugar";
			m_oTextTapToPlay02.GetComponent<tk2dTextMesh>().text = "Pulsa\npara jugar";
		}
		else
		{
			m_oTextTapToPlay01.GetComponent<tk2dTextMesh>().text = "Tap\nto play";
			m_oTextTapToPlay02.GetComponent<tk2dTextMesh>().text = "Tap\nto play";
		}
		m_oTextTapToPlay01.SetActive(false);
		m_oTextTapToPlay02.SetActive(false);
	}

	void LogoFXHide(tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip)
	{
		m_oLogoFX.SetActive(false);
	}
	
	
	void LogoFXShow()
	{
		m_oLogoFX.SetActive(true);
		m_AnimatorLogoFX.Play();
		// LogoFXHide hides the effect object when the clip completes, until the next scheduled
		// show.
		m_AnimatorLogoFX.AnimationCompleted = LogoFXHide;
		Invoke("LogoFXShow", Mathf.Lerp(m_fMinTimeLogoFX, m_fMaxTimeLogoFX, RandomClass.GetRandomFloat0_1()));	
	}

	void HideIntro()
	{
		m_bIsCurrentAnimation = true;
		float l_fTime = 0.4f;
		m_oTitleGame.GetComponent<BoxCollider>().enabled = false;
		// Go.defaultEaseType is set before building tweens so the following tweens use that
		// easing. The same pattern repeats in every phase below.
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oTitleGame.transform, l_fTime, new GoTweenConfig().scale(m_vScaleFinisedTitleGame)));
		// The menu appears only after the title tween completes, and m_bIsCurrentAnimation keeps
		// SkipIntro from re-entering meanwhile.
		Go.addTween(new GoTween(m_oTitleGame.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosInitTitleGame),
		                        (AbstractGoTween c) => {
			m_bIsCurrentAnimation = false;
			ShowMenu();
		}));
	}
	
	public void ShowMenu()
	{
		// Cancelling before rescheduling leaves a single pending LogoFXShow instead of stacking a
		// second loop.
		CancelInvoke("LogoFXShow");
		Invoke("LogoFXShow", Mathf.Lerp(m_fMinTimeLogoFX, m_fMaxTimeLogoFX, RandomClass.GetRandomFloat0_1()));	

		m_oCloset.SetActive(true);
		m_oBlackboard.SetActive(true);
		m_oPlay.SetActive(true);
		m_oOptions.SetActive(true);
		m_oCointCount.SetActive(true);
		// Start values are reapplied each time so the in-tweens begin from their off-screen or
		// zero-scale state, even after an earlier HideMenu.
		m_oPlay.transform.localScale = m_vScaleInitPlay;
		m_oOptions.transform.localPosition = m_vPosInitOptions;
		m_oCloset.transform.localPosition = m_vPosInitCloset;
		m_oBlackboard.transform.localPosition = m_vPosInitBlackboard;
		
		this.Show();
	}

	void HideMenu()
	{
		// Ignored while any transition runs. The flag is cleared only in Phase03Out's completion.
		if (m_bIsCurrentAnimation)
			return;
		m_bIsCurrentAnimation = true;
		// OptionsManager is unblocked in Phase03Out and ShopCoinsManager by the next Phase03In
		// completion.
		Singleton<Manager>.Instance.OptionsManager.Block();
		Singleton<Manager>.Instance.ShopCoinsManager.Block();
		float l_fTime = 0.3f;
		Go.defaultEaseType = GoEaseType.BackIn;
		m_oTitleGame.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		Go.addTween(new GoTween(m_oTitleGame.transform, l_fTime, new GoTweenConfig().localRotation(new Vector3(0f, 0f, -90f))));
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oCloset.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosInitCloset),
		                        (AbstractGoTween c) => {
			m_oCloset.SetActive(false);
		}));
		Go.addTween(new GoTween(m_oTitleGame.transform, l_fTime, new GoTweenConfig().scale(m_vScaleInitTitleGame),
		                        (AbstractGoTween c) => {
			m_oTitleGame.SetActive(false);
		}));
		Go.addTween(new GoTween(m_oBlackboard.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosInitBlackboard),
		                        (AbstractGoTween c) => {
			m_oBlackboard.SetActive(false);
		}));
		// Each out phase starts about 0.05 s (0.3 * 0.166) after the previous one, so the elements
		// leave in a quick cascade.
		Invoke("Phase02Out", l_fTime * 0.166f);
	}

	void Phase02Out()
	{
		float l_fTime = 0.3f;
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oOptions.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosInitOptions),
		                        (AbstractGoTween c) => {
			m_oOptions.SetActive(false);
		}));
		Invoke("Phase03Out", l_fTime * 0.166f);	
	}

	void Phase03Out()
	{
		Go.defaultEaseType = GoEaseType.BackIn;
		float l_fTime = 0.3f;
		Go.addTween(new GoTween(m_oPlay.transform, l_fTime, new GoTweenConfig().scale(m_vScaleInitPlay), 
		                        (AbstractGoTween c) => {
			// The submenu callback chosen by the button runs here, once the play button has
			// finished shrinking.
			m_aCallBackShowSubmenu();
			m_oPlay.SetActive(false);
			Singleton<Manager>.Instance.OptionsManager.Unblock();
			m_bIsCurrentAnimation = false;
		}));
		Singleton<Manager>.Instance.OptionsManager.HideOptions();
	}

	void Show()
	{
		m_bIsCurrentAnimation = true;
		Singleton<Manager>.Instance.ShopCoinsManager.Block();
		
		m_oPlayer.SetActive(true);
		m_oPlayer.GetComponent<Player>().ResetPosition();
		float l_fTime = 0.3f;
		Go.defaultEaseType = GoEaseType.BounceOut;
		Go.addTween(new GoTween(m_oCloset.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosFinishedCloset))); 
		Go.addTween(new GoTween(m_oBlackboard.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosFinishedBlackboard))); 
		// The in phases are staggered by 0.075 s (0.3 * 0.25) each.
		Invoke("Phase02In", l_fTime * 0.25f);
	}
	
	void Phase02In()
	{
		float l_fTime = 0.3f;
		Go.defaultEaseType = GoEaseType.BounceOut;
		Go.addTween(new GoTween(m_oCointCount.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosFinishedCointCount),
		                        (AbstractGoTween c) => { Singleton<Manager>.Instance.ShopCoinsManager.StartEmitterParticles(); })); 
		Go.addTween(new GoTween(m_oOptions.transform, l_fTime, new GoTweenConfig().localPosition(m_vPosFinishedOptions)));
		Invoke("Phase03In", l_fTime * 0.25f);
	}
	
	void Phase03In()
	{
		float l_fTime = 0.3f;
		m_oTitleGame.SetActive(true);
		// The title rotates back from 90 degrees only on later returns, undoing HideMenu's spin.
		// The first show just scales it up.
		if (!m_bIsFirstTimeTitle)
		{
			Go.defaultEaseType = GoEaseType.BackOut;
			m_oTitleGame.transform.eulerAngles = new Vector3(0f, 0f, 90f);
			Go.addTween(new GoTween(m_oTitleGame.transform, l_fTime, new GoTweenConfig().localRotation(new Vector3(0f, 0f, 0f))));
		}
		m_bIsFirstTimeTitle = false;
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oTitleGame.transform, l_fTime, new GoTweenConfig().scale(m_vScaleFinisedTitleGame)));
		Go.defaultEaseType = GoEaseType.BounceOut;
		Go.addTween(new GoTween(m_oPlay.transform, l_fTime, new GoTweenConfig().scale(m_vScaleFinishedPlay),
		                        (AbstractGoTween c) => {
											// The transition ends and the shop is unblocked when
											// the play button finishes scaling. The tap-to-play
											// hint shows only for players with fewer than 10
											// plays.
											m_bIsCurrentAnimation = false;
											Singleton<Manager>.Instance.ShopCoinsManager.Unblock();
	
											if (DEFS_MISSIONS.TIMES_PLAY < 10)
											{
												m_oTextTapToPlay01.SetActive(true);
												m_oTextTapToPlay02.SetActive(true);
											}
											}));
	}

	public void Block()
	{
		// Menu blocking covers StartGame, ShowCloset and ShowUpdates. Red-arrow blocking covers
		// Back only.
		BlockMenus();
		BlockRedArrow();
	}
	
	public void BlockMenus()
	{
		m_bIsBlockedMenus = true;
	}

	public void BlockRedArrow()
	{
		m_bIsBlockedRedArrow = true;
	}
	
	public void Unblock()
	{
		UnblockMenus();
		UnblockRedArrow();
	}
	
	public void UnblockMenus()
	{
		m_bIsBlockedMenus = false;
	}
	
	public void UnblockRedArrow()
	{
		m_bIsBlockedRedArrow = false;
	}
	

	void SkipIntro()
	{
		// HideIntro sets m_bIsCurrentAnimation, so repeated taps during the intro tween are
		// ignored.
		if (m_bIsCurrentAnimation)
			return;
		
		MasterAudio.PlaySound("SFX_Boton");
		this.HideIntro();
	}

	void Back()
	{
		if (m_bIsBlockedRedArrow)
			return;
		
		MasterAudio.PlaySound("SFX_Boton");
		m_aCallButtonBack();
	}
	
	void StartGame()
	{
		if (m_bIsCurrentAnimation || m_bIsBlockedMenus)
			return;
		
		this.HideMenu();
		MasterAudio.PlaySound("SFX_Boton");
		// Assigned after HideMenu starts. This is still in time because the callback is read only
		// when Phase03Out's tween completes, roughly 0.4 s later.
		m_aCallBackShowSubmenu = Singleton<Manager>.Instance.GameController.StartGame;
	}
	
	void ShowCloset()
	{
		if (m_bIsCurrentAnimation || m_bIsBlockedMenus)
			return;
		
		MasterAudio.PlaySound("SFX_Boton");
		this.HideMenu();
		// Same order as StartGame: the callback only has to be set before the final out-tween
		// completes.
		m_aCallBackShowSubmenu = Singleton<Manager>.Instance.ShopManager.ShowCloset;
	}
	
	void ShowUpdates()
	{
		if (m_bIsCurrentAnimation || m_bIsBlockedMenus)
			return;
		
		MasterAudio.PlaySound("SFX_Boton");
		this.HideMenu();
		m_aCallBackShowSubmenu = Singleton<Manager>.Instance.ShopUpdatesManager.Show;
	}
}
