/*
 * Owns a fixed ring of hit-effect instances created in Setup and hands them out in turn. Launch
 * forwards to the next slot and advances the index with wraparound.
 */
using UnityEngine;

public class HitEffectManager : MonoBehaviour
{
    #region - Int Vars -
    public int MaxHitEffects
    {
        get { return m_iMaxHitEffects; }
        set { m_iMaxHitEffects = value; }
    }

    private int m_iCurrentHitEffectIndex;

    public int m_iMaxHitEffects = 16;
    #endregion

    #region Special Vars
	
    private GameObject[]    			m_oHitEffectGameObjectArray;
    private HitEffect[]        			m_oHitEffectArray;
    #endregion

    #region - Awake & Initializes -
    private void Awake()
    {
        Setup();
    }

    /// <summary>
    /// The pool size is the value of m_iMaxHitEffects at the time Setup runs; each call creates a
    /// new set of instances.
    /// </summary>
    public void Setup()
    {
        this.m_oHitEffectGameObjectArray = new GameObject[m_iMaxHitEffects];
        this.m_oHitEffectArray = new HitEffect[m_iMaxHitEffects];
		
		
        for (int i = 0; i < m_iMaxHitEffects; ++i)
        {
			// Each instance is loaded from the Prefabs/HitEffect resource and parented to the
			// camera anchor.
			m_oHitEffectGameObjectArray[i] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/HitEffect"));
			m_oHitEffectGameObjectArray[i].transform.parent = Manager.Instance.Camera2DAnchorLC.transform;
            
			this.m_oHitEffectArray[i] = m_oHitEffectGameObjectArray[i].GetComponent<HitEffect>();
        }
		
        m_iCurrentHitEffectIndex = 0;
    }

    public void Launch(Vector3 _vPosition, bool _bFlip, DEFS.TYPE_KICK _eTypeKick){
		m_oHitEffectArray[m_iCurrentHitEffectIndex].Launch(_vPosition, _bFlip, _eTypeKick);
        // Round-robin: with 16 slots the 17th launch reuses slot 0, restarting it even if it is
        // still playing.
        m_iCurrentHitEffectIndex = (m_iCurrentHitEffectIndex + 1) % m_iMaxHitEffects;
    }
    #endregion
}
