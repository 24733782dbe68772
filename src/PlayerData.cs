/*
 * Keeps the player's profile in memory (sound flag, cosmetic selections, records, coins,
 * purchased-item flags, achievement flags and counters) and moves it to and from Unity's
 * PlayerPrefs. Either ResetNewData builds a fresh profile or LoadData restores a stored one, and
 * one of them must run before the purchase arrays are used. Beyond its own fields, the class also
 * saves and restores the mission counters held in DEFS_MISSIONS static fields and the upgrade
 * levels held by the managers under Singleton<Manager>. The Add and Purchased methods count
 * progress and report each achievement to GooglePlayManager only once.
 */
using UnityEngine;

public class PlayerData
{
	/// <summary>
	/// Each constant below is a PlayerPrefs key. Stored data is found only by these exact strings,
	/// so changing or reusing a value orphans or mixes up values already on players' devices.
	/// </summary>
	private const string m_strExists = "0";
	private const string m_strIsSoundEnabled = "1";
	private const string m_strTeamSelected = "2";
	private const string m_strSkinSelected = "3";
	private const string m_strHairSelected = "4";
	private const string m_strFacialHairSelected = "5";
	private const string m_strRecordHits = "6";
	private const string m_strRecordScore = "7";
	private const string m_strCoins = "8";
	
	/// <summary>
	/// Keys for the purchase-flag arrays, written and read through PlayerPrefsX as whole bool
	/// arrays rather than single ints.
	/// </summary>
	private const string m_strPurchasedTeams = "9";
	private const string m_strPurchasedHairs = "10";
	private const string m_strPurchasedFacialHairs = "11";
	private const string m_strPurchasedSkins = "12";
	
	/// <summary>
	/// Keys for mission progress: counters and flags copied from DEFS_MISSIONS by SaveMissions,
	/// plus the upgrade and staff values handled by SaveUpdates and LoadUpdates.
	/// </summary>
	private const string m_strViewMissionsCompleted = "13";
	private const string m_strIndexCurretMissions = "14";
	private const string m_strHitBallsStandarWithoutTocuhGround = "15";
	private const string m_strHitBallsStandarAfterTocuhGround = "16";
	private const string m_strHitBallsClassicWithoutTocuhGround = "17";
	private const string m_strHitBallsClassicAfterTocuhGround = "18";
	private const string m_strHitBallsRugbyWithoutTocuhGround = "19";
	private const string m_strHitBallsRugbyAfterTocuhGround = "20";
	private const string m_strHitBallsBeachBallWithoutTocuhGround = "21";
	private const string m_strHitBallsBeachBallAfterTocuhGround = "22";
	private const string m_strHitBallsBananaWithoutTocuhGround = "23";
	private const string m_strHitBallsBananaAfterTocuhGround = "24";
	private const string m_strHitBallsWatermelonWithoutTocuhGround = "25";
	private const string m_strHitBallsWatermelonAfterTocuhGround = "26";
	private const string m_strHitBallsVespaWheelWithoutTocuhGround = "27";
	private const string m_strHitBallsVespaWheelAfterTocuhGround = "28";
	private const string m_strHitBallsVespa = "29";
	private const string m_strHitBallsBombs = "30";
	private const string m_strHitFromGround = "31";
	private const string m_strGetRage = "32";
	private const string m_strTimesPlay = "33";
	private const string m_strTerracesCompleted = "34";
	private const string m_strViewAllShirtShop = "35";
	private const string m_strViewAllHairShop = "36";
	private const string m_strViewAllHairFacialShop = "37";
	private const string m_strViewAllSkinShop = "38";
	private const string m_strMaxHitBallsInGame = "39";
	private const string m_strMissionsCompleted = "40";
	private const string m_strMissionsLevel = "41";
	private const string m_strUsePowerups = "42";
	private const string m_strSpensCoins = "43";
	private const string m_strUpdatesTerraces = "44";
	private const string m_strUpdatesGround = "45";
	private const string m_strStaffGroundDamage = "46";
	private const string m_strStaffSecurity = "47";
	private const string m_strStaffBand = "48";
	private const string m_strStaffShoes = "49";
	private const string m_strBuyUpgrade = "50";
	private const string m_strIsBuySomethingAtTheStore = "51";
	private const string m_strBuyStaffShoes = "52";
	private const string m_strBuyHair = "53";
	private const string m_strBuyHairFacial = "54";
	private const string m_strBuySkin = "55";
	private const string m_strBuyStaffBand = "56";
	private const string m_strBuyStaffSecurity = "57";
	private const string m_strIsPlayingAfter15h = "58";
	private const string m_strIsPlayingBefore14h = "59";
	private const string m_strUpdatesScorePost = "60";
	private const string m_strUpdatesFence = "61";
	
