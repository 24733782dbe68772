/*
 * Holds the game's shared definitions: enums for game state, equipment slots, ball, mission,
 * language and achievement kinds, plus lookup tables of mission text, asset names, colors, screen
 * positions, prices and per-type ball counts. Several arrays are read by an enum's integer value,
 * so their order and length must follow that enum: MISSION_TYPES with both mission text tables,
 * and ACHIEVEMENTS with m_sAchievementsCodes. Apart from the coin and ladder codes, which are
 * compile-time constants, values are public static fields, so any code can read them and also
 * assign them at runtime.
 */
using UnityEngine;

public static class DEFS {

	public const string COINS_01_CODE = "sfs_coins_1";
	public const string COINS_02_CODE = "sfs_coins_2";
	public const string COINS_03_CODE = "sfs_coins_3";

	public enum GAME_STATE{
		START,
		INTRO,
		RUNNING,
		PAUSE,
		END
	};

	public enum  DIRECTION{
		LEFT,
		RIGHT
	};

	public enum EQUIP{
		BODY,
		BRACER,
		HAIR,
		HAIR_FACIAL,
		SHIRT,
		DECORATION01,
		DECORATION02,
		DECORATION03,
		SHOES,
		SHORTS,
		SOCKS,
		NOSE
	};
	public static float STOP_MOTION_TIME = 0.0f;
	public static float BACKGROUND_SCALE = 0.9f;  

	public enum BALL_TYPES {
		BALL_STANDARD,
		BALL_CLASSIC,
		BEACH_BALL,
		BALL_RUGBY,
		VESPA,
		VESPA_WHEEL,
		WATERMELON,
		WATERMELONMID_LEFT,
		WATERMELONMID_RIGHT,
		BANANA,
		BOMB,
		BOTTLEJB,
		PIGHEAD,
		LIGHTER,
		CLOCK
	};

	/// <summary>
	/// The ordinals here do not match BALL_TYPES past the first four members. VESPA_WHEEL is 4 here
	/// but 5 in BALL_TYPES, and BANANA is 6 here but 9 there. Casting an int between the two enums
	/// therefore does not keep the name.
	/// </summary>
	public enum BALL_TUTORIAL {
		BALL_STANDARD,
		BALL_CLASSIC,
		BEACH_BALL,
		BALL_RUGBY,
		VESPA_WHEEL,
		WATERMELON,
		BANANA
	}

	public enum FAIL {
		MISS,
		HIT,
		HIT_STATIC
	};

	public enum HITS_COLIDER {
		NONE,
		IGNORE,
		BLOCK,
		BAD_COLIDER,
		GOOD_COLIDER,
		PAUSE
	};

	/// <summary>
	/// The non-zero values are distinct powers of two, so OR-ing them keeps each bit apart. For
	/// example, DECORATION01 | DECORATION03 gives 5, and testing (value &amp; 4) != 0 still finds
	/// DECORATION03.
	/// </summary>
	public enum SHIRT_DECORATION {
		NONE = 0,
		DECORATION01 =1,
		DECORATION02 = 2,
		DECORATION03 = 4
	};

	public enum TYPE_KICK {
		NONE,
		KICK_A,
		KICK_B,
		KICK_C,
		KICK_D,
		KICK_E,
		KICK_F
	};

	/// <summary>
	/// The aliases share a number with the member above them, and the next plain member continues
	/// from there. So LNG_DEFAULT and LNG_SCOTTISH are 0, LNG_SPANISH and LNG_ARG are 1, LNG_FRENCH
	/// and LNG_BELGIUM are 2, LNG_BRAZILIAN and LNG_PORTUGUESE are 3, and LNG_GERMAN through
	/// LNG_DUTCH run from 4 to 8. That gives nine distinct values.
	/// </summary>
	public enum LANGUAGES_AVAILABLE {
		LNG_DEFAULT,	//UK_SCOTT
		LNG_SCOTTISH = LNG_DEFAULT,
		LNG_SPANISH,	//ESP_ARG
		LNG_ARG = LNG_SPANISH,
		LNG_FRENCH,		//FRA_BELGIUM
		LNG_BELGIUM = LNG_FRENCH,
		LNG_BRAZILIAN,	//BRA_PORT
		LNG_PORTUGUESE = LNG_BRAZILIAN,
		LNG_GERMAN,
		LNG_RUSSIAN,
		LNG_ITALY,
		LNG_GREEK,
		LNG_DUTCH
	};

