/*
 * Runs the main game loop and turns pointer strokes into hits. Awake initializes the Manager
 * singleton, and Start caches its ball, coin, particle, trail and shadow systems. StartGame,
 * LauchGame, EndGame and Surrender move Manager.GameState between INTRO, RUNNING and END, and they
 * schedule later steps with Invoke by method name. Each frame, Update ticks the object and effect
 * systems unless the game is paused. Outside END, it then raycasts the pointer during a press and
 * lets CheckCollision classify each collider into a combo hit, a combo failure or a single-shot
 * action. The flags m_bCutHit, m_bOneTouch and m_bAnyGoodCollision carry that stroke state between
 * frames.
 */
using UnityEngine;


public class GameController : MonoBehaviour 
{
#region ATRIBUTES



    // Cameras
	
	private Camera                  m_oCamera2D;
	

	// Managers

    private BallManager             m_oBallManager;
    /// <summary>
    /// These are copied from the Manager in Start, and Update dereferences them every frame, so
    /// Update depends on Start having run.
    /// </summary>
    private tk2dParticleSystemLite  m_oHitParticles;
    private tk2dParticleSystemLite  m_oBallParticles;
    private tk2dParticleSystemLite  m_oTrailParticlesPlayer01;
    private tk2dParticleSystemLite  m_oTrailParticlesPlayer02;
    private tk2dParticleSystemLite  m_oTrailParticlesPlayer03;
    private tk2dParticleSystemLite  m_oTrailParticlesPlayer04;
    private tk2dParticleSystemLite  m_oTrailParticlesPlayer05;
    private tk2dParticleSystemLite  m_oTrailParticlesPlayer06;
    private tk2dParticleSystem      m_oRageParticles;
    private tk2dParticleSystem      m_oRageScreenParticles;
    private tk2dParticleSystem      m_oDustParticles;
    private tk2dParticleSystem      m_oCoinsParticles;
    private tk2dParticleSystem      m_oStarsParticles;
    private TrailManager            m_oTrail;
    private tk2dParticleSystemFloor m_oFloorBackgroundParticles;
    private tk2dParticleSystemFloor m_oFloorForegroundParticles;
    private tk2dShadowSystem        m_oShadowSystem;
    private CoinManager             m_oCoinManager;
    private Manager                 m_oManager;

    
	// Control
	
    
    private int         PAUSE;
    private int         RUNNING;
    private int         INTRO;
    private int         END;


    /// <summary>
    /// Set once a single-shot target (the pause button, Naked or a power-up) fires, so each fires
    /// at most once per stroke. While it is set, the trail stops following the pointer. It is
    /// cleared when a stroke ends or hits a bad collider.
    /// </summary>
    private bool        m_bOneTouch;
    /// <summary>
    /// True once the stroke has touched any collider that did not count as bad, because GOOD,
    /// PAUSE, BLOCK and IGNORE all set it. Hazards are only struck while it is false, and a stroke
    /// that ends with it still false fails the combo bar.
    /// </summary>
    private bool        m_bAnyGoodCollision;
    /// <summary>
    /// True from a press until the stroke ends or hits a bad collider. Update only raycasts while
    /// this holds.
    /// </summary>
    private bool        m_bCutHit;
    /// <summary>
    /// Keeps StopCutHit from being scheduled more than once per stroke.
    /// </summary>
    private bool        m_bHitInvoke;


    /// <summary>
    /// While false, CheckCollision blocks every collider except pause UI items and Naked. A new
    /// stroke also starts with m_bAnyGoodCollision already true.
    /// </summary>
    private bool        m_bPlayerIsFree                = true;
    /// <summary>
    /// StopCutHit sets this to false m_fTimeCut seconds after a stroke's first held frame, which
    /// ends the stroke in Update just as a release would. Each press resets it to true.
    /// </summary>
    private bool        m_bCutHitStop                  = true;
    private float       m_fTimeCut                     = 0.3f;

    /// <summary>
    /// The trail of the current stroke. Each press kills it and takes a fresh one from the
    /// TrailManager.
    /// </summary>
    private Transform   m_tCurrentTrail;

#endregion


#region UNITY callbacks
    
