/*
 * Gives its object a HighlightableObject in occluder mode. Occluse repeats this, adding the
 * component again if the reference is null.
 */
using UnityEngine;

public class OccluderObject : MonoBehaviour 
{
	protected HighlightableObject m_oHighlightableObject;

	void Awake()
	{
		m_oHighlightableObject = gameObject.AddComponent<HighlightableObject>();
	}
	void Start () 
	{
		m_oHighlightableObject.OccluderOn();
	}
	public void Occluse()
	{
		if(m_oHighlightableObject == null)
		{
			m_oHighlightableObject = gameObject.AddComponent<HighlightableObject>();
		}
		m_oHighlightableObject.OccluderOn();
	}
}