	/// <summary>
	/// Keys for the once-only achievement flags, stored as 0 or 1 ints by SaveData.
	/// </summary>
	private const string m_sAchievement10Missions = "62";
	private const string m_sAchievement30Missions = "63";
	private const string m_sAchievement60Missions = "64";
	private const string m_sAchievement100Hits = "65";
	private const string m_sAchievement1000Hits = "66";
	private const string m_sAchievement10000Hits = "67";
	private const string m_sAchievementBuyShirt = "68";
	private const string m_sAchievementBuyHair = "69";
	private const string m_sAchievementBuyFacial = "70";
	
	/// <summary>
	/// Set only by ResetNewData and cleared nowhere in this class; while true, LoadMissions leaves
	/// mission levels untouched instead of applying the stored level array.
	/// </summary>
	private bool m_bLevelsUndefined = false;
	
	/// <summary>
	/// Running totals that the achievement thresholds are checked against; written to the literal
	/// keys "MissionsDone" and "HitsDone" by SaveData.
	/// </summary>
	public int m_iMissionDone = 0;
	public int m_iHitsDone = 0;
	
	/// <summary>
	/// Achievement flags: 0 means not yet reported, and the Add and Purchased methods set them to 1
	/// when they report. They reach storage only through SaveData.
	/// </summary>
	public int m_i10MissionsDone = 0;
	public int m_i30MissionsDone = 0;
	public int m_i60MissionsDone = 0;
	public int m_i100HitsDone = 0;
	public int m_i1000HitsDone = 0;
	public int m_i10000HitsDone = 0;
	public int m_iShirtPurchased = 0;
	public int m_iHairPurchased = 0;
	public int m_iFacialPurchased = 0;
	
	/// <summary>
	/// These initial values apply only until ResetNewData or LoadData replaces them.
	/// </summary>
	private int m_iExists = 0;
	private int m_iIsSoundEnabled = 1;
	private int m_iTeamSelected = -1;
	private int m_iHairSelected = -1;
	private int m_iFacialHairSelected = -1;
	private int m_iSkinSelected = -1;	
	private int m_iRecordHits = 0;
	private int m_iRecordScore = 0;
	private int m_iCoins = 0;
	/// <summary>
	/// The arrays stay null until ResetNewData or LoadData creates them; their indices line up with
	/// the entries of the DEFS_TEAMS, DEFS_HAIRS, DEFS_FACIALHAIRS and DEFS_SKINS tables.
	/// </summary>
	private bool [] m_bPurchasedTeams;
	private bool [] m_bPurchasedHairs;
	private bool [] m_bPurchasedFacialHairs;
	private bool [] m_bPurchasedSkins;
	
	public PlayerData()
	{
	}
	
	/// <summary>
	/// LoadData reads 0 here when nothing was ever stored, because PlayerPrefs.GetInt returns 0 for
	/// a missing key, while ResetNewData sets 1, so callers can use this value to tell a stored
	/// profile from an empty one.
	/// </summary>
	public int Exists
	{
		get{return m_iExists;}
	}
	
	/// <summary>
	/// Read-only here; SaveSound refreshes it from the Manager instead of taking a value from a
	/// setter.
	/// </summary>
	public int IsSoundEnabled
	{
		get{return m_iIsSoundEnabled;}
	}
	
	public int TeamSelected
	{
		get{return m_iTeamSelected;}
		set{m_iTeamSelected = value;}
	}
	
	public int HairSelected
	{
		get{return m_iHairSelected;}
		set{m_iHairSelected = value;}
	}
	
	public int FacialHairSelected
	{
		get{return m_iFacialHairSelected;}
		set{m_iFacialHairSelected = value;}
	}
	
	public int SkinSelected
	{
		get{return m_iSkinSelected;}
		set{m_iSkinSelected = value;}
	}
	
	public int RecordHits
	{
		get{return m_iRecordHits;}
		set{m_iRecordHits = value;}
	}
	
	public int RecordScore
	{
		get{return m_iRecordScore;}
		set{m_iRecordScore = value;}
	}	
	
	public int Coins
	{
		get{return m_iCoins;}
		set{m_iCoins = value;}
	}
	
	/// <summary>
	/// These getters hand out the live arrays, so a caller that writes into them changes the
	/// profile in memory without saving it; the Unlock methods write and save together.
	/// </summary>
	public bool[] PurchasedTeams
	{
		get{return m_bPurchasedTeams;}
	}
	
	public bool[] PurchasedHairs
	{
		get{return m_bPurchasedHairs;}
	}
	
	public bool[] PurchasedFacialHairs
	{
		get{return m_bPurchasedFacialHairs;}
	}
	