    /// <summary>
    /// Initializes the Manager singleton before this class reads any reference from it.
    /// </summary>
    void Awake()
    {
        Singleton<Manager>.Instance.Initialize();
        
        m_oManager                 = Singleton<Manager>.Instance;

        // These state codes are shared through m_oManager.GameState. Other code compares against
        // the same DEFS.GAME_STATE values.
        PAUSE                       = (int)DEFS.GAME_STATE.PAUSE;
		RUNNING                     = (int)DEFS.GAME_STATE.RUNNING;
		INTRO                       = (int)DEFS.GAME_STATE.INTRO;
		END                         = (int)DEFS.GAME_STATE.END;
        
        

        m_oCoinManager             = Singleton<Manager>.Instance.CoinManager;
    }
    
	
	/// <summary>
	/// Runs after Awake, so the Manager is already initialized when its subsystems are cached here.
	/// </summary>
	void Start () 
	{
		m_oCamera2D                = m_oManager.Camera2D.camera;

        m_oManager.InitializePlayerData();
        m_oManager.ResetGameScore();

        // Initialize managers
        m_oBallManager             = m_oManager.BallManager;
        m_oHitParticles            = m_oManager.HitParticles;
        m_oDustParticles           = m_oManager.DustParticles;
        m_oCoinsParticles          = m_oManager.CoinsParticles;
        m_oStarsParticles          = m_oManager.StarsParticles;
        m_oBallParticles          = m_oManager.BallParticles;

        m_oTrailParticlesPlayer01  = m_oManager.TrailParticlesPlayer01;
        m_oTrailParticlesPlayer02  = m_oManager.TrailParticlesPlayer02;
        m_oTrailParticlesPlayer03  = m_oManager.TrailParticlesPlayer03;
        m_oTrailParticlesPlayer04  = m_oManager.TrailParticlesPlayer04;
        m_oTrailParticlesPlayer05  = m_oManager.TrailParticlesPlayer05;
        m_oTrailParticlesPlayer06  = m_oManager.TrailParticlesPlayer06;

        m_oRageParticles           = m_oManager.RageParticles;
        m_oTrail                   = m_oManager.TrailManager;
        m_oRageScreenParticles     = m_oManager.RageScreenParticles;
        m_oFloorBackgroundParticles = m_oManager.FloorBackgroundParticles;
        m_oFloorForegroundParticles = m_oManager.FloorForegroundParticles;

        m_oShadowSystem            = m_oManager.ShadowSystem;

        // Initialize system particles
        m_oManager.HitParticles.LaunchWithPosition(new Vector3(-5000, -5000, 0), 0);
        // Each effect is launched once at (-5000, -5000) before play. The FeedbackTextManager
        // launch also advances its rotation, so the first in-game feedback uses its second pooled
        // text.
        m_oManager.BallParticles.LaunchWithPosition(new Vector3(-5000, -5000, 0), 0);
        m_oManager.DustParticles.LaunchWithPosition(new Vector3(-5000, -5000, 0), 0);
        m_oManager.FeedbackTextManager.Launch(new Vector3(-5000, -5000, 0), DEFS.DIRECTION.RIGHT);
        m_oManager.HitEffectManager.Launch(new Vector3(-5000, -5000, 0), m_oManager.Player.SpritePlayerBody.FlipX, DEFS.TYPE_KICK.KICK_A);
        m_oManager.CornerFXManager.Launch(255, 255, 255, 255, 0.4f);
        // A trail is taken now so that the first press in Update has one to kill.
        m_tCurrentTrail             = m_oTrail.GetTrail();
	}
    

