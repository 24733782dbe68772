/*
 * Turns a fence level into which of three fence objects are shown and which tk2d sprite each one
 * uses. LevelUp raises Level by one and reapplies Initialize, but Level can also be set directly
 * before calling Initialize. Above level 10, Initialize returns without touching anything, so the
 * fences keep their last state.
 */
using UnityEngine;

public class FenceManager : MonoBehaviour
{
#region ATRIBUTES


    public  GameObject    m_oFenceLeft;
    public  GameObject    m_oFenceCenter;
    public  GameObject    m_oFenceRight;

    private int m_iLevel;

    private        string[]     m_sSpriteFence                 = { "FenceA",
                                                                  "FenceHordeOfHeroesTint",
                                                                  "Fence1001Tint",
                                                                  "FenceCookiebitTint",
                                                                  "FenceCreamRushTint",
                                                                  "FenceLeapingLegendTint",
                                                                  "FenceRockBlockerTint",
                                                                  "FenceStaticQuiestTint"};

#endregion


#region PROPERTIES
    public int Level 
    { 
        get { return m_iLevel; }
        set { m_iLevel = value; }
    }
#endregion

    
    
#region CLASS Methodss
    
    public void LevelUp()
    {
        ++m_iLevel;
        Initialize();
    }

    public void Initialize()
    {
        if(m_iLevel > 10)
        {
            return;
        }

        // Fences appear one at a time: level 1 shows the center, level 2 adds the left and level 3
        // adds the right. Level 0 hides all three.
        m_oFenceCenter.SetActive(m_iLevel > 0);
        m_oFenceLeft.SetActive(m_iLevel > 1);
        m_oFenceRight.SetActive(m_iLevel > 2);

        // Random.Range with int bounds excludes the upper bound, so picks run from 1 to iRanges-1
        // and index 0 is never chosen here. At levels 4 and 5, iRanges is 1 and Range(1,1) returns
        // 1. At level 6 it is 3, giving 1 or 2. At level 10 it is 7, giving 1 to 6.
        int iRanges = 1;
        
        if(m_iLevel > 5)
        {
            iRanges = m_iLevel-3;
        }

        int iFenceCenter  = 1;
        int iFenceLeft  = 1;
        int iFenceRight  = 1;

        if(m_iLevel > 3)
        {
            iFenceCenter = Random.Range(1, iRanges);
            m_oFenceCenter.GetComponent<tk2dSprite>().SetSprite(m_sSpriteFence[iFenceCenter]);
        }

        if(m_iLevel > 4)
        {
            iFenceLeft = Random.Range(1, iRanges);

            // The fences only have to differ above level 6. At level 7, iRanges is 4, which gives
            // exactly three choices for three fences, so these loops still end.
            if(m_iLevel > 6)
            {
                while(iFenceLeft == iFenceCenter)
                {
                    iFenceLeft = Random.Range(1, iRanges);
                }
            }

            m_oFenceLeft.GetComponent<tk2dSprite>().SetSprite(m_sSpriteFence[iFenceLeft]);
        }

        if(m_iLevel > 5)
        {
            iFenceRight = Random.Range(1, iRanges);

            if(m_iLevel > 6)
            {
                while(iFenceRight == iFenceCenter || iFenceRight == iFenceLeft)
                {
                    iFenceRight = Random.Range(1, iRanges);
                }
            }  

            m_oFenceRight.GetComponent<tk2dSprite>().SetSprite(m_sSpriteFence[iFenceRight]);
        }       
    }

#endregion

}
