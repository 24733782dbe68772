/*
 * Spins the object continuously about its local axes, with one coroutine per axis that runs while
 * that axis's flag is set. Play sets the flags and starts every axis whose Rotation component is
 * non-zero. Stop clears the flags, so each loop ends at its next check.
 */
using UnityEngine;
using System.Collections;

public class CBRotate: MonoBehaviour
{
    /// <summary>
    /// One loop flag per axis; clearing a flag ends that axis's coroutine after its current frame.
    /// </summary>
    private bool m_bPlayingX;
    private bool m_bPlayingY;
    private bool m_bPlayingZ;
    
    [SerializeField]
    private bool m_bAutoPlay = true;
    
    [SerializeField] 
    private Vector3 m_vRotation = new Vector3( 10 , 10 , 10 );
    [SerializeField]
    private Vector3 m_vSpeed = new Vector3( 10 , 10 , 10 );
    
    
    public bool AutoPlay
    {
        get { return m_bAutoPlay; }
        set { m_bAutoPlay = value; }
    }
    
    public Vector3 Rotation
    {
        get { return m_vRotation; }
        set { m_vRotation = value; }
    }
    
    public Vector3 Speed
    {
        get { return m_vSpeed; }
        set { m_vSpeed = value; }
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

        m_bPlayingX = true;
        m_bPlayingY = true;
        m_bPlayingZ = true;
        
        RotateX();
        RotateY();
        RotateZ();
    }
    
    public void Stop()
    {
        m_bPlayingX = false;
        m_bPlayingY = false;
        m_bPlayingZ = false;

        StopCoroutine( "RoteToX" );
        StopCoroutine( "RoteToY" );
        StopCoroutine( "RoteToZ" );
    }
    
    public void RotateX()
    {
        // A zero component starts no coroutine for that axis, leaving it still.
        if ( m_vRotation.x == 0 )
            return;

        m_bPlayingX = true;
        
        // Stopping before starting keeps a repeated call from running two loops on the same axis.
        StopCoroutine( "RotateToX" );
        StartCoroutine( "RotateToX" );
    }
    
    public void RotateY()
    {
        if ( m_vRotation.y == 0 )
            return;

        m_bPlayingY = true;
        
        StopCoroutine( "RotateToY" );
        StartCoroutine( "RotateToY" );
    }
    
    public void RotateZ()
    {
        if ( m_vRotation.z == 0 )
            return;

        m_bPlayingZ = true;
        
        StopCoroutine( "RotateToZ" );
        StartCoroutine( "RotateToZ" );
    }
    
    IEnumerator RotateToX()
    {
        while ( m_bPlayingX )
        {
            // The degrees turned this frame are Rotation * Speed * deltaTime * SLOW_MOTION, so the
            // two vectors multiply: Rotation 10 and Speed 10 give 100 degrees per second before
            // the SLOW_MOTION factor, in the object's local space.
            transform.Rotate( ( m_vRotation.x ) * Time.deltaTime * DataCache.SLOW_MOTION * m_vSpeed.x, 0, 0 );
            yield return null;
        }
    }
    
    IEnumerator RotateToY()
    {
        while ( m_bPlayingY )
        {
            transform.Rotate( 0, ( m_vRotation.y ) * Time.deltaTime * DataCache.SLOW_MOTION * m_vSpeed.y, 0 );
            yield return null;
        }
    }
    
    IEnumerator RotateToZ()
    {
        while ( m_bPlayingZ )
        {
            transform.Rotate( 0, 0, ( m_vRotation.z ) * Time.deltaTime * DataCache.SLOW_MOTION * m_vSpeed.z );
            yield return null;
        }
    }
}
