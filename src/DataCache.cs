/*
 * Holds game-wide static settings and flags that other classes read and write, such as the
 * SLOW_MOTION time multiplier, tutorial state and ball speed limits. It also starts ads and
 * payments, picks the language and shows rewarded video.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class DataCache
{
	public static DEFS.LANGUAGES_AVAILABLE m_eLanguageSelected;
	
	//--------- OTHER VARS
	public static bool ENABLE_HIT = true;
	public static bool ENABLE_RAGE = false;
	
	public static bool PLAY_SOUND = false;
	
	public static bool GAME_STARTED = false;
	
	/// <summary>
	/// Evaluated once at type initialisation: a device with fewer than two processor cores counts
	/// as slow.
	/// </summary>
	public static bool SLOW_DEVICE = SystemInfo.processorCount < 2 ? true : false ;
	
	public static float FPS_STANDARD = 15;
	public static float FPS_TERRACES = 10;
	public static float FPS_NAKED = 10;

	/// <summary>
	/// Time multiplier that other classes apply to their animations; 1 is normal speed.
	/// </summary>
	public static float SLOW_MOTION = 1f;
	
	//---------
	//----难度开关
	public static bool HARD_MODE_ON = false;
	public static bool SHOW_TICK = true;
	public static float MIN_BALL_VELOCITY_X = 130f;
	public static float MAX_BALL_VELOCITY_X = 200f;
	public static float MIN_BALL_VELOCITY_Y = 130f;
	public static float MAX_BALL_VELOCITY_Y = 150f;
	public static int NEXT_STEP_TUTO = 0;
	public static bool TUTORIAL_ENABLED  = false;
	//---------
	/**
	 * --------------------CacheState--------------------
	 */
	public static bool m_bInitialized = false;
	/// <summary>
	/// Ad and payment set-up runs only on the first call, but the language is chosen again on every
	/// call from the system language, with any unlisted language falling back to LNG_DEFAULT.
	/// </summary>
	public static void Initialize()
	{
		if (!m_bInitialized)
		{
			m_bInitialized = true;
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
			GPaymnetManagerExample.init();

		}
		
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Spanish:
                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH;
                break;
	        case SystemLanguage.French:
	                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH;
	                break;
	        case SystemLanguage.German:
	                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_GERMAN;
	                break;
	        case SystemLanguage.Russian:
	                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_RUSSIAN;
	                break;
	        case SystemLanguage.Italian:
	                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_ITALY;
	                break;
	        case SystemLanguage.Greek:
	                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_GREEK;
	                break;
	        case SystemLanguage.Portuguese:
	                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_BRAZILIAN;
	                break;
			default:
                m_eLanguageSelected = DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT;
                break;
        }	
	}

		/// <summary>
		/// Shows a video only when an ad is ready, and adds 100 coins through Manager only if the
		/// result is Finished; skipped or failed views give nothing.
		/// </summary>
		public static void DisplayVideo()
		{
		if (Advertisement.isReady())
		{
			ShowOptions so = new ShowOptions();
			so.pause = false;
			so.resultCallback = result => {
				if( result == ShowResult.Finished ){
					Singleton<Manager>.Instance.AddCoins(100);
				}
			};
			Advertisement.Show(null, so);
		}
		}
}
