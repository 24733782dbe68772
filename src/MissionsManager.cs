/*
 * Runs a three-slot mission board. It fills the current missions from a shared pool in
 * DEFS_MISSIONS, turns game counters from DEFS_MISSIONS and the Manager singleton into completion
 * flags and progress text, and animates the board with Go tweens. After a game, FinishedGame
 * settles the per-game missions. ShowMissions then slides the board in and chains TakePen,
 * CrossOut, AnimationMovePen and AnimationCrossOut through Invoke, so a pen strikes out each newly
 * finished mission and pays its reward. DropPen then enables the box collider and schedules Next,
 * which either swaps in new missions through the paper animation or hides the board. Because
 * Invoke and StartCoroutine take method names as strings, renaming any of those methods silently
 * breaks the sequence.
 */
using UnityEngine;
using System.Collections;
using System;

public class MissionsManager : MonoBehaviour
{

    /// <summary>
    /// Root of the board; it is slid on and off screen and toggled active as a whole.
    /// </summary>
    public GameObject m_oMissions;
    /// <summary>
    /// Kept disabled while animations run and enabled only once the pen drop or the paper removal
    /// has finished.
    /// </summary>
    public BoxCollider m_oBoxColider;
    
    /// <summary>
    /// Strike-through lines, one per slot; each is drawn by tweening its x scale from 0 to 1.
    /// </summary>
    public GameObject m_oLine01, m_oLine02, m_oLine03;
    public tk2dTextMesh m_oText01, m_oText02, m_oText03;
    public tk2dTextMesh m_oPrice01, m_oPrice02, m_oPrice03;
    public tk2dTextMesh m_oProgress01, m_oProgress02, m_oProgress03;
    public Transform m_tCoin01, m_tCoin02, m_tCoin03;

    /// <summary>
    /// Text meshes that receive the replacement missions in NewMissions, while the paper is
    /// animated away.
    /// </summary>
    public tk2dTextMesh m_oTextNew01, m_oTextNew02, m_oTextNew03;
    public tk2dTextMesh m_oPriceNew01, m_oPriceNew02, m_oPriceNew03;

    //Animation Pen
    public GameObject m_oPen;
    /// <summary>
    /// Resting local position of the board. The view-only screen uses m_vPosViewMissionsCurrent
    /// instead, 15 units lower.
    /// </summary>
    private Vector3 m_vPosMissionsCurrent = new Vector3(0, 0, 0);
    private Vector3 m_vPosViewMissionsCurrent = new Vector3(0, -15, 0);
    /// <summary>
    /// Computed in Start from the screen bounds, because the bounds are only known at runtime.
    /// </summary>
    private Vector3 m_vPosMissionsInit;
    private Vector3 m_vPosMissionsFinished;
    private Vector3 m_vScaleLineInit = new Vector3(0, 1, 1);
    private Vector3 m_vScaleLineFinished = new Vector3(1, 1, 1);
    /// <summary>
    /// Pen end and start points for the first row. Each later row is 25 units lower, so rows 0, 1
    /// and 2 sit at y 30, 5 and -20.
    /// </summary>
    private Vector3 m_vPosPenFinished = new Vector3(34, 30, 0);
    private Vector3 m_vPosPenInit = new Vector3(-36, 30, 0);
    private Vector3 m_vPosViewPen = new Vector3(15, 40, 0);
    private Vector3 m_vPosTakeInit;
    private Vector3 m_vPosDropFinished;
    private Vector3 m_vRotationViewPen = new Vector3(0, 0, 5);
    private Vector3 m_vRotationPenInit = new Vector3(0, 0, 35);
    private Vector3 m_vRotationPenFinished = new Vector3(0, 0, 12);
     
    //Animation Paper
    public GameObject m_oPaper;
    private Vector3 m_vPosPapelFinished01 = new Vector3(3, -13, 0);
    private Vector3 m_vRotationPapelFinished01 = new Vector3(0, 0, -20);
    private Vector3 m_vRotationPapelFinished02 = new Vector3(0, 0, 50);
    private Vector3 m_vScalePapelFinished02 = new Vector3(1.2f, 0.8f, 0);
    private Vector3 m_vPosPapelFinished02;

