/*
 * Moves the object back and forth between its starting world position and that position plus
 * PositionIncrement, easing each leg with a per-frame lerp. A coroutine waits FrecuenceTimes
 * between legs and FrecuenceLoop between rounds, and counts legs and rounds until NumberLoop
 * rounds are done. Stop resets both counters, so the next Play starts over; the endpoints are
 * fixed in Awake.
 */
using UnityEngine;
using System.Collections;

public class CBAlertMovement : MonoBehaviour
{
    [SerializeField]
    private bool m_bAutoPlay = true;

    private Vector3 m_vInitPosition;
    private Vector3 m_vPosFinal;
    private Vector3 m_vNewPosition;

    [SerializeField]
    private int m_iNumberTimes = 1;
    [SerializeField]
    private float m_fFrecuenceTimes = 0.5f;

    private int m_iCountTimes;

    [SerializeField]
    private int m_iNumberLoop;
    [SerializeField]
    private float m_fFrecuenceLoop;

    private int m_iCountLoop;

    [SerializeField]
    private Vector3 m_vPositionIncrement;
    [SerializeField]
    private float m_fSpeed = 10f;

    [SerializeField]
    private float m_fDetectionDistanceFinished = 0.1f;

    private bool m_bPosOrigin = true;

    public bool AutoPlay
    {
        get { return m_bAutoPlay; }
        set { m_bAutoPlay = value; }
    }

    public int NumberTimes
    {
        get { return m_iNumberTimes; }
        set { m_iNumberTimes = value; }
    }

    public float FrecuenceTimes
    {
        get { return m_fFrecuenceTimes; }
        set { m_fFrecuenceTimes = value; }
    }

    public int NumberLoop
    {
        get { return m_iNumberLoop; }
        set { m_iNumberLoop = value; }
    }

    public float FrecuenceLoop
    {
        get { return m_fFrecuenceLoop; }
        set { m_fFrecuenceLoop = value; }
    }

    public Vector3 PositionIncrement
    {
        get { return m_vPositionIncrement; }
        set { m_vPositionIncrement = value; }
    }

    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    public float DetectionDistanceFinished
    {
        get { return m_fDetectionDistanceFinished; }
        set { m_fDetectionDistanceFinished = value; }
    }

    void Awake()
    {
        // The endpoints are captured once here in world space, so setting PositionIncrement
        // afterwards does not move the far end.
        m_vInitPosition = transform.position;
        m_vPosFinal = m_vInitPosition + m_vPositionIncrement;
        m_vNewPosition = m_vInitPosition;
    }
    
    void Start()
    {
        if ( m_bAutoPlay )
            Play();
    }

    public void Play()
    {
        if ( !Application.isPlaying )
            return;

        StopCoroutine( "AlertMovement" );
        StartCoroutine( "AlertMovement" );
    }

    public void Stop()
    {
        StopCoroutine( "AlertMovement" );
        m_iCountLoop = 0;
        m_iCountTimes = 0;
    }
    
    IEnumerator AlertMovement()
    {
        while ( true )
        {
            // Arrival is checked first; because the target starts at the initial position, the
            // first frame counts as arrived and begins the first leg after a FrecuenceTimes wait.
            if ( IsMoveFinished() )
            {
                // With NumberTimes 1, the leg out makes the count 1 and the leg back makes it 2,
                // which equals 1 * 2, so one time is one out-and-back trip.
                if ( TimesFinished() )
                {
                    m_iCountLoop++;
                    if ( LoopFinished() )
                    {
                        Stop();
                        yield return null;
                    }
                    
                    // The counter is cleared before the pause so that the next round counts its
                    // legs from zero.
                    m_iCountTimes = 0;
                    
                    yield return new WaitForSeconds( m_fFrecuenceLoop );
                }
                else
                {
                    yield return new WaitForSeconds( m_fFrecuenceTimes );
                }
                
                changePosition();

                m_iCountTimes++;
            }

            // Each frame covers m_fSpeed * deltaTime of the remaining gap, for example 10 * 0.02 =
            // 20%, so the object only approaches the target; the detection distance decides when a
            // leg is over.
            transform.position = Vector3.Lerp( transform.position, m_vNewPosition, m_fSpeed * Time.deltaTime );
            yield return null;
        }
    }

    bool IsMoveFinished()
    {
        float fDistance = Vector3.Distance( transform.position, m_vNewPosition );
        return ( fDistance < m_fDetectionDistanceFinished );
    }

    void changePosition()
    {
        if ( m_bPosOrigin )
            m_vNewPosition = m_vPosFinal;
        else
            m_vNewPosition = m_vInitPosition;

        m_bPosOrigin = !m_bPosOrigin;
    }

    bool TimesFinished()
    {
        return ( m_iNumberTimes * 2 == m_iCountTimes );
    }

    bool LoopFinished()
    {
        return ( NumberLoop == m_iCountLoop );
    }
}
