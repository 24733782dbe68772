/*
 * Runs a coin-shop panel. It slides the panel, a red arrow and an options panel in and out with Go
 * tweens, keeps star particles looping around the shop button and the three buy items, and sends
 * buy taps to a payment call. Show saves the main menu's back-button action and installs Hide in
 * its place, and Hide puts the saved action back, so each Hide pairs with an earlier Show. While a
 * tween runs, or after Block, m_bIsPlayAnimation makes the open and buy handlers return early. An
 * optional EndHide action runs once when the hide tween ends and is then cleared.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class ShopCoinsManager : MonoBehaviour
{
	/// <summary>
	/// Local positions of the panel when shown and when parked below the view. Show tweens it to
	/// the first and Hide tweens it to the second.
	/// </summary>
	private Vector3 m_vPosShopCoinFinised = new Vector3(0, -21, -5);
	private Vector3 m_vPosShopCoinInit = new Vector3(0, -210, -5);

	public GameObject m_oShopCoinButton;
	public GameObject m_oShopCoin;
	public GameObject m_oArrowRed;
	public GameObject m_oOptions;

	public Transform m_oBuy01;
	public Transform m_oBuy02;
	public Transform m_oBuy03;

    /// <summary>
    /// Disabled while the shop is open and enabled again when Hide's panel tween completes.
    /// </summary>
    public BoxCollider2D m_oPuase;

	private Vector3 m_vPosArrowRedFinised;
	private Vector3 m_vPosArrowRedInit;
	
	private Vector3 m_vPosOptionsFinised;
	private Vector3 m_vPosOptionsInit;	
	
	/// <summary>
	/// Input guard. It is true while a show or hide tween of the panel runs, or between Block and
	/// Unblock. ShowShopCoin and Coins1-3 return early while it is set.
	/// </summary>
	private bool m_bIsPlayAnimation;
	
	/// <summary>
	/// Set in Show: whether the arrow was already at its shown spot and whether options were open.
	/// Hide reads them to rebuild the same layout.
	/// </summary>
	private bool m_bIsArrowRedIsShow;
	private bool m_bIsActiveOptions;
	
	/// <summary>
	/// The back-button action that was in place before Show replaced it with Hide.
	/// </summary>
	private System.Action m_aBeforeCallButtonBack;
	
	private bool m_bIsShopCoinShow;

	public tk2dTextMesh m_oBuyText01;
	public tk2dTextMesh m_oBuyText02;
	public tk2dTextMesh m_oBuyText03;

	private System.Action m_aEndHide;

	public System.Action EndHide { set { m_aEndHide = value; } }
	
	void Start () 
	{
		m_vPosArrowRedFinised = DEFS.POS_ARROW_RED_FINISED;
		m_vPosArrowRedInit = DEFS.POS_ARROW_RED_INIT;
		
		m_vPosOptionsFinised = DEFS.POS_OPTIONS_FINISED;
		m_vPosOptionsInit = DEFS.POS_OPTIONS_INIT;

		// Only Spanish gets Spanish labels. Every other device language gets English.
		if(Application.systemLanguage == SystemLanguage.Spanish)
		{
			m_oBuyText01.text = "Comprar\n" + Helpers.ProcessIntValue(DEFS.m_iCoins1) + " Monedas";
			m_oBuyText02.text = "Comprar\n" + Helpers.ProcessIntValue(DEFS.m_iCoins2) + " Monedas";
			m_oBuyText03.text = "Comprar\n" + Helpers.ProcessIntValue(DEFS.m_iCoins3) + " Monedas";
		}
		else
		{
			m_oBuyText01.text = "Buy\n" + Helpers.ProcessIntValue(DEFS.m_iCoins1) + " Coins";
			m_oBuyText02.text = "Buy\n" + Helpers.ProcessIntValue(DEFS.m_iCoins2) + " Coins";
			m_oBuyText03.text = "Buy\n" + Helpers.ProcessIntValue(DEFS.m_iCoins3) + " Coins";
		}
	}

	void InvokesLaunch()
	{
		Manager.Instance.GameController.InvokesLaunchGame();
	}

	public void Show()
	{
		if(Manager.Instance.GameState == (int)DEFS.GAME_STATE.INTRO)
		{
			// In the power-up window, the pending launch is cancelled here and scheduled again only
			// after Hide finishes, through EndHide.
			Manager.Instance.ShopCoinsManager.EndHide = InvokesLaunch;
			Manager.Instance.GameController.CancelInvokesLaunchGame();
		}

		m_bIsShopCoinShow = true;
		m_oShopCoin.SetActive(true);
		m_oArrowRed.SetActive(true);
        m_oPuase.enabled = false;
		Manager.Instance.MainMenuManager.Block();

		// Saved before it is overwritten so Hide can hand the back button back to its previous
		// owner.
		m_aBeforeCallButtonBack = Manager.Instance.MainMenuManager.m_aCallButtonBack;
		Manager.Instance.MainMenuManager.m_aCallButtonBack = Hide;
		
		// These are exact float comparisons. Each object counts as shown only when its y equals
		// the finished y exactly, so a tween still in motion reads as not shown.
		m_bIsArrowRedIsShow = m_oArrowRed.transform.localPosition.y == m_vPosArrowRedFinised.y;
		m_bIsActiveOptions = m_oOptions.transform.localPosition.y == m_vPosOptionsFinised.y;
		
		m_bIsPlayAnimation = true;

		float fAnimationTime = .3f;

		// Go.defaultEaseType is global, so it is set right before each group of addTween calls
		// that should use that ease.
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oShopCoin.transform, fAnimationTime, 
		                        new GoTweenConfig().localPosition(m_vPosShopCoinFinised, false), 
		                        delegate(AbstractGoTween c)
		            {
			m_bIsPlayAnimation = false;
			Manager.Instance.MainMenuManager.Unblock();

			// Each loop is stopped before it is started, so at most one copy of each buy-particle
			// loop runs. StopCoroutine with a string stops coroutines that were started with that
			// same name.
			StopCoroutine("StarCoinsParticlesBuy1");
			StopCoroutine("StarCoinsParticlesBuy2");
			StopCoroutine("StarCoinsParticlesBuy3");

			StartCoroutine("StarCoinsParticlesBuy1");
			StartCoroutine("StarCoinsParticlesBuy2");
			StartCoroutine("StarCoinsParticlesBuy3");
		} ));

		if(!m_bIsArrowRedIsShow)
		{
			Go.addTween(new GoTween(m_oArrowRed.transform, fAnimationTime, 
			                        new GoTweenConfig().localPosition(m_vPosArrowRedFinised, false), 
			                        null));
		}
		
		// If options were open, they are closed, slid to their hidden position linearly in half
		// the time (0.15 s) and then deactivated. Hide slides them back.
		if(m_bIsActiveOptions)
		{
			Manager.Instance.OptionsManager.HideOptions();

			Go.defaultEaseType = GoEaseType.Linear;			
			Go.addTween(new GoTween(m_oOptions.transform, fAnimationTime * .5f, 
			                        new GoTweenConfig().localPosition(m_vPosOptionsInit, false), 
			                        delegate(AbstractGoTween c) { m_oOptions.SetActive(false); }));
		}
	}
		
	void Hide()
	{
		m_bIsPlayAnimation = true;
		
		Manager.Instance.MainMenuManager.Block();
		Manager.Instance.MainMenuManager.m_aCallButtonBack = m_aBeforeCallButtonBack;
		
		float fAnimationTime = .3f;

		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oShopCoin.transform, fAnimationTime, 
		                        new GoTweenConfig().localPosition(m_vPosShopCoinInit, false), 
		                        delegate(AbstractGoTween c)
		            {
			m_bIsPlayAnimation = false;
			m_oShopCoin.SetActive(false);
			
			// While credits are showing, only the red arrow is unblocked rather than the whole
			// menu.
			if(!Manager.Instance.OptionsManager.CreditsIsShow())
			{
				Manager.Instance.MainMenuManager.Unblock();
			}
			else
			{
				Manager.Instance.MainMenuManager.UnblockRedArrow();
			}

			StopCoroutine("StarCoinsParticlesBuy1");
			StopCoroutine("StarCoinsParticlesBuy2");
			StopCoroutine("StarCoinsParticlesBuy3");

            m_oPuase.enabled = true;
			m_bIsShopCoinShow = false;

			// The action is cleared after it runs, so a later Hide that has no new EndHide does
			// nothing extra.
			if(m_aEndHide != null)
			{
				m_aEndHide();
				m_aEndHide = null;
			}
		}));
		
		// The arrow leaves only if Show found it hidden and credits are not showing. With options
		// open it moves linearly in 0.15 s, otherwise with BackIn in 0.3 s.
		if(!m_bIsArrowRedIsShow && !Manager.Instance.OptionsManager.CreditsIsShow())
		{
			Go.defaultEaseType = m_bIsActiveOptions ? GoEaseType.Linear : GoEaseType.BackIn;
			Go.addTween(new GoTween(m_oArrowRed.transform, (m_bIsActiveOptions ? fAnimationTime * .5f : fAnimationTime), 
			                        new GoTweenConfig().localPosition(m_vPosArrowRedInit, false), 
			                        delegate(AbstractGoTween c)
			            {
				m_oArrowRed.SetActive(false);
			}));
		}
		
		if(m_bIsActiveOptions)
		{
			// Options are activated before the tween so they are visible while sliding back to the
			// shown position.
			m_oOptions.SetActive(true);

			Go.defaultEaseType = GoEaseType.BackOut;			
			Go.addTween(new GoTween(m_oOptions.transform, fAnimationTime, 
			                        new GoTweenConfig().localPosition(m_vPosOptionsFinised, false), 
			                        null));
		}
	}

	public bool IsShopCoinShow()
	{
		return m_bIsShopCoinShow;
	}

	public void Block()
	{
		m_bIsPlayAnimation = true;
	}
	
	public void Unblock()
	{
		m_bIsPlayAnimation = false;
	}

    public void StartEmitterParticles()
    {
        StopCoroutine("StarCoinsParticles");
        StartCoroutine("StarCoinsParticles");
    }

    public void StopEmitterParticles()
    {
        StopCoroutine("StarCoinsParticles");
    }

    public void HideButton()
    {
        // The block set here stays on. It is lifted only by ShowButton's tween callback, so buy
        // and open taps are ignored between HideButton and a completed ShowButton.
        Block();

        StopEmitterParticles();

        float fAnimationTime = .3f;
        Go.addTween(new GoTween(m_oShopCoinButton.transform, fAnimationTime, 
                                new GoTweenConfig().localPosition(DEFS.POS_COIN_COUNT_INIT, false), 
                                delegate(AbstractGoTween c) { m_oShopCoinButton.SetActive(false); }));
    }

	public void ShowButton()
	{
        m_oShopCoinButton.SetActive(true);

        StartEmitterParticles();

        float fAnimationTime = .3f;
		Go.addTween(new GoTween(m_oShopCoinButton.transform, fAnimationTime, 
		                        new GoTweenConfig().localPosition(DEFS.POS_COIN_COUNT_FINISED, false), 
                                delegate(AbstractGoTween c) { Unblock(); }));
	}

    IEnumerator StarCoinsParticles()
    {
        // The position is read once when the loop starts, so the emitter stays put if the button
        // later moves. It sits 19 units right of the button and emits one particle every 0.2 s
        // until StopEmitterParticles.
        Vector3 vPosButton = m_oShopCoinButton.transform.position;
        Vector2 vPosEmitterParticles = new Vector2(vPosButton.x + 19f, vPosButton.y);

        while(true)
        {
            Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticles, 1);
            yield return new WaitForSeconds(.2f);
        }
    }

	/// <summary>
	/// These loops never end on their own. They stop only through StopCoroutine with the matching
	/// name, as in Show's and Hide's tween callbacks. This one emits a particle 20 units below the
	/// item every 0.25 s.
	/// </summary>
	IEnumerator StarCoinsParticlesBuy1()
	{
		Vector3 vPosBuy01 = m_oBuy01.position;
		Vector2 vPosEmitterParticlesBuy01 = new Vector2(vPosBuy01.x, vPosBuy01.y - 20);

		while(true)
		{
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy01, 1);
			yield return new WaitForSeconds(.25f);
		}
	}

	/// <summary>
	/// Two emitters: one 15 right and 15 below, one 15 left and 20 below. Two particles per 0.25 s
	/// tick.
	/// </summary>
	IEnumerator StarCoinsParticlesBuy2()
	{
		Vector3 vPosBuy02 = m_oBuy02.position;
		Vector2 vPosEmitterParticlesBuy01 = new Vector2(vPosBuy02.x + 15, vPosBuy02.y - 15);
		Vector2 vPosEmitterParticlesBuy02 = new Vector2(vPosBuy02.x - 15, vPosBuy02.y - 20);
		
		while(true)
		{
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy01, 1);
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy02, 1);
			yield return new WaitForSeconds(.25f);
		}
	}

	/// <summary>
	/// Five emitters placed symmetrically about the item: two beside it, two lower out to the
	/// sides, and one 30 below. Five particles per 0.25 s tick.
	/// </summary>
	IEnumerator StarCoinsParticlesBuy3()
	{
		Vector3 vPosBuy03 = m_oBuy03.position;
		Vector2 vPosEmitterParticlesBuy01 = new Vector2(vPosBuy03.x + 7, vPosBuy03.y);
		Vector2 vPosEmitterParticlesBuy02 = new Vector2(vPosBuy03.x + 15, vPosBuy03.y - 20);
		Vector2 vPosEmitterParticlesBuy03 = new Vector2(vPosBuy03.x - 7, vPosBuy03.y);
		Vector2 vPosEmitterParticlesBuy04 = new Vector2(vPosBuy03.x - 15, vPosBuy03.y - 20);
		Vector2 vPosEmitterParticlesBuy05 = new Vector2(vPosBuy03.x, vPosBuy03.y - 30);
		
		while(true)
		{
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy01, 1);
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy02, 1);
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy03, 1);
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy04, 1);
			Manager.Instance.StarsParticles.LaunchWithPosition(vPosEmitterParticlesBuy05, 1);
			yield return new WaitForSeconds(.25f);
		}
	}

	/// <summary>
	/// Ignored while animating. In the PAUSE state the pending launch is cancelled and scheduled
	/// again through EndHide once Hide finishes.
	/// </summary>
	void ShowShopCoin()
	{
		if(m_bIsPlayAnimation)
			return;

		if(Manager.Instance.GameState == (int)DEFS.GAME_STATE.PAUSE)
		{
			Manager.Instance.GameController.CancelInvokesLaunchGame();
			EndHide = InvokesLaunch;
		}	

		Show();
	}
	
	void NoEvent()
	{
		print("No event");
	}
	
	void Coins1()
	{
		if(m_bIsPlayAnimation)
			return;

		// This only starts the purchase by product id. Coins are granted separately by GetCoins1,
		// which plays the coin sound and adds DEFS.m_iCoins1.
		GPaymnetManagerExample.purchase("sfs_coins_01");
	}
	
	public void GetCoins1()
	{
		MasterAudio.PlaySound("SFX_Monedas");
		Manager.Instance.AddCoins(DEFS.m_iCoins1);
	}
	
	void Coins2()
	{
		if(m_bIsPlayAnimation)
			return;

		// Same guard and flow as Coins1. GetCoins2 grants DEFS.m_iCoins2.
		GPaymnetManagerExample.purchase("sfs_coins_02");
	}
	
	public void GetCoins2()
	{
		MasterAudio.PlaySound("SFX_Monedas");
		Manager.Instance.AddCoins(DEFS.m_iCoins2);
	}
	
	void Coins3()
	{
		if(m_bIsPlayAnimation)
			return;

		// Same guard and flow as Coins1. GetCoins3 grants DEFS.m_iCoins3.
		GPaymnetManagerExample.purchase("sfs_coins_03");
	}
	
	public void GetCoins3()
	{
		MasterAudio.PlaySound("SFX_Monedas");
		Manager.Instance.AddCoins(DEFS.m_iCoins3);
	}
}
