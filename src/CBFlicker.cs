/*
 * Blinks the renderers of this object, or of it and all its descendants, by toggling them every
 * RepeatFrequency seconds in a coroutine. Play rebuilds the descendant list and restarts the
 * blinking. After RepeatTimes show phases, Stop sets the final visibility, fires ActionFinised and
 * may deactivate the object; a RepeatTimes of zero blinks until stopped.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;

public class CBFlicker : MonoBehaviour
{
	[SerializeField]
	private bool m_bAutoPlay = true;
	[SerializeField]
	private bool m_bFlickChildren = true;
	[SerializeField]
	private float m_fRepeatFrequency = 0.25f;
	[SerializeField]
	private int m_iRepeatTimes = 0;
	[SerializeField]
	private bool m_bFinishVisible = true;
	[SerializeField]
	private bool m_bAutoDisableObject = true;
	
	private bool m_bIsRendering = false;
	
	private List<Transform> m_oChildList = null;
	private int m_iChildListCount;
	
	private int m_iCurrentRepeatTimes = 0;

	public Action ActionFinised;
	
	public bool AutoPlay
	{
		get { return m_bAutoPlay; }
		set { m_bAutoPlay = value; }
	}
	
	public bool FlickChildren
	{
		get { return m_bFlickChildren; }
		set { m_bFlickChildren = value; }
	}
	
	public float RepeatFrequency
	{
		get { return m_fRepeatFrequency; }
		set { m_fRepeatFrequency = value; }
	}
	
	public int RepeatTimes
	{
		get { return m_iRepeatTimes; }
		set { m_iRepeatTimes = value; }
	}
	
	public bool FinishVisible
	{
		get { return m_bFinishVisible; }
		set { m_bFinishVisible = value; }
	}
	
	public bool AutoDisableObject
	{
		get { return m_bAutoDisableObject; }
		set { m_bAutoDisableObject = value; }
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

		transform.gameObject.SetActive( true );
		// The coroutine's first step runs at once: with the flag set it only hides, counting no
		// cycle before the count is reset below, where the renderers are shown again.
		m_bIsRendering = true;
		StopCoroutine( "Flicker" );
		StartCoroutine( "Flicker" );

		if ( m_bFlickChildren )
		{
			m_oChildList = new List<Transform>();
			FillChildList( transform );
			m_iChildListCount = m_oChildList.Count;
		}
		
		m_iCurrentRepeatTimes = 0;
		m_bIsRendering = true;
		ToggleRender( true );
	}
	
	/// <summary>
	/// Depth-first: each object is added after its descendants, and the root itself is included.
	/// </summary>
	private void FillChildList( Transform _oObject )
	{
		foreach( Transform oChild in _oObject )
		{
			FillChildList( oChild );
		}
		
		m_oChildList.Add( _oObject );
	}
	

	public void Stop( bool _bVisible = true )
	{
		StopCoroutine( "Flicker" );
		ToggleRender( _bVisible );

		if ( ActionFinised != null )
		    ActionFinised();

		if ( m_bAutoDisableObject )
			transform.gameObject.SetActive(false);
	}
	
	IEnumerator Flicker()
	{
		while ( true )
		{
			if ( !m_bIsRendering )
			{
				ToggleRender( true );
				m_bIsRendering = true;

				// A cycle counts only when the renderers come back on. With RepeatTimes 3 and
				// frequency 0.25, the renderers turn off 0.25, 0.75 and 1.25 s after Play and on
				// at 0.5, 1.0 and 1.5 s, where the third count stops the blinking.
				if ( m_iRepeatTimes > 0 && ++m_iCurrentRepeatTimes >= m_iRepeatTimes )
				{
					Stop( m_bFinishVisible );
					yield break;
				}
			}
			else
			{
				ToggleRender( false );
				m_bIsRendering = false;
			}

			yield return new WaitForSeconds( m_fRepeatFrequency );
		}
	}
	
	private void ToggleRender( bool _bEnable )
	{
		if ( m_bFlickChildren )
		{
			for( int i = 0; i < m_iChildListCount; i++ )
			{
				// Objects without a renderer are skipped, and only the count cached in Play is
				// iterated.
				if ( m_oChildList[ i ].gameObject.renderer )
				{
					m_oChildList[ i ].gameObject.renderer.enabled = _bEnable;
				}
			}
		}
		else if ( renderer )
		{
			renderer.enabled = _bEnable;
		}
	}
}
