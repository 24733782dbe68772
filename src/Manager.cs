/*
 * Acts as the game's central hub: one singleton object that holds scene references to the cameras,
 * pools, particle systems, HUD elements and the many gameplay and shop managers, and exposes each
 * through a read-only property. It also owns shared state: the loaded PlayerData with coins,
 * selections, purchases and records; the current run's score and hit counters; the two power-up
 * doublers; the sound flag; and three cycling Z-depth allocators. Initialize must run before
 * InitializePlayerData, because the latter calls UpdateEquip, which reaches the Player component
 * that only Initialize looks up. Most other methods then read or write m_oPlayerData and persist
 * it through its Save calls. During a run, AddScoreHit drives score, records and difficulty flags,
 * AddCoins retunes coin-launch settings stored in DEFS, and SaveScore copies the records back into
 * player data at the end.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;


/// <summary>
/// Other code reaches it as Singleton&lt;Manager&gt;.Instance, which is also how Initialize reads
/// the camera extents; the public m_o fields are filled in the scene and the matching properties
/// only return them.
/// </summary>
public class Manager : Singleton<Manager>
{
    /// <summary>
    /// Set only as the last step of Initialize, so later calls return at once; the Z-depth and
    /// colour getters check it and run Initialize lazily when it is still false.
    /// </summary>
    private bool m_bIsInitializated;

    /// <summary>
    /// Replaced by a fresh PlayerData in InitializePlayerData; every coin, selection, record and
    /// save method below reads it, so none of them may run before that call.
    /// </summary>
    public PlayerData m_oPlayerData;




    /// <summary>
    /// Written only by SoundOn and SoundOff; InitializePlayerData seeds it from the saved value and
    /// treats any positive number as enabled.
    /// </summary>
    private int m_iIsSoundEnabled = 1; // 0 = disabled, 1 = enabled

    public int IsSoundEnabled
    {
        get { return m_iIsSoundEnabled; }
    }


    /// <summary>
    /// Protected, so code outside this class hierarchy cannot create another instance with new.
    /// </summary>
    protected Manager()
    {
    }






    // GAMESTATES

    private int m_iGameState;

    /// <summary>
    /// Stored as a plain int with no checks in the setter; Initialize sets it to
    /// DEFS.GAME_STATE.START cast to int.
    /// </summary>
    public int GameState
    {
        get { return m_iGameState; }
        set { m_iGameState = value; }
    }


    // BOUNDARIES ROOM

    private float m_fScreenBoundsLeft;


    /// <summary>
    /// Zero until Initialize computes it from the camera's screen extents.
    /// </summary>
    public float ScreenBoundsLeft
    {
        get { return m_fScreenBoundsLeft; }
    }

    private float m_fScreenBoundsRight;

    public float ScreenBoundsRight
    {
        get { return m_fScreenBoundsRight; }
    }

    private float m_fScreenBoundsBottom;

    public float ScreenBoundsBottom
    {
        get { return m_fScreenBoundsBottom; }
    }


    /// <summary>
    /// Added beyond each half screen extent when Initialize computes the left, right and bottom
    /// bounds.
    /// </summary>
    private float MARGIN_BOUNDS;


    // GAME CONTROLLER

    public GameController m_oGameController;

    public GameController GameController
    {
        get { return m_oGameController; }
    }


    // CAMERA 2D

    public tk2dCamera m_oCamera2D;

    public tk2dCamera Camera2D
    {
        get { return m_oCamera2D; }
    }


    public tk2dCameraAnchor m_oCamera2DAnchorLC;

    public tk2dCameraAnchor Camera2DAnchorLC
    {
        get { return m_oCamera2DAnchorLC; }
    }


    public tk2dCameraAnchor m_oCamera2DAnchorLR;

    public tk2dCameraAnchor Camera2DAnchorLR
    {
        get { return m_oCamera2DAnchorLR; }
    }


    public tk2dCameraAnchor m_oCamera2DAnchorLL;

    public tk2dCameraAnchor Camera2DAnchorLL
    {
        get { return m_oCamera2DAnchorLL; }
    }





    // POOLS

    public Transform m_oPOOLS;

    public Transform POOLS
    {
        get { return m_oPOOLS; }
    }

    // MANAGERS

    public BallManager m_oBallManager;

    public BallManager BallManager
    {
        get { return m_oBallManager; }
    }


    public CornerFXManager m_oCornerFXManager;

    public CornerFXManager CornerFXManager
    {
        get { return m_oCornerFXManager; }
    }

    public CoinManager m_oCoinManager;

    public CoinManager CoinManager
    {
        get { return m_oCoinManager; }
    }

    public DustManager m_oDustManager;

    public DustManager DustManager
    {
        get { return m_oDustManager; }
    }

    public FeedbackTextManager m_oFeedbackTextManager;

    public FeedbackTextManager FeedbackTextManager
    {
        get { return m_oFeedbackTextManager; }
    }

    public HitEffectManager m_oHitEffectManager;

    public HitEffectManager HitEffectManager
    {
        get { return m_oHitEffectManager; }
    }

    public BombExplosionManager m_oBombExplosionManager;

    public BombExplosionManager BombExplosionManager
    {
        get { return m_oBombExplosionManager; }
    }


    public VespaExplosionManager m_oVespaExplosionManager;

    public VespaExplosionManager VespaExplosionManager
    {
        get { return m_oVespaExplosionManager; }
    }



    public WatermelonBreakingManager m_oWatermelonBreakingManager;

    public WatermelonBreakingManager WatermelonBreakingManager
    {
        get { return m_oWatermelonBreakingManager; }
    }


    public TerracesManager m_oTerracesManager;

    public TerracesManager TerracesManager
    {
        get { return m_oTerracesManager; }
    }


    public FenceManager m_oFenceManager;

    public FenceManager FenceManager
    {
        get { return m_oFenceManager; }
    }


    public GroundManager m_oGroundManager;

    public GroundManager GroundManager
    {
        get { return m_oGroundManager; }
    }

    public ScorePostManager m_oScorePostManager;

    public ScorePostManager ScorePostManager
    {
        get { return m_oScorePostManager; }
    }

    public EndGameManager m_oEndGameManager;

    public EndGameManager EndGameManager
    {
        get { return m_oEndGameManager; }
    }



    public ToolTipManager m_oToolTipManager;

    public ToolTipManager ToolTipManager
    {
        get { return m_oToolTipManager; }
    }




    // PLAYER

    public GameObject m_oPlayerGameObject;

    public GameObject PlayerGameObject
    {
        get { return m_oPlayerGameObject; }
    }


    /// <summary>
    /// Looked up from m_oPlayerGameObject only inside Initialize, so Player returns null before
    /// that; UpdateEquip, GetScore and SetSlowMotion all dereference it.
    /// </summary>
    private Player m_oPlayer;

    public Player Player
    {
        get { return m_oPlayer; }
    }


    // SCORE AND HITS COUNTER

    private int m_iScore;


    public tk2dTextMesh m_oScoreText;

    public tk2dTextMesh ScoreText
    {
        get { return m_oScoreText; }
    }


    /// <summary>
    /// Hits in the current run; ResetGameScore sets it to zero and AddScoreHit adds one per call.
    /// </summary>
    private int m_iCurrentHits;


    public tk2dTextMesh m_oCurrentHitsText;

    public tk2dTextMesh CurrentHitsText
    {
        get { return m_oCurrentHitsText; }
    }


    /// <summary>
    /// Starts at the saved record in ResetGameScore and follows the current hits once they pass it;
    /// SaveScore writes it back.
    /// </summary>
    private int m_iRecordHits;


    public tk2dTextMesh m_oRecordHitsText;

    public tk2dTextMesh RecordHitsText
    {
        get { return m_oRecordHitsText; }
    }


    /// <summary>
    /// Starts at the saved record score in ResetGameScore and is raised by UpdateRecordScore
    /// whenever the run score passes it.
    /// </summary>
    private int m_iRecordScore;


    // MISSION

    public MissionsManager m_oMissionsManager;

    public MissionsManager MissionsManager
    {
        get { return m_oMissionsManager; }
    }



    // COMBO 

    public ComboBar m_oComboBar;

    public ComboBar ComboBar
    {
        get { return m_oComboBar; }
    }


    // FLOOR

    private float m_fFloorPositionY;

    public float FloorPositionY
    {
        get { return m_fFloorPositionY; }
    }


    // OBJECT Z

    private int m_iCurrentCounterObjectZ;

    /// <summary>
    /// Ordinary objects get Z = counter * 20 + 40, cycling through ten slots from 40 to 220.
    /// </summary>
    private int MAX_OBJECT_Z_COUNTER = 10;
    private int DISTANCE_OBJECT_Z = 20;
    private float MARGIN_OBJECT_Z = 40.0f;


    // BAD OBJECT Z

    private int m_iCurrentCounterBadObjectZ;

    /// <summary>
    /// Bad objects use the same step from 240, giving 240 to 420, so this band starts just above
    /// the ordinary band's top of 220.
    /// </summary>
    private int MAX_BAD_OBJECT_Z_COUNTER = 10;
    private int DISTANCE_BAD_OBJECT_Z = 20;
    private float MARGIN_BAD_OBJECT_Z = 240.0f;


    // COIN Z

    private int m_iCurrentCounterCoinZ;

    /// <summary>
    /// Coins start at 440 and reach 620, above the bad-object band's top of 420, so the three bands
    /// never share a Z value.
    /// </summary>
    private int MAX_COIN_Z_COUNTER = 10;
    private int DISTANCE_COIN_Z = 20;
    private float MARGIN_COIN_Z = 440.0f;



    // TRAIL MANAGER

    public TrailManager m_oTrailManager;

    public TrailManager TrailManager
    {
        get { return m_oTrailManager; }
    }





    // PARTICLES SYSTEMS

    public tk2dParticleSystemLite m_oHitParticles;

    public tk2dParticleSystemLite HitParticles
    {
        get { return m_oHitParticles; }
    }

    public tk2dParticleSystemLite m_oBallParticles;

    public tk2dParticleSystemLite BallParticles
    {
        get { return m_oBallParticles; }
    }

    public tk2dParticleSystemLite m_oTrailParticlesPlayer01;

    public tk2dParticleSystemLite TrailParticlesPlayer01
    {
        get { return m_oTrailParticlesPlayer01; }
    }

    public tk2dParticleSystemLite m_oTrailParticlesPlayer02;

    public tk2dParticleSystemLite TrailParticlesPlayer02
    {
        get { return m_oTrailParticlesPlayer02; }
    }

    public tk2dParticleSystemLite m_oTrailParticlesPlayer03;

    public tk2dParticleSystemLite TrailParticlesPlayer03
    {
        get { return m_oTrailParticlesPlayer03; }
    }

    public tk2dParticleSystemLite m_oTrailParticlesPlayer04;

    public tk2dParticleSystemLite TrailParticlesPlayer04
    {
        get { return m_oTrailParticlesPlayer04; }
    }

    public tk2dParticleSystemLite m_oTrailParticlesPlayer05;

    public tk2dParticleSystemLite TrailParticlesPlayer05
    {
        get { return m_oTrailParticlesPlayer05; }
    }

    public tk2dParticleSystemLite m_oTrailParticlesPlayer06;

    public tk2dParticleSystemLite TrailParticlesPlayer06
    {
        get { return m_oTrailParticlesPlayer06; }
    }

    public tk2dParticleSystem m_oDustParticles;

    public tk2dParticleSystem DustParticles
    {
        get { return m_oDustParticles; }
    }

    public tk2dParticleSystem m_oCoinsParticles;

    public tk2dParticleSystem CoinsParticles
    {
        get { return m_oCoinsParticles; }
    }

    public tk2dParticleSystem m_oStarsParticles;

    public tk2dParticleSystem StarsParticles
    {
        get { return m_oStarsParticles; }
    }

    public tk2dParticleSystem m_oRageParticles;

    public tk2dParticleSystem RageParticles
    {
        get { return m_oRageParticles; }
    }

    public tk2dParticleSystem m_oRageScreenParticles;

    public tk2dParticleSystem RageScreenParticles
    {
        get { return m_oRageScreenParticles; }
    }

    public tk2dParticleSystemFloor m_oFloorBackgroundParticles;

    public tk2dParticleSystemFloor FloorBackgroundParticles
    {
        get { return m_oFloorBackgroundParticles; }
    }

    public tk2dParticleSystemFloor m_oFloorForegroundParticles;

    public tk2dParticleSystemFloor FloorForegroundParticles
    {
        get { return m_oFloorForegroundParticles; }
    }





    // SHADOWS

    public tk2dShadowSystem m_oShadowSystem;

    public tk2dShadowSystem ShadowSystem
    {
        get { return m_oShadowSystem; }
    }





    // NPCs

    public GameObject m_oCloud01GameObject;

    public GameObject Cloud01GameObject
    {
        get { return m_oCloud01GameObject; }
    }


    public GameObject m_oCloud02GameObject;

    public GameObject Cloud02GameObject
    {
        get { return m_oCloud02GameObject; }
    }


    public GameObject m_oBirdGameObject;

    public GameObject BirdGameObject
    {
        get { return m_oBirdGameObject; }
    }



    public Security m_oSecurity;

    public Security Security
    {
        get { return m_oSecurity; }
    }


    public Naked m_oNaked;

    public Naked Naked
    {
        get { return m_oNaked; }
    }



    public FailBar m_oFailBar;

    public FailBar FailBar
    {
        get { return m_oFailBar; }
    }

    // CLASES


    public BuyShirtManager m_oBuyShirtManager;

    public BuyShirtManager BuyShirtManager
    {
        get { return m_oBuyShirtManager; }
    }



    public ViewForCoinsManager m_oViewForCoinsManager;

    public ViewForCoinsManager ViewForCoinsManager
    {
        get { return m_oViewForCoinsManager; }
    }


    public RefereeHUD m_oRefereeHUD;

    public RefereeHUD RefereeHUD
    {
        get { return m_oRefereeHUD; }
    }


    public PlayerHUD m_oPlayerHUD;

    public PlayerHUD PlayerHUD
    {
        get { return m_oPlayerHUD; }
    }


    public MainMenuManager m_oMainMenuManager;

    public MainMenuManager MainMenuManager
    {
        get { return m_oMainMenuManager; }
    }


    public OptionsManager m_oOptionsManager;

    public OptionsManager OptionsManager
    {
        get { return m_oOptionsManager; }
    }


    public ShopCoinsManager m_oShopCoinsManager;

    public ShopCoinsManager ShopCoinsManager
    {
        get { return m_oShopCoinsManager; }
    }


    public ShopManager m_oShopManager;

    public ShopManager ShopManager
    {
        get { return m_oShopManager; }
    }


    public ShopUpdatesManager m_oShopUpdatesManager;

    public ShopUpdatesManager ShopUpdatesManager
    {
        get { return m_oShopUpdatesManager; }
    }



    public PauseManager m_oPauseManager;

    public PauseManager PauseManager
    {
        get { return m_oPauseManager; }
    }

    public BlackLayer m_oBlackLayer;

    public BlackLayer BlackLayer
    {
        get { return m_oBlackLayer; }
    }




    public tk2dSprite m_oSpriteSoundButton;

    public tk2dSprite SpriteSoundButton
    {
        get { return m_oSpriteSoundButton; }
    }



    public tk2dSprite m_oGameCenterButton;

    public tk2dSprite GameCenterButton
    {
        get { return m_oGameCenterButton; }
    }




    public tk2dTextMesh m_oCoinsCounterText;

    public tk2dTextMesh CoinsCounterText
    {
        get { return m_oCoinsCounterText; }
    }


    public tk2dTextMesh m_oEndPanelScoreText;

    public tk2dTextMesh EndPanelScoreText
    {
        get { return m_oEndPanelScoreText; }
    }



    public tk2dTextMesh m_oEndPanelHitText;

    public tk2dTextMesh EndPanelHitText
    {
        get { return m_oEndPanelHitText; }
    }


    public EffectSlowMoution m_oEffectSlowMoution;

    public EffectSlowMoution EffectSlowMoution
    {
        get { return m_oEffectSlowMoution; }
    }

    // POWER UP

    public PowerUpPlayManager m_oPowerUpPlayManager;

    public PowerUpPlayManager PowerUpPlayManager
    {
        get { return m_oPowerUpPlayManager; }
    }

    /// <summary>
    /// Clears both doublers declared further down; until this runs, Score2x and Coin2x stay in
    /// effect across every later score and coin gain.
    /// </summary>
    public void ResetPowerUp()
    {
        m_bIsScore2x = false;
        m_bIsCoin2x = false;
    }

    /// <summary>
    /// Doubles each later GetScore result until ResetPowerUp.
    /// </summary>
    public void Score2x()
    {
        m_bIsScore2x = true;
    }

    // UPDATES

    public Updates m_oUpdatesChairs;

    public Updates UpdatesChairs
    {
        get { return m_oUpdatesChairs; }
    }

    public Updates m_oUpdatesFence;

    public Updates UpdatesFence
    {
        get { return m_oUpdatesFence; }
    }

    public Updates m_oUpdatesFiel;

    public Updates UpdatesFiel
    {
        get { return m_oUpdatesFiel; }
    }

    public Updates m_oUpdatesScorePost;

    public Updates UpdatesScorePost
    {
        get { return m_oUpdatesScorePost; }
    }


    /// <summary>
    /// Doubles each positive AddCoins amount until ResetPowerUp.
    /// </summary>
    public void Coin2x()
    {
        m_bIsCoin2x = true;
    }

    // UI PLAYER SET

   

    public GameObject m_goComboBar;

    /// <summary>
    /// Finished positions are the on-screen local positions; each Init position is the same point
    /// 20 units lower, where HideUIPlayer sends the bar.
    /// </summary>
    private Vector3 m_vPosComboBarFinised = new Vector3(0, 0, 0);
    private Vector3 m_vPosComboBarInit = new Vector3(0, -20, 0);

    public GameObject m_goFailBar;

    private Vector3 m_vPosFailBarFinised = new Vector3(-17, 0, 0);
    /// <summary>
    /// Same pattern as the combo bar, offset 17 units to the left.
    /// </summary>
    private Vector3 m_vPosFailBarInit = new Vector3(-17, -20, 0);

    public GameObject m_goButtonPause;

    private Vector3 m_vPosButtonPauseFinised = new Vector3(-8, 7, 0);
    /// <summary>
    /// The pause button drops 19 units, from y 7 to y -12, when hidden.
    /// </summary>
    private Vector3 m_vPosButtonPauseInit = new Vector3(-8, -12, 0);

    /// <summary>
    /// Kept so HideUIPlayer can remove the show tween before starting the hide tween, so the two do
    /// not animate the same position.
    /// </summary>
    private GoTween m_TweenButtonPause;

    /// <summary>
    /// Slides the combo and fail bars up to their finished positions over 0.3 seconds; the pause
    /// button is shown separately by ShowUIPlayerPause.
    /// </summary>
    public void ShowUIPlayer()
    {

        float fTime = 0.3f;

        // The ease is set on the library-wide default, so it also applies to any tween created
        // afterwards elsewhere until something changes it again.
        Go.defaultEaseType = GoEaseType.BackOut;

        Go.addTween(new GoTween(m_goComboBar.transform, fTime, new GoTweenConfig().localPosition(m_vPosComboBarFinised)));
        Go.addTween(new GoTween(m_goFailBar.transform, fTime, new GoTweenConfig().localPosition(m_vPosFailBarFinised)));

    }

    /// <summary>
    /// Activates the button before tweening it in, and stores the tween so HideUIPlayer can cancel
    /// it.
    /// </summary>
    public void ShowUIPlayerPause()
    {
        m_goButtonPause.SetActive(true);

        

        float fTime = 0.3f;

        Go.defaultEaseType = GoEaseType.BackOut;


        m_TweenButtonPause = new GoTween(m_goButtonPause.transform, fTime, new GoTweenConfig().localPosition(m_vPosButtonPauseFinised));
        Go.addTween(m_TweenButtonPause);

    }

    /// <summary>
    /// Reverses both Show methods with BackIn easing; the pause button is moved away but not
    /// deactivated.
    /// </summary>
    public void HideUIPlayer()
    {

        float fTime = 0.3f;

        Go.defaultEaseType = GoEaseType.BackIn;

        Go.addTween(new GoTween(m_goComboBar.transform, fTime, new GoTweenConfig().localPosition(m_vPosComboBarInit)));
        Go.addTween(new GoTween(m_goFailBar.transform, fTime, new GoTweenConfig().localPosition(m_vPosFailBarInit)));

        Go.removeTween(m_TweenButtonPause);

        Go.addTween(new GoTween(m_goButtonPause.transform, fTime, new GoTweenConfig().localPosition(m_vPosButtonPauseInit)));
    }



    /// <summary>
    /// Sets run-wide defaults, screen bounds and device-dependent scene changes; the guard makes
    /// repeat calls no-ops.
    /// </summary>
    public void Initialize()
    {
        if (m_bIsInitializated)
        {
            return;
        }

        m_oGameCenterButton.SetSprite("OptionsGooglePlayOn");

        m_iGameState = (int)DEFS.GAME_STATE.START;

        

        m_fFloorPositionY = 15.0f;



        // Object Z
        m_iCurrentCounterObjectZ = 0;
        // All three Z allocators restart at their first slot: 40, 240 and 440.
        m_iCurrentCounterBadObjectZ = 0;
        m_iCurrentCounterCoinZ = 0;


        
        
        // With a screen extent 20 units wide and 12 high, the bounds are -(10 + margin), 10 +
        // margin and -(6 + margin).
        m_fScreenBoundsLeft = -((Singleton<Manager>.Instance.Camera2D.ScreenExtents.width * 0.5f) + MARGIN_BOUNDS);
        m_fScreenBoundsRight = (Singleton<Manager>.Instance.Camera2D.ScreenExtents.width * 0.5f) + MARGIN_BOUNDS;
        m_fScreenBoundsBottom = -((Singleton<Manager>.Instance.Camera2D.ScreenExtents.height * 0.5f) + MARGIN_BOUNDS);

        Debug.Log("m_fScreenBoundsLeft; " + m_fScreenBoundsLeft);
        Debug.Log("m_fScreenBoundsRight; " + m_fScreenBoundsRight);
        Debug.Log("m_fScreenBoundsBottom; " + m_fScreenBoundsBottom);


        this.BlackLayer.Initialize();

        this.FailBar.Initialize();

        // The only place m_oPlayer is set, which is why Initialize has to precede
        // InitializePlayerData.
        m_oPlayer = m_oPlayerGameObject.GetComponent<Player>();

        // OPTIMIZATION DEVICES
        if (DataCache.SLOW_DEVICE)
        {
            // On slow devices, the cloud components are destroyed, the bird is hidden, the
            // camera's highlighting effect is cut to one iteration, and the coin and star
            // particles are disabled.
            Destroy(m_oCloud01GameObject.GetComponent<Cloud>());
            Destroy(m_oCloud02GameObject.GetComponent<Cloud>());

            m_oBirdGameObject.SetActive(false);

            HighlightingEffect highlightingEffect = m_oCamera2D.GetComponent<HighlightingEffect>();
            highlightingEffect.iterations = 1;

            m_oCoinsParticles.gameObject.SetActive(false);
            m_oStarsParticles.gameObject.SetActive(false);
        }


        // Set only after every step above has finished, so if any of them throws, the next call
        // repeats the whole setup.
        m_bIsInitializated = true;
    }


    /// <summary>
    /// Fills twelve parallel slots, one part name and one colour each, and passes the same arrays
    /// to the player and the HUD. Slot 0 is the body with skin colour, 1 is a white None layer, 2
    /// is hair, 3 is facial hair, 4 to 7 are the shirt and its three decorations, 8 to 10 are
    /// shoes, shorts and socks, and 11 is the nose. All selected indices must be valid for their
    /// tables.
    /// </summary>
    public void UpdateEquip()
    {

        string[] sParts = new string[12];
        Color[] cColors = new Color[12];




        // CONFIGURE SHIRT

        if (m_oPlayerData.TeamSelected < 0)
        {

            sParts[4] = "Shirt";
            // Two lookups: the team entry's decoration number indexes the decoration-name table.
            sParts[5] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.DefaultTeam.m_iDecoration01];
            sParts[6] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.DefaultTeam.m_iDecoration02];
            sParts[7] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.DefaultTeam.m_iDecoration03];

            cColors[4] = DEFS_TEAMS.DefaultTeam.m_cColorBase;
            cColors[5] = DEFS_TEAMS.DefaultTeam.m_cColor01;
            cColors[6] = DEFS_TEAMS.DefaultTeam.m_cColor02;
            cColors[7] = DEFS_TEAMS.DefaultTeam.m_cColor03;

            sParts[8] = "Shoes";      //Shoes
            sParts[9] = "Shorts";     //Short
            sParts[10] = "Socks";      //Socks

            // Shoes always use the shared normal colour; only shorts and socks come from the team.
            cColors[8] = DEFS.NORMAL_COLOR_SHOES;
            cColors[9] = DEFS_TEAMS.DefaultTeam.m_cColorShort;
            cColors[10] = DEFS_TEAMS.DefaultTeam.m_cColorSocks;
        }
        else
        {
            int teamIndex = m_oPlayerData.TeamSelected;

            sParts[4] = "Shirt";
            sParts[5] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.Teams[teamIndex].m_iDecoration01];
            sParts[6] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.Teams[teamIndex].m_iDecoration02];
            sParts[7] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.Teams[teamIndex].m_iDecoration03];

            cColors[4] = DEFS_TEAMS.Teams[teamIndex].m_cColorBase;
            cColors[5] = DEFS_TEAMS.Teams[teamIndex].m_cColor01;
            cColors[6] = DEFS_TEAMS.Teams[teamIndex].m_cColor02;
            cColors[7] = DEFS_TEAMS.Teams[teamIndex].m_cColor03;

            sParts[8] = "Shoes";      //Shoes
            sParts[9] = "Shorts";     //Short
            sParts[10] = "Socks";      //Socks

            cColors[8] = DEFS.NORMAL_COLOR_SHOES;
            cColors[9] = DEFS_TEAMS.Teams[teamIndex].m_cColorShort;
            cColors[10] = DEFS_TEAMS.Teams[teamIndex].m_cColorSocks;
        }


        // NEUTRAL


        sParts[1] = "None";           //Undefined
        // The Color32 converts implicitly to an opaque white Color.
        cColors[1] = new Color32(255, 255, 255, 255);



        // SKIN


        int skinIndex = m_oPlayerData.SkinSelected;

        sParts[0] = "Body";       // all layers

        sParts[11] = "FaceNose";   // face nose
        

        // The skin entry gives both the body colour and the separate nose colour in slot 11.
        cColors[0] = DEFS_SKINS.Skins[skinIndex].m_cColorBase;

        cColors[11] = DEFS_SKINS.Skins[skinIndex].m_cColorNose;




        // HAIR

        int hairIndex = m_oPlayerData.HairSelected;

        // The selected index picks a hair entry, and that entry's m_iHair picks the name; facial
        // hair below works the same way.
        sParts[2] = DEFS.HAIR_NAME[DEFS_HAIRS.Hairs[hairIndex].m_iHair];
        
        
        cColors[2] = DEFS_HAIRS.Hairs[hairIndex].m_cColorBase;


        // FACIALHAIR

        int facialHairIndex = m_oPlayerData.FacialHairSelected;

        sParts[3] = DEFS.FACIALHAIR_NAME[DEFS_FACIALHAIRS.FacialHairs[facialHairIndex].m_iFacialHair];
        
        
        cColors[3] = DEFS_FACIALHAIRS.FacialHairs[facialHairIndex].m_cColorBase;

        // SET PARTS

        this.Player.SetEquip(sParts, cColors);

        // Both receive the same array instances.
        this.PlayerHUD.SetEquip(sParts, cColors);
    }


    /// <summary>
    /// Loads saved data and brings every dependent system in line with it. It calls UpdateEquip,
    /// which uses Player, so Initialize must already have run.
    /// </summary>
    public void InitializePlayerData()
    {
        // PLAYER DATA
        m_oPlayerData = new PlayerData();

        m_oPlayerData.LoadData();


        // The tables are sorted before UpdateEquip indexes them with the saved selections, so
        // those indices are positions in the sorted order.
        DEFS_TEAMS.Sort();
        DEFS_FACIALHAIRS.Sort();
        DEFS_HAIRS.Sort();
        DEFS_SKINS.Sort();

        ToolTipManager.Initialize();

        // TUTORIAL

        if (m_oPlayerData.Exists == 0)
        {
            // Exists == 0 marks a first run: fresh data is saved right away, and the tutorial is
            // enabled and created.
            m_oPlayerData.ResetNewData();
            m_oPlayerData.SaveData();

            DataCache.TUTORIAL_ENABLED = true;
            this.BallManager.CreateTutorial();
        }

        // SOUND

        m_iIsSoundEnabled = m_oPlayerData.IsSoundEnabled;

        // Any positive stored value counts as enabled, and SoundOn then stores 1.
        if (m_iIsSoundEnabled > 0)
        {
            SoundOn();
        }
        else
        {
            SoundOff();
        }




        UpdateEquip();


        // Each upgrade is seeded with the manager's current level and its price table before those
        // managers run their own Initialize just below.
        m_oUpdatesChairs.Initialize(this.TerracesManager.GetLevel(), DEFS.UPDATES_CHAIR_PRICE);
        m_oUpdatesFence.Initialize(this.FenceManager.Level, DEFS.UPDATES_FENCE_PRICE);
        m_oUpdatesFiel.Initialize(this.GroundManager.GetLevel(), DEFS.UPDATES_FIELD_PRICE);
        m_oUpdatesScorePost.Initialize(this.ScorePostManager.Level, DEFS.UPDATES_SCOREPOST_PRICE);

        this.GroundManager.Initialize();
        this.FenceManager.Initialize();
        this.ScorePostManager.Initialize();

        UpdateCoinsText();

        m_oTrailManager.Initialize();
    }


    // COINS


    public int GetCurrentCoins()
    {
        return m_oPlayerData.Coins;
    }

    /// <summary>
    /// Zero or negative amounts change nothing. A positive amount is doubled under Coin2x, saved,
    /// shown, and then used to retune the coin-launch settings by the new balance. Example: the
    /// balance reaches 100 with 30 hits, which is the tier under 150. FAC_LAUNCH_COIN_SILVER
    /// becomes 60 + 30 * 40 / 100 = 72. Since 30 is below both 35 and 40, MAX_COIN is 3 + 1 = 4 and
    /// MIN_COIN is 2 + 1 = 3.
    /// </summary>
    public void AddCoins(int _iCoins)
    {
        if (_iCoins > 0)
        {
            if (m_bIsCoin2x)
            {
                _iCoins *= 2;
            }

            m_oPlayerData.Coins += _iCoins;
            m_oPlayerData.SaveCoins();

            UpdateCoinsText();
           


            // The extra coin in the minimum applies under 40 hits, and the extra coin in the
            // maximum applies under 35 hits.
            int facMinCoin = GetCurrentHits() < 40 ? 1 : 0;
            int facMaxCoin = GetCurrentHits() < 35 ? 1 : 0;

            // Tiers use the balance after the addition, so richer players get fewer coins per
            // launch.
            if (m_oPlayerData.Coins < 75)
            {
                DEFS.FAC_LAUNCH_COIN_SILVER = 60 + (((GetCurrentHits()) * 40) / 125.0f);
                DEFS.MAX_COIN = 4 + facMaxCoin;
                DEFS.MIN_COIN =2 + facMinCoin;
            }
            else if (m_oPlayerData.Coins < 150)
            {
                DEFS.FAC_LAUNCH_COIN_SILVER = 60 + (((GetCurrentHits()) * 40) / 100.0f);
                DEFS.MAX_COIN = 3 + facMaxCoin;
                DEFS.MIN_COIN = 2 + facMinCoin;
            }
            else if (m_oPlayerData.Coins < 250)
            {
                DEFS.FAC_LAUNCH_COIN_SILVER = 70 + (((GetCurrentHits()) * 30) / 100.0f);
                DEFS.MAX_COIN = 3 + facMaxCoin;
                DEFS.MIN_COIN = 1 + facMinCoin;
            }
            else
            {
                DEFS.FAC_LAUNCH_COIN_SILVER = 75 + (((GetCurrentHits()) * 25) / 75.0f);
                DEFS.MAX_COIN = 2 + facMaxCoin;
                DEFS.MIN_COIN = 0 + facMinCoin;
            }
        }
    }

    /// <summary>
    /// Returns false and changes nothing when the amount is negative or above the balance. On
    /// success, the spend is also added to the mission counter before saving.
    /// </summary>
    public bool RemoveCoins(int _iCoins)
    {
        if ((_iCoins >= 0) && (m_oPlayerData.Coins >= _iCoins))
        {
            m_oPlayerData.Coins -= _iCoins;

            DEFS_MISSIONS.SPENDS_COINS += _iCoins;

            m_oPlayerData.SaveCoins();


            UpdateCoinsText();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Balances above 999999 are shown as the fixed text 999,999 rather than formatted.
    /// </summary>
    public void UpdateCoinsText()
    {
        if (m_oPlayerData.Coins > 999999)
        {
            m_oCoinsCounterText.text = "999,999";

        }
        else
        {
            m_oCoinsCounterText.text = Helpers.ProcessIntValue(m_oPlayerData.Coins);
        }
    }

    // SOUND


    public void ToggleSound()
    {
        // Flips the current state. SoundOn and SoundOff update the button sprite and MasterAudio's
        // mute, and the result is then saved.
        if (m_iIsSoundEnabled > 0)
        {
            SoundOff();
        }
        else
        {
            SoundOn();
        }


        m_oPlayerData.SaveSound();
    }

    private void SoundOn()
    {
        SpriteSoundButton.SetSprite("OptionsSoundOn");
        m_iIsSoundEnabled = 1;

        MasterAudio.UnmuteEverything();
    }

    private void SoundOff()
    {
        SpriteSoundButton.SetSprite("OptionsSoundOFF");
        m_iIsSoundEnabled = 0;

        MasterAudio.MuteEverything();
    }



    // OBJECT Z

    public float GetCurrentObjectPositionZ(bool _bBadObject = false)
    {
        if (!m_bIsInitializated)
        {
            Initialize();
        }

        float fCurrentPositionZ;

        if (!_bBadObject)
        {
            fCurrentPositionZ = m_iCurrentCounterObjectZ * DISTANCE_OBJECT_Z + MARGIN_OBJECT_Z;
            m_iCurrentCounterObjectZ = (m_iCurrentCounterObjectZ + 1) % MAX_OBJECT_Z_COUNTER;
        }
        else
        {
            fCurrentPositionZ = m_iCurrentCounterBadObjectZ * DISTANCE_BAD_OBJECT_Z + MARGIN_BAD_OBJECT_Z;
            m_iCurrentCounterBadObjectZ = (m_iCurrentCounterBadObjectZ + 1) % MAX_BAD_OBJECT_Z_COUNTER;
        }


        return fCurrentPositionZ;
    }


    /// <summary>
    /// Works like the object allocator but in the coin band: 440, 460, up to 620, then back to 440.
    /// </summary>
    public float GetCurrentCoinPositionZ()
    {
        if (!m_bIsInitializated)
        {
            Initialize();
        }

        float fCurrentPositionZ = m_iCurrentCounterCoinZ * DISTANCE_COIN_Z + MARGIN_COIN_Z;
        m_iCurrentCounterCoinZ = (m_iCurrentCounterCoinZ + 1) % MAX_COIN_Z_COUNTER;

        return fCurrentPositionZ;
    }




    private int m_iRandomColorBallParticlesCounter;

    /// <summary>
    /// Three shades of green that GetRandomColorBallParticles hands out in turn.
    /// </summary>
    private Color32[] m_oRandomColorBallParticlesArray = new Color32[3] { new Color32(158, 213, 76, 255), new Color32(196, 237, 104, 255), new Color32(226, 255, 158, 255) };


    public Color32 GetRandomColorBallParticles()
    {
        if (!m_bIsInitializated)
        {
            Initialize();
        }

        // The colour is not random. The counter advances before the read, so successive calls
        // return entries 1, 2, 0, 1, and so on.
        m_iRandomColorBallParticlesCounter = (m_iRandomColorBallParticlesCounter + 1) % 3;
        return m_oRandomColorBallParticlesArray[m_iRandomColorBallParticlesCounter];
    }





    // SCORE


    public bool m_bIsNewRecordHits;
    /// <summary>
    /// Both flags are raised in AddScoreHit when a run passes a saved record, and cleared in
    /// ResetGameScore.
    /// </summary>
    public bool m_bIsNewRecordScore;

    /// <summary>
    /// Starts a run from zero and reloads the saved records as the targets to beat; it requires
    /// loaded player data.
    /// </summary>
    public void ResetGameScore()
    {
        m_bIsNewRecordHits = false;
        m_bIsNewRecordScore = false;

        m_iScore = 0;
        m_iCurrentHits = 0;

        m_iRecordHits = m_oPlayerData.RecordHits;
        m_iRecordScore = m_oPlayerData.RecordScore;


        m_oScoreText.text = m_iScore.ToString();
        m_oCurrentHitsText.text = m_iCurrentHits.ToString();
        m_oRecordHitsText.text = m_iRecordHits.ToString();
    }

    public int GetTotalScore()
    {
        return m_iScore;
    }

    public int GetTotalHits()
    {
        return m_iCurrentHits;
    }


    private bool m_bIsScore2x;
    private bool m_bIsCoin2x;

    /// <summary>
    /// Multiplies a base of 200 by the combo, then applies each bonus in turn, truncating to an int
    /// after every step. Example: combo 3 gives 600. Score2x makes it 1200. Half the spectators
    /// showing makes it 1800. Shoes make it 2160. Score post level 2 makes it 3024. Ground level 4
    /// makes it 3628. A destroyed ground divides by 2.5 instead of adding the level bonus, and a
    /// combo of 0 makes the result 0.
    /// </summary>
    public int GetScore()
    {
        int iScore = 200;

        iScore = iScore * m_oComboBar.GetCombo();

        if (m_bIsScore2x)
        {
            iScore *= 2;
        }

        // Spectator factor
        iScore = (int)(iScore * (1 + ((float)this.TerracesManager.CurrentSpectatorsShow / (float)DEFS.TOTAL_SPECTATORS)));

        // Shoes factor
        if (this.Player.EnableShoes())
        {
            iScore = (int)(iScore * 1.2f);
        }

        // Scorepost factor
        iScore = (int)(iScore * (1 + ((float)this.ScorePostManager.Level / 5.0f)));

        // Ground factor
        if (this.GroundManager.IsGroundDestroyed())
        {
            iScore = (int)(iScore / 2.5f);
        }
        else
        {
            iScore = (int)(iScore * (1 + ((float)this.GroundManager.GetLevel() / 20.0f)));
        }

        return iScore;
    }

    /// <summary>
    /// Counts a hit, then adds the points GetScore computes with the hit already counted. It also
    /// updates the hit and score records.
    /// </summary>
    public void AddScoreHit()
    {
        m_iCurrentHits ++;
        m_oCurrentHitsText.text = Helpers.ProcessIntValue(m_iCurrentHits);


        // More than 6 hits turns off the tick hint, and more than 50 turns on hard mode; neither
        // flag is cleared here.
        if (m_iCurrentHits > 6)
        {
            DataCache.SHOW_TICK = false;

            if (m_iCurrentHits > 50)
            {
                DataCache.HARD_MODE_ON = true;
            }

            
        }

        m_iScore += GetScore();
        m_oScoreText.text = Helpers.ProcessIntValue(m_iScore);


        // Once the record flag is up, every later hit moves the record along with the current
        // count.
        if (m_bIsNewRecordHits)
        {
            UpdateRecordHit();
        }
        else if (m_iCurrentHits > m_iRecordHits)
        {
            m_bIsNewRecordHits = true;

            UpdateRecordHit();
            

        }


        // Checked on every hit, so the record score keeps following the run score once passed.
        if (m_iScore > m_iRecordScore)
        {
            m_bIsNewRecordScore = true;

            UpdateRecordScore();

            
        }
    }

    /// <summary>
    /// Passes straight through to PlayerData; the view-missions save below does the same.
    /// </summary>
    public void SafeCurrentMissions()
    {
        m_oPlayerData.SaveMissions();
    }

    public void SafeViewMissions()
    {
        m_oPlayerData.SaveViewMissions();
    }

    /// <summary>
    /// Copies the current hits whether or not they are higher; AddScoreHit calls it only after the
    /// current count has passed the starting record.
    /// </summary>
    public void UpdateRecordHit()
    {
        m_iRecordHits = m_iCurrentHits;

        m_oRecordHitsText.text = m_iRecordHits.ToString();
    }

    public void UpdateRecordScore()
    {
        m_iRecordScore = m_iScore;
    }

    /// <summary>
    /// Records are copied into the player data before saving. The end panel shows this run's hits
    /// and score.
    /// </summary>
    public void SaveScore()
    {
        // The copies happen before SaveData below, which writes the whole player data.
        m_oPlayerData.RecordHits = m_iRecordHits;
        m_oPlayerData.RecordScore = m_iRecordScore;

        // Spanish system language gets Spanish labels; every other language gets English.
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            m_oEndPanelHitText.text = "Golpeos: " + Helpers.ProcessIntValue(m_iCurrentHits);
            m_oEndPanelScoreText.text = "Puntos: " + Helpers.ProcessIntValue(m_iScore);
        }
        else
        {
            m_oEndPanelHitText.text = "Hits: " + Helpers.ProcessIntValue(m_iCurrentHits);
            m_oEndPanelScoreText.text = "Score: " + Helpers.ProcessIntValue(m_iScore);
        }

        m_oPlayerData.SaveData();
    }

    // SLOW MOTION

    public void SetSlowMotion(float _fSlowMotion)
    {
        DataCache.SLOW_MOTION = _fSlowMotion;

        this.Player.UpdateFpsAnimationsWithSlowMotion();
        this.ScorePostManager.UpdateFpsAnimationsWithSlowMotion();
        BirdGameObject.GetComponent<Bird>().UpdateFpsAnimationsWithSlowMotion();

        m_oSecurity.UpdateFpsAnimationsWithSlowMotion();
        m_oNaked.UpdateFpsAnimationsWithSlowMotion();

        this.TerracesManager.UpdateFpsAnimationsWithSlowMotion();

        this.ComboBar.UpdateFpsAnimationsWithSlowMotion();

    }

    public int GetCurrentHits()
    {
        return m_iCurrentHits;
    }


    // SHOP

    public void UnlockTeam(int _iIndex)
    {
        m_oPlayerData.UnlockTeam(_iIndex);
    }

    public void UnlockHairs(int _iIndex)
    {
        m_oPlayerData.UnlockHairs(_iIndex);
    }

    public void UnlockFacialHairs(int _iIndex)
    {
        m_oPlayerData.UnlockFacialHairs(_iIndex);
    }

    public void UnlockSkins(int _iIndex)
    {
        m_oPlayerData.UnlockSkins(_iIndex);
    }


    public bool[] GetPurchasedTeams()
    {
        return m_oPlayerData.PurchasedTeams;
    }

    /// <summary>
    /// Only stores the index, with no bounds check. Nothing is saved or redrawn here; UpdateEquip
    /// reads these selections and SafeData saves them.
    /// </summary>
    public void SelectTeam(int _iIndex)
    {
        m_oPlayerData.TeamSelected = _iIndex;
    }

    public void SelectHair(int _iIndex)
    {
        m_oPlayerData.HairSelected = _iIndex;
    }

    public void SelectFacialHair(int _iIndex)
    {
        m_oPlayerData.FacialHairSelected = _iIndex;
    }

    public void SelectSkin(int _iIndex)
    {
        m_oPlayerData.SkinSelected = _iIndex;
    }

    public int GetSelectTeam()
    {
        return m_oPlayerData.TeamSelected;
    }

    public int GetSelectHair()
    {
        return m_oPlayerData.HairSelected;
    }

    public int GetSelectFacialHair()
    {
        return m_oPlayerData.FacialHairSelected;
    }

    public int GetSelectSkin()
    {
        return m_oPlayerData.SkinSelected;
    }

    public bool[] GetPurchasedHairs()
    {
        return m_oPlayerData.PurchasedHairs;
    }

    public bool[] GetPurchasedFacialHairs()
    {
        return m_oPlayerData.PurchasedFacialHairs;
    }

    public bool[] GetPurchasedSkins()
    {
        return m_oPlayerData.PurchasedSkins;
    }




    // SAFE

    public void SafeData()
    {
        m_oPlayerData.SaveData();
    }



    // UPDATES

    public void SafeUpdate()
    {
        m_oPlayerData.SaveUpdates();
    }

    /// <summary>
    /// Only checks; nothing is bought here. Returns true when terraces, fence and ground are all at
    /// level 10 or more and the score post is at level 5 or more.
    /// </summary>
    public bool BuyAllUpdates()
    {
        if (TerracesManager.GetLevel() < 10)
            return false;

        if (FenceManager.Level < 10)
            return false;

        if (ScorePostManager.Level < 5)
            return false;

        if (GroundManager.GetLevel() < 10)
            return false;

        return true;
    }


    public bool BuyAllHairs()
    {
        return BuyAll(m_oPlayerData.PurchasedHairs);
    }

    public bool BuyAllFacialHairs()
    {
        return BuyAll(m_oPlayerData.PurchasedFacialHairs);
    }

    public bool BuyAllSkins()
    {
        return BuyAll(m_oPlayerData.PurchasedSkins);
    }

    public bool BuyAllTeams()
    {
        return BuyAll(m_oPlayerData.PurchasedTeams);
    }

    /// <summary>
    /// True only if every flag is set, so an empty array also returns true.
    /// </summary>
    private bool BuyAll(bool[] _bPurcharsed)
    {
        int iLength = _bPurcharsed.Length;

        for (int i = 0; i < iLength; i++)
        {
            if (!_bPurcharsed[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Levels up the terraces and saves the upgrades only when the purchase succeeds. The fence,
    /// field and score post methods below follow the same pattern.
    /// </summary>
    private void UpdateChairs()
    {
        bool _bDone = m_oUpdatesChairs.Buy();
        if (_bDone)
        {
            TerracesManager.LevelUp();
            m_oPlayerData.SaveUpdates();
        }

    }

    private void UpdateFence()
    {
        bool _bDone = m_oUpdatesFence.Buy();
        if (_bDone)
        {
            m_oFenceManager.LevelUp();
            m_oPlayerData.SaveUpdates();
        }
    }

    private void UpdateFiel()
    {
        bool _bDone = m_oUpdatesFiel.Buy();
        if (_bDone)
        {
            m_oGroundManager.LevelUp();
            m_oPlayerData.SaveUpdates();
        }
    }

    private void UpdateScorePost()
    {
        bool _bDone = m_oUpdatesScorePost.Buy();
        if (_bDone)
        {
            m_oScorePostManager.LevelUp();
            m_oPlayerData.SaveUpdates();
        }

    }

}
