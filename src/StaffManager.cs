/*
 * Shows the staff panel: for shoes, security, ground and band it displays current/total uses, a
 * coin price and a color based on how full each counter is, and lets the player buy a refill.
 * RefreshValues reads the counters from the Manager singleton, sets the two enable flags and
 * repaints the labels. Each Buy method checks the same fill ratio and calls
 * Manager.Instance.RemoveCoins. If that succeeds, it calls the owner's buy method, repaints and
 * saves; if not, it opens the coin shop. Ground and band refills are gated by the flags left by
 * the last RefreshValues.
 */
using UnityEngine;

public class StaffManager : MonoBehaviour 
{
	//-- Public variables ---------------------------------------------
	public tk2dTextMesh m_oUsesShoes = null;
	public tk2dTextMesh m_oUsesSecurity = null;
	public tk2dTextMesh m_oUsesDamageGroud = null;
	public tk2dTextMesh m_oUsesBand = null;
	
	public tk2dTextMesh m_oCoinsShoes = null;
	public tk2dTextMesh m_oCoinsSecurity = null;
	public tk2dTextMesh m_oCoinsDamageGroud = null;
	public tk2dTextMesh m_oCoinsBand = null;
	
	public tk2dTextMesh m_oStaffText = null;
	public tk2dTextMesh m_oStaffText01 = null;
	public tk2dTextMesh m_oStaffText02 = null;
	public tk2dTextMesh m_oStaffText03 = null;
	public tk2dTextMesh m_oStaffText04 = null;
	
	
	