	public bool[] PurchasedSkins
	{
		get{return m_bPurchasedSkins;}
	}	
	
	
	
		
	/// <summary>
	/// Builds a brand-new profile in memory and resets the linked managers and mission state;
	/// nothing is written to PlayerPrefs here, so SaveData and the other save methods must run
	/// afterwards for it to persist.
	/// </summary>
	public void ResetNewData()
	{
		// Marks the profile as existing, so a later LoadData of a saved copy returns 1 from
		// Exists.
		m_iExists = 1;
		m_iIsSoundEnabled = 1;
		m_iTeamSelected = -1;
		// Hair, facial hair and skin start at index 0, which matches the entries marked purchased
		// below, while the team stays at -1 and no team is marked purchased.
		m_iHairSelected = 0;
		m_iFacialHairSelected = 0;
		m_iSkinSelected = 0;
		m_iRecordHits = 0;
		m_iRecordScore = 0;
		m_iCoins = DEFS.INIT_COINS;		
		// Sizing each array from its definition table keeps one flag per item, so the Unlock
		// methods can index them directly by item number.
		m_bPurchasedTeams = new bool[DEFS_TEAMS.Teams.Length];
		m_bPurchasedHairs = new bool[DEFS_HAIRS.Hairs.Length];
		m_bPurchasedFacialHairs = new bool[DEFS_FACIALHAIRS.FacialHairs.Length];
		m_bPurchasedSkins = new bool[DEFS_SKINS.Skins.Length];
		
		for (int i = 0, length = m_bPurchasedTeams.Length; i < length; ++i)
		{
			m_bPurchasedTeams[i] = false;
		}
		for (int i = 0, length = m_bPurchasedHairs.Length; i < length; ++i)
		{
			m_bPurchasedHairs[i] = false;
		}
		for (int i = 0, length = m_bPurchasedFacialHairs.Length; i < length; ++i)
		{
			m_bPurchasedFacialHairs[i] = false;
		}
		for (int i = 0, length = m_bPurchasedSkins.Length; i < length; ++i)
		{
			m_bPurchasedSkins[i] = false;
		}
		
		// Entry 0 of the hair, facial hair and skin tables is owned from the start so that the
		// selected index 0 above is an item the player has.
		m_bPurchasedFacialHairs[0] = true;
		m_bPurchasedHairs[0] = true;
		m_bPurchasedSkins[0] = true;
		
		// Setting this flag means that a LoadMissions call in the same session will not overwrite
		// the levels that DEFS_MISSIONS.Reset has just set.
		m_bLevelsUndefined = true;
		DEFS_MISSIONS.Reset();
		
		// Puts ground, terraces, score post and fence back at level 0 and the ground damage level
		// at 20; these values persist only when SaveUpdates and a later PlayerPrefs.Save run.
		Singleton<Manager>.Instance.GroundManager.SetLevel(0);
		Singleton<Manager>.Instance.GroundManager.SetLevelDamage(20);
		Singleton<Manager>.Instance.TerracesManager.ShowTerraces(0);
		Singleton<Manager>.Instance.ScorePostManager.Level = 0;
		Singleton<Manager>.Instance.FenceManager.Level = 0;
		// Both mission arrays are sized to DEFS_MISSIONS.NUM_MAX_MISSIONS, with every entry false.
		Singleton<Manager>.Instance.MissionsManager.ViewMissionsCompletedArray = new bool[DEFS_MISSIONS.NUM_MAX_MISSIONS];
		Singleton<Manager>.Instance.MissionsManager.MissionsCompletedArray = new bool[DEFS_MISSIONS.NUM_MAX_MISSIONS];
		
		// Zeroes the staff use counters that SaveUpdates stores under the security, band and shoes
		// keys.
		Singleton<Manager>.Instance.Security.CurrentUses = 0;
		Singleton<Manager>.Instance.TerracesManager.CurrentUsesBand = 0;
		Singleton<Manager>.Instance.Player.CurrentUses = 0;
	}
	
