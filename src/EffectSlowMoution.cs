/*
 * Runs a coroutine that raises the slow-motion factor linearly from 0.2 back to 1.0 over a given
 * time, passing each value to Manager.SetSlowMotion.
 */
using UnityEngine;
using System.Collections;

public class EffectSlowMoution : MonoBehaviour
{
    private float m_fTimeCurrent;
    private float m_fTimeEffectSlow;
    private float m_fSlow = 0.2f;
    private float m_fNormal = 1.0f;
    private Manager m_oFastManager;

    //--------------------------------------------------------------------------
    private void Awake()
    {
        m_oFastManager = Singleton<Manager>.Instance;
    }

    //--------------------------------------------------------------------------
    public void Launch( float _fTime = 1.75f)
    {
        m_fTimeEffectSlow = _fTime;

        // Stopping by name first means a second Launch restarts the ramp from 0.2 with the new
        // duration instead of running two ramps at once.
        StopCoroutine( "SkipSlowMoution");
        StartCoroutine( "SkipSlowMoution");
    }

    //--------------------------------------------------------------------------
    private IEnumerator SkipSlowMoution()
    {
        float fDontSlow = m_fNormal - m_fSlow;

        m_fTimeCurrent = 0;

        while ( m_fTimeCurrent < m_fTimeEffectSlow)
        {
            m_fTimeCurrent += Time.deltaTime;
            // Example with 1.75 s: at 0.875 s the factor is 0.2 + 0.5 * 0.8 = 0.6.
            m_oFastManager.SetSlowMotion( m_fSlow + ( m_fTimeCurrent / m_fTimeEffectSlow * fDontSlow));

            yield return null;
        }

        m_oFastManager.SetSlowMotion( m_fNormal);
    }
}