    /// <summary>
    /// Slot arrays indexed 0 to 2, filled in Start from the individual inspector fields so the rest
    /// of the code can loop over slots.
    /// </summary>
    private tk2dTextMesh[] m_oTextArray = new tk2dTextMesh[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    private tk2dTextMesh[] m_oPriceArray = new tk2dTextMesh[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    private tk2dTextMesh[] m_oProgressArray = new tk2dTextMesh[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    private Transform[] m_tCoins = new Transform[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    private GameObject[] m_oLinesCompletedArray = new GameObject[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    /// <summary>
    /// Whether each current mission is complete, as computed by FinishedGame or
    /// CheckCompledMission.
    /// </summary>
    private bool[] m_oMissionsCompletedArray = new bool[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    /// <summary>
    /// Whether each completion has already been animated and paid. A slot is crossed out only when
    /// it is complete here and still false in this array.
    /// </summary>
    private bool[] m_oViewMissionsCompletedArray = new bool[DEFS_MISSIONS.NUM_MAX_MISSIONS];

    private tk2dTextMesh[] m_oTextNewArray = new tk2dTextMesh[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    private tk2dTextMesh[] m_oPriceNewArray = new tk2dTextMesh[DEFS_MISSIONS.NUM_MAX_MISSIONS];
    /// <summary>
    /// Slot the pen sequence is working on. It is advanced both by CrossOut and by the completion
    /// callback of the pen tween.
    /// </summary>
    private int m_iCurrentAnimation;
    /// <summary>
    /// Cached world position of the current slot's coin icon, read by LaunchCoins on every burst.
    /// </summary>
    private Vector2 m_vCurrentPosLaunchCoin;

    /// <summary>
    /// Durations in seconds. Each step is chained with Invoke after its duration times 1.25, so
    /// every tween has ended before the next step starts.
    /// </summary>
    private float m_fTimeCrossOut = 0.4f;
    private float m_fTimeMovePen = 0.2f;
    private float m_fTimeToNextAutomatic = 3.5f;
    /// <summary>
    /// True until Next has run once after the pen drop. It decides whether Next may replace the
    /// missions or must only hide the board.
    /// </summary>
    private bool m_bIsFirstClick = true;

    private int m_iCurrentTimeShowBuyShirt;
    private int m_iCurrentTimeShowViewForCoin;

    /// <summary>
    /// Progress text colours: red while below target, green once reached.
    /// </summary>
    private Color32 m_oColorNoCompleted = new Color32(200, 0, 0, 255);
    private Color32 m_oColorCompleted = new Color32(0, 176, 0, 255);

    /// <summary>
    /// Exposes the live array. The setter ignores an array of a different length and otherwise
    /// stores the caller's array itself, so later writes here are visible to the caller.
    /// </summary>
    public bool[] MissionsCompletedArray
    {
        get { return m_oMissionsCompletedArray; }
        set
        {
            if (value.Length != m_oMissionsCompletedArray.Length)
                return;
            m_oMissionsCompletedArray = value;
        }
    }

    /// <summary>
    /// Same length check and shared-reference behaviour as MissionsCompletedArray.
    /// </summary>
    public bool[] ViewMissionsCompletedArray
    {
        get { return m_oViewMissionsCompletedArray; }
        set
        {
            if (value.Length != m_oViewMissionsCompletedArray.Length)
                return;
            m_oViewMissionsCompletedArray = value;
        }
    }

    void Start()
    {
        // Off-screen start and end points: the board enters 175 units past the left bound and
        // leaves 175 past the right one. The pen and paper leave 70 below the bottom bound.
        m_vPosMissionsInit = new Vector3(Singleton<Manager>.Instance.ScreenBoundsLeft - 175, 0, 0);
        m_vPosMissionsFinished = new Vector3(Singleton<Manager>.Instance.ScreenBoundsRight + 175, 0, 0);
        m_vPosTakeInit = new Vector3(Singleton<Manager>.Instance.ScreenBoundsLeft - 100, Singleton<Manager>.Instance.ScreenBoundsBottom - 70, 0);
        m_vPosDropFinished = new Vector3(Singleton<Manager>.Instance.ScreenBoundsRight + 100, Singleton<Manager>.Instance.ScreenBoundsBottom - 70, 0);
        m_vPosPapelFinished02 = new Vector3(Singleton<Manager>.Instance.ScreenBoundsRight + 75, Singleton<Manager>.Instance.ScreenBoundsBottom, 0);
       
        m_oMissionsCompletedArray[0] = false;
        m_oMissionsCompletedArray[1] = false;
        m_oMissionsCompletedArray[2] = false;

        m_oLinesCompletedArray[0] = m_oLine01;
        m_oLinesCompletedArray[1] = m_oLine02;
        m_oLinesCompletedArray[2] = m_oLine03;

        m_oTextArray[0] = m_oText01;
        m_oTextArray[1] = m_oText02;
        m_oTextArray[2] = m_oText03;

        m_oTextNewArray[0] = m_oTextNew01;
        m_oTextNewArray[1] = m_oTextNew02;
        m_oTextNewArray[2] = m_oTextNew03;

        m_oPriceArray[0] = m_oPrice01;
        m_oPriceArray[1] = m_oPrice02;
        m_oPriceArray[2] = m_oPrice03;

        m_oPriceNewArray[0] = m_oPriceNew01;
        m_oPriceNewArray[1] = m_oPriceNew02;
        m_oPriceNewArray[2] = m_oPriceNew03;

        m_oProgressArray[0] = m_oProgress01;
        m_oProgressArray[1] = m_oProgress02;
        m_oProgressArray[2] = m_oProgress03;
        
        m_tCoins[0] = m_tCoin01;
        m_tCoins[1] = m_tCoin02;
        m_tCoins[2] = m_tCoin03;

        // The collider stays off until a pen or paper animation finishes and enables it.
        m_oBoxColider.enabled = false;


        // Tops the current list up to the full count starting at the stored pool index. If
        // missions were already loaded, nothing is added. The index wraps back to 0 after 44.
        int index = DEFS_MISSIONS.m_iIndexCurrnetMissions;

        while (DEFS_MISSIONS.CurrentMissions.Count != DEFS_MISSIONS.NUM_MAX_MISSIONS)
        {
            DEFS_MISSIONS.CurrentMissions.Add(DEFS_MISSIONS.Missions[index]);
            index = (index + 1) % 45;
        }

        for (int i = 0, iLength = m_oTextArray.Length; i < iLength; i++)
        {
            string sText = string.Empty;
            // Only a Spanish system language picks the Spanish table; every other language uses
            // English.
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                sText = DEFS.MISSION_TYPES_TEXT_ES[(int)DEFS_MISSIONS.CurrentMissions[i].m_eMissionType];
            }
            else
            {
                sText = DEFS.MISSION_TYPES_TEXT_ENG[(int)DEFS_MISSIONS.CurrentMissions[i].m_eMissionType];
            }

            int iQuantity = DEFS_MISSIONS.CurrentMissions[i].m_iQuantity;
            // Format argument {0} is quantity times level and {1} adds one more quantity. For
            // example, quantity 10 at level 2 gives 20 and 30, matching the range tested in
            // FinishedGame. The reward shown is the reward quantity times the level.
            int iValueText = iQuantity * DEFS_MISSIONS.CurrentMissions[i].m_iLevel;

            SetTextMesh(m_oTextArray[i], string.Format(sText, iValueText, (iValueText + iQuantity)));
            m_oPriceArray[i].text = (DEFS_MISSIONS.CurrentMissions[i].m_iRewardQuantity * DEFS_MISSIONS.CurrentMissions[i].m_iLevel).ToString();
        }

        for (int i = 0, iLength = m_oMissionsCompletedArray.Length; i < iLength; i++)
        {
            m_oLinesCompletedArray[i].SetActive(false);
        }
        // The board starts hidden until ShowMissions or ShowViewMissions activates it.
        m_oMissions.SetActive(false);
    }

    /// <summary>
    /// Settles the missions that can only be judged on the game just ended, then resets the
    /// per-game counters. Call it before ShowMissions, so that CheckCompledMission sees the updated
    /// best hit count and the flags set here.
    /// </summary>
    public void FinishedGame()
    {
        // A game with an explosion resets the explosion-free streak to zero.
        if (DEFS_MISSIONS.EXPLOSION_IN_GAME)
        {
            DEFS_MISSIONS.DONT_EXPLOSION_FOR_GAME = 0;
        }

        for (int i = 0; i < DEFS_MISSIONS.CurrentMissions.Count; i++)
        {
            bool bCompleted = false;
            // Target is quantity times level. For the between types it is the lower bound, and the
            // upper bound adds one more quantity. For example, quantity 10 at level 2 accepts 20
            // to 30 inclusive, so 25 completes and 31 does not.
            int iQuantity = DEFS_MISSIONS.CurrentMissions[i].m_iQuantity * DEFS_MISSIONS.CurrentMissions[i].m_iLevel;
            int iProgress = -1;

            switch (DEFS_MISSIONS.CurrentMissions[i].m_eMissionType)
            {
                case DEFS.MISSION_TYPES.HIT_X_EXACTLY_BALLS:
                    iProgress = DEFS_MISSIONS.HIT_BALLS_IN_GAME;
                    if (iProgress == iQuantity)
                    {
                        bCompleted = true;
                    }
                    m_oProgressArray[i].text = string.Empty;
                    break;

                case DEFS.MISSION_TYPES.GET_GREATER_THAN_BETWEEN_X_Y_HITS:
                    iProgress = Singleton<Manager>.Instance.GetTotalHits();
                    if (iProgress >= iQuantity)
                    {
                        if (iProgress <= iQuantity + DEFS_MISSIONS.CurrentMissions[i].m_iQuantity)
                        {
                            bCompleted = true;
                        }
                    }
                    m_oProgressArray[i].text = string.Empty;
                    break;

                case DEFS.MISSION_TYPES.GET_GREATER_THAN_BETWEEN_X_Y_SCORE:
                    iProgress = Singleton<Manager>.Instance.GetTotalScore();
                    if (iProgress >= iQuantity)
                    {
                        if (iProgress <= iQuantity + DEFS_MISSIONS.CurrentMissions[i].m_iQuantity)
                        {
                            bCompleted = true;
                        }
                    }
                    m_oProgressArray[i].text = string.Empty;
                    break;

                // Other mission types are skipped, and their flags are left as they were.
                default:
                    continue;
            }
            m_oMissionsCompletedArray[i] = bCompleted;
        }

        DEFS_MISSIONS.EXPLOSION_IN_GAME = false;

        // Keeps the best single-game hit count before the per-game counter is cleared to zero.
        if (DEFS_MISSIONS.MAX_HIT_BALLS_IN_GAME < DEFS_MISSIONS.HIT_BALLS_IN_GAME)
        {
            DEFS_MISSIONS.MAX_HIT_BALLS_IN_GAME = DEFS_MISSIONS.HIT_BALLS_IN_GAME;
        }

        DEFS_MISSIONS.HIT_BALLS_IN_GAME = 0;
    }

    /// <summary>
    /// Recomputes completion for every current mission and writes its progress text. Counted types
    /// compare a counter against quantity times level. Yes/no types copy a stored flag and blank
    /// the progress text. The exact and between types only blank their text and keep the flag set
    /// by FinishedGame.
    /// </summary>
    public void CheckCompledMission()
    {
        for (int i = 0; i < DEFS_MISSIONS.CurrentMissions.Count; i++)
        {
            bool bCompleted = false;
            int iQuantity = DEFS_MISSIONS.CurrentMissions[i].m_iQuantity * DEFS_MISSIONS.CurrentMissions[i].m_iLevel;
            int iProgress = -1;

            switch (DEFS_MISSIONS.CurrentMissions[i].m_eMissionType)
            {
                case DEFS.MISSION_TYPES.HIT_X_ANY_BALLS:
                    iProgress = DEFS_MISSIONS.GetHitAnyBalls();
                    break;
                
                case DEFS.MISSION_TYPES.HIT_X_BALLS_STANDAR:
                    iProgress = DEFS_MISSIONS.GetHitStandarBalls();
                    break;
			
                case DEFS.MISSION_TYPES.HIT_X_BALLS_CLASSIC:
                    iProgress = DEFS_MISSIONS.GetHitClassicBalls();
                    break;
			
                case DEFS.MISSION_TYPES.HIT_X_BANANA:
                    iProgress = DEFS_MISSIONS.GetHitBananaBalls();
                    break;
			
                case DEFS.MISSION_TYPES.HIT_X_BALLS_RUGBY:
                    iProgress = DEFS_MISSIONS.GetHitRugbyBalls();
                    break;
			
                case DEFS.MISSION_TYPES.HIT_X_WATERMELON:
                    iProgress = DEFS_MISSIONS.GetHitWatermelonBalls();
                    break;
			
                case DEFS.MISSION_TYPES.HIT_X_VESPA_WHEEL:
                    iProgress = DEFS_MISSIONS.GetHitVespaWheelBalls();
                    break;
			
                case DEFS.MISSION_TYPES.HIT_X_BALLS_BEACHBALL:
                    iProgress = DEFS_MISSIONS.GetHitBeachBalls();
                    break;

                case DEFS.MISSION_TYPES.HIT_X_EXACTLY_BALLS:
                    m_oProgressArray[i].text = string.Empty;
                    // Left to FinishedGame, because it can only be judged at the end of a game.
                    continue;

                case DEFS.MISSION_TYPES.HIT_X_FRUITS:
                    iProgress = DEFS_MISSIONS.GetHitFruits();
                    break;

                case DEFS.MISSION_TYPES.HIT_X_ANY_BALLS_ONE_GAME:
                    iProgress = DEFS_MISSIONS.MAX_HIT_BALLS_IN_GAME;
                    break;

                case DEFS.MISSION_TYPES.HIT_X_VESPAS:
                    iProgress = DEFS_MISSIONS.HIT_BALLS_VESPA;
                    break;

                case DEFS.MISSION_TYPES.HIT_X_BOMBS:
                    iProgress = DEFS_MISSIONS.HIT_BALLS_BOMBS;
                    break;

                case DEFS.MISSION_TYPES.DONT_EXPLOSION_IN_X_GAMES:
                    iProgress = DEFS_MISSIONS.DONT_EXPLOSION_FOR_GAME;
                    break;

                case DEFS.MISSION_TYPES.HIT_X_BALLS_WITHOUT_BALLS_TOUCH_GROUND:
                    iProgress = DEFS_MISSIONS.GetHitWithoutTouchGround();
                    break;

                case DEFS.MISSION_TYPES.HIT_X_BALLS_WITHOUT_YOU_TOUCH_GROUND:
                    iProgress = DEFS_MISSIONS.MAX_HITS_PLAYER_IN_AIR;
                    break;

                case DEFS.MISSION_TYPES.HIT_X_BALLS_AFTER_TOUCH_GROUND:
                    iProgress = DEFS_MISSIONS.GetHitAfterTouchGround();
                    break;

                case DEFS.MISSION_TYPES.HIT_X_BALLS_FROM_THE_GROUND:
                    iProgress = DEFS_MISSIONS.HIT_FORM_GROUND;
                    break;

                case DEFS.MISSION_TYPES.GET_GREATER_THAN_X_HITS:
                    iProgress = Singleton<Manager>.Instance.GetTotalHits();
                    break;

                case DEFS.MISSION_TYPES.GET_GREATER_THAN_X_SCORE:
                    iProgress = Singleton<Manager>.Instance.GetTotalScore();
                    break;

                case DEFS.MISSION_TYPES.GET_GREATER_THAN_BETWEEN_X_Y_HITS:
                    m_oProgressArray[i].text = string.Empty;
                    continue;

                case DEFS.MISSION_TYPES.GET_GREATER_THAN_BETWEEN_X_Y_SCORE:
                    m_oProgressArray[i].text = string.Empty;
                    continue;

                case DEFS.MISSION_TYPES.GET_X_COMBO:
                    iProgress = DEFS_MISSIONS.MAX_COMBO;
                    break;

                case DEFS.MISSION_TYPES.GET_X_RAGE:
                    iProgress = DEFS_MISSIONS.GET_RAGE;
                    break;

                case DEFS.MISSION_TYPES.PLAY_X_TIMES:
                    iProgress = DEFS_MISSIONS.TIMES_PLAY;
                    break;

                case DEFS.MISSION_TYPES.ITS_YOU_LUKY_DAY:
                    // This type counts as complete as soon as it is checked.
                    m_oMissionsCompletedArray[i] = true;
                    m_oProgressArray[i].text = string.Empty;
                    continue;

                case DEFS.MISSION_TYPES.VIEW_ALL_SHIRT_SHOP:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.VIEW_ALL_SHIRT_SHOP;
                    continue;

                case DEFS.MISSION_TYPES.VIEW_ALL_HAIR_SHOP:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.VIEW_ALL_HAIR_SHOP;
                    continue;

                case DEFS.MISSION_TYPES.VIEW_ALL_HAIR_FACIAL_SHOP:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.VIEW_ALL_HAIR_FACIAL_SHOP;
                    continue;

                case DEFS.MISSION_TYPES.VIEW_ALL_SKIN_SHOP:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.VIEW_ALL_SKIN_SHOP;
                    continue;

                case DEFS.MISSION_TYPES.BUY_SOMETHING_AT_THE_STORE:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.IS_BUY_SOMETHING_AT_THE_STORE;
                    // Buying anything, or already owning everything in a category, completes this
                    // type. This way a player who has bought out the store is not blocked.
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllFacialHairs();
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllHairs();
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllSkins();
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllTeams();
                    continue;

                case DEFS.MISSION_TYPES.BUY_1_HAIR:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.IS_BUY_HAIR;
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllHairs();
                    continue;
                case DEFS.MISSION_TYPES.BUY_1_HAIR_FACIAL:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.IS_BUY_HAIR_FACIAL;
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllFacialHairs();
                    continue;

                case DEFS.MISSION_TYPES.BUY_1_SKIN:
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.IS_BUY_SKIN;
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllSkins();
                    continue;

                // Completes after one upgrade whatever the quantity is, or when all upgrades are
                // already owned.
                case DEFS.MISSION_TYPES.BUY_X_UPGRADE:
                    iProgress = DEFS_MISSIONS.BUY_UPGRADE;
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = iProgress >= 1;
                    m_oMissionsCompletedArray[i] = m_oMissionsCompletedArray[i] || Singleton<Manager>.Instance.BuyAllUpdates();
                    continue;

                case DEFS.MISSION_TYPES.GET_X_COINS_IN_ONE_GAME:
                    iProgress = DEFS_MISSIONS.GetCoinInGame();
                    break;

                case DEFS.MISSION_TYPES.GET_A_TOTAL_X_COINS:
                    iProgress = Singleton<Manager>.Instance.GetCurrentCoins();
                    break;

                case DEFS.MISSION_TYPES.COMPLETED_X_TERRACES:
                    iProgress = DEFS_MISSIONS.TERRACES_COMPLETED;
                    break;

                case DEFS.MISSION_TYPES.SPENDS_X_COINS:
                    iProgress = DEFS_MISSIONS.SPENDS_COINS;
                    break;

                case DEFS.MISSION_TYPES.USE_X_POWERUPS:
                    iProgress = DEFS_MISSIONS.USE_POWERUPS;
                    break;

                case DEFS.MISSION_TYPES.BUY_X_STAFF_SHOES:
                    iProgress = DEFS_MISSIONS.BUY_STAFF_SHOES;
                    break;

                case DEFS.MISSION_TYPES.BUY_X_STAFF_BAND:
                    iProgress = DEFS_MISSIONS.BUY_STAFF_BAND;
                    break;

                case DEFS.MISSION_TYPES.BUY_X_STAFF_SECURITY:
                    iProgress = DEFS_MISSIONS.BUY_STAFF_SECURITY;
                    break;

                case DEFS.MISSION_TYPES.PLAY_AFTER_15H:
                    // Uses the local hour as 00 to 23. Once the stored flag is true, this check
                    // never sets it back to false, so a single qualifying session keeps the
                    // mission complete.
                    if (int.Parse(System.DateTime.Now.ToString("HH")) >= 15)
                    {
                        DEFS_MISSIONS.IS_PLAYING_AFTER_15H = true;
                    }
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.IS_PLAYING_AFTER_15H;
                    continue;

                case DEFS.MISSION_TYPES.PLAY_BEFORE_14H:
                    // Inclusive of hour 14, so any time up to 14:59 qualifies.
                    if (int.Parse(System.DateTime.Now.ToString("HH")) <= 14)
                    {
                        DEFS_MISSIONS.IS_PLAYING_BEFORE_14H = true;
                    }
                    m_oProgressArray[i].text = string.Empty;
                    m_oMissionsCompletedArray[i] = DEFS_MISSIONS.IS_PLAYING_BEFORE_14H;
                    continue;

                default:
                    continue;
            }

            // Completed progress shows the target, not the overshoot. For example, with a target
            // of 150, a progress of 200 shows 150/150 in green, and a progress of 120 shows
            // 120/150 in red.
            if (iProgress >= iQuantity)
            {
                bCompleted = true;
                m_oProgressArray[i].text = iQuantity + "/" + iQuantity;
                m_oProgressArray[i].color = m_oColorCompleted;
            }
            else
            {
                m_oProgressArray[i].text = iProgress + "/" + iQuantity;
                m_oProgressArray[i].color = m_oColorNoCompleted;
            }
            m_oMissionsCompletedArray[i] = bCompleted;
            
        }
    }

    /// <summary>
    /// Static board with no animation or rewards. Lines follow the freshly computed completion
    /// flags rather than the viewed flags, and the pen is placed in its resting pose.
    /// </summary>
    public void ShowViewMissions()
    {
        m_oMissions.SetActive(true);
        m_iCurrentAnimation = 0;
        CheckCompledMission();
        m_oPaper.transform.localScale = new Vector3(1, 1, 1);

        m_oMissions.transform.localPosition = m_vPosViewMissionsCurrent;

        for (int i = m_oMissionsCompletedArray.Length, j = 0; j < i; j++)
        {
            if (m_oMissionsCompletedArray[j])
            {
                m_oLinesCompletedArray[j].SetActive(true);
                m_oLinesCompletedArray[j].transform.localScale = m_vScaleLineFinished;
            }
            else
            {
                m_oLinesCompletedArray[j].SetActive(false);
                m_oLinesCompletedArray[j].transform.localScale = m_vScaleLineInit;
            }
        }

        m_oPen.SetActive(true);
        m_oPen.transform.localPosition = m_vPosViewPen;
        m_oPen.transform.eulerAngles = m_vRotationViewPen;
    }

    /// <summary>
    /// Parks the board and pen at their off-screen start points and hides both.
    /// </summary>
    public void HideViewMissions()
    {
        m_oMissions.transform.localPosition = m_vPosMissionsFinished;
        m_oPen.transform.localPosition = m_vPosPenInit;
        m_oPen.SetActive(false);
        m_oMissions.SetActive(false);
    }

    /// <summary>
    /// Animated end-of-game entry. Only completions already paid are drawn struck; new ones start
    /// hidden so the pen can strike them one by one.
    /// </summary>
    public void ShowMissions()
    {
        m_oMissions.SetActive(true);
        m_iCurrentAnimation = 0;
        CheckCompledMission();
        
        for (int i = m_oMissionsCompletedArray.Length, j = 0; j < i; j++)
        {
            if (!m_oViewMissionsCompletedArray[j])
            {
                m_oLinesCompletedArray[j].SetActive(false);
            }
            else
            {
                m_oLinesCompletedArray[j].SetActive(true);
                m_oLinesCompletedArray[j].transform.localScale = m_vScaleLineFinished;
            }
        }
        float fTimeAnimation = 0.3f;

        Go.defaultEaseType = GoEaseType.BackOut;
        // Jumps the board to the left off-screen point before sliding it to the centre over 0.3 s.
        // TakePen runs 0.375 s later, once the slide has settled.
        m_oMissions.transform.localPosition = m_vPosMissionsInit;
        GoTween tMission = new GoTween(m_oMissions.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosMissionsCurrent, false), null);
        Go.addTween(tMission);
        Invoke("TakePen", fTimeAnimation * 1.25f);
    }

    /// <summary>
    /// Places the pen at the bottom-left off-screen point with no rotation and starts the
    /// strike-out loop at the slot set by ShowMissions.
    /// </summary>
    private void TakePen()
    {
        m_oPen.SetActive(true);
        m_oPen.transform.localPosition = m_vPosTakeInit;
        m_oPen.transform.eulerAngles = new Vector3(0,0,0);
        CrossOut();
    }

    /// <summary>
    /// Walks the slots from m_iCurrentAnimation. It starts the pen animation for the first slot
    /// that is complete but not yet viewed, and skips the rest by recursing. Past the last slot, it
    /// saves the viewed flags and drops the pen.
    /// </summary>
    private void CrossOut()
    {
      

        if (m_iCurrentAnimation >= m_oMissionsCompletedArray.Length)
        {
            Singleton<Manager>.Instance.SafeViewMissions();
            Invoke("DropPen", 0.2f);
            return;
        }

        if (m_oMissionsCompletedArray[m_iCurrentAnimation] && !m_oViewMissionsCompletedArray[m_iCurrentAnimation])
        {
            AnimationMovePen();
        }
        else
        {
            m_iCurrentAnimation++;
            CrossOut();
        }
    }

    /// <summary>
    /// Strikes out and pays the current slot. The pen moves across the row over 0.4 s while the
    /// line scales to full width, and the reward of reward quantity times level is added.
    /// </summary>
    private void AnimationCrossOut()
    {
        float fTimeAnimation = m_fTimeCrossOut;
        Go.defaultEaseType = GoEaseType.Linear;
        m_oLinesCompletedArray[m_iCurrentAnimation].SetActive(true);
        m_oLinesCompletedArray[m_iCurrentAnimation].transform.localScale = m_vScaleLineInit;
        Singleton<Manager>.Instance.AddCoins(DEFS_MISSIONS.CurrentMissions[m_iCurrentAnimation].m_iRewardQuantity * DEFS_MISSIONS.CurrentMissions[m_iCurrentAnimation].m_iLevel);
      
        // On slow devices the coin particles are skipped; the coins are still awarded above.
        if (!DataCache.SLOW_DEVICE)
        {
            m_vCurrentPosLaunchCoin = new Vector2(m_tCoins[m_iCurrentAnimation].position.x, m_tCoins[m_iCurrentAnimation].position.y);
            StartCoroutine("LaunchCoins");
        }
        // Marked as viewed before the save in CrossOut, so a reward paid here is not paid again on
        // the next showing.
        m_oViewMissionsCompletedArray[m_iCurrentAnimation] = true;
        
        MonoBehaviour.print("Pongo a true " + m_iCurrentAnimation);
        Vector3 vTempPosPen = new Vector3(m_vPosPenFinished.x, m_vPosPenFinished.y - (25 * m_iCurrentAnimation), m_vPosPenFinished.z);

        GoTween tLine = new GoTween(m_oLinesCompletedArray[m_iCurrentAnimation].transform, fTimeAnimation, new GoTweenConfig().scale(m_vScaleLineFinished, false), null);
        Go.addTween(tLine);
        // The slot index is advanced in this callback at 0.4 s, before CrossOut runs at 0.5 s. The
        // coin coroutine stops here, after about eight bursts at 0.05 s intervals.
        GoTween tPen = new GoTween(m_oPen.transform, fTimeAnimation, new GoTweenConfig().localPosition(vTempPosPen, false), delegate(AbstractGoTween tween) { m_iCurrentAnimation++; StopCoroutine("LaunchCoins"); });
        Go.addTween(tPen);

        Go.defaultEaseType = GoEaseType.Linear;
        GoTween tRotate = new GoTween(m_oPen.transform, fTimeAnimation, new GoTweenConfig().rotation(m_vRotationPenFinished, false), null);
        Go.addTween(tRotate);

        Invoke("CrossOut", fTimeAnimation * 1.25f);
    }

    /// <summary>
    /// Moves the pen to the left end of the current row and tilts it to 35 degrees over 0.2 s. The
    /// strike starts 0.25 s later.
    /// </summary>
    private void AnimationMovePen()
    {
        float fTimeAnimation = m_fTimeMovePen;
        Go.defaultEaseType = GoEaseType.Linear;
        Vector3 vTempPosPen = new Vector3(m_vPosPenInit.x, m_vPosPenInit.y - (25 * m_iCurrentAnimation), m_vPosPenInit.z);
        GoTween tPen = new GoTween(m_oPen.transform, fTimeAnimation, new GoTweenConfig().localPosition(vTempPosPen, false), null);
        GoTween tRotate = new GoTween(m_oPen.transform, fTimeAnimation, new GoTweenConfig().rotation(m_vRotationPenInit, false), null);
       
        Go.addTween(tPen);
        Go.addTween(tRotate);

        Invoke("AnimationCrossOut", fTimeAnimation * 1.25f);
    }

    /// <summary>
    /// Drops the pen off the bottom right over 0.5 s. It then re-arms the first-click flag, enables
    /// the collider and schedules Next 3.5 s later.
    /// </summary>
    private void DropPen()
    {
        float fTimeAnimation = 0.5f;
        Go.defaultEaseType = GoEaseType.QuadIn;
        GoTween t = new GoTween(m_oPen.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosDropFinished, false), delegate(AbstractGoTween tween) { m_oPen.SetActive(false); m_bIsFirstClick = true; m_oBoxColider.enabled = true; Invoke("Next", m_fTimeToNextAutomatic); });
        Go.addTween(t);
    }

    /// <summary>
    /// Writes the next missions first, so the new texts are in place as the top paper moves away.
    /// It then nudges the paper down and tilts it over 0.4 s, and throws it at 0.48 s.
    /// </summary>
    private void RemovePapel01()
    {
        NewMissions();
        float fTimeAnimation = 0.4f;
        Go.defaultEaseType = GoEaseType.QuadOut;
        GoTween t = new GoTween(m_oPaper.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosPapelFinished01, false), null);
        GoTween tRotate = new GoTween(m_oPaper.transform, fTimeAnimation, new GoTweenConfig().rotation(m_vRotationPapelFinished01, false), null);

        Go.addTween(t);
        Go.addTween(tRotate);
        Invoke("RemovePapel02", fTimeAnimation * 1.2f);
    }

    /// <summary>
    /// Squashes the paper over 0.25 s while it flies off the bottom right and turns over 0.5 s.
    /// When the rotation ends, the paper is hidden and control returns to Next; with the
    /// first-click flag now false, that call only hides the board.
    /// </summary>
    private void RemovePapel02()
    {
        float fTimeAnimation = 0.5f;
        Go.defaultEaseType = GoEaseType.Linear;
        GoTween tSCale = new GoTween(m_oPaper.transform, fTimeAnimation * 0.5f, new GoTweenConfig().scale(m_vScalePapelFinished02, false), null);
        Go.addTween(tSCale);

        Go.defaultEaseType = GoEaseType.QuadOut;
        GoTween t = new GoTween(m_oPaper.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosPapelFinished02, false), null);
        Go.addTween(t);
        GoTween tRotate = new GoTween(m_oPaper.transform, fTimeAnimation, new GoTweenConfig().rotation(m_vRotationPapelFinished02, false), delegate(AbstractGoTween tween) { m_oPaper.SetActive(false); m_oBoxColider.enabled = true; Invoke("Next", m_fTimeToNextAutomatic); });
        Go.addTween(tRotate);
    }

    /// <summary>
    /// Slides the board off the right over 0.3 s. On arrival it counts the hide and decides which
    /// screen follows.
    /// </summary>
    private void HideMissions()
    {
        float fTimeAnimation = 0.3f;
        Go.defaultEaseType = GoEaseType.BackIn;
        GoTween tMission = new GoTween(m_oMissions.transform, fTimeAnimation, new GoTweenConfig().localPosition(m_vPosMissionsFinished, false), delegate(AbstractGoTween tween) 
        {
            m_iCurrentTimeShowBuyShirt++;
            m_iCurrentTimeShowViewForCoin++;

            // Every TIME_VIEW_FOR_COIN_SHOW-th hide opens the coin offer in place of the end-game
            // screen, and the count restarts. For example, with a threshold of 3, hides 3, 6 and 9
            // open the offer.
            if (m_iCurrentTimeShowViewForCoin >= DEFS.TIME_VIEW_FOR_COIN_SHOW)
            {
                m_iCurrentTimeShowViewForCoin = 0;
                Singleton<Manager>.Instance.ViewForCoinsManager.Show();
            }
            else
            {
                Singleton<Manager>.Instance.EndGameManager.ShowEndGame();
            }



            // Resets the paper and rewrites its texts, so the next showing starts from an upright
            // sheet holding the current missions.
            UpdatePaper();
            m_oMissions.SetActive(false);
        }
        );
        
        Go.addTween(tMission);
    }

    /// <summary>
    /// Restores the paper to the origin with no rotation and unit scale. It then fills the main
    /// text and price meshes with the same format rules as Start.
    /// </summary>
    private void UpdatePaper()
    {
        m_oPaper.SetActive(true);
        m_oPaper.transform.localPosition = new Vector3(0,0,0);
        m_oPaper.transform.eulerAngles = new Vector3(0,0,0);
        m_oPaper.transform.localScale = new Vector3(1, 1, 1);
        
        for (int i = m_oTextArray.Length, j = 0; j < i; j++)
        {
            string sText = string.Empty;
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                sText = DEFS.MISSION_TYPES_TEXT_ES[(int)DEFS_MISSIONS.CurrentMissions[j].m_eMissionType];
            }
            else
            {
                sText = DEFS.MISSION_TYPES_TEXT_ENG[(int)DEFS_MISSIONS.CurrentMissions[j].m_eMissionType];
            }

            int iQuantity = DEFS_MISSIONS.CurrentMissions[j].m_iQuantity;
            int iValueText = iQuantity * DEFS_MISSIONS.CurrentMissions[j].m_iLevel;
            SetTextMesh(m_oTextArray[j], string.Format(sText, iValueText, (iValueText + iQuantity)));
            m_oPriceArray[j].text = (DEFS_MISSIONS.CurrentMissions[j].m_iRewardQuantity * DEFS_MISSIONS.CurrentMissions[j].m_iLevel).ToString();
        }
    }

    /// <summary>
    /// Retires the finished board. It levels up the three missions, counts them as done, and
    /// refills the list from the pool. It then writes the new texts, clears both flag arrays and
    /// the counters in DEFS_MISSIONS, and saves.
    /// </summary>
    private void NewMissions()
    {
        // The window moves forward three slots, wrapping at 45, before the old missions are cleared.
        // The scan below then starts just past the board that was finished.
        DEFS_MISSIONS.m_iIndexCurrnetMissions = (DEFS_MISSIONS.m_iIndexCurrnetMissions + DEFS_MISSIONS.NUM_MAX_MISSIONS) % 45;

        for (int i = 0; i < DEFS_MISSIONS.CurrentMissions.Count; i++)
        {
            // Levels up before the list is cleared. The list holds the pool's own entries, so the
            // higher level stays with them in the pool.
            DEFS_MISSIONS.CurrentMissions[i].LevelUp();
        }

        DEFS_MISSIONS.CurrentMissions.Clear();

        Singleton<Manager>.Instance.m_oPlayerData.AddMissionsDone(DEFS_MISSIONS.NUM_MAX_MISSIONS);
        
        int index = DEFS_MISSIONS.m_iIndexCurrnetMissions;
        // Takes pool entries in order: level 1 entries always, and higher levels only when their
        // type may repeat. Skipped entries are passed over, and the index wraps at 45.
        while (DEFS_MISSIONS.CurrentMissions.Count != DEFS_MISSIONS.NUM_MAX_MISSIONS)
        {
            Mission m = DEFS_MISSIONS.Missions[index];

            if (m.m_iLevel == 1)
            {
                DEFS_MISSIONS.CurrentMissions.Add(DEFS_MISSIONS.Missions[index]);
            }
            else if (m.m_iLevel > 1 && DEFS_MISSIONS.CanRepeatMission(m.m_eMissionType))
            {
                DEFS_MISSIONS.CurrentMissions.Add(DEFS_MISSIONS.Missions[index]);
            }
            index = (index + 1) % 45;
        }
        
        for (int i = m_oTextNewArray.Length, j = 0; j < i; j++)
        {
            string sText = string.Empty;
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                sText = DEFS.MISSION_TYPES_TEXT_ES[(int)DEFS_MISSIONS.CurrentMissions[j].m_eMissionType];
            }
            else
            {
                sText = DEFS.MISSION_TYPES_TEXT_ENG[(int)DEFS_MISSIONS.CurrentMissions[j].m_eMissionType];
            }

            int iQuantity = DEFS_MISSIONS.CurrentMissions[j].m_iQuantity;
            int iValueText = iQuantity * DEFS_MISSIONS.CurrentMissions[j].m_iLevel;
           
            SetTextMesh(m_oTextNewArray[j], string.Format(sText, iValueText, (iValueText + iQuantity)));
            m_oPriceNewArray[j].text = (DEFS_MISSIONS.CurrentMissions[j].m_iRewardQuantity * DEFS_MISSIONS.CurrentMissions[j].m_iLevel).ToString();

            // Clears both flags, so the new missions start neither complete nor paid.
            m_oViewMissionsCompletedArray[j] = false;
            m_oMissionsCompletedArray[j] = false;
        }

        // Resetting the counters and saving come after the new list is built, so the saved state
        // holds the new missions with zero progress.
        DEFS_MISSIONS.Reset();
        
        Singleton<Manager>.Instance.SafeCurrentMissions();
        Singleton<Manager>.Instance.SafeViewMissions();
    }