	public enum SHOP_LOCATION{
		SHIRT,
		HAIR,
		HAIR_FACIAL,
		SKIN
	};

	/// <summary>
	/// The members are numbered 0 to 44, as the ordinal comments mark, which makes
	/// END_OF_MISSION_TYPES equal to 45. That is the count of real mission kinds and the length
	/// both text tables must keep.
	/// </summary>
	public enum MISSION_TYPES {
		HIT_X_ANY_BALLS,
		HIT_X_BALLS_STANDAR,
		HIT_X_BALLS_CLASSIC,
		HIT_X_BALLS_RUGBY,
		HIT_X_BALLS_BEACHBALL,
		HIT_X_FRUITS,
		HIT_X_BANANA,
		HIT_X_WATERMELON,
		HIT_X_VESPA_WHEEL,
		HIT_X_EXACTLY_BALLS,		//9
		HIT_X_ANY_BALLS_ONE_GAME,
		HIT_X_VESPAS,
		HIT_X_BOMBS,
		DONT_EXPLOSION_IN_X_GAMES,
		HIT_X_BALLS_WITHOUT_BALLS_TOUCH_GROUND,
		HIT_X_BALLS_WITHOUT_YOU_TOUCH_GROUND,
		HIT_X_BALLS_AFTER_TOUCH_GROUND,
		HIT_X_BALLS_FROM_THE_GROUND,
		GET_GREATER_THAN_X_HITS,		//18
		GET_GREATER_THAN_X_SCORE,
		GET_GREATER_THAN_BETWEEN_X_Y_HITS,
		GET_GREATER_THAN_BETWEEN_X_Y_SCORE,
		GET_X_COMBO,
		GET_X_RAGE,
		PLAY_X_TIMES,
		USE_X_POWERUPS,		//25
		BUY_X_STAFF_SECURITY,
		BUY_X_STAFF_BAND,
		BUY_X_UPGRADE,
		BUY_X_STAFF_SHOES,
		BUY_1_HAIR,			//30
		BUY_1_HAIR_FACIAL,
		BUY_1_SKIN,
		ITS_YOU_LUKY_DAY,
		PLAY_BEFORE_14H,
		PLAY_AFTER_15H,
		COMPLETED_X_TERRACES,
		BUY_SOMETHING_AT_THE_STORE,
		VIEW_ALL_SHIRT_SHOP,
		VIEW_ALL_HAIR_SHOP,
		VIEW_ALL_HAIR_FACIAL_SHOP,
		VIEW_ALL_SKIN_SHOP,
		GET_A_TOTAL_X_COINS,
		SPENDS_X_COINS,
		GET_X_COINS_IN_ONE_GAME,
		END_OF_MISSION_TYPES,
	};