	//-- Private variables --------------------------------------------
	private bool m_bEnableDamageGroud 	= true;
	private bool m_bEnableBand 			= true;
	
	
	//---------------------------------------------------------
    private void Start () {
		// Labels are Spanish when the device language is Spanish and English for every other
		// language.
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			m_oStaffText.text = "¡Rellena tus contadores de staff!";
			m_oStaffText01.text = "Fans";
			m_oStaffText02.text = "Campo";
			m_oStaffText03.text = "Seguridad";
			m_oStaffText04.text = "Calzado";
		}
		else
		{
			m_oStaffText.text = "Refill your staff counters!";
			m_oStaffText01.text = "Fans";
			m_oStaffText02.text = "Field";
			m_oStaffText03.text = "Security";
			m_oStaffText04.text = "Shoes";
		}
	}
	
	//---------------------------------------------------------
	public void RefreshValues () {
		// Ground counts as unavailable when its hardness prints as "-1", and the band when the
		// terraces level is 0.
		m_bEnableDamageGroud 	= (Manager.Instance.GroundManager.GetHardnessGround().ToString() != "-1");
		m_bEnableBand 			= (Manager.Instance.TerracesManager.GetLevel() != 0);
		
		// Refresh uses
		m_oUsesShoes.text 		= Manager.Instance.Player.CurrentUses.ToString() + "/" + Manager.Instance.Player.TotalUses.ToString();
		m_oUsesSecurity.text 	= Manager.Instance.Security.CurrentUses.ToString() + "/" + Manager.Instance.Security.TotalUses.ToString();
		// A disabled row shows "-" for both uses and price and keeps its previous color, because
		// the color blocks below skip it.
		m_oUsesDamageGroud.text = (m_bEnableDamageGroud) 
			? Manager.Instance.GroundManager.GetLevelDamage().ToString() + "/" + Manager.Instance.GroundManager.GetHardnessGround().ToString()
			: "-";
		m_oUsesBand.text = (m_bEnableBand) 
			? Manager.Instance.TerracesManager.CurrentUsesBand.ToString() + "/" + Manager.Instance.TerracesManager.TotalUsesBand.ToString()
			: "-"; 
		
		// Refresh coins
		m_oCoinsShoes.text = Helpers.ProcessIntValue(DEFS.STAFF_SHOES);
		m_oCoinsSecurity.text = Helpers.ProcessIntValue(DEFS.STAFF_SECURITY);
		m_oCoinsDamageGroud.text = (m_bEnableDamageGroud) 
			? Helpers.ProcessIntValue(DEFS.STAFF_DAMAGEGROUND)
			: "-";
		m_oCoinsBand.text = (m_bEnableBand) 
			? Helpers.ProcessIntValue(DEFS.STAFF_BAND) 
			: "-";
		
		// Colors field
		if (m_bEnableDamageGroud)
		{			
			// The ground ratio is damage level over hardness: 9/10 = 0.9 is good, 5/10 = 0.5 is
			// regular and 0/10 = 0 is bad.
			float fUsesGround = (float)Manager.Instance.GroundManager.GetLevelDamage() / (float)Manager.Instance.GroundManager.GetHardnessGround();
			// Every row uses the same thresholds: above 0.8 is good, above 0 is regular, anything
			// else is bad. Both color and color2 get the same value, so the text gradient is
			// uniform.
			if (fUsesGround > 0.8f) {
				m_oUsesDamageGroud.color = (Color)DEFS.STAFF_GOOD;
				m_oUsesDamageGroud.color2 = (Color)DEFS.STAFF_GOOD;	
			}else if (fUsesGround > 0.0f) {
				m_oUsesDamageGroud.color = (Color)DEFS.STAFF_REGULAR;
				m_oUsesDamageGroud.color2 = (Color)DEFS.STAFF_REGULAR;	
			}else {
				m_oUsesDamageGroud.color = (Color)DEFS.STAFF_BAD;
				m_oUsesDamageGroud.color2 = (Color)DEFS.STAFF_BAD;	
			}
			
		}
		
		// Colors Security
		float fUsesSecurity = (float)Manager.Instance.Security.CurrentUses / (float)Manager.Instance.Security.TotalUses;
		// With a total of 0 the float division gives infinity or NaN; a NaN from 0/0 fails both
		// comparisons and paints the row bad.
		if (fUsesSecurity > 0.8f) {
			m_oUsesSecurity.color = (Color)DEFS.STAFF_GOOD;
			m_oUsesSecurity.color2 = (Color)DEFS.STAFF_GOOD;	
		}else if (fUsesSecurity > 0.0f) {
			m_oUsesSecurity.color = (Color)DEFS.STAFF_REGULAR;
			m_oUsesSecurity.color2 = (Color)DEFS.STAFF_REGULAR;	
		}else {
			m_oUsesSecurity.color = (Color)DEFS.STAFF_BAD;
			m_oUsesSecurity.color2 = (Color)DEFS.STAFF_BAD;	
		}
		
		// Colors stands
		if (m_bEnableBand)
		{
			float fUsesStands = (float)Manager.Instance.TerracesManager.CurrentUsesBand / (float)Manager.Instance.TerracesManager.TotalUsesBand;
			if (fUsesStands > 0.8f) {
				m_oUsesBand.color = (Color)DEFS.STAFF_GOOD;
				m_oUsesBand.color2 = (Color)DEFS.STAFF_GOOD;	
			}else if (fUsesStands > 0.0f) {
				m_oUsesBand.color = (Color)DEFS.STAFF_REGULAR;
				m_oUsesBand.color2 = (Color)DEFS.STAFF_REGULAR;	
			}else {
				m_oUsesBand.color = (Color)DEFS.STAFF_BAD;
				m_oUsesBand.color2 = (Color)DEFS.STAFF_BAD;	
			}
		}
		
		// Colors shoes
		float fUsesShoes = (float)Manager.Instance.Player.CurrentUses / (float)Manager.Instance.Player.TotalUses;
		if (fUsesShoes > 0.8f) {
			m_oUsesShoes.color = (Color)DEFS.STAFF_GOOD;
			m_oUsesShoes.color2 = (Color)DEFS.STAFF_GOOD;	
		}else if (fUsesShoes > 0.0f) {
			m_oUsesShoes.color = (Color)DEFS.STAFF_REGULAR;
			m_oUsesShoes.color2 = (Color)DEFS.STAFF_REGULAR;	
		}else {
			m_oUsesShoes.color = (Color)DEFS.STAFF_BAD;
			m_oUsesShoes.color2 = (Color)DEFS.STAFF_BAD;	
		}
		
	}
	
	//---------------------------------------------------------
	private void BuyShoes () {
		float fUsesShoes = (float)Manager.Instance.Player.CurrentUses / (float)Manager.Instance.Player.TotalUses;
		// Exact equality with 1.0 means the counter is full and nothing is charged: 10/10 returns
		// here, while 9/10 goes on to pay.
		if (fUsesShoes == 1.0f) {
			return;	
		}
		
		// RemoveCoins reports whether the coins were taken; on false nothing is bought and the
		// coin shop opens instead.
		bool isMoneyRemoved = Manager.Instance.RemoveCoins(DEFS.STAFF_SHOES);
		if (isMoneyRemoved)
		{
			Manager.Instance.Player.BuyShoes();
			// The labels are repainted and the state saved, then the mission counter is
			// incremented and missions are saved with SafeCurrentMissions.
			RefreshValues();
			Manager.Instance.SafeUpdate();	
			
			DEFS_MISSIONS.BUY_STAFF_SHOES++;
			Manager.Instance.SafeCurrentMissions();
		}else {
			Manager.Instance.ShopCoinsManager.Show();
		}
	}
	
	//---------------------------------------------------------
	private void BuySecurity () {
		float fUsesSecurity = (float)Manager.Instance.Security.CurrentUses / (float)Manager.Instance.Security.TotalUses;
		if (fUsesSecurity == 1.0f) {
			return;	
		}
		
		bool isMoneyRemoved = Manager.Instance.RemoveCoins(DEFS.STAFF_SECURITY);
		if (isMoneyRemoved)
		{
			Manager.Instance.Security.BuySecurity();
			RefreshValues();
			Manager.Instance.SafeUpdate();			
			
			DEFS_MISSIONS.BUY_STAFF_SECURITY++;
			Manager.Instance.SafeCurrentMissions();
		}else {
			Manager.Instance.ShopCoinsManager.Show();
		}
	}
	
	//---------------------------------------------------------
	private void BuyDamageGroud () {
		// When ground is unavailable, the header text is replaced with a hint; RefreshValues does
		// not put the original text back.
		if (m_bEnableDamageGroud == false)
		{
			if (Application.systemLanguage == SystemLanguage.Spanish)
				m_oStaffText.text = "Disponible al mejorar el campo";
			else
				m_oStaffText.text = "Available after improve field";
			return;	
		}
		
		float fUsesGround = (float)Manager.Instance.GroundManager.GetLevelDamage() / (float)Manager.Instance.GroundManager.GetHardnessGround();
		if (fUsesGround == 1.0f) {
			return;	
		}
		
		// Unlike the other purchases, this one increments no mission counter.
		bool isMoneyRemoved = Manager.Instance.RemoveCoins(DEFS.STAFF_DAMAGEGROUND);
		if (isMoneyRemoved)
		{
			Manager.Instance.GroundManager.BuyHardnessGround();
			RefreshValues();
			Manager.Instance.SafeUpdate();		
		}else {
			Manager.Instance.ShopCoinsManager.Show();
		}
	}
	
	//---------------------------------------------------------
	private void BuyBand () {
		// Same gating as ground, but the hint mentions the bleachers.
		if (m_bEnableBand == false)
		{
			if (Application.systemLanguage == SystemLanguage.Spanish)
				m_oStaffText.text = "Disponible al mejorar los asientos";
			else
				m_oStaffText.text = "Available after improve bleachers";
			return;	
		}
		
		float fUsesBand = (float)Manager.Instance.TerracesManager.CurrentUsesBand / (float)Manager.Instance.TerracesManager.TotalUsesBand;
		if (fUsesBand == 1.0f) {
			return;	
		}
		
		bool isMoneyRemoved = Manager.Instance.RemoveCoins(DEFS.STAFF_BAND);
		if (isMoneyRemoved)
		{
			// The band refill goes through TerracesManager.BuyBand, followed by the same repaint,
			// save and mission steps as shoes and security.
			Manager.Instance.TerracesManager.BuyBand();
			RefreshValues();
			Manager.Instance.SafeUpdate();	
			
			DEFS_MISSIONS.BUY_STAFF_BAND++;
			Manager.Instance.SafeCurrentMissions();
		}else {
			Manager.Instance.ShopCoinsManager.Show();
		}
	}
}
