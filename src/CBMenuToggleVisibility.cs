/*
 * Slides a menu between a hidden position (its starting world position) and a shown position
 * offset by PositionIncrement, easing with a per-frame lerp in an endless coroutine. The Hide flag
 * selects the target, and with DisableInHide the object is deactivated once it is hidden and has
 * arrived. ToShow and ToHide swap the target and restart the coroutine.
 */
using UnityEngine;
using System.Collections;

public class CBMenuToggleVisibility : MonoBehaviour
{
    [SerializeField]
    private bool m_bAutoPlay = true;
    [SerializeField]
    private bool m_bHide = true;
    [SerializeField]
    private bool m_bDisableInHide = true;
    
    private Vector3 m_vInitPosition;
    private Vector3 m_vPosFinal;
    private Vector3 m_vNewPosition;
    
    [SerializeField]
    private Vector3 m_vPositionIncrement;
    [SerializeField]
    private float m_fSpeed = 10f;
    
    [SerializeField]
    private float m_fDetectionDistanceFinished = 0.1f;
    
    public bool AutoPlay
    {
        get { return m_bAutoPlay; }
        set { m_bAutoPlay = value; }
    }

    public bool Hide
    {
        get { return m_bHide; }
        set { m_bHide = value; }
    }

    public bool DisableInHide
    {
        get { return m_bDisableInHide; }
        set { m_bDisableInHide = value; }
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
        m_vInitPosition = transform.position;
        m_vPosFinal = m_vInitPosition + m_vPositionIncrement;
        m_vNewPosition = m_vPosFinal;

        // Starting hidden keeps the target at the start; deactivating here also postpones Start,
        // and with it autoplay, until the object is first activated.
        if ( m_bHide )
        {
            m_vNewPosition = m_vInitPosition;

            if ( m_bDisableInHide )
                gameObject.SetActive( false );
        }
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

        StopCoroutine( "Toggle" );
        StartCoroutine( "Toggle" );
    }
    
    public void Stop()
    {
        StopCoroutine( "Toggle" );
    }
    
    IEnumerator Toggle()
    {
        while ( true )
        {
            // This check runs before the move, so deactivation happens on the frame after arrival;
            // deactivating the object also ends this coroutine.
            DisableHide();
            transform.position = Vector3.Lerp( transform.position, m_vNewPosition, m_fSpeed * Time.deltaTime );
            yield return null;
        }
    }

    void ToShow()
    {
        m_vNewPosition = m_vPosFinal;
        m_bHide = false;
        
        // The object is activated before the restart because a coroutine cannot be started on an
        // inactive object.
        gameObject.SetActive( true );
        StopCoroutine( "Toggle" );
        StartCoroutine( "Toggle" );
    }

    void ToHide()
    {
        m_vNewPosition = m_vInitPosition;
        m_bHide = true;

        StopCoroutine( "Toggle" );
        StartCoroutine( "Toggle" );
    }
    
    bool IsMoveFinished()
    {
        float fDistance = Vector3.Distance( transform.position, m_vNewPosition );
        return ( fDistance < m_fDetectionDistanceFinished );
    }

    void DisableHide()
    {
        // All three conditions must hold, so a shown menu or one still sliding out stays active.
        if ( m_bDisableInHide && m_bHide && IsMoveFinished() )
            gameObject.SetActive( false );
    }
}