	/// <summary>
	/// Holds 45 entries in MISSION_TYPES order, so the text for a mission is at index (int)type.
	/// The {0} placeholder takes a format argument. The two between entries, at indices 20 and 21,
	/// also need {1}. Entries without a placeholder, such as the lucky-day and view-all texts,
	/// print unchanged.
	/// </summary>
	public static string[] MISSION_TYPES_TEXT_ENG = {
		"Hit {0} balls.",
		"Hit {0} soccer balls.",
		"Hit {0} soccer classic balls.",
		"Hit {0} american balls.",
		"Hit {0} beach balls.",
		"Hit {0} fruits.",
		"Hit {0} bananas.",
		"Hit {0} watermelons.",
		"Hit {0} motorcycle wheel.",
		"Hit just {0} balls.",
		"Hit {0} balls in a single game.",
		"Hit {0} motorcycle.",
		"Hit {0} bombs.",
		"Don't fail for {0} games.",
		"Hit {0} balls before bounce.",
		"Hit {0} balls without touching no floor.",
		"Hit {0} balls after touch floor.",
		"Hit {0} balls from the ground.",
		"Hit {0} items in a single game.",
		"Obtain a score greater than {0}",
		"Get between {0} and {1} hits.",
		"Get a score between {0} and {1}",
		"Get a x{0} combo.",
		"Active rage {0} times.",
		"Play {0} times.",
		"Use {0} powerups.",
		"Improve staff security to level {0}",
		"Improve supporters to level {0}",
		"Buy {0} upgrade.",
		"Buy {0} shoes.",
		"Buy {0} hair.",
		"Buy {0} facial hair.",
		"Buy {0} skin tone.",
		"It's your lucky day.",
		"Play before 2:00 pm",
		"Play after 3:00 pm",
		"Complete {0} bleachers",
		"Get something at the store.",
		"View all shirt shop",
		"View all hair shop",
		"View all facial hair shop",
		"View all skin shop",
		"Get a total {0} coins",
		"Spend {0} coins",
		"Win {0} coins in a single game"
	};

	/// <summary>
	/// Follows the same 45-entry order as the English table. Adding a mission type means appending
	/// text here, in the English table and in the enum at the same position, ahead of
	/// END_OF_MISSION_TYPES.
	/// </summary>
	public static string[] MISSION_TYPES_TEXT_ES = {
		"Golpea {0} pelotas cualquiera.",
		"Golpea {0} pelotas de futbol.",
		"Golpea {0} pelotas clasicas.",
		"Golpea {0} balones de rugby.",
		"Golpea {0} balones de playa.",
		"Golpea {0} frutas.",
		"Golpea {0} bananas.",
		"Golpea {0} sandias.",
		"Golpea {0} ruedas de moto.",
		"Golpea solo {0} pelotas.",
		"Golpea {0} pelotas en un solo juego.",
		"Golpea {0} motos.",
		"Golpea {0} bombas.",
		"No falles en {0} partidas.",
		"Golpea {0} pelotas sin que toquen el suelo.",
		"Golpea {0} pelotas sin tu tocar el suelo.",
		"Golpea {0} pelotas tras tocar el suelo.",
		"Golpea {0} pelotas desde el suelo.",
		"Obtén mas de {0} golpeos.",
		"Obtén mas de {0} puntos.",
		"Obtén entre {0} y {1} golpeos.",
		"Obtén entre {0} y {1} puntos.",
		"Obtén un combo de {0}.",
		"Activa el furor en {0} ocasiones.",
		"Juega {0} veces.",
		"Usa {0} mejoras.",
		"Mejora el personal de seguridad a nivel {0}.",
		"Mejora la hinchada a nivel {0}.",
		"Compra {0} mejora.",
		"Compra {0} nuevas botas.",
		"Compra {0} peinado.",
		"Compra {0} vello facial.",
		"Compra {0} piel.",
		"Es tu dia de suerte.",
		"Juega antes de las 14:00",
		"Juega despues de las 15:00",
		"Completa {0} gradas",
		"Compra algo en la tienda.",
		"Ojea la tienda de camisetas.",
		"Ojea la tienda de peinados.",
		"Ojea la tienda de vello facial.",
		"Ojea la tienda de pieles",
		"Obtén un total de {0} monedas.",
		"Gasta {0} monedas.",
		"Gana {0} monedas en una partida."
	};

	/// <summary>
	/// Has 19 names with "None" at index 0, so its indices do not line up with the four
	/// SHIRT_DECORATION values.
	/// </summary>
	public static string[] SHIRT_DECORATION_NAME = {
		"None",
		"ShirtCross",
		"ShirtHalfDiagonalA",
		"ShirtHalfDiagonalB",
		"ShirtHalfHorizontal",
		"ShirtHalfVertical",
		"ShirtNeck",
		"ShirtNeckAngle",
		"ShirtShoulder",
		"ShirtShoulders",
		"ShirtStripeDiagonalA",
		"ShirtStripeDiagonalB",
		"ShirtStripeHorizontal",
		"ShirtStripesHorizontal",
		"ShirtStripesVertical",
		"ShirtStripeVertical",
		"ShirtSpecialA",
		"ShirtSpecialB",
		"ShirtSpecialC"
	};