	/// <summary>
	/// Copies the current sound state from the Manager first, so the field and the stored value
	/// agree, then writes it to disk at once.
	/// </summary>
	public void SaveSound()
	{
		m_iIsSoundEnabled = Singleton<Manager>.Instance.IsSoundEnabled;
		
		PlayerPrefs.SetInt(m_strIsSoundEnabled, m_iIsSoundEnabled);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The single-value save methods each write one field and call PlayerPrefs.Save, which also
	/// writes to disk any other pending PlayerPrefs changes.
	/// </summary>
	public void SaveTeamSelected()
	{
		PlayerPrefs.SetInt(m_strTeamSelected, m_iTeamSelected);
		PlayerPrefs.Save();
	}
	
	public void SaveSkinSelected()
	{
		PlayerPrefs.SetInt(m_strSkinSelected, m_iSkinSelected);
		PlayerPrefs.Save();
	}
	
	public void SaveHairSelected()
	{
		PlayerPrefs.SetInt(m_strHairSelected, m_iHairSelected);
		PlayerPrefs.Save();
	}
	
	public void SaveFacialHairSelected()
	{
		PlayerPrefs.SetInt(m_strFacialHairSelected, m_iFacialHairSelected);
		PlayerPrefs.Save();
	}
	
	public void SaveCoins()
	{
		PlayerPrefs.SetInt(m_strCoins, m_iCoins);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Requires the array to exist (ResetNewData or LoadData has run) and the index to be within
	/// the table, or the array access throws. The whole array is rewritten and saved, so a purchase
	/// persists right away.
	/// </summary>
	public void UnlockTeam(int _iTeam)
	{
		m_bPurchasedTeams[_iTeam] = true;
		PlayerPrefsX.SetBoolArray(m_strPurchasedTeams, m_bPurchasedTeams);
		PlayerPrefs.Save();
	}
	
	public void UnlockHairs(int _iHair)
	{
		m_bPurchasedHairs[_iHair] = true;
		PlayerPrefsX.SetBoolArray(m_strPurchasedHairs, m_bPurchasedHairs);
		PlayerPrefs.Save();
	}
	
	public void UnlockFacialHairs(int _iFacialHair)
	{
		m_bPurchasedFacialHairs[_iFacialHair] = true;
		PlayerPrefsX.SetBoolArray(m_strPurchasedFacialHairs, m_bPurchasedFacialHairs);
		PlayerPrefs.Save();
	}
	
	public void UnlockSkins(int _iSkin)
	{
		m_bPurchasedSkins[_iSkin] = true;
		PlayerPrefsX.SetBoolArray(m_strPurchasedSkins, m_bPurchasedSkins);
		PlayerPrefs.Save();
	}
	

	/// <summary>
	/// Writes every profile field, the purchase arrays, the ground damage level and the achievement
	/// state, then saves. Mission counters, mission levels and the other upgrade levels have their
	/// own methods: SaveMissions and SaveUpdates.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetInt(m_strExists, m_iExists);
		PlayerPrefs.SetInt(m_strIsSoundEnabled, m_iIsSoundEnabled);
		PlayerPrefs.SetInt(m_strTeamSelected, m_iTeamSelected);
		PlayerPrefs.SetInt(m_strSkinSelected, m_iSkinSelected);
		PlayerPrefs.SetInt(m_strHairSelected, m_iHairSelected);
		PlayerPrefs.SetInt(m_strFacialHairSelected, m_iFacialHairSelected);
		PlayerPrefs.SetInt(m_strRecordHits, m_iRecordHits);
		PlayerPrefs.SetInt(m_strRecordScore, m_iRecordScore);
		PlayerPrefs.SetInt(m_strCoins, m_iCoins);
		PlayerPrefsX.SetBoolArray(m_strPurchasedTeams, m_bPurchasedTeams);
		PlayerPrefsX.SetBoolArray(m_strPurchasedHairs, m_bPurchasedHairs);
		PlayerPrefsX.SetBoolArray(m_strPurchasedFacialHairs, m_bPurchasedFacialHairs);
		PlayerPrefsX.SetBoolArray(m_strPurchasedSkins, m_bPurchasedSkins);
		// The ground damage level is also written by SaveUpdates under the same key, so whichever
		// method ran last holds the stored value.
		PlayerPrefs.SetInt(m_strStaffGroundDamage, Singleton<Manager>.Instance.GroundManager.GetLevelDamage());
		
		PlayerPrefs.SetInt(m_sAchievement10Missions, m_i10MissionsDone);
		PlayerPrefs.SetInt(m_sAchievement30Missions, m_i30MissionsDone);
		PlayerPrefs.SetInt(m_sAchievement60Missions, m_i60MissionsDone);
		PlayerPrefs.SetInt(m_sAchievement100Hits, m_i100HitsDone);
		PlayerPrefs.SetInt(m_sAchievement1000Hits, m_i1000HitsDone);
		PlayerPrefs.SetInt(m_sAchievement10000Hits, m_i10000HitsDone);
		PlayerPrefs.SetInt(m_sAchievementBuyShirt, m_iShirtPurchased);
		PlayerPrefs.SetInt(m_sAchievementBuyHair, m_iHairPurchased);
		PlayerPrefs.SetInt(m_sAchievementBuyFacial, m_iFacialPurchased);
		// These two totals use literal keys rather than the numbered constants, and LoadData must
		// read them back with the same strings.
		PlayerPrefs.SetInt("MissionsDone", m_iMissionDone);
		PlayerPrefs.SetInt("HitsDone", m_iHitsDone);
		
		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Restores the profile stored by SaveData, SaveMissions, SaveViewMissions and SaveUpdates. Any
	/// key that was never written comes back as 0 or false, so on empty storage Exists is 0, sound
	/// reads 0 and every selection reads 0 rather than the field initial values.
	/// </summary>
	public void LoadData()
	{
		// Carrega dados principais para o cache
		DataCache.Initialize();
		
		// Each GetInt call here uses the key its matching SetInt call in SaveData used; a mismatch
		// would silently load 0.
		m_iExists = PlayerPrefs.GetInt(m_strExists);
		m_iIsSoundEnabled = PlayerPrefs.GetInt(m_strIsSoundEnabled);
		m_iTeamSelected = PlayerPrefs.GetInt(m_strTeamSelected);
		m_iSkinSelected = PlayerPrefs.GetInt(m_strSkinSelected);
		m_iHairSelected = PlayerPrefs.GetInt(m_strHairSelected);
		m_iFacialHairSelected = PlayerPrefs.GetInt(m_strFacialHairSelected);
		m_iRecordHits = PlayerPrefs.GetInt(m_strRecordHits);
		m_iRecordScore = PlayerPrefs.GetInt (m_strRecordScore);
		m_iCoins = PlayerPrefs.GetInt(m_strCoins);
		// These arrays come back with the length they had when saved. If DEFS_TEAMS and the other
		// tables have grown since then, they are brought to the tables' length, so the new items
		// start locked.
		m_bPurchasedTeams = PlayerPrefsX.GetBoolArray(m_strPurchasedTeams);
		m_bPurchasedHairs = PlayerPrefsX.GetBoolArray(m_strPurchasedHairs);
		m_bPurchasedFacialHairs = PlayerPrefsX.GetBoolArray(m_strPurchasedFacialHairs);
		m_bPurchasedSkins = PlayerPrefsX.GetBoolArray(m_strPurchasedSkins);
		System.Array.Resize(ref m_bPurchasedTeams, DEFS_TEAMS.Teams.Length);
		System.Array.Resize(ref m_bPurchasedHairs, DEFS_HAIRS.Hairs.Length);
		System.Array.Resize(ref m_bPurchasedFacialHairs, DEFS_FACIALHAIRS.FacialHairs.Length);
		System.Array.Resize(ref m_bPurchasedSkins, DEFS_SKINS.Skins.Length);
		
		// LoadMissions runs before LoadUpdates and checks m_bLevelsUndefined, so calling LoadData
		// after ResetNewData in one session keeps the reset mission levels.
		LoadMissions();
		LoadUpdates();
		
		
		// Achievement flags and totals are restored last; since missing keys give 0, an empty
		// store means every achievement can still be reported.
		m_i10MissionsDone = PlayerPrefs.GetInt(m_sAchievement10Missions);
		m_i30MissionsDone = PlayerPrefs.GetInt(m_sAchievement30Missions);
		m_i60MissionsDone = PlayerPrefs.GetInt(m_sAchievement60Missions);
		m_i100HitsDone = PlayerPrefs.GetInt(m_sAchievement100Hits);
		m_i1000HitsDone = PlayerPrefs.GetInt(m_sAchievement1000Hits);
		m_i10000HitsDone = PlayerPrefs.GetInt(m_sAchievement10000Hits);
		m_iShirtPurchased = PlayerPrefs.GetInt(m_sAchievementBuyShirt);
		m_iHairPurchased = PlayerPrefs.GetInt(m_sAchievementBuyHair);
		m_iFacialPurchased = PlayerPrefs.GetInt(m_sAchievementBuyFacial);
		m_iMissionDone = PlayerPrefs.GetInt("MissionsDone");
		m_iHitsDone = PlayerPrefs.GetInt("HitsDone");
	}
	
	/// <summary>
	/// Adds to the mission total and reports each threshold not reached before. Thresholds are
	/// strict comparisons, so 9 means 10 or more: from 8, adding 3 gives 11, which reports the
	/// 10-mission achievement only; from 25, adding 40 gives 65, which reports the 30-mission and
	/// 60-mission achievements in the same call.
	/// </summary>
	public void AddMissionsDone(int _iQuantity)
	{
		m_iMissionDone += _iQuantity;
		// The flag check makes each report happen once per profile; the flag is in memory only
		// until SaveData runs.
		if(m_i10MissionsDone < 1 && m_iMissionDone > 9)
		{
			m_i10MissionsDone = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_10_MISSIONS");	
		}
		
		if(m_i30MissionsDone < 1 && m_iMissionDone > 29)
		{
			m_i30MissionsDone = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_30_MISSIONS");	
		}
		
		if(m_i60MissionsDone < 1 && m_iMissionDone > 59)
		{
			m_i60MissionsDone = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_60_MISSIONS");	
		}
	}
	
	/// <summary>
	/// Works like AddMissionsDone with thresholds of 100, 1000 and 10000 hits. For example, a total
	/// of 950 plus 60 gives 1010, which reports the 1000-hit achievement if its flag is still 0,
	/// and also the 100-hit one if that was never reported.
	/// </summary>
	public void AddHitsDone(int _iQuantity)
	{
		m_iHitsDone += _iQuantity;
		if(m_i100HitsDone < 1 && m_iHitsDone > 99)
		{
			m_i100HitsDone = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_100_HITS");	
		}
		
		if(m_i1000HitsDone < 1 && m_iHitsDone > 999)
		{
			m_i1000HitsDone = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_1000_HITS");	
		}
		
		if(m_i10000HitsDone < 1 && m_iHitsDone > 9999)
		{
			m_i10000HitsDone = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_10000_HITS");	
		}
	}
	
	/// <summary>
	/// Reports the shirt achievement only on the first call while the flag is 0; later calls do
	/// nothing. The hair and facial methods below follow the same rule.
	/// </summary>
	public void ShirtPurchased()
	{
		if(m_iShirtPurchased < 1)
		{
			m_iShirtPurchased = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_BUY_SHIRT");	
		}
	}
	
	
	public void HairPurchased()
	{
		if(m_iHairPurchased < 1)
		{
			m_iHairPurchased = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_BUY_HAIR");	
		}
	}
	
	public void FacialPurchased()
	{
		if(m_iFacialPurchased < 1)
		{
			m_iFacialPurchased = 1;
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById("ACHIEVEMENT_ID_BUY_FACIAL");	
		}
	}
	
	/// <summary>
	/// Stores the upgrade levels and staff use counts taken from the managers. This method does not
	/// call PlayerPrefs.Save itself, so the values reach disk on the next PlayerPrefs.Save call,
	/// such as the ones in the other save methods.
	/// </summary>
	public void SaveUpdates()
	{
		PlayerPrefs.SetInt(m_strUpdatesTerraces, Singleton<Manager>.Instance.TerracesManager.GetLevel());
		PlayerPrefs.SetInt(m_strUpdatesGround, Singleton<Manager>.Instance.GroundManager.GetLevel());
		PlayerPrefs.SetInt(m_strUpdatesScorePost, Singleton<Manager>.Instance.ScorePostManager.Level);
		PlayerPrefs.SetInt(m_strUpdatesFence, Singleton<Manager>.Instance.FenceManager.Level);
		PlayerPrefs.SetInt(m_strStaffGroundDamage, Singleton<Manager>.Instance.GroundManager.GetLevelDamage());
		PlayerPrefs.SetInt(m_strStaffSecurity, Singleton<Manager>.Instance.Security.CurrentUses);
		PlayerPrefs.SetInt(m_strStaffBand, Singleton<Manager>.Instance.TerracesManager.CurrentUsesBand);
		PlayerPrefs.SetInt(m_strStaffShoes, Singleton<Manager>.Instance.Player.CurrentUses);
		
	}
	
	
	/// <summary>
	/// Pushes the stored upgrade levels and staff counts back into the managers; for keys never
	/// written each manager receives 0, including a ground damage level of 0 rather than the 20
	/// that ResetNewData sets.
	/// </summary>
	public void LoadUpdates()
	{
		Singleton<Manager>.Instance.TerracesManager.ShowTerraces(PlayerPrefs.GetInt(m_strUpdatesTerraces));
		Singleton<Manager>.Instance.GroundManager.SetLevel(PlayerPrefs.GetInt(m_strUpdatesGround));
		Singleton<Manager>.Instance.ScorePostManager.Level = PlayerPrefs.GetInt(m_strUpdatesScorePost);
		Singleton<Manager>.Instance.FenceManager.Level = PlayerPrefs.GetInt(m_strUpdatesFence);
		Singleton<Manager>.Instance.GroundManager.SetLevelDamage(PlayerPrefs.GetInt(m_strStaffGroundDamage));
		
		Singleton<Manager>.Instance.Security.CurrentUses = PlayerPrefs.GetInt(m_strStaffSecurity);
		
		Singleton<Manager>.Instance.TerracesManager.CurrentUsesBand = PlayerPrefs.GetInt(m_strStaffBand);
			
		Singleton<Manager>.Instance.Player.CurrentUses = PlayerPrefs.GetInt(m_strStaffShoes);		
	}
	
	
	/// <summary>
	/// Copies the mission counters and flags from the static DEFS_MISSIONS fields into PlayerPrefs,
	/// then saves. The flags use PlayerPrefsX.SetBool, so LoadMissions must read them with
	/// PlayerPrefsX.GetBool under the same keys.
	/// </summary>
	public void SaveMissions()
	{	
		PlayerPrefs.SetInt(m_strIndexCurretMissions, DEFS_MISSIONS.m_iIndexCurrnetMissions);
		PlayerPrefs.SetInt(m_strHitBallsStandarWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsStandarAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsClassicWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsClassicAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsRugbyWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsRugbyAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsBeachBallWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsBeachBallAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsBananaWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsBananaAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_BANANA_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsWatermelonWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsWatermelonAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsVespaWheelWithoutTocuhGround, DEFS_MISSIONS.HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsVespaWheelAfterTocuhGround, DEFS_MISSIONS.HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND);
		PlayerPrefs.SetInt(m_strHitBallsVespa, DEFS_MISSIONS.HIT_BALLS_VESPA);
		PlayerPrefs.SetInt(m_strHitBallsBombs, DEFS_MISSIONS.HIT_BALLS_BOMBS);
		PlayerPrefs.SetInt(m_strHitFromGround, DEFS_MISSIONS.HIT_FORM_GROUND);
		PlayerPrefs.SetInt(m_strGetRage, DEFS_MISSIONS.GET_RAGE);
		PlayerPrefs.SetInt(m_strTimesPlay, DEFS_MISSIONS.TIMES_PLAY);
		PlayerPrefs.SetInt(m_strTerracesCompleted, DEFS_MISSIONS.TERRACES_COMPLETED);
		
		PlayerPrefs.SetInt(m_strUsePowerups, DEFS_MISSIONS.USE_POWERUPS);
		PlayerPrefs.SetInt(m_strBuyUpgrade, DEFS_MISSIONS.BUY_UPGRADE);
		PlayerPrefs.SetInt(m_strBuyStaffShoes, DEFS_MISSIONS.BUY_STAFF_SHOES);
		PlayerPrefs.SetInt(m_strBuyStaffBand, DEFS_MISSIONS.BUY_STAFF_BAND);
		PlayerPrefs.SetInt(m_strBuyStaffSecurity, DEFS_MISSIONS.BUY_STAFF_SECURITY);
		PlayerPrefs.SetInt(m_strSpensCoins, DEFS_MISSIONS.SPENDS_COINS);
		
		PlayerPrefsX.SetBool(m_strViewAllShirtShop, DEFS_MISSIONS.VIEW_ALL_SHIRT_SHOP);
		PlayerPrefsX.SetBool(m_strViewAllHairShop, DEFS_MISSIONS.VIEW_ALL_HAIR_SHOP);
		PlayerPrefsX.SetBool(m_strViewAllHairFacialShop, DEFS_MISSIONS.VIEW_ALL_HAIR_FACIAL_SHOP);
		PlayerPrefsX.SetBool(m_strViewAllSkinShop, DEFS_MISSIONS.VIEW_ALL_SKIN_SHOP);
		
		
		PlayerPrefsX.SetBool(m_strIsBuySomethingAtTheStore, DEFS_MISSIONS.IS_BUY_SOMETHING_AT_THE_STORE);
		PlayerPrefsX.SetBool(m_strBuyHair, DEFS_MISSIONS.IS_BUY_HAIR);
		PlayerPrefsX.SetBool(m_strBuyHairFacial, DEFS_MISSIONS.IS_BUY_HAIR_FACIAL);
		PlayerPrefsX.SetBool(m_strBuySkin, DEFS_MISSIONS.IS_BUY_SKIN);
		PlayerPrefsX.SetBool(m_strIsPlayingAfter15h, DEFS_MISSIONS.IS_PLAYING_AFTER_15H);
		PlayerPrefsX.SetBool(m_strIsPlayingBefore14h, DEFS_MISSIONS.IS_PLAYING_BEFORE_14H);
		
		PlayerPrefs.SetInt(m_strMaxHitBallsInGame, DEFS_MISSIONS.MAX_HIT_BALLS_IN_GAME);
		
		// Collects each mission's m_iLevel in the order of DEFS_MISSIONS.Missions, so LoadMissions
		// can give them back by position. For example, three missions at levels 2, 0 and 1 are
		// stored as [2, 0, 1], and on load Missions[0] gets level 2.
		int[] iMissionsLevel = new int[DEFS_MISSIONS.Missions.Length];
		for(int i=0; i<iMissionsLevel.Length; ++i)
		{
			iMissionsLevel[i] = DEFS_MISSIONS.Missions[i].m_iLevel;
		}
		
		PlayerPrefsX.SetIntArray(m_strMissionsLevel, iMissionsLevel);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Saves the two completion arrays of MissionsManager as they stand; their length is whatever
	/// the manager holds, NUM_MAX_MISSIONS after a reset.
	/// </summary>
	public void SaveViewMissions()
	{		
		PlayerPrefsX.SetBoolArray(m_strViewMissionsCompleted, Singleton<Manager>.Instance.MissionsManager.ViewMissionsCompletedArray);
		PlayerPrefsX.SetBoolArray(m_strMissionsCompleted, Singleton<Manager>.Instance.MissionsManager.MissionsCompletedArray);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Restores into DEFS_MISSIONS and MissionsManager what SaveMissions and SaveViewMissions
	/// stored; a counter with no stored key becomes 0 and a flag becomes false.
	/// </summary>
	public void LoadMissions()
	{		
		DEFS_MISSIONS.m_iIndexCurrnetMissions = PlayerPrefs.GetInt(m_strIndexCurretMissions);
		DEFS_MISSIONS.HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsStandarWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsStandarAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsClassicWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsClassicAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsRugbyWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsRugbyAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsBeachBallWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsBeachBallAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsBananaWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_BANANA_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsBananaAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsWatermelonWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsWatermelonAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsVespaWheelWithoutTocuhGround);
		DEFS_MISSIONS.HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND = PlayerPrefs.GetInt(m_strHitBallsVespaWheelAfterTocuhGround);
		
		DEFS_MISSIONS.HIT_BALLS_VESPA = PlayerPrefs.GetInt(m_strHitBallsVespa);
		DEFS_MISSIONS.HIT_BALLS_BOMBS = PlayerPrefs.GetInt(m_strHitBallsBombs);
		DEFS_MISSIONS.HIT_FORM_GROUND = PlayerPrefs.GetInt(m_strHitFromGround);
		DEFS_MISSIONS.GET_RAGE = PlayerPrefs.GetInt(m_strGetRage);
		DEFS_MISSIONS.TIMES_PLAY = PlayerPrefs.GetInt(m_strTimesPlay);
		DEFS_MISSIONS.TERRACES_COMPLETED = PlayerPrefs.GetInt(m_strTerracesCompleted);
		
		DEFS_MISSIONS.USE_POWERUPS = PlayerPrefs.GetInt (m_strUsePowerups);
		DEFS_MISSIONS.SPENDS_COINS = PlayerPrefs.GetInt(m_strSpensCoins);
		
		DEFS_MISSIONS.BUY_UPGRADE = PlayerPrefs.GetInt (m_strBuyUpgrade);
		DEFS_MISSIONS.BUY_STAFF_SHOES = PlayerPrefs.GetInt(m_strBuyStaffShoes);
		DEFS_MISSIONS.BUY_STAFF_BAND = PlayerPrefs.GetInt(m_strBuyStaffBand);
		DEFS_MISSIONS.BUY_STAFF_SECURITY = PlayerPrefs.GetInt(m_strBuyStaffSecurity);
		
		DEFS_MISSIONS.VIEW_ALL_SHIRT_SHOP = PlayerPrefsX.GetBool(m_strViewAllShirtShop);
		DEFS_MISSIONS.VIEW_ALL_HAIR_SHOP = PlayerPrefsX.GetBool(m_strViewAllHairShop);
		DEFS_MISSIONS.VIEW_ALL_HAIR_FACIAL_SHOP = PlayerPrefsX.GetBool(m_strViewAllHairFacialShop);
		DEFS_MISSIONS.VIEW_ALL_SKIN_SHOP = PlayerPrefsX.GetBool(m_strViewAllSkinShop);
		
		DEFS_MISSIONS.IS_BUY_SOMETHING_AT_THE_STORE = PlayerPrefsX.GetBool(m_strIsBuySomethingAtTheStore);
		DEFS_MISSIONS.IS_BUY_HAIR = PlayerPrefsX.GetBool(m_strBuyHair);
		DEFS_MISSIONS.IS_BUY_HAIR_FACIAL = PlayerPrefsX.GetBool(m_strBuyHairFacial);
		DEFS_MISSIONS.IS_BUY_SKIN = PlayerPrefsX.GetBool(m_strBuySkin);
		DEFS_MISSIONS.IS_PLAYING_AFTER_15H = PlayerPrefsX.GetBool(m_strIsPlayingAfter15h);
		DEFS_MISSIONS.IS_PLAYING_BEFORE_14H = PlayerPrefsX.GetBool(m_strIsPlayingBefore14h);
		
		// The completion arrays come back in the length they were saved with, and are not resized
		// to NUM_MAX_MISSIONS as ResetNewData sizes them.
		Singleton<Manager>.Instance.MissionsManager.ViewMissionsCompletedArray = PlayerPrefsX.GetBoolArray(m_strViewMissionsCompleted);
		Singleton<Manager>.Instance.MissionsManager.MissionsCompletedArray = PlayerPrefsX.GetBoolArray(m_strMissionsCompleted);
		DEFS_MISSIONS.MAX_HIT_BALLS_IN_GAME = PlayerPrefs.GetInt(m_strMaxHitBallsInGame);
		// Skipped after ResetNewData, so the levels it set stay in place; otherwise the stored
		// levels are applied.
		if(!m_bLevelsUndefined)
		{
			int[] iMissionsLevel = PlayerPrefsX.GetIntArray(m_strMissionsLevel);
			
			// The loop runs over the stored array, so entry i sets the level of Missions[i] in the
			// same order SaveMissions wrote them.
			for(int i=0; i<iMissionsLevel.Length; ++i)
			{
				DEFS_MISSIONS.Missions[i].SetLevel(iMissionsLevel[i]);
			}
		}
	}
}