    /// <summary>
    /// Shrinks long text to fit its slot. Up to 12 characters use scale 0.11, and each extra
    /// character takes off 0.00092. For example, 30 characters gives 0.11 − 18 × 0.00092 = 0.09344.
    /// </summary>
    private void SetTextMesh(tk2dTextMesh _tTextMesh, string _sText)
    {
        float fNewScale = 0.11f;
        float fResta = 0.00092f;
        int iLengthCurrent = 12;

        Vector3 vTempScale;
        if (_sText.Length > iLengthCurrent)
        {
            int iPasada = _sText.Length - iLengthCurrent;
            float fTemp = fNewScale - (iPasada * fResta);
            vTempScale = new Vector3(fTemp, fTemp, fTemp);
        }
        else
        {
            vTempScale = new Vector3(fNewScale, fNewScale, fNewScale);
        }
        _tTextMesh.text = _sText;
        _tTextMesh.scale = vTempScale;
    }

    /// <summary>
    /// Emits two coin particles at the cached slot position every 0.05 s until the pen tween stops
    /// it by name. It runs without end otherwise.
    /// </summary>
    private IEnumerator LaunchCoins()
    { 
        while (true)
        {
            Singleton<Manager>.Instance.CoinsParticles.LaunchWithPosition(m_vCurrentPosLaunchCoin, 2);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Advances the board either from the timer or from a direct call. Cancelling first stops the
    /// pending automatic call from running it a second time.
    /// </summary>
    private void Next()
    {
        CancelInvoke("Next");

        if (m_bIsFirstClick)
        {
            bool bAllCompleted = true;
            // An empty array would leave bAllCompleted true. With the fixed length of 3 this needs all
            // three missions complete.
            for (int i = m_oMissionsCompletedArray.Length, j = 0; j < i; j++)
            {
                bAllCompleted = bAllCompleted && m_oMissionsCompletedArray[j];
            }

            // A fully completed board swaps its paper for new missions; otherwise the board is
            // hidden.
            if (bAllCompleted)
            {
                RemovePapel01();
            }
            else
            {
                HideMissions();
            }

            m_bIsFirstClick = false;
        }
        else
        {
            HideMissions();
        }
        // Disabled until the next animation finishes and enables it again.
        m_oBoxColider.enabled = false;
    }
}
