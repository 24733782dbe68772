/*
 * Keeps a fixed pool of feedback-text objects and reuses them in rotation. Setup runs from Start.
 * It instantiates MaxFeedbackTexts copies of the FeedbackText prefab, parents them under the
 * manager's 2D camera anchor and caches each FeedbackText component. Launch then hands the next
 * pooled text a position and a direction. The arrays are sized only in Setup, so the pool size has
 * to be set before Setup runs.
 */
using UnityEngine;

public class FeedbackTextManager : MonoBehaviour 
{
#region ATRIBUTES
    

    public int            m_iMaxFeedbackTexts            = 16;


    private GameObject[]        m_oFeedbackTextGameObjectArray;
    private FeedbackText[]      m_oFeedbackTextArray;
    private int                 m_iCurrentFeedbackIndex;

#endregion


#region PROPERTIES
    public int MaxFeedbackTexts
    {
        get { return m_iMaxFeedbackTexts; }
        set { m_iMaxFeedbackTexts = value; }
    }
#endregion

    
#region UNITY callbacks
    void Start()
    {
        Setup();
    }


#endregion

#region CLASS Methodss
    public void Setup()
    {
	    // Init feedback texts array
        m_oFeedbackTextGameObjectArray = new GameObject[m_iMaxFeedbackTexts];
        m_oFeedbackTextArray = new FeedbackText[m_iMaxFeedbackTexts];
	    for(int i=0;i<m_iMaxFeedbackTexts;i++)
	    {
		    // Load resources and init array elements
            m_oFeedbackTextGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/FeedbackText")));
            m_oFeedbackTextGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;

            m_oFeedbackTextArray[i] = m_oFeedbackTextGameObjectArray[i].GetComponent<FeedbackText>();
	    }

	    m_iCurrentFeedbackIndex = 0;
    }

    public void Launch(Vector3 _vPosition, DEFS.DIRECTION _eDirection)
    {
        m_oFeedbackTextArray[m_iCurrentFeedbackIndex].Launch(_vPosition, _eDirection);
        // This advances the ring index. With the default of 16, the index wraps to 0 after slot 15
        // launches, so the 17th call reuses the first text.
        if(++m_iCurrentFeedbackIndex >= m_iMaxFeedbackTexts)
        {
            m_iCurrentFeedbackIndex = 0;
        }
    }

#endregion

}