    /// <summary>
    /// Resets everything for a new round and leaves GameState at INTRO. Outside the tutorial, it
    /// only shows the power-up panel at 0.3 s and hides it at 3.3 s. LauchGame is scheduled here
    /// only in the tutorial branch, 0.5 s later.
    /// </summary>
    public void StartGame ()
    {
        DataCache.ENABLE_HIT = true;

        DataCache.NEXT_STEP_TUTO = 0;

        PlayerFree();

        m_oManager.GameState = INTRO;
        m_oManager.FenceManager.Initialize();
        KillAllObjects();
        // Cancels the HideUIPlayer call that EndGame schedules 3 s ahead. Without this, that call
        // would hide the UI of a round started within those 3 s.
        CancelInvoke("HideUIPlayer");
        m_oManager.ResetPowerUp();
        m_oManager.ResetGameScore();
        m_oManager.SetSlowMotion(1f);
        m_oManager.FailBar.Initialize();
        m_oManager.BallManager.ResetValues();
        m_oManager.Naked.ResetLevel();              
        m_oManager.ShowUIPlayer();
        m_oManager.BlackLayer.FadeOut(false);
        m_oManager.Player.ChangeLayerTo("Player");
        m_oManager.PlayerHUD.ChangeLayerTo("PlayerHDGame");
        m_oManager.TerracesManager.ReorderTerraces();
        m_oManager.Security.StartSecurity();

        m_oManager.PowerUpPlayManager.Reset();

        DataCache.SHOW_TICK = true;
        DataCache.HARD_MODE_ON = false;

        DEFS_MISSIONS.TIMES_PLAY++;

        m_oManager.ShopCoinsManager.Unblock();
        
        if(!DataCache.TUTORIAL_ENABLED)
        {
            Invoke("ShowPowerUps", 0.3f);
            Invoke("HidePowerUps", 0.3f + 3f);
            m_oManager.ToolTipManager.ChangeToolTip();
        }
         
        else
        {
            HidePowerUps();
            Invoke ("LauchGame", 0.5f);     
        }
    }

    /// <summary>
    /// Ends a round normally. It switches to END, slows motion to 0.2, saves the score and
    /// missions, and damages the ground by the round's total hits. Later steps run on timers:
    /// StopNaked at 0.5 s, ShowMissions at 1.2 s and HideUIPlayer at 3 s. Any power-up show or hide
    /// still pending from StartGame is cancelled.
    /// </summary>
    public void EndGame()
    {
        // Counts a round in which EXPLOSION_IN_GAME stayed false.
        if(!DEFS_MISSIONS.EXPLOSION_IN_GAME)
        {
            DEFS_MISSIONS.DONT_EXPLOSION_FOR_GAME++;
        }
        

        m_oManager.GameState = END;
        m_oManager.BallManager.HighlightOffAllObjects();
        m_oManager.SetSlowMotion(0.2f);
        m_oManager.BlackLayer.FadeIn(false);
        m_oManager.SaveScore();
        m_oManager.MissionsManager.FinishedGame();
        m_oManager.Security.StopSecurity();
        m_oManager.SafeCurrentMissions();
        
        m_oManager.ComboBar.Reset();

        m_oManager.Player.UseShoes();

        m_oManager.GroundManager.Damage(m_oManager.GetTotalHits());
        
        m_oManager.SafeUpdate();
        
        CancelInvoke("ShowPowerUps");
        CancelInvoke("HidePowerUps");

        Invoke("HideUIPlayer", 3f);
        Invoke("ShowMissions", 1.2f);

        Invoke("StopNaked", 0.5f);
    }

    /// <summary>
    /// Ends the round like EndGame but without the slow motion, fade, score save, explosion counter
    /// or missions screen. The player UI is hidden at once instead of after 3 s.
    /// </summary>
    public void Surrender()
    {
        m_oManager.GameState = END;
        m_oManager.BallManager.HighlightOffAllObjects();
        m_oManager.Player.ChangeLayerTo("Shop");
        m_oManager.Security.StopSecurity();

        m_oManager.MissionsManager.FinishedGame();
        
        m_oManager.SafeCurrentMissions();
        
        m_oManager.ComboBar.Reset();

        HideUIPlayer();

        m_oManager.Player.UseShoes();

        m_oManager.GroundManager.Damage(m_oManager.GetTotalHits());
        
        m_oManager.SafeUpdate();
        CancelInvoke("ShowPowerUps");
        CancelInvoke("HidePowerUps");
        Invoke("StopNaked", 0.5f);
    }

    /// <summary>
    /// Called by name through Invoke from EndGame and Surrender.
    /// </summary>
    public void StopNaked()
    {
        m_oManager.Naked.StopNaked(false);
    }

    public void ShowMissions()
    {
        m_oManager.MissionsManager.ShowMissions();
    }

