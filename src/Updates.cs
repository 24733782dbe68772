/*
 * Tracks one upgrade's level and price and shows them on a row of ten square sprites and a coin
 * label. Initialize sets the level and base price, then LoadSquares repaints the row and the
 * price. Buy charges the current price through the Manager. On success it raises the level,
 * repaints and counts the purchase for missions; on failure it opens the coin shop.
 */
using UnityEngine;

public class Updates : MonoBehaviour
{
    private const string PREFIX = "UpgradeSquare";
    private const string EMPTY = "Empty";
    private const string PLUS = "Plus";
    private const string CHECK = "Check";

    public tk2dTextMesh m_oTextCoin;

    /// <summary>
    /// Base price. GetPrice scales it by the level to get the price that is shown and charged.
    /// </summary>
    private int m_iPrice;
    private int m_iLevel;

    public tk2dSprite[] m_oAllsSuares = new tk2dSprite[10];

    //-----------------------------------------------------
    // Inicializamos
    //-----------------------------------------------------
    public void Initialize(int iLevel, int iPrice) {
        SetLevel(iLevel);
        m_iPrice = iPrice;

        LoadSquares();

        SetTextCoin(GetPrice());
    }

    //-----------------------------------------------------
    // Seteamos el texto de monedas 
    //-----------------------------------------------------
    private void SetTextCoin(int _iCoins) {
        m_oTextCoin.text = Helpers.ProcessIntValue(_iCoins);
    }

    //-----------------------------------------------------
    // Subir de nivel 
    //-----------------------------------------------------
    private void LevelUp() {
        m_iLevel++;
        // Clamped to the square count, which is the level at which every square shows as checked.
        if (m_iLevel > m_oAllsSuares.Length) m_iLevel = m_oAllsSuares.Length;
    }

    //-----------------------------------------------------
    // Obtener nivel actual 
    //-----------------------------------------------------
    private int GetLevel() {
        return m_iLevel;
    }

    //-----------------------------------------------------
    // Obtener precio de la actualización 
    //-----------------------------------------------------
    private int GetPrice() {
        // Only the whole product is truncated to int. With m_iPrice 250: level 0 costs 187, level 1
        // costs 375, level 2 costs 562, level 3 costs 750.
        return (int)(m_iPrice * (GetLevel() + 1) * 0.75f);
    }

    //-----------------------------------------------------
    // Establecer nivel actual 
    //-----------------------------------------------------
    public void SetLevel(int iLevel) {
        m_iLevel = iLevel;
    }

    public void LoadSquares() {
        for (int i = 0, cuantos = m_oAllsSuares.Length; i < cuantos; i++) {
            // Sprite names are the prefix plus one suffix, such as UpgradeSquareCheck.
            string cNameSprite = PREFIX;
            // Squares below the level get Check, the square at the level gets Plus and squares
            // above get Empty. At level 3 of 10 that gives three checks, one plus and six empties.
            // At level 10 there is no plus.
            if (GetLevel() == i) {
                cNameSprite += PLUS;
            } else if (GetLevel() > i) {
                cNameSprite += CHECK;
            } else {
                cNameSprite += EMPTY;
            }
            m_oAllsSuares[i].SetSprite(cNameSprite);
        }

        SetTextCoin(GetPrice());
    }

    public bool Buy() {
        // Buying stops once the level equals the square count, before any coins are taken.
        if (m_iLevel >= m_oAllsSuares.Length) return false;

        bool bIsValid = Manager.Instance.RemoveCoins(GetPrice());

        if (bIsValid) {
            LevelUp();
            LoadSquares();

            DEFS_MISSIONS.BUY_UPGRADE += 1;
            Manager.Instance.SafeCurrentMissions();
        } else
            Manager.Instance.ShopCoinsManager.Show();

        return bIsValid;
    }
}
