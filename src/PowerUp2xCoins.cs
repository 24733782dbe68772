/*
 * Sells a one-shot power-up for a coin price. Initialize caches the price and the colours.
 * UsePowerUp charges the price through Manager.Instance and calls Coin2x, or opens the coin shop
 * when RemoveCoins reports failure. Reset re-enables the button. Initialize must come before the
 * other calls, since they use the values it caches.
 */
using UnityEngine;

public class PowerUp2xCoins : MonoBehaviour {

	public tk2dSprite m_oSpritePowerUp;
	public tk2dSprite m_oSpritePowerUpBox;
	public tk2dTextMesh m_oTextCoin;
	int m_iQuantity;
	bool m_bIsUsed;
	Color m_cColorSpriteOrigin;
	Color m_cColorSpriteAlpha;

	public void Initialize() {
		
		m_iQuantity = DEFS.POWERUP_2XCOINS;

		m_cColorSpriteOrigin = m_oSpritePowerUp.color;
		// Same RGB at alpha 0.5; this is the faded look shown after a purchase.
		m_cColorSpriteAlpha = new Color(m_cColorSpriteOrigin.r, m_cColorSpriteOrigin.g, m_cColorSpriteOrigin.b, 0.5f);
		m_oTextCoin.text = Helpers.ProcessIntValue(m_iQuantity);
	}

	public void Reset() {

		m_bIsUsed = false;
		m_oSpritePowerUp.color = m_cColorSpriteOrigin;
		m_oSpritePowerUpBox.color = m_cColorSpriteOrigin;

		m_oTextCoin.color = m_cColorSpriteOrigin;
		m_oTextCoin.color2 = m_cColorSpriteOrigin;
	}

	public void UsePowerUp() {

		// Guard so that one Reset cycle charges at most once; repeat taps do nothing.
		if(m_bIsUsed)
			return;

		bool RemoveCoinsResult = Manager.Instance.RemoveCoins(m_iQuantity);
		if(RemoveCoinsResult) {
			m_bIsUsed = true;
			Manager.Instance.Coin2x();
			EffectUse();

			DEFS_MISSIONS.USE_POWERUPS++;
			Manager.Instance.SafeCurrentMissions();

		}
		else {
			Manager.Instance.ShopCoinsManager.Show();
		}
	}

	public void EffectUse() {

		float fDuration = 0.15f;

		Go.defaultEaseType = GoEaseType.Linear;

		Go.addTween(new GoTween(m_oSpritePowerUp, fDuration, new GoTweenConfig().colorProp("color", m_cColorSpriteAlpha)));
		Go.addTween(new GoTween(m_oSpritePowerUpBox, fDuration, new GoTweenConfig().colorProp("color", m_cColorSpriteAlpha)));
		Go.addTween(new GoTween(m_oTextCoin, fDuration, new GoTweenConfig().colorProp("color", m_cColorSpriteAlpha)));
		Go.addTween(new GoTween(m_oTextCoin, fDuration, new GoTweenConfig().colorProp("color2", m_cColorSpriteAlpha)));
	}
}
