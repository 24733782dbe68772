/*
 * Keeps two fixed pools of trail objects, normal and rage, parented to the same 2D camera anchor
 * and handed out in round-robin order. GetTrail picks the pool from the global rage flag and
 * reactivates the next slot, even if that trail is still in use. Kill only deactivates a trail so
 * it can be reused.
 */
using UnityEngine;

public class TrailManager : MonoBehaviour
{
    private Transform[] m_oTrail;
    private Transform[] m_oTrailRage;

    private int m_iCurrentTrail;
    private int m_iCurrentTrailRage;

    /// <summary>
    /// Pool size for each kind. It must be at least one before Initialize, because GetTrail indexes
    /// the arrays with it and wraps by it.
    /// </summary>
    public int m_iMaxTrail = 4;

    public void Initialize()
    {
        m_oTrail = new Transform[m_iMaxTrail];
        m_oTrailRage = new Transform[m_iMaxTrail];
        for (int i = 0; i < m_iMaxTrail; i++)
        {
            m_oTrail[i] = ((GameObject)(Instantiate(Resources.Load("Prefabs/Trail")))).transform;
            m_oTrailRage[i] = ((GameObject)(Instantiate(Resources.Load("Prefabs/TrailRage")))).transform;

            m_oTrail[i].parent = Manager.Instance.Camera2DAnchorLC.transform;
            m_oTrailRage[i].parent = Manager.Instance.Camera2DAnchorLC.transform;

            m_oTrail[i].gameObject.SetActive(false);
            m_oTrailRage[i].gameObject.SetActive(false);
        }
    }

    public Transform GetTrail()
    {
        Transform oTrail;
        if (!DataCache.ENABLE_RAGE)
        {
            oTrail = m_oTrail[m_iCurrentTrail];
            // Each pool has its own cursor. With four slots the handed-out indices go 0, 1, 2, 3,
            // 0.
            m_iCurrentTrail = ++m_iCurrentTrail % m_iMaxTrail;
        }
        else
        {
            oTrail = m_oTrailRage[m_iCurrentTrailRage];
            m_iCurrentTrailRage = ++m_iCurrentTrailRage % m_iMaxTrail;
        }
        oTrail.gameObject.SetActive(true);
        return oTrail;
    }

    public void Kill(Transform _oTrail)
    {
        _oTrail.gameObject.SetActive(false);
    }
}
