/*
 * Drives the power-up panel. Start parks the panel below the screen and initializes the three
 * power-ups. Show activates the panel and slides it to the origin, and Hide slides it back and
 * then deactivates it. Reset forwards to each power-up.
 */
using UnityEngine;

public class PowerUpPlayManager : MonoBehaviour {

	public GameObject m_oPowerUp;
	public PowerUp2xCoins m_oPowerUp2xCoins;
	public PowerUp2xScore m_oPowerUp2xScore;
	public PowerUpBlind m_oPowerUpBlind;

	Vector3 m_oPosUpdateInit;
	Vector3 m_oPosUpdateFinised = new Vector3(0, 0, 0);

	void Start () {

		// The start position is 70 units past the negated ScreenBoundsBottom; for example, a bound
		// of -400 gives y = 470.
		m_oPosUpdateInit = new Vector3(0, -Manager.Instance.ScreenBoundsBottom + 70, 0);
		m_oPowerUp.transform.localPosition = m_oPosUpdateInit;

		m_oPowerUp2xCoins.Initialize();
		m_oPowerUp2xScore.Initialize();
		m_oPowerUpBlind.Initialize();
	}

	public void Reset() {

		m_oPowerUp2xCoins.Reset();
		m_oPowerUp2xScore.Reset();
		m_oPowerUpBlind.Reset();
	}

	public void Show() {

		m_oPowerUp.SetActive(true);
		
		float fDuration = 0.3f;
		
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(new GoTween(m_oPowerUp.transform, fDuration, new GoTweenConfig().localPosition(m_oPosUpdateFinised)));
	}

	public void Hide() {
		
		float fDuration = 0.3f;
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(new GoTween(m_oPowerUp.transform, fDuration, new GoTweenConfig().localPosition(m_oPosUpdateInit)
		                        ,(AbstractGoTween c)=> {

			m_oPowerUp.SetActive(false);

			// The game is launched only when the coin shop is not open.
			if(!Manager.Instance.ShopCoinsManager.IsShopCoinShow()) {
				Manager.Instance.GameController.LauchGame();
			}
		}));

	}
}