	/// <summary>
	/// Has 21 names, with "None" at index 0 and HairA to HairT at 1 to 20.
	/// </summary>
	public static string[] HAIR_NAME = {
		"None",
		"HairA",
		"HairB",
		"HairC",
		"HairD",
		"HairE",
		"HairF",
		"HairG",
		"HairH",
		"HairI",
		"HairJ",
		"HairK",
		"HairL",
		"HairM",
		"HairN",
		"HairO",
		"HairP",
		"HairQ",
		"HairR",
		"HairS",
		"HairT"
	};

	/// <summary>
	/// Has 15 names at indices 0 to 14. That is the same range as m_iFacialHair in
	/// DEFS_FACIALHAIRS.FacialHairs, where the bonus entry uses 0 and each lettered group A to N
	/// uses 1 to 14.
	/// </summary>
	public static string[] FACIALHAIR_NAME = {
		"None",
		"HairFacialA",
		"HairFacialB",
		"HairFacialC",
		"HairFacialD",
		"HairFacialE",
		"HairFacialF",
		"HairFacialG",
		"HairFacialH",
		"HairFacialI",
		"HairFacialJ",
		"HairFacialK",
		"HairFacialL",
		"HairFacialM",
		"HairFacialN"
	};

	public static UnityEngine.Color32 NORMAL_COLOR_SHOES = new UnityEngine.Color32(0,0,0,255);
	public static UnityEngine.Color32 STAFF_COLOR_SHOES = new UnityEngine.Color32(255,242,82,255);
	public static int TOTAL_SPECTATORS = 67;
	public static UnityEngine.Color32 COLOR_WHITE = new UnityEngine.Color32(255,255,255,255);
	public static UnityEngine.Color32 COLOR_GREEN = new UnityEngine.Color32(127,255,36,255);
	public static UnityEngine.Color32 COLOR_RED = new UnityEngine.Color32(255,0,0,255);
	public static UnityEngine.Color32 COLOR_YELLOW = new UnityEngine.Color32(250,212,72,255);
	/// <summary>
	/// Has six colors. Entries 1, 3 and 5 are the same (250,98,42) and alternate with 0, 2 and 4.
	/// </summary>
	public static UnityEngine.Color32[] COLOR_RAGE = {
		new UnityEngine.Color32(249,180,48,255),
		new UnityEngine.Color32(250,98,42,255),
		new UnityEngine.Color32(216,33,19,255),
		new UnityEngine.Color32(250,98,42,255),
		new UnityEngine.Color32(191,29,18,255),
		new UnityEngine.Color32(250,98,42,255)
	};
	public const string BEST_SCORE_LADDER = "ss_best_score";

	/// <summary>
	/// Each INIT/FINISED pair has the same x and z and differs only in y, with 15 for INIT and -14
	/// for FINISED.
	/// </summary>
	public static UnityEngine.Vector3 POS_COIN_COUNT_FINISED = new UnityEngine.Vector3(-36.0f,-14.0f,0.0f);
	public static UnityEngine.Vector3 POS_COIN_COUNT_INIT = new UnityEngine.Vector3(-36.0f,15.0f,0.0f);

	public static UnityEngine.Vector3 POS_ARROW_RED_FINISED = new UnityEngine.Vector3(15.0f,-14.0f,-5.0f);
	public static UnityEngine.Vector3 POS_ARROW_RED_INIT = new UnityEngine.Vector3(15.0f,15.0f,-5.0f);

	public static UnityEngine.Vector3 POS_OPTIONS_FINISED = new UnityEngine.Vector3(15.0f,-14.0f,0.0f);
	public static UnityEngine.Vector3 POS_OPTIONS_INIT = new UnityEngine.Vector3(15.0f,15.0f,0.0f);