    /// <summary>
    /// Surrender calls this directly and EndGame calls it by timer. StartGame cancels the timed
    /// call.
    /// </summary>
    public void HideUIPlayer()
    {
        m_oManager.Player.ChangeLayerTo("Shop");
        m_oManager.HideUIPlayer();
    }

    public void ShowPowerUps()
    {
        m_oManager.PowerUpPlayManager.Show();
        m_oManager.ShopCoinsManager.ShowButton();
        m_oManager.ToolTipManager.Show();
    }

    /// <summary>
    /// Cancels the timed hide first, so the panel is hidden now and the pending call does not run
    /// again later.
    /// </summary>
    void SkipPowerups()
    {
        Debug.Log("Skip");
        CancelInvoke("HidePowerUps");
        HidePowerUps();
    }

    public void HidePowerUps()
    {
        m_oManager.PowerUpPlayManager.Hide();
        m_oManager.ShopCoinsManager.HideButton();
        m_oManager.ToolTipManager.Hide();
    }

    /// <summary>
    /// Cancels only the pending HidePowerUps, so a panel shown by InvokesLaunchGame stays up.
    /// </summary>
    public void CancelInvokesLaunchGame()
    {
        CancelInvoke("HidePowerUps");
    }

    /// <summary>
    /// Shows the power-up panel now and hides it 2 s later.
    /// </summary>
    public void InvokesLaunchGame()
    {
        Invoke("HidePowerUps", 2f);
        ShowPowerUps();
    }

    /// <summary>
    /// Starts play by calling BallManager.LaunchUpdate and recording the current coins as the
    /// starting amount for missions. In the tutorial, GameState stays at INTRO. StartGame invokes
    /// this method by its name as a string, so renaming it means changing that string too.
    /// </summary>
    public void LauchGame ()
    {
        m_oManager.BallManager.LaunchUpdate();

        DEFS_MISSIONS.STARTED_COINS = m_oManager.GetCurrentCoins();

        if(!DataCache.TUTORIAL_ENABLED)
        {
            m_oManager.GameState = RUNNING;
            m_oManager.ShowUIPlayerPause();
        }
        
        else
        {
            m_oManager.GameState = INTRO;
        }
    }

    /// <summary>
    /// Scheduled once per stroke. It ends the stroke through the check at the bottom of Update.
    /// </summary>
    void StopCutHit()
    {
        m_bCutHitStop = false;
    }
#endregion


#region UPDATE Method

