/*
 * Keeps a fixed ring of Dust instances, made from the Prefabs/Dust resource under the camera
 * anchor, and hands each launch to the next slot in turn. When every slot is busy, the oldest puff
 * is restarted rather than a new one being created.
 */
using UnityEngine;

public class DustManager : MonoBehaviour
{
    private GameObject[] m_oDustGameObjectArray;
    private Dust[] m_oDustArray;
    private int m_iCurrentDustIndex;
    /// <summary>
    /// Pool size. Setup sizes both arrays from it and the launch methods wrap the index by it, so
    /// Setup must run again after it changes.
    /// </summary>
    public int m_iMaxDust = 16;

    //--------------------------------------------------------------------------
    public int MaxDust
    {
        get { return m_iMaxDust; }
        set { m_iMaxDust = value; }
    }

    //--------------------------------------------------------------------------
    private void Start()
    {
        Setup();
    }

    //--------------------------------------------------------------------------
    public void Setup()
    {
        m_oDustGameObjectArray = new GameObject[ m_iMaxDust];
        m_oDustArray = new Dust[ m_iMaxDust];

        for ( int iCount = 0; iCount < m_iMaxDust; iCount++)
        {
            m_oDustGameObjectArray[ iCount] = Instantiate( Resources.Load( "Prefabs/Dust")) as GameObject;
            m_oDustGameObjectArray[ iCount].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
            m_oDustArray[ iCount] = m_oDustGameObjectArray[ iCount].GetComponent<Dust>();
        }

        m_iCurrentDustIndex = 0;
    }

    //--------------------------------------------------------------------------
    public void LaunchLand( Vector3 _vPosition)
    {
        m_oDustArray[ m_iCurrentDustIndex].LaunchLand( _vPosition);

        // update dust index
        m_iCurrentDustIndex = ( m_iCurrentDustIndex + 1) % m_iMaxDust;
    }

    //--------------------------------------------------------------------------
    public void LaunchJump( Vector3 _vPosition)
    {
        m_oDustArray[ m_iCurrentDustIndex].LaunchJump( _vPosition);

        // update dust index
        m_iCurrentDustIndex = ( m_iCurrentDustIndex + 1) % m_iMaxDust;
    }
}
