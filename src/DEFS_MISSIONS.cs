/*
 * Holds the static mission catalogue and the player counters that missions are checked against.
 * Nothing in this class increments the public counters and flags; they are written from outside,
 * and the GetHit... helpers fold them into totals. The ball counters come in pairs per ball kind,
 * split by ground contact. The helpers add each pair, or one side of every pair, or the banana and
 * watermelon pairs for fruit, so one per-kind counter feeds several totals. Reset zeroes every
 * counter and flag at once. CanRepeatMission returns false for nine shop-view and purchase types
 * and true for every other type.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DEFS_MISSIONS {
	/// <summary>
	/// Being const, this value is inlined at each place that reads it rather than looked up at run
	/// time.
	/// </summary>
	public const int NUM_MAX_MISSIONS = 3;
	
	/// <summary>
	/// Plain ints with no clamping or overflow checks; every counter here starts at zero and Reset
	/// sets it back to zero.
	/// </summary>
	public static int HIT_BALLS_IN_GAME					= 0;
	public static int MAX_HIT_BALLS_IN_GAME				= 0;
	public static int MAX_HITS_PLAYER_IN_AIR			= 0;
	public static int MAX_COMBO							= 0;
	/// <summary>
	/// Each ball kind has one counter for hits without ground contact and one for hits after it.
	/// GetHitWithoutTouchGround and GetHitAfterTouchGround each read one side of all seven kinds,
	/// so a hit must land in exactly one of a kind's two counters to avoid being counted twice.
	/// </summary>
	public static int HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND			= 0;	
	public static int HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND				= 0;
	public static int HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND			= 0;
	public static int HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND				= 0;
	public static int HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND				= 0;
	public static int HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND				= 0;
	public static int HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND			= 0;
	public static int HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND			= 0;
	public static int HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND				= 0;
	public static int HIT_BALLS_BANANA_AFTER_TOUCH_GROUND				= 0;
	public static int HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND			= 0;
	public static int HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND			= 0;
	public static int HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND		= 0;
	public static int HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND			= 0;
	/// <summary>
	/// Vespa and bomb hits have single counters and are left out of GetHitAnyBalls and both
	/// ground-split totals.
	/// </summary>
	public static int HIT_BALLS_VESPA									= 0;
	public static int HIT_BALLS_BOMBS									= 0;
	/// <summary>
	/// No helper in this class reads this counter; it stands apart from the per-kind ball counters.
	/// </summary>
	public static int HIT_FORM_GROUND									= 0;
	public static int DONT_EXPLOSION_FOR_GAME							= 0;
	
	/// <summary>
	/// Starts as an empty list, never null. Reset clears neither this list nor
	/// m_iIndexCurrnetMissions, so the active missions survive a counter reset.
	/// </summary>
	public static List<Mission>	CurrentMissions				= new List<Mission>();
	public static int			m_iIndexCurrnetMissions		= 0;
	
	/// <summary>
	/// Built once, when the class is first touched, in the fixed order written here; every row uses
	/// DEFS.REWARD_TYPE.MONEY. CanRepeatMission is keyed by mission type, not by row, so whether a
	/// row can repeat follows from its type alone.
	/// </summary>
	public static Mission[] Missions = new[] {
		new Mission(DEFS.MISSION_TYPES.PLAY_X_TIMES,							1,	DEFS.REWARD_TYPE.MONEY,	10,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.HIT_X_ANY_BALLS,							10,	DEFS.REWARD_TYPE.MONEY,	25,		1, 50),		
		new Mission(DEFS.MISSION_TYPES.VIEW_ALL_SHIRT_SHOP,						1,	DEFS.REWARD_TYPE.MONEY,	50,		1, 1),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BANANA,							2,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.HIT_X_VESPA_WHEEL,						2,	DEFS.REWARD_TYPE.MONEY,	75,		1, 50),
		new Mission(DEFS.MISSION_TYPES.GET_X_RAGE,								3,	DEFS.REWARD_TYPE.MONEY,	10,		1, 50),
		new Mission(DEFS.MISSION_TYPES.HIT_X_WATERMELON,						4,	DEFS.REWARD_TYPE.MONEY,	35,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.GET_A_TOTAL_X_COINS,						50,	DEFS.REWARD_TYPE.MONEY,	10,		1, 50),
		new Mission(DEFS.MISSION_TYPES.HIT_X_ANY_BALLS_ONE_GAME,				5,	DEFS.REWARD_TYPE.MONEY,	5,		1, 50),
		new Mission(DEFS.MISSION_TYPES.USE_X_POWERUPS,							1,	DEFS.REWARD_TYPE.MONEY,	50,		1, 5),
		
		new Mission(DEFS.MISSION_TYPES.BUY_X_UPGRADE,							1,	DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_WITHOUT_BALLS_TOUCH_GROUND,	3,	DEFS.REWARD_TYPE.MONEY,	25,		1, 50),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BOMBS, 							2,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_WITHOUT_YOU_TOUCH_GROUND,	2,	DEFS.REWARD_TYPE.MONEY,	10,		1, 6),	
		new Mission(DEFS.MISSION_TYPES.HIT_X_FRUITS,							4,	DEFS.REWARD_TYPE.MONEY,	40,		1, 50),
		new Mission(DEFS.MISSION_TYPES.PLAY_BEFORE_14H,							1,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_CLASSIC,						10,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		new Mission(DEFS.MISSION_TYPES.BUY_1_HAIR_FACIAL,						1,	DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		new Mission(DEFS.MISSION_TYPES.HIT_X_EXACTLY_BALLS,						3,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
				
		new Mission(DEFS.MISSION_TYPES.GET_GREATER_THAN_X_SCORE,				15000,	DEFS.REWARD_TYPE.MONEY,	35,		1, 50),		
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_STANDAR,						10,	DEFS.REWARD_TYPE.MONEY,	35,		1, 50),
		new Mission(DEFS.MISSION_TYPES.GET_GREATER_THAN_BETWEEN_X_Y_SCORE,		10000,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.VIEW_ALL_HAIR_FACIAL_SHOP, 				1,	DEFS.REWARD_TYPE.MONEY,	50,		1, 1),
		new Mission(DEFS.MISSION_TYPES.GET_X_COMBO,								1,	DEFS.REWARD_TYPE.MONEY,	15,		1, 10),
		new Mission(DEFS.MISSION_TYPES.GET_GREATER_THAN_BETWEEN_X_Y_HITS,		10,	DEFS.REWARD_TYPE.MONEY,	75,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.ITS_YOU_LUKY_DAY,						1,	DEFS.REWARD_TYPE.MONEY,	200,	1, 1),
		new Mission(DEFS.MISSION_TYPES.HIT_X_VESPAS,							2,	DEFS.REWARD_TYPE.MONEY,	55,		1, 50),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_RUGBY,						5,	DEFS.REWARD_TYPE.MONEY,	15,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.VIEW_ALL_SKIN_SHOP,						1,	DEFS.REWARD_TYPE.MONEY,	50,		1, 1),
		new Mission(DEFS.MISSION_TYPES.BUY_X_STAFF_SHOES,						1,	DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		new Mission(DEFS.MISSION_TYPES.GET_X_COINS_IN_ONE_GAME,					10,	DEFS.REWARD_TYPE.MONEY,	5,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.DONT_EXPLOSION_IN_X_GAMES,				3,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		new Mission(DEFS.MISSION_TYPES.SPENDS_X_COINS,							100,	DEFS.REWARD_TYPE.MONEY,	15,		1, 50),
		new Mission(DEFS.MISSION_TYPES.COMPLETED_X_TERRACES,					1,	DEFS.REWARD_TYPE.MONEY,	20,		1, 15),
		
		new Mission(DEFS.MISSION_TYPES.BUY_SOMETHING_AT_THE_STORE,				1,	DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_FROM_THE_GROUND,				10,	DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		new Mission(DEFS.MISSION_TYPES.BUY_X_STAFF_SECURITY, 					1,	DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		
		new Mission(DEFS.MISSION_TYPES.BUY_1_HAIR, 								1,	DEFS.REWARD_TYPE.MONEY,	100,	1, 50),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_BEACHBALL,					5,	DEFS.REWARD_TYPE.MONEY,	20,		1, 50),
		new Mission(DEFS.MISSION_TYPES.VIEW_ALL_HAIR_SHOP, 						1,	DEFS.REWARD_TYPE.MONEY,	50,		1, 1),
		
		new Mission(DEFS.MISSION_TYPES.GET_GREATER_THAN_X_HITS,					30, DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		new Mission(DEFS.MISSION_TYPES.BUY_X_STAFF_BAND, 						1, DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		new Mission(DEFS.MISSION_TYPES.HIT_X_BALLS_AFTER_TOUCH_GROUND,			15, DEFS.REWARD_TYPE.MONEY,	50,		1, 50),
		
		new Mission(DEFS.MISSION_TYPES.BUY_1_SKIN, 								1, DEFS.REWARD_TYPE.MONEY,	100,	1, 1),
		new Mission(DEFS.MISSION_TYPES.PLAY_AFTER_15H, 							1, DEFS.REWARD_TYPE.MONEY,	50,		1, 1),
	};
	
	/// <summary>
	/// These are flags rather than counts, so a view-all condition is either met or not; Reset sets
	/// each back to false.
	/// </summary>
	public static bool VIEW_ALL_SHIRT_SHOP		= false;
	public static bool VIEW_ALL_HAIR_SHOP		= false;
	public static bool VIEW_ALL_HAIR_FACIAL_SHOP= false;
	public static bool VIEW_ALL_SKIN_SHOP		= false;
	
	public static int GET_RAGE					= 0;
	public static int TIMES_PLAY				= 0;
	public static int TERRACES_COMPLETED		= 0;
	/// <summary>
	/// Baseline for GetCoinInGame. It must hold the coin balance from the start of the game for
	/// that difference to mean coins gained during the game.
	/// </summary>
	public static int STARTED_COINS				= 0;
	public static int SPENDS_COINS				= 0;
	public static int USE_POWERUPS				= 0;
	public static int BUY_UPGRADE				= 0;
	public static int BUY_STAFF_SHOES			= 0;
	public static int BUY_STAFF_BAND			= 0;
	public static int BUY_STAFF_SECURITY		= 0;
	public static bool IS_BUY_SOMETHING_AT_THE_STORE		= false;
	public static bool IS_BUY_HAIR							= false;
	public static bool IS_BUY_HAIR_FACIAL					= false;
	public static bool IS_BUY_SKIN							= false;
	public static bool IS_PLAYING_AFTER_15H 				= false;
	public static bool IS_PLAYING_BEFORE_14H				= false;
	/// <summary>
	/// This bool and the DONT_EXPLOSION_FOR_GAME int are separate fields; no code here links the
	/// two.
	/// </summary>
	public static bool EXPLOSION_IN_GAME 					= false;
	
	/// <summary>
	/// Every counter goes back to 0 and every flag back to false, but Missions, CurrentMissions and
	/// m_iIndexCurrnetMissions are left untouched. A counter added to the class must also be added
	/// here, or it will keep its value across resets.
	/// </summary>
	public static void Reset() {
		HIT_BALLS_IN_GAME 								= 0;
		MAX_HIT_BALLS_IN_GAME							= 0;
		MAX_HITS_PLAYER_IN_AIR 							= 0;
		MAX_COMBO 										= 0;
		HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND			= 0;
		HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND			= 0;
		HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND			= 0;
		HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND			= 0;
		HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND			= 0;
		HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND				= 0;
		HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND		= 0;
		HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND			= 0;
		HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND			= 0;
		HIT_BALLS_BANANA_AFTER_TOUCH_GROUND				= 0;
		HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND		= 0;
		HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND			= 0;
		HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND		= 0;
		HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND		= 0;
		HIT_BALLS_VESPA									= 0;
		HIT_BALLS_BOMBS									= 0;
		HIT_FORM_GROUND 								= 0;
		VIEW_ALL_SHIRT_SHOP								= false;
		VIEW_ALL_HAIR_SHOP								= false;
		VIEW_ALL_HAIR_FACIAL_SHOP						= false;
		VIEW_ALL_SKIN_SHOP								= false;
		DONT_EXPLOSION_FOR_GAME							= 0;
		GET_RAGE										= 0;
		TIMES_PLAY 										= 0;
		TERRACES_COMPLETED 								= 0;
		STARTED_COINS 									= 0;
		SPENDS_COINS 									= 0;
		USE_POWERUPS 									= 0;
		BUY_UPGRADE 									= 0;
		BUY_STAFF_SHOES 								= 0;
		BUY_STAFF_BAND									= 0;
		BUY_STAFF_SECURITY								= 0;
		IS_BUY_SOMETHING_AT_THE_STORE					= false;
		IS_BUY_HAIR										= false;
		IS_BUY_HAIR_FACIAL								= false;
		IS_BUY_SKIN										= false;
		IS_PLAYING_AFTER_15H							= false;
		IS_PLAYING_BEFORE_14H							= false;
		EXPLOSION_IN_GAME								= false;
	}
	
	/// <summary>
	/// Returns the current balance from Manager minus the baseline: with 120 coins now and
	/// STARTED_COINS 100, it returns 20. Right after Reset the baseline is 0, so the whole balance
	/// comes back. The result goes negative if the balance dropped below the baseline.
	/// </summary>
	public static int GetCoinInGame() { return Singleton<Manager>.Instance.GetCurrentCoins() - STARTED_COINS; }
	
	/// <summary>
	/// Each per-kind getter adds the two ground-split counters of one ball kind: for example, 3
	/// classic hits without ground contact plus 2 after it gives 5.
	/// </summary>
	public static int GetHitClassicBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	public static int GetHitStandarBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	public static int GetHitRugbyBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	public static int GetHitBeachBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	public static int GetHitBananaBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_BANANA_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	public static int GetHitWatermelonBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	public static int GetHitVespaWheelBalls() {
		int	d	= 0;
		
		d	+= HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	/// <summary>
	/// Only banana and watermelon count as fruit. Because it calls the per-kind getters, hits from
	/// both sides of the ground split are included.
	/// </summary>
	public static int GetHitFruits() {
		int	d	= 0;
		
		d	+= GetHitBananaBalls();
		d	+= GetHitWatermelonBalls();
		
		return d;
	}
	
	/// <summary>
	/// Adds all seven per-kind totals, leaving out vespa and bomb hits. It always equals
	/// GetHitWithoutTouchGround plus GetHitAfterTouchGround, since both cover the same fourteen
	/// counters.
	/// </summary>
	public static int GetHitAnyBalls() {
		int	d	= 0;
		
		d	+= GetHitStandarBalls();
		d	+= GetHitRugbyBalls();
		d	+= GetHitClassicBalls();
		d	+= GetHitBeachBalls();
		d	+= GetHitBananaBalls();
		d	+= GetHitWatermelonBalls();
		d	+= GetHitVespaWheelBalls();
		
		return d;
	}
	
	/// <summary>
	/// Adds the without-ground side of the same seven kinds that GetHitAnyBalls covers; for
	/// example, 4 here and 6 from GetHitAfterTouchGround means GetHitAnyBalls returns 10.
	/// </summary>
	public static int GetHitWithoutTouchGround() {
		int	d	= 0;
		
		d	+= HIT_BALLS_CLASSIC_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_STANDARD_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_RUGBY_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_BEACHBALL_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_BANANA_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_WATERMELON_WITHOUT_TOUCH_GROUND;
		d	+= HIT_BALLS_VESPA_WHEEL_WITHOUT_TOUCH_GROUND;
		
		return d;
	}
	
	/// <summary>
	/// The after-ground counterpart of GetHitWithoutTouchGround, reading the other counter of each
	/// of the seven pairs.
	/// </summary>
	public static int GetHitAfterTouchGround() {
		int	d	= 0;
		
		d	+= HIT_BALLS_CLASSIC_AFTER_TOUCH_GROUND;
		d	+= HIT_BALLS_STANDARD_AFTER_TOUCH_GROUND;
		d	+= HIT_BALLS_RUGBY_AFTER_TOUCH_GROUND;
		d	+= HIT_BALLS_BEACHBALL_AFTER_TOUCH_GROUND;
		d	+= HIT_BALLS_BANANA_AFTER_TOUCH_GROUND;
		d	+= HIT_BALLS_WATERMELON_AFTER_TOUCH_GROUND;
		d	+= HIT_BALLS_VESPA_WHEEL_AFTER_TOUCH_GROUND;
		
		return d;
	}
	
	/// <summary>
	/// Only the four view-all shop types and five purchase types fall through to false; any type
	/// not listed, including types added to DEFS.MISSION_TYPES later, gets true from the default
	/// branch.
	/// </summary>
	public static bool CanRepeatMission(DEFS.MISSION_TYPES _eMissionType) {
		switch(_eMissionType) {
			case DEFS.MISSION_TYPES.VIEW_ALL_SHIRT_SHOP:
			case DEFS.MISSION_TYPES.VIEW_ALL_HAIR_SHOP:
			case DEFS.MISSION_TYPES.VIEW_ALL_HAIR_FACIAL_SHOP:
			case DEFS.MISSION_TYPES.VIEW_ALL_SKIN_SHOP:
			case DEFS.MISSION_TYPES.BUY_X_UPGRADE:
			case DEFS.MISSION_TYPES.BUY_1_HAIR_FACIAL:
			case DEFS.MISSION_TYPES.BUY_1_HAIR:
			case DEFS.MISSION_TYPES.BUY_1_SKIN:
			case DEFS.MISSION_TYPES.BUY_SOMETHING_AT_THE_STORE:
				return false;
			default:
				return true;
		}
	}
}
