/*
 * Drives the end-of-game panel. It slides the panel up, then brings in a coin counter and a red
 * arrow, records hits, flags new records and submits a new best score to a Google Play
 * leaderboard. Each button handler stores the next screen in m_aCallShowPanel and runs
 * HideEndGame, which slides things out and calls that action when the panel tween ends. The shop
 * coin manager is blocked when either sequence starts and is unblocked only at the end of the show
 * sequence.
 */
using UnityEngine;
using System;

public class EndGameManager : MonoBehaviour
{
    public GameObject m_oEndGame;
    public GameObject m_oArrowRed;
    public GameObject m_oCointCount;
    private Vector3 m_vPosFinishedArrowRed;
    private Vector3 m_vPosInitArrowRed;

     // Button
    public tk2dTextMesh m_oUpgradesText;
    public tk2dTextMesh m_oPlayText;
    public tk2dTextMesh m_oShopText;

    public GameObject m_oNewRecordHit;
    public GameObject m_oNewRecordScore;

    /// <summary>
    /// Init values are the hidden positions and Finished values the on-screen positions that the
    /// tweens move between.
    /// </summary>
    private Vector3 m_vPosFinishedCointCount = DEFS.POS_COIN_COUNT_FINISED;
    private Vector3 m_vPosInitCointCount = DEFS.POS_COIN_COUNT_INIT;
    private Vector3 m_vPosFinisedEndGame = new Vector3( 0.0f, -21.0f, 0.00f);
    private Vector3 m_vPosInitEndGame = new Vector3( 0.0f, -210.0f, 0.00f);
    /// <summary>
    /// Set by the button handlers: true makes HideEndGame also slide out the coin counter and
    /// arrow, while false leaves them on screen for the shop screens.
    /// </summary>
    private bool m_bIsHideButtons;
    /// <summary>
    /// The action HideEndGame invokes once the panel has slid out; it must be assigned before
    /// HideEndGame runs.
    /// </summary>
    public Action m_aCallShowPanel;
    /// <summary>
    /// While true, the retry, shop and back buttons are ignored so a second hide cannot start mid-tween.
    /// </summary>
    private bool m_bIsCurrentAnimation;

    //--------------------------------------------------------------------------
    private void Start()
    {
        m_vPosFinishedArrowRed = DEFS.POS_ARROW_RED_FINISED;
        m_vPosInitArrowRed = DEFS.POS_ARROW_RED_INIT;

        // Labels are Spanish when the device language is Spanish and English for every other
        // language.
        if ( Application.systemLanguage == SystemLanguage.Spanish)
        {
            m_oUpgradesText.text = "Mejoras";
            m_oPlayText.text = "Jugar";
            m_oShopText.text = "Tienda";
        }
        else
        {
            m_oUpgradesText.text = "Upgrades";
            m_oPlayText.text = "Play";
            m_oShopText.text = "Shop";
        }
    }
    
    //--------------------------------------------------------------------------
    public void ShowEndGame()
    {
        Singleton<Manager>.Instance.ShopCoinsManager.Block();
        m_bIsCurrentAnimation = true;

        // Logic panels show
        m_oEndGame.SetActive( true);
        // Reset to the off-screen start so the tween always rises from y -210 to -21.
        m_oEndGame.transform.localPosition = m_vPosInitEndGame;

        // The back button now routes through ShowMainMenu, which drops presses while a sequence
        // runs.
        Singleton<Manager>.Instance.MainMenuManager.m_aCallButtonBack = ShowMainMenu;
        Singleton<Manager>.Instance.m_oPlayerData.AddHitsDone(Singleton<Manager>.Instance.GetCurrentHits());

        if ( Singleton<Manager>.Instance.m_bIsNewRecordHits)
        {
            m_oNewRecordHit.SetActive( true);
            m_oNewRecordHit.GetComponent<CBFlicker>().Play();
        }
        else
        {
            m_oNewRecordHit.SetActive( false);
        }

        if ( Singleton<Manager>.Instance.m_bIsNewRecordScore)
        {
            m_oNewRecordScore.SetActive( true);
            m_oNewRecordScore.GetComponent<CBFlicker>().Play();
            // Only a new best score is submitted to the leaderboard.
            SA_Singleton<GooglePlayManager>.instance.submitScoreById( "YOUR_LEADERBOARD_ID", Singleton<Manager>.Instance.GetTotalScore());
        }
        else 
        {
            m_oNewRecordScore.SetActive( false);
        }

        float fTime = 0.6f;

        // tween end game
        Go.defaultEaseType = GoEaseType.BackOut;
        Go.addTween( new GoTween( m_oEndGame.transform, fTime, new GoTweenConfig().localPosition( m_vPosFinisedEndGame)));

        // Phase two starts at 0.6 / 1.25 = 0.48 s, before the panel tween ends, so the two motions
        // overlap.
        Invoke( "Phase02In", fTime / 1.25f);
    }

