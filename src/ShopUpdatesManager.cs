/*
 * Drives the shop's update panel: Show slides the panel and a red arrow in with a BackOut tween,
 * and Hide slides them out with BackIn and then reopens the main menu. ShowSubMenu, ShowUpdates
 * and ShowStaff choose which child objects are active, and each rewrites the main menu's
 * back-button callback, so back goes from updates or staff to the submenu and from the submenu to
 * Hide. Every entry point shares m_bIsPlayAnimation, and coin purchases stay blocked while a slide
 * runs.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ShopUpdatesManager : MonoBehaviour 
{
	//-- Public variables ---------------------------------------------
	public GameObject m_oShopUpdate = null;
	public GameObject m_oArrowRed 	= null;
	public GameObject m_oSubMenu 	= null;
	public GameObject m_oUpdates 	= null;
	public GameObject m_oStaff 		= null;
	public StaffManager m_oStaffManager = null;
	
	public GameObject m_oButtonStaff = null;
	public GameObject m_oButtonUpdates = null;
	
	public GameObject m_oPlayer = null;
	
	
	
	//-- Private variables --------------------------------------------
	private Vector3 m_vPosArrowRedFinised;
	/// <summary>
	/// Arrow end positions are filled only in Start, so a Show or Hide before Start would tween the
	/// arrow to zero vectors.
	/// </summary>
	private Vector3 m_vPosArrowRedInit;
	
	// Pos initial and finised
	private Vector3 m_vPosShopUpdateFinised	= new Vector3(0.0f,-21.0f,0.0f);
	/// <summary>
	/// The panel rests at y -21 while shown and goes back to y -210 when hidden.
	/// </summary>
	private Vector3 m_vPosShopUpdateInit 	= new Vector3(0.0f,-210.0f,0.0f);
	
	/// <summary>
	/// Set from the start of a slide until its completion callback; Hide, Updates and Staff do
	/// nothing while it is true.
	/// </summary>
	private bool m_bIsPlayAnimation;
	
	
	//---------------------------------------------------------
    private void Start () {
		m_vPosArrowRedFinised = DEFS.POS_ARROW_RED_FINISED;
		m_vPosArrowRedInit = DEFS.POS_ARROW_RED_INIT;
	}
	
	//---------------------------------------------------------
	public void Show () {
		m_bIsPlayAnimation = true;
		
		ShowSubMenu();
		
		m_oShopUpdate.SetActive(true);
		m_oArrowRed.SetActive(true);
		
		// The player stays on the "Player" layer while the panel is up; the arrow callback in Hide
		// moves it back to "Shop".
		Manager.Instance.Player.ChangeLayerTo("Player");
		Manager.Instance.ShopCoinsManager.Block();
		
		float fSpeed = 0.3f;
		// Go.defaultEaseType is static, so this setting applies to these tweens and stays in
		// effect afterwards.
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oShopUpdate.transform, fSpeed, new GoTweenConfig()
			.localPosition(m_vPosShopUpdateFinised)));
		
		// Both tweens last 0.3 s, so only the arrow's callback ends the animation and unblocks
		// coins.
		Go.addTween(new GoTween(m_oArrowRed.transform, fSpeed, new GoTweenConfig()
			.localPosition(m_vPosArrowRedFinised),
			(c) => {
				m_bIsPlayAnimation = false;
				Manager.Instance.ShopCoinsManager.Unblock();
			}
		));
	}
	
	//---------------------------------------------------------
	private void Hide () {
		if (m_bIsPlayAnimation)
			return;	
		m_bIsPlayAnimation = true;
		
		Manager.Instance.ShopCoinsManager.Block();
		
		float fSpeed = 0.3f;
		Go.defaultEaseType = GoEaseType.BackIn;
		// On hide, the panel's callback (not the arrow's) clears the flag, deactivates the panel
		// and reopens the main menu.
		Go.addTween(new GoTween(m_oShopUpdate.transform, fSpeed, new GoTweenConfig()
			.localPosition(m_vPosShopUpdateInit),
			(c) => {
				m_bIsPlayAnimation = false;
				m_oShopUpdate.SetActive(false);
				Manager.Instance.MainMenuManager.ShowMenu();
			}		
		));
		
		Go.addTween(new GoTween(m_oArrowRed.transform, fSpeed, new GoTweenConfig()
			.localPosition(m_vPosArrowRedInit),
			(c) => {
				m_oArrowRed.SetActive(false);
				Manager.Instance.Player.ChangeLayerTo("Shop");
			}		
		));
	}
	
	
	//---------------------------------------------------------
	private void ShowSubMenu () {
		Manager.Instance.MainMenuManager.m_aCallButtonBack = Hide;
		
		m_oSubMenu.SetActive(true);
		m_oUpdates.SetActive(false);
		m_oButtonStaff.SetActive(true);
		m_oButtonUpdates.SetActive(true);
		m_oStaff.SetActive(false);
	}
	
	//---------------------------------------------------------
	private void ShowUpdates () {
		Manager.Instance.MainMenuManager.m_aCallButtonBack = ShowSubMenu;
		
		m_oSubMenu.SetActive(false);
		m_oUpdates.SetActive(true);
		m_oButtonStaff.SetActive(false);
		m_oButtonUpdates.SetActive(false);
		m_oStaff.SetActive(false);	
	}
	
	//---------------------------------------------------------
	private void ShowStaff () {
		Manager.Instance.MainMenuManager.m_aCallButtonBack = ShowSubMenu;
		
		m_oSubMenu.SetActive(false);
		m_oUpdates.SetActive(false);
		m_oButtonStaff.SetActive(false);
		m_oButtonUpdates.SetActive(false);
		m_oStaff.SetActive(true);
		
		// Counters and colors are recomputed each time the staff view opens.
		m_oStaffManager.RefreshValues();
	}
	
	//---------------------------------------------------------
	private void Updates () {
		if (m_bIsPlayAnimation) 
			return;
		
		ShowUpdates();
		
		MasterAudio.PlaySound( "SFX_Boton" );
	}
	
	//---------------------------------------------------------
	private void Staff () {
		if (m_bIsPlayAnimation) 
			return;
		
		ShowStaff();
		
		MasterAudio.PlaySound( "SFX_Boton" );
	}
	
}
