using UnityEngine;

public class  Mission
{
	// Enum for mision type.
	public DEFS.MISSION_TYPES m_eMissionType;
	// Mission finish condition value. ex> Mission.m_eMissionType == MISSION_TYPES.EXPLODE_SHEEP then if player exploded 'm_iQuantity' sheep.. it's mission finished
	public int	 m_iQuantity;
	public DEFS.REWARD_TYPE m_eRewardType;
	public int	 m_iRewardQuantity;
	// mission has level.
	public int  m_iLevel;
	/// <summary>
	/// This is the upper bound for m_iLevel, enforced only by LevelUp.
	/// </summary>
	public int  m_ilimited;
	public Mission(DEFS.MISSION_TYPES _eMissionType, int _iQuantity, DEFS.REWARD_TYPE _eRewardType, int _iRewardQuantity, int _iLevel, int _iLimited = 50)
	{
		m_eMissionType 		= _eMissionType;
		m_iQuantity 		= _iQuantity;
		m_eRewardType 		= _eRewardType;
		m_iRewardQuantity 	= _iRewardQuantity;
		m_iLevel			= _iLevel;
		m_ilimited = _iLimited;
	}
	/// <summary>
	/// With limit 50 and level 50, the level stays at 50.
	/// </summary>
	public void  LevelUp()
	{
		m_iLevel++;
		if(m_iLevel > m_ilimited)
			m_iLevel =m_ilimited;
	}

	/// <summary>
	/// This does no clamping, so it can set a level above m_ilimited or below zero.
	/// </summary>
	public void SetLevel(int _iLevel)
	{
		m_iLevel = _iLevel;
	}
}
