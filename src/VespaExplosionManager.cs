/*
 * Builds a fixed pool of explosion objects on Start and reuses them in round-robin order. Each
 * launch places, rotates and plays the next explosion, and also asks the ball manager for a wheel
 * at the same position.
 */
using UnityEngine;

public class VespaExplosionManager : MonoBehaviour
{
    private GameObject[] m_oVespaExplosionGameObjectArray;
    private VespaExplosion[] m_oVespaExplosionArray;

    /// <summary>
    /// If this changes after Setup, Setup must run again, because Launch wraps by this value while
    /// the arrays keep the size they had at Setup.
    /// </summary>
    public int m_iMaxVespaExplosion = 4;
    private int m_iCurrentVespaExplosionIndex;

    public int MaxVespaExplosion
    {
        get { return m_iMaxVespaExplosion; }
        set { m_iMaxVespaExplosion = value; }
    }

    void Start()
    {
        Setup();
    }

    public void Setup()
    {
        m_oVespaExplosionGameObjectArray = new GameObject[m_iMaxVespaExplosion];
        m_oVespaExplosionArray = new VespaExplosion[m_iMaxVespaExplosion];

        for (int i = 0; i < m_iMaxVespaExplosion; i++)
        {
            m_oVespaExplosionGameObjectArray[i] = (GameObject)Instantiate(Resources.Load("Prefabs/VespaExplosion"));
            m_oVespaExplosionGameObjectArray[i].transform.parent = Manager.Instance.Camera2DAnchorLC.transform;
            m_oVespaExplosionArray[i] = m_oVespaExplosionGameObjectArray[i].GetComponent<VespaExplosion>();
        }
        m_iCurrentVespaExplosionIndex = 0;
    }

    public void Launch(Vector3 _vPosition)
    {
        Transform oTransform = m_oVespaExplosionGameObjectArray[m_iCurrentVespaExplosionIndex].transform;
        oTransform.localPosition = _vPosition;
        // A random angle about z, so repeated explosions in the pool do not look identical.
        oTransform.eulerAngles = new Vector3(0, 0, RandomClass.GetRandomFloat0_360());
        oTransform.parent = Manager.Instance.Camera2DAnchorLC.transform;
        m_oVespaExplosionGameObjectArray[m_iCurrentVespaExplosionIndex].SetActive(true);
        m_oVespaExplosionArray[m_iCurrentVespaExplosionIndex].Launch();
        Manager.Instance.BallManager.LaunchVespaWheel(_vPosition);
        // With four slots the fifth launch reuses slot 0, even if that explosion is still playing.
        m_iCurrentVespaExplosionIndex = ++m_iCurrentVespaExplosionIndex % m_iMaxVespaExplosion;
    }
}
