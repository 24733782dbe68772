/*
 * Keeps the ground sprite and five crack decals in step with a level number and a damage grade.
 * Awake fills two tables indexed by level, 0 to 10: the ground sprite name and the full hardness.
 * The grade starts at that hardness, Damage lowers it, and LevelUp or BuyHardnessGround reset it.
 * Each of those calls ends in Initialize, which redraws the ground and shows, scatters or hides
 * the decals to match the grade. Manager.Instance must supply the screen bounds whenever decals
 * are placed.
 */
using UnityEngine;
using System;

public class GroundManager : MonoBehaviour {

	/// <summary>
	/// The five decal objects Initialize shows and places; each one's sprite is fetched in Awake.
	/// </summary>
	public GameObject	m_oGroundDamage01, m_oGroundDamage02, m_oGroundDamage03, m_oGroundDamage04, m_oGroundDamage05;
	public tk2dSprite	m_oSpriteGround;
	
	private tk2dSprite		m_oSpriteGroundDamage01, m_oSpriteGroundDamage02, m_oSpriteGroundDamage03, m_oSpriteGroundDamage04, m_oSpriteGroundDamage05;
	
	private int 			m_iLevel;
	/// <summary>
	/// Ground sprite name per level; several levels share a name, such as 2 to 5 all using GroundC.
	/// </summary>
	private string[]		m_levelToGround					= new string[11];
	/// <summary>
	/// Full hardness per level; -1 marks levels 0 and 1, which Damage ignores.
	/// </summary>
	private int[]			m_levelDamageToGround			= new int[11];
	
	/// <summary>
	/// Grade left before the ground is destroyed: 0 means destroyed, 1 to 10 shows cracks, and
	/// higher or negative values show none.
	/// </summary>
	private int				m_iCurrentGradeDamage			= 20;
	private string[]		m_sNameGraundDamageSprite		= new string[]{"GroundDamageA", "GroundDamageB", "GroundDamageC", "GroundDamageD"};
	
	private void Awake(){
		m_levelToGround[ 0] = "GroundA";
		m_levelToGround[ 1] = "GroundB";
		m_levelToGround[ 2] = "GroundC";
		m_levelToGround[ 3] = "GroundC";
		m_levelToGround[ 4] = "GroundC";
		m_levelToGround[ 5] = "GroundC";
		m_levelToGround[ 6] = "GroundD";
		m_levelToGround[ 7] = "GroundD";
		m_levelToGround[ 8] = "GroundD";
		m_levelToGround[ 9] = "GroundD";
		m_levelToGround[10] = "GroundE";
		
		m_levelDamageToGround[ 0] = -1;
		m_levelDamageToGround[ 1] = -1;
		m_levelDamageToGround[ 2] = 15;
		m_levelDamageToGround[ 3] = 20;
		m_levelDamageToGround[ 4] = 25;
		m_levelDamageToGround[ 5] = 30;
		m_levelDamageToGround[ 6] = 20;
		m_levelDamageToGround[ 7] = 25;
		m_levelDamageToGround[ 8] = 30;
		m_levelDamageToGround[ 9] = 35;
		m_levelDamageToGround[10] = 40;
		
		m_oSpriteGroundDamage01 = m_oGroundDamage01.GetComponent<tk2dSprite>();
		m_oSpriteGroundDamage02 = m_oGroundDamage02.GetComponent<tk2dSprite>();
		m_oSpriteGroundDamage03 = m_oGroundDamage03.GetComponent<tk2dSprite>();
		m_oSpriteGroundDamage04 = m_oGroundDamage04.GetComponent<tk2dSprite>();
		m_oSpriteGroundDamage05 = m_oGroundDamage05.GetComponent<tk2dSprite>();

		// Uses whatever m_iLevel holds when Awake runs, 0 unless SetLevel was called earlier.
		m_iCurrentGradeDamage = m_levelDamageToGround[m_iLevel];
	}
	
	public bool IsGroundDestroyed(){
		// Only an exact 0 counts, and Damage clamps the grade to 0 so it can reach it.
		return m_iCurrentGradeDamage == 0;
	}
	
	public int GetLevel(){
		return m_iLevel;
	}
	
	public int GetLevelDamage(){
		return m_iCurrentGradeDamage;
	}
	
	public void LevelUp(){
		m_iLevel++;
		m_iCurrentGradeDamage = m_levelDamageToGround[m_iLevel];
		Initialize();
	}
	
	public int GetHardnessGround(){
		return m_levelDamageToGround[m_iLevel];
	}
	
	public void SetLevelDamage(int _iGradeDamage){
		m_iCurrentGradeDamage = _iGradeDamage;
	}
	
	public void SetLevel(int _iLevel){
		m_iLevel = _iLevel;
	}
	