	/// <summary>
	/// Objects and effects are ticked first, and END returns before input is read. So the scene
	/// keeps animating after a round ends, but strokes are ignored.
	/// </summary>
	void Update () 
	{
        // While paused, nothing ticks; a press is only checked against UI items.
        if(m_oManager.GameState == PAUSE)
        {
            CheckMouseDownPause();
            return;
        }

        m_oBallManager.UpdateBalls();
        m_oBallManager.UpdateBallRugbys();
        m_oBallManager.UpdateBallClassics();
        m_oBallManager.UpdateBeachBalls();
        m_oBallManager.UpdateWatermelons();
        m_oBallManager.UpdateWatermelonsMid();
        m_oBallManager.UpdateBananas();
        m_oBallManager.UpdateVespas();
        m_oBallManager.UpdateVespaWheels();
        m_oBallManager.UpdateBombs();
        m_oBallManager.UpdateBottleJB();
        m_oBallManager.UpdatePigHead();
        m_oBallManager.UpdateLighter();
        m_oBallManager.UpdateClock();
        m_oCoinManager.UpdateCoins();


        m_oHitParticles.UpdateAllParticles();
        m_oBallParticles.UpdateAllParticles();

        m_oTrailParticlesPlayer01.UpdateAllParticles();
        m_oTrailParticlesPlayer02.UpdateAllParticles();
        m_oTrailParticlesPlayer03.UpdateAllParticles();
        m_oTrailParticlesPlayer04.UpdateAllParticles();
        m_oTrailParticlesPlayer05.UpdateAllParticles();
        m_oTrailParticlesPlayer06.UpdateAllParticles();

        m_oRageParticles.UpdateAllParticles();
        m_oDustParticles.UpdateAllParticles();
        m_oRageScreenParticles.UpdateParticle();

        // Coin and star particles are not updated on slow devices.
        if (!DataCache.SLOW_DEVICE)
        {
            m_oCoinsParticles.UpdateAllParticles();
            m_oStarsParticles.UpdateAllParticles();
        }

        m_oFloorBackgroundParticles.UpdateAllParticles();
        m_oFloorForegroundParticles.UpdateAllParticles();

        m_oShadowSystem.UpdateAllShadows();

		if (m_oManager.GameState == END)
		{
			return;
		}
				
		
        // A press starts a new stroke. It resets the stroke flags, cancels any stop timer left
        // from the previous stroke and swaps in a new trail.
        if(Input.GetMouseButtonDown(0))
        {
            m_bCutHitStop = true;
            m_bCutHit = true;
            m_bHitInvoke = false;
            CancelInvoke("StopCutHit");
            
            m_oTrail.Kill(m_tCurrentTrail);
            m_tCurrentTrail = m_oTrail.GetTrail();

            // A locked player starts the stroke as already good, so releasing the button fails
            // nothing.
            m_bAnyGoodCollision = m_bPlayerIsFree == false ? true : false;
        }
        

        if(Input.GetMouseButton(0) && m_bCutHit)
        {   
            if(m_bHitInvoke == false)
            {
                m_bHitInvoke = true;
                Invoke("StopCutHit", m_fTimeCut);
            }

            bool bStop = false;

            // A ray with a zero direction returns every 2D collider overlapping the pointer's
            // world point.
            Vector3 oWorldMousePos = m_oCamera2D.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] oHitArray = Physics2D.RaycastAll(oWorldMousePos, Vector2.zero);

            int iIndex = 0;
            // Walks the hits in the order RaycastAll returns them. A good hit sets the flag passed
            // to later checks, so a hazard found after a ball in the same frame is not struck.
            while(!bStop)
            {
                if (iIndex >= oHitArray.Length)
                {
                    bStop = true;
                    continue;
                }

                RaycastHit2D oHit = oHitArray[iIndex];
                ++iIndex;

                DEFS.HITS_COLIDER eResult = CheckCollision(oHit, m_bAnyGoodCollision);
                switch (eResult)
                {
                    case DEFS.HITS_COLIDER.GOOD_COLIDER:
                        m_bAnyGoodCollision = true;
                        Singleton<Manager>.Instance.ComboBar.Hit();
                        Singleton<Manager>.Instance.TerracesManager.CallSpectator();
                        break;

                    // A bad hit ends the stroke and returns from Update at once, skipping this
                    // frame's trail move and release check. Because m_bCutHit is now false, that
                    // release check cannot fail the combo a second time.
                    case DEFS.HITS_COLIDER.BAD_COLIDER:
                        m_bAnyGoodCollision = false;
                        m_bOneTouch = false;
                        m_bCutHit = false;
                        Singleton<Manager>.Instance.ComboBar.Fail();
                        return;

                    case DEFS.HITS_COLIDER.PAUSE:
                        m_bAnyGoodCollision = true;
                        Singleton<Manager>.Instance.PauseManager.Pause();
                        break;

                    case DEFS.HITS_COLIDER.BLOCK:
                        m_bAnyGoodCollision = true;
                        break;
                    
                    case DEFS.HITS_COLIDER.IGNORE:
                        m_bAnyGoodCollision = true;
                        break;
                }
            }

            // The trail follows the pointer only while the game is running and no single-shot
            // target has fired.
            if(m_oManager.GameState == RUNNING && !m_bOneTouch)
            {
                m_tCurrentTrail.position = new Vector3(oWorldMousePos.x, oWorldMousePos.y, 0.0f);
            }
        }
	

        // Ends the stroke on release or once StopCutHit has fired. For example, holding the button
        // for 1 s ends the stroke at 0.3 s. m_bCutHitStop then stays false until the next press,
        // but m_bCutHit is already false, so Fail runs at most once.
        if(m_bCutHitStop == false || Input.GetMouseButtonUp(0))
        {
            if(m_bCutHit)
            {
                m_bOneTouch = false;
                m_bCutHit = false;

                if(m_bAnyGoodCollision == false)
                {
                    Singleton<Manager>.Instance.ComboBar.Fail ();
                }
            }
            
        }

        
		
	}   
    #endregion


