/*
 * Tracks referee fouls against the player on five marker sprites: three normal slots plus two
 * extra slots that a power-up opens. Each accepted foul lights the next marker, flashes a corner
 * effect, swaps the referee sprite, plays a whistle, shows a cross at the foul spot and starts an
 * immunity window. The third normal foul ends the game. Slow motion drops to 0.2 at a foul, and a
 * delayed ramp brings it back as immunity ends. Initialize must run before a match to reset the
 * counter and markers.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class FailBar : MonoBehaviour
{
    public GameObject m_oFailExtra01;
    public GameObject m_oFailExtra02;
    public GameObject m_oFail01;
    public GameObject m_oFail02;
    public GameObject m_oFail03;
    
    private Transform m_tFailExtra01;
    private Transform m_tFailExtra02;
    private Transform m_tFail01;
    private Transform m_tFail02;
    private Transform m_tFail03;

    private tk2dSprite m_sFailExtra01;
    private tk2dSprite m_sFailExtra02;
    private tk2dSprite m_sFail01;
    private tk2dSprite m_sFail02;
    private tk2dSprite m_sFail03;

    public GameObject m_oFailX;
    private Transform m_tFailX;
    private int m_iNumberFail;
    private bool m_bImmunePlayer;

    private float m_fTimerSkipSlowMoution;
    private float m_fLaunchSkipSlowMoution;
    /// <summary>
    /// Seconds the foul cross stays visible; shorter than the 2.5 s immunity, so one cross is
    /// hidden before the next foul can be accepted.
    /// </summary>
    private float m_fTimeHideFailX = 1.0f;
    private float m_fTimeImmune = 2.5f;
    private float m_fTimer = 0.8f;
    private float m_fTimerSkipSlowMoutionTotal = 1.75f;
    /// <summary>
    /// Upper y limit for a miss cross, computed in Initialize from the screen bottom bound.
    /// </summary>
    private float m_fMaxScreenTop;

    // Use this for initialization
    private void Awake()
    {
        // 0.75 s: the 1.75 s slow-motion ramp starts this long after a foul, so it finishes
        // exactly when the 2.5 s immunity ends.
        m_fLaunchSkipSlowMoution = m_fTimeImmune - m_fTimerSkipSlowMoutionTotal;

        m_tFailX = m_oFailX.transform;

        m_tFail01 = m_oFail01.transform;
        m_tFail02 = m_oFail02.transform;
        m_tFail03 = m_oFail03.transform;

        m_tFailExtra01 = m_oFailExtra01.transform;
        m_tFailExtra02 = m_oFailExtra02.transform;

        m_sFailExtra01 = m_oFailExtra01.GetComponent< tk2dSprite>(); 
        m_sFailExtra02 = m_oFailExtra02.GetComponent< tk2dSprite>();
        m_sFail01 = m_oFail01.GetComponent< tk2dSprite>(); 
        m_sFail02 = m_oFail02.GetComponent< tk2dSprite>();
        m_sFail03 = m_oFail03.GetComponent< tk2dSprite>();
    }
        
    //--------------------------------------------------------------------------
    public void Initialize()
    {
        m_iNumberFail = 0;

        // Extra slots are parked at y -13; ShowExtraFailPhase01 and 02 raise them.
        m_tFailExtra01.localPosition = new Vector3( m_tFailExtra01.localPosition.x, -13.0f, m_tFailExtra01.localPosition.z);
        m_tFailExtra02.localPosition = new Vector3( m_tFailExtra02.localPosition.x, -13.0f, m_tFailExtra02.localPosition.z);

        m_tFailExtra01.localScale = new Vector3( 0.45f, 0.45f, 0.45f);
        m_tFailExtra02.localScale = new Vector3( 0.45f, 0.45f, 0.45f);
        m_tFail01.localScale = new Vector3( 0.45f, 0.45f, 0.45f);
        m_tFail02.localScale = new Vector3( 0.45f, 0.45f, 0.45f);
        m_tFail03.localScale = new Vector3( 0.45f, 0.45f, 0.45f);

        // Alpha 0.2 marks a slot as unused; Fail sets the slot it lights to full alpha.
        m_sFailExtra01.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f);
        m_sFailExtra02.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f);
        m_sFail01.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f);
        m_sFail02.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f);
        m_sFail03.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f);

        // Mirrors the bottom bound and pulls it 7 units in: a bottom of -100 gives 2 * 100 - 7 =
        // 193.
        m_fMaxScreenTop = ( -2.0f  * Singleton<Manager>.Instance.ScreenBoundsBottom) - 7.0f;
    }

    //--------------------------------------------------------------------------
    public void ActivePowerUp()
    {
        // Moves the counter two steps down so the next two fouls land on the extra slots; starting
        // from 0, the count becomes -2.
        m_iNumberFail -= 2;

        ShowExtraFailPhase01();
    }

    //--------------------------------------------------------------------------
    public void ShowExtraFailPhase01()
    {
        float fTimeAnima = 0.3f;

        Go.defaultEaseType = GoEaseType.BackOut;
        // The offset is relative, so each call raises the slot another 20 units: from the parked
        // -13 it ends at 7.
        Go.addTween( new GoTween( m_tFailExtra02, fTimeAnima, new GoTweenConfig().localPosition( new Vector3( 0.0f, 20.0f, 0.0f), true)));

        // The second extra slot follows 0.15 s later, half the tween time, for a staggered rise.
        Invoke( "ShowExtraFailPhase02", fTimeAnima / 2.0f);
    }

    //--------------------------------------------------------------------------
    public void ShowExtraFailPhase02()
    {
        float fTimeAnima = 0.3f;

        Go.defaultEaseType = GoEaseType.BackOut;
        Go.addTween( new GoTween( m_tFailExtra01, fTimeAnima, new GoTweenConfig().localPosition( new Vector3( 0.0f, 20.0f, 0.0f), true)));
    }

    //--------------------------------------------------------------------------
    public void Fail( Transform _tParent, DEFS.FAIL _eFail)
    {
        // Fouls are ignored while the game is paused or over, and during the immunity window below.
        if ( Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE ||
            Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
        {
            return;
        }

        if ( m_bImmunePlayer)
        {
            return;
        }

        // slow Motion
        Singleton<Manager>.Instance.SetSlowMotion( 0.2f);

        // Branches are tested from the highest count down. From a power-up start of -2, fouls
        // light Extra01 (-1), Extra02 (0), Fail01 (1), Fail02 (2), then Fail03 (3), which ends the
        // game; without a power-up the first foul is count 1.
        m_iNumberFail++;

        if ( m_iNumberFail > 2)
        {
            m_sFail03.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
            // The final foul flashes red corners; the others flash yellow.
            Singleton<Manager>.Instance.CornerFXManager.Launch( 255, 0, 0, 255, 0.4f);
            Singleton<Manager>.Instance.RefereeHUD.Sprite.SetSprite( "RefereePierHD");
            // Third normal foul: ends the game and shakes the last marker instead of giving it the
            // spin-in effect.
            Singleton<Manager>.Instance.GameController.EndGame();

            // Is Fail Referee
            MasterAudio.PlaySound( "SFX_3_Pitidos");
            EffectFailRed();
        }
        else if ( m_iNumberFail > 1)
        {
            m_sFail02.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
            Singleton<Manager>.Instance.CornerFXManager.Launch( 255, 255, 0, 255, 0.4f);
            Singleton<Manager>.Instance.RefereeHUD.Sprite.SetSprite( "RefereePierWhistle2");

            // Is Fail Referee
            MasterAudio.PlaySound( "SFX_2_Pitidos");
            EffectFail( m_tFail02);
        }
        else if ( m_iNumberFail > 0)
        {
            m_sFail01.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
            Singleton<Manager>.Instance.CornerFXManager.Launch( 255, 255, 0, 255, 0.4f);
            Singleton<Manager>.Instance.RefereeHUD.Sprite.SetSprite( "RefereePierWhistle1");

            // Is Fail Referee
            MasterAudio.PlaySound( "SFX_1_Pitido");
            EffectFail( m_tFail01);
        }
        else if ( m_iNumberFail > -1)
        {
            m_sFailExtra02.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
            Singleton<Manager>.Instance.CornerFXManager.Launch( 255, 255, 0, 255, 0.4f);
            Singleton<Manager>.Instance.RefereeHUD.Sprite.SetSprite( "RefereePierWhistle1");

            // Is Fail Referee
            MasterAudio.PlaySound( "SFX_1_Pitido");
            EffectFail( m_tFailExtra02);
        }
        else if ( m_iNumberFail > -2)
        {
            m_sFailExtra01.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
            Singleton<Manager>.Instance.CornerFXManager.Launch( 255, 255, 0, 255, 0.4f);
            Singleton<Manager>.Instance.RefereeHUD.Sprite.SetSprite( "RefereePierWhistle1");

            // Is Fail Referee
            MasterAudio.PlaySound( "SFX_1_Pitido");
            EffectFail( m_tFailExtra01);
        }

        // The cross, immunity timer and delayed slow-motion ramp follow every accepted foul,
        // whichever slot was lit.
        LaunchFailX( _tParent, _eFail);

        // Immunity stays on for m_fTimeImmune (2.5 s), until MortalPlayer clears it.
        m_bImmunePlayer = true;
        Invoke( "MortalPlayer", m_fTimeImmune);
        Invoke( "LaunchSlowMoution", m_fLaunchSkipSlowMoution);

        // Score Post
        Singleton<Manager>.Instance.ScorePostManager.BadFace();

        // Referee
        Singleton<Manager>.Instance.RefereeHUD.Launch();

        // Player Face
        Singleton<Manager>.Instance.PlayerHUD.Launch();
    }

    //--------------------------------------------------------------------------
    private void LaunchFailX( Transform _tParent, DEFS.FAIL _eFail)
    {
        m_oFailX.SetActive( true);

        // Positions the cross by foul type. HIT attaches it to the struck object, 50 units nearer
        // the camera; HideToFailX later moves it back under the camera anchor.
        switch ( _eFail)
        {
            case DEFS.FAIL.HIT:
            {
                m_tFailX.parent = _tParent;
                m_tFailX.localPosition = new Vector3( 0.0f, 0.0f, -50.0f);
            }
            break;
            
            case DEFS.FAIL.MISS:
            {
                Vector3 vParentPosition = _tParent.transform.localPosition;
                // A miss on the right half puts the cross 10 units inside the right screen edge,
                // otherwise 10 units inside the left edge; its height follows the object but never
                // exceeds m_fMaxScreenTop.
                if ( vParentPosition.x > 0)
                {
                    m_tFailX.localPosition = new Vector3( Singleton<Manager>.Instance.ScreenBoundsRight - 10.0f, Mathf.Min( m_fMaxScreenTop, vParentPosition.y), 0.0f);
                }
                else
                {
                    m_tFailX.localPosition = new Vector3( Singleton<Manager>.Instance.ScreenBoundsLeft + 10.0f, Mathf.Min( m_fMaxScreenTop, vParentPosition.y), 0.0f);
                }
            }
            break;

            case DEFS.FAIL.HIT_STATIC:
            {
                Vector3 vParentPosition = _tParent.transform.localPosition;
                // The position is copied rather than parented, so the cross stays put if the
                // object moves afterwards.
                m_tFailX.localPosition = new Vector3( vParentPosition.x, vParentPosition.y, 0.0f);
            }
            break;

            default:
            {
                print( "None Switch");
            }
            break;
        }

        EffectFailX();

        Invoke( "HideToFailX", m_fTimeHideFailX);
    }


    //--------------------------------------------------------------------------
    private void EffectFailX()
    {
        float fTimeAnima = 0.6f;

        Go.defaultEaseType = GoEaseType.ElasticOut;
        // The cross snaps to 100 degrees and 0.3 scale, then springs upright while growing to 0.55
        // over 0.6 s.
        m_tFailX.eulerAngles = new Vector3( 0, 0, 100.0f);
        Go.addTween( new GoTween( m_tFailX, fTimeAnima, new GoTweenConfig().rotation( new Vector3( 0, 0, 0))));

        Go.defaultEaseType = GoEaseType.BackOut;
        m_tFailX.localScale = new Vector3( 0.3f, 0.3f, 0.3f);
        Go.addTween( new GoTween( m_tFailX, fTimeAnima, new GoTweenConfig().scale( new Vector3( 0.55f, 0.55f, 0.55f))));
    }

    //--------------------------------------------------------------------------
    private void EffectFail( Transform _tFail)
    {
        float fTimeAnima = 0.6f;
        Go.defaultEaseType = GoEaseType.ElasticOut;
        // A lit marker kicks to 15 degrees and springs back, while growing from 0.45 to 0.5.
        _tFail.eulerAngles = new Vector3( 0, 0, 15.0f);
        Go.addTween( new GoTween( _tFail, fTimeAnima, new GoTweenConfig().rotation( new Vector3( 0, 0, 0))));

        fTimeAnima = 0.3f;
        Go.defaultEaseType = GoEaseType.BackOut;
        Go.addTween( new GoTween( _tFail, fTimeAnima, new GoTweenConfig().scale( new Vector3( 0.5f, 0.5f, 0.5f))));
    }

    //--------------------------------------------------------------------------
    private void EffectFailRed()
    {
        // Restarts the shake for a full 0.8 s, even if a previous shake was running.
        m_fTimer = 0.8f;

        // Révés
        StopCoroutine( "UpdateCoroutine");
        StartCoroutine( "UpdateCoroutine");

        // Scale weel
        float fTimeAnima = 0.8f;
        Go.defaultEaseType = GoEaseType.BackOut;
        Go.addTween( new GoTween( m_tFail03, fTimeAnima, new GoTweenConfig().scale( new Vector3( 0.55f, 0.55f, 0.55f))));
    }

    //--------------------------------------------------------------------------
    private void MortalPlayer()
    {
        // Ends immunity, so Fail accepts fouls again.
        m_bImmunePlayer = false;
    }

    //--------------------------------------------------------------------------
    private void LaunchSlowMoution()
    {
        Singleton<Manager>.Instance.EffectSlowMoution.Launch();
    }

    //--------------------------------------------------------------------------
    private void HideToFailX()
    {
        // Re-parented to the camera anchor first, because a HIT foul attached the cross to the
        // struck object.
        m_tFailX.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
        m_oFailX.SetActive( false);
    }

    //--------------------------------------------------------------------------
    System.Collections.IEnumerator SkipSlowMoution()
    {
        // Ramps slow motion from 0.2 toward 1.0 over m_fTimerSkipSlowMoutionTotal, then sets 1.0
        // and resets its timer; halfway, at 0.875 s, the factor is 0.6.
        while ( true)
        {
            // Time scale and counters
            m_fTimerSkipSlowMoution += Time.deltaTime;
            if ( m_fTimerSkipSlowMoution > m_fTimerSkipSlowMoutionTotal)
            {
                Singleton<Manager>.Instance.SetSlowMotion( 1.0f);
                m_fTimerSkipSlowMoution = 0.0f;
                yield break;
            }
            else
            {
                Singleton<Manager>.Instance.SetSlowMotion( 0.2f + ( m_fTimerSkipSlowMoution / m_fTimerSkipSlowMoutionTotal) * 0.8f);
            }

            yield return null;
        }
    }

    //--------------------------------------------------------------------------
    private System.Collections.IEnumerator UpdateCoroutine()
    {
        while ( true)
        {
            // Counts down the 0.8 s set by EffectFailRed; when it runs out, the marker settles at
            // (-7, 7).
            m_fTimer -= Time.deltaTime;
            if ( m_fTimer <= 0)
            {
                m_tFail03.localPosition = new Vector3( -7.0f, 7.0f, 0.0f);
                yield break;
            }

            // Per-frame jitter of (GetRandom0_2() - 1) * 0.15 on each axis.
            float fX = ( RandomClass.GetRandom0_2() - 1) * 0.15f;
            float fY = ( RandomClass.GetRandom0_2() - 1) * 0.15f;

            // Temp variables
            float fnewX = m_tFail03.localPosition.x - fX;
            float fnewY = m_tFail03.localPosition.y - fY;

            // Test if newx and newy are within bounds, if not reset them
            if ( fnewX > -5.5f || fnewX < -8.5f)
            {
                fnewX = -7.0f;
            }
            if ( fnewY < 6.5f || fnewY > 8.5f)
            {
                fnewY = 7.0f;
            }

            // Set prefab position to inside bounds
            m_tFail03.localPosition = new Vector3( fnewX, fnewY, 0.0f);

            yield return null;
        }
    }
}