	//Balls
	public static float MAX_BALL_Y = 165.0f;
	public static int INIT_COINS = 0;
	public static int MIN_COIN = 2;
	public static int MAX_COIN = 5;

	public static float FAC_LAUNCH_COIN_SILVER = 65.0f;
	public static int TIME_BUY_SHIRT_SHOW = 8;
	public static int TIME_VIEW_FOR_COIN_SHOW = 3;

	/// <summary>
	/// Has nine codes in the same order as ACHIEVEMENTS, so the code for an achievement is
	/// m_sAchievementsCodes[(int)achievement]. Adding to one means adding to the other at the same
	/// place.
	/// </summary>
	public static string[] m_sAchievementsCodes = {
		"ss_10_missions",
		"ss_30_missions",
		"ss_60_missions",
		"ss_100_balls",
		"ss_1000_balls",
		"ss_10000_balls",
		"ss_buy_shirt",
		"ss_buy_hair",
		"ss_buy_facial"
	};

	public enum ACHIEVEMENTS {
		ACHIEVEMENT_10_MISSIONS,
		ACHIEVEMENT_30_MISSIONS,
		ACHIEVEMENT_60_MISSIONS,
		ACHIEVEMENT_100_HITS,
		ACHIEVEMENT_1000_HITS,
		ACHIEVEMENT_10000_HITS,
		ACHIEVEMENT_BUY_SHIRT,
		ACHIEVEMENT_BUY_HAIR,
		ACHIEVEMENT_BUY_FACIAL
	};

	public static int m_iCoins1 = 50000;
	public static int m_iCoins2 = 200000;
	public static int m_iCoins3 = 500000;

	/// <summary>
	/// MONEY is the only member, with value 0.
	/// </summary>
	public enum REWARD_TYPE {
		MONEY,
	};

	public static int MAX_Q_BALL = 16;
	public static int MAX_Q_BALL_CLASSIC = 8;
	public static int MAX_Q_BALL_RUGBY = 8;
	public static int MAX_Q_BEACH_BALL = 8;
	public static int MAX_Q_WATERMELON = 2;
	/// <summary>
	/// Static initializers run in the order the fields appear, so MAX_Q_WATERMELON is already 2
	/// here and this gives 4. If this line moved above MAX_Q_WATERMELON, it would read the default
	/// 0 and give 0.
	/// </summary>
	public static int MAX_Q_WATERMELON_BREAK = MAX_Q_WATERMELON * 2;
	public static int MAX_Q_BANANA = 2;
	public static int MAX_Q_VESPA = 2;
	public static int MAX_Q_VESPA_WHEEL = 2;


	//Smash_Specials
	public static int MAX_Q_JB_BOTTLES = 8;
	public static int MAX_Q_BOMBS = 8;
	public static int MAX_Q_PIGHEAD = 8;
	public static int MAX_Q_LIGHTER = 8;
	public static int MAX_Q_CLOCK = 4;

	public static int UPDATES_CHAIR_PRICE = 250;
	public static int UPDATES_FENCE_PRICE = 250;
	public static int UPDATES_FIELD_PRICE = 250;
	public static int UPDATES_SCOREPOST_PRICE = 250;


	public static int POWERUP_2XCOINS = 750;
	public static int POWERUP_2XSCORE = 250;
	public static int POWERUP_BLIND = 1000;

	public static int STAFF_BAND = 500;
	public static int STAFF_DAMAGEGROUND = 1000;
	public static int STAFF_SECURITY = 1000;
	public static int STAFF_SHOES = 1000;

	public static UnityEngine.Color32 STAFF_GOOD = new UnityEngine.Color32(192,255,129,255);
	public static UnityEngine.Color32 STAFF_REGULAR = new UnityEngine.Color32(255,255,150,255);
	public static UnityEngine.Color32 STAFF_BAD = new UnityEngine.Color32(150,0,0,255);

	public static int STAFF_BAND_USES = 5;
	public static int STAFF_SECURITY_USES = 10;
	public static int STAFF_SHOES_USES = 6;
	public static int DAMAGEGROUD_FOR_PLAY = 10;

}