    //--------------------------------------------------------------------------
    private void Phase02In()
    {
        // Logic panels show

        m_oCointCount.SetActive( true);
        m_oArrowRed.SetActive( true);

        float fTime = 0.6f;

        // tween end game
        Go.defaultEaseType = GoEaseType.BackOut;
        Go.addTween( new GoTween( m_oCointCount.transform, fTime, new GoTweenConfig().localPosition( m_vPosFinishedCointCount)));
        // Only this arrow tween's completion ends the show sequence: it clears the busy flag,
        // unblocks the shop coins and starts their particles.
        Go.addTween( new GoTween( m_oArrowRed.transform, fTime, new GoTweenConfig().localPosition( m_vPosFinishedArrowRed), c => { m_bIsCurrentAnimation = false; Singleton<Manager>.Instance.ShopCoinsManager.Unblock(); Singleton<Manager>.Instance.ShopCoinsManager.StartEmitterParticles();}));
    }

    //--------------------------------------------------------------------------
    public void HideEndGame()
    {
        m_bIsCurrentAnimation = true;
        Singleton<Manager>.Instance.ShopCoinsManager.Block();
        float fTime = 0.6f;

        // tween end game
        Go.defaultEaseType = GoEaseType.BackIn;
        // After 0.6 s the panel is deactivated and the stored next-screen action runs.
        Go.addTween( new GoTween( m_oEndGame.transform, fTime, new GoTweenConfig().localPosition( m_vPosInitEndGame), c => { m_bIsCurrentAnimation = false; m_oEndGame.SetActive( false); m_aCallShowPanel();}));

        // Main menu and retry slide the counter and arrow back to their Init positions and
        // deactivate them; the closet and upgrades routes keep both shown.
        if ( m_bIsHideButtons)
        {
            Go.addTween( new GoTween( m_oCointCount.transform, fTime, new GoTweenConfig().localPosition( m_vPosInitCointCount), c => { m_oCointCount.SetActive( false); Singleton<Manager>.Instance.ShopCoinsManager.StopEmitterParticles();}));
            Go.addTween( new GoTween( m_oArrowRed.transform, fTime, new GoTweenConfig().localPosition( m_vPosInitArrowRed), c => m_oArrowRed.SetActive( false)));
        }
    }

    //--------------------------------------------------------------------------
    public  void ShowMainMenu()
    {
        if ( m_bIsCurrentAnimation)
        {
            return;
        }

        m_bIsHideButtons = true;
        m_aCallShowPanel = Singleton<Manager>.Instance.MainMenuManager.ShowMenu;
        HideEndGame();
    }

    //--------------------------------------------------------------------------
    private void Retry()
    {
        if ( m_bIsCurrentAnimation)
        {
            return;
        }

        m_bIsHideButtons = true;
        // Retry goes straight into a new game once the panel is gone.
        m_aCallShowPanel = Singleton<Manager>.Instance.GameController.StartGame;
        HideEndGame();
    }

    //--------------------------------------------------------------------------
    private void Closet()
    {
        if ( m_bIsCurrentAnimation)
        {
            return;
        }

        // Keeps the coin counter and arrow on screen while the closet is shown.
        m_bIsHideButtons = false;
        m_aCallShowPanel = Singleton<Manager>.Instance.m_oShopManager.ShowCloset;
        HideEndGame();
    }

    //--------------------------------------------------------------------------
    private void Updates()
    {
        if ( m_bIsCurrentAnimation)
        {
            return;
        }

        m_bIsHideButtons = false;
        m_aCallShowPanel = Singleton<Manager>.Instance.m_oShopUpdatesManager.Show;
        HideEndGame();
    }

}