	/// <summary>
	/// Restores the grade to the current level's full hardness and redraws.
	/// </summary>
	public void BuyHardnessGround(){
		m_iCurrentGradeDamage = GetHardnessGround();
		Initialize();
	}
	
	public void Damage(int iDamage){
		if(m_iLevel < 2) return;
		// Integer division, so a hit smaller than the divisor removes nothing.
		int iValor = iDamage / DEFS.DAMAGEGROUD_FOR_PLAY;
		m_iCurrentGradeDamage -= iValor;
		
		// Clamp so the grade stops at 0, the value IsGroundDestroyed checks for.
		if(m_iCurrentGradeDamage < 0) m_iCurrentGradeDamage = 0;
		Initialize();
	}
	
	public void Initialize(){
		m_oSpriteGround.SetSprite(m_levelToGround[m_iLevel]);
	
		// Destroyed ground gets two border pieces at the screen edges plus three random cracks.
		if(m_iCurrentGradeDamage == 0){
			SetBorderLeft(m_oGroundDamage01, m_oSpriteGroundDamage01);
			SetBorderRight(m_oGroundDamage02, m_oSpriteGroundDamage02);
			ConfigGrundDamage(m_oGroundDamage03, m_oSpriteGroundDamage03);
			ConfigGrundDamage(m_oGroundDamage04, m_oSpriteGroundDamage04);
			ConfigGrundDamage(m_oGroundDamage05, m_oSpriteGroundDamage05);
			return;
		}
		
		// With 1 to 10 grade left, all five decals become random cracks; for example, hardness 15
		// with 6 removed leaves 9 and shows them.
		if(m_iCurrentGradeDamage <= 10 && m_iCurrentGradeDamage > 0){
			ConfigGrundDamage(m_oGroundDamage01, m_oSpriteGroundDamage01);
			ConfigGrundDamage(m_oGroundDamage02, m_oSpriteGroundDamage02);
			ConfigGrundDamage(m_oGroundDamage03, m_oSpriteGroundDamage03);
			ConfigGrundDamage(m_oGroundDamage04, m_oSpriteGroundDamage04);
			ConfigGrundDamage(m_oGroundDamage05, m_oSpriteGroundDamage05);
			return;
		}
		
		// Grades above 10, or -1 on levels 0 and 1, hide every decal.
		m_oGroundDamage01.SetActive(false);	
		m_oGroundDamage02.SetActive(false);	
		m_oGroundDamage03.SetActive(false);	
		m_oGroundDamage04.SetActive(false);	
		m_oGroundDamage05.SetActive(false);	
	}
	
	private void ConfigGrundDamage(GameObject _oGroundDamage, tk2dSprite _oSpriteGroundDamage){
		_oGroundDamage.SetActive(true);
		float fDesviation 	= 3f;
		float fPosX 		= UnityEngine.Random.Range(Manager.Instance.ScreenBoundsLeft, Manager.Instance.ScreenBoundsRight);
		// Picks a y between -87 and -69, a 3-unit margin inside the -90 to -66 band.
		float fPosY 		= UnityEngine.Random.Range(-66f - fDesviation, -90f + fDesviation);
		_oGroundDamage.transform.localPosition = new Vector3(fPosX, fPosY, _oGroundDamage.transform.localPosition.z);
		
		// The integer Range excludes its upper bound, so the index is 0 to 3 across the four
		// names.
		int iIndexNameSpriteGround 			= UnityEngine.Random.Range(0, m_sNameGraundDamageSprite.Length);
		_oSpriteGroundDamage.SetSprite(m_sNameGraundDamageSprite[iIndexNameSpriteGround]);
	}
	
	private void SetBorderLeft(GameObject _oGroundDamage, tk2dSprite _oSpriteGroundDamage){
		_oGroundDamage.SetActive(true);
		_oSpriteGroundDamage.SetSprite("GroundDamageBorderA");
		// Sits past the left screen edge and below the bottom, with the offsets scaled by the
		// background scale.
		_oGroundDamage.transform.localPosition = new Vector3(Manager.Instance.ScreenBoundsLeft - 22.5f * DEFS.BACKGROUND_SCALE, Manager.Instance.ScreenBoundsBottom - 12.5f * DEFS.BACKGROUND_SCALE, _oGroundDamage.transform.localPosition.z);	
	}
	
	private void SetBorderRight(GameObject _oGroundDamage, tk2dSprite _oSpriteGroundDamage){
		_oGroundDamage.SetActive(true);
		_oSpriteGroundDamage.SetSprite("GroundDamageBorderB");
		_oGroundDamage.transform.localPosition = new Vector3(Manager.Instance.ScreenBoundsRight + 23.5f * DEFS.BACKGROUND_SCALE, Manager.Instance.ScreenBoundsBottom - 12.5f * DEFS.BACKGROUND_SCALE, _oGroundDamage.transform.localPosition.z);
	}
}