#region CLASS Methodss
    
    /// <summary>
    /// Locks or frees the player for CheckCollision; StartGame frees it.
    /// </summary>
    public void PlayerLock() 
    {
        m_bPlayerIsFree  = false;
    }

    public void PlayerFree() 
    {
        m_bPlayerIsFree = true;
    }

    /// <summary>
    /// During pause, a press on any tk2dUIItem calls PauseManager.Pause and sets m_bOneTouch. That
    /// flag holds until a stroke next ends or hits a bad collider, so no pause, Naked or power-up
    /// fires before then.
    /// </summary>
    void CheckMouseDownPause() 
    {
        if(Input.GetMouseButtonDown(0))
        {
            Vector3 oWorldMousePos = m_oCamera2D.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] oHitArray = Physics2D.RaycastAll(oWorldMousePos, Vector2.zero);
            for (int i = 0, count = oHitArray.Length; i < count; ++i)
            {
                if (oHitArray[i].collider != null)
                {
                    tk2dUIItem oUIItem = oHitArray[i].transform.GetComponent<tk2dUIItem>();
                    if (oUIItem != null)
                    {
                        m_oManager.PauseManager.Pause();
                        m_bOneTouch = true;
                        break;
                    }
                }
            } 
        }
    }

    /// <summary>
    /// Classifies one hit by priority. Any hit is IGNORE while the coin shop is shown. A UI item
    /// gives PAUSE once. Naked fires once and gives IGNORE. A locked player then gets BLOCK for
    /// everything else. Power-ups fire once and give IGNORE. Active targets are hit and give GOOD.
    /// Hazards are hit and give BAD only when _bAnyGoodCollision is false. Anything else is IGNORE.
    /// </summary>
    DEFS.HITS_COLIDER CheckCollision(RaycastHit2D oHit, bool _bAnyGoodCollision)
    {
        if(Singleton<Manager>.Instance.ShopCoinsManager.IsShopCoinShow())
        {
            return DEFS.HITS_COLIDER.IGNORE;
        }

        if(oHit.collider != null)
        {
            
            tk2dUIItem oCheckPause = oHit.transform.GetComponent<tk2dUIItem>();
            if(oCheckPause != null)
            {
                // If a single-shot action has already fired, a UI item falls through to the checks
                // below instead of pausing again.
                if (m_bOneTouch == false)
                {
                    m_bOneTouch = true;
                    return DEFS.HITS_COLIDER.PAUSE;
                }
            }

            Naked oNaked = oHit.transform.GetComponent<Naked>();
            if (oNaked != null)
            {
                if (m_bOneTouch == false)
                {
                    m_bOneTouch = true;
                    oNaked.HitNaked();
                }

                return DEFS.HITS_COLIDER.IGNORE;
            }

            if(m_bPlayerIsFree == false)
            {
                return DEFS.HITS_COLIDER.BLOCK;
            }

            PowerUp oCheckPowerUp = oHit.transform.GetComponent<PowerUp>();
            if(oCheckPowerUp != null)
            {
                if (m_bOneTouch == false)
                {
                    m_bOneTouch = true;
                    oCheckPowerUp.UsePowerUp();
                }

                return DEFS.HITS_COLIDER.IGNORE;
            }

            PowerUp2xScore oCheck2xScore = oHit.transform.GetComponent<PowerUp2xScore>();
            if(oCheck2xScore != null)
            {
                if(m_bOneTouch == false)
                {
                    m_bOneTouch = true;
                    oCheck2xScore.UsePowerUp();
                }

                return DEFS.HITS_COLIDER.IGNORE;
            }

            PowerUp2xCoins oCheck2xCoins = oHit.transform.GetComponent<PowerUp2xCoins>();
            if(oCheck2xCoins != null)
            {
                if(m_bOneTouch == false)
                {
                    m_bOneTouch = true;
                    oCheck2xCoins.UsePowerUp();
                }

                return DEFS.HITS_COLIDER.IGNORE;
            }

            PowerUpBlind oCheckPowerUpBlind = oHit.transform.GetComponent<PowerUpBlind>();
            if(oCheckPowerUpBlind != null)
            {
                if(m_bOneTouch == false)
                {
                    m_bOneTouch = true;
                    oCheckPowerUpBlind.UsePowerUp();
                }

                return DEFS.HITS_COLIDER.IGNORE;
            }

            // An active target gives GOOD and has Hit called on every frame it is under the
            // pointer.
            Ball oBall = oHit.transform.GetComponent<Ball>();
            if(oBall != null && oBall.IsActive)
            {
                oBall.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }

            BallRugby oBallRugby = oHit.transform.GetComponent<BallRugby>();
            if(oBallRugby != null && oBallRugby.IsActive)
            {
                oBallRugby.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }

            BallClassic oBallClassic = oHit.transform.GetComponent<BallClassic>();
            if(oBallClassic != null && oBallClassic.IsActive)
            {
                oBallClassic.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }

            BeachBall oBeachBall = oHit.transform.GetComponent<BeachBall>();
            if(oBeachBall != null && oBeachBall.IsActive)
            {
                oBeachBall.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }

            Watermelon oWatermelon = oHit.transform.GetComponent<Watermelon>();
            if(oWatermelon != null && oWatermelon.IsActive)
            {
                oWatermelon.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }

            Banana oBanana = oHit.transform.GetComponent<Banana>();
            if(oBanana != null && oBanana.IsActive)
            {
                oBanana.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }

            VespaWheel oVespaWheel = oHit.transform.GetComponent<VespaWheel>();
            if(oVespaWheel != null && oVespaWheel.IsActive)
            {
                oVespaWheel.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }
            
            Clock oClock = oHit.transform.GetComponent<Clock>();
            if(oClock != null && oClock.IsActive)
            {
                oClock.Hit();
                return DEFS.HITS_COLIDER.GOOD_COLIDER;
            }
           
            // Hazards are only struck while nothing good has been touched earlier in this stroke
            // or frame.
            if(_bAnyGoodCollision == false)
            {
                Vespa oVespa = oHit.transform.GetComponent<Vespa>();
                if(oVespa != null && oVespa.IsActive)
                {
                    oVespa.Hit();
                    return DEFS.HITS_COLIDER.BAD_COLIDER;
                }

                Bomb oBomb = oHit.transform.GetComponent<Bomb>();
                if(oBomb != null && oBomb.IsActive)
                {
                    oBomb.Hit();
                    return DEFS.HITS_COLIDER.BAD_COLIDER;
                }

                BottleJB oBottleJB = oHit.transform.GetComponent<BottleJB>();
                if(oBottleJB != null && oBottleJB.IsActive)
                {
                    oBottleJB.Hit();
                    return DEFS.HITS_COLIDER.BAD_COLIDER;
                }

                PigHead oPigHead = oHit.transform.GetComponent<PigHead>();
                if(oPigHead != null && oPigHead.IsActive)
                {
                    oPigHead.Hit();
                    return DEFS.HITS_COLIDER.BAD_COLIDER;
                }

                Lighter oLighter = oHit.transform.GetComponent<Lighter>();
                if(oLighter != null && oLighter.IsActive)
                {
                    oLighter.Hit();
                    return DEFS.HITS_COLIDER.BAD_COLIDER;
                }
            }
        }

        return DEFS.HITS_COLIDER.IGNORE;
    }

    /// <summary>
    /// Kills the same object kinds, in the same order, that Update ticks, plus coins.
    /// </summary>
    public void KillAllObjects()
    {
        m_oBallManager.KillBalls();
        m_oBallManager.KillBallRugbys();
        m_oBallManager.KillBallClassics();
        m_oBallManager.KillBeachBalls();
        m_oBallManager.KillWatermelons();
        m_oBallManager.KillWatermelonsMid();
        m_oBallManager.KillBananas();
        m_oBallManager.KillVespas();
        m_oBallManager.KillVespaWheels();
        m_oBallManager.KillBombs();
        m_oBallManager.KillBottleJB();
        m_oBallManager.KillPigHead();
        m_oBallManager.KillLighter();
        m_oBallManager.KillClock();
        m_oCoinManager.KillCoins();
    }

#endregion

}
