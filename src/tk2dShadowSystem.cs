using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shadows on the floor under moving objects. Launch gives a target a slot (its own live one, else a free
/// one, else a new one); each frame a live shadow moves to its target's x at floor height plus offset. It is
/// hidden while its target is inactive (the Player launches its shadow once, then is switched off and on) and
/// freed once the target is destroyed. Kill(-1) does nothing; killing a free slot again is harmless.
/// </summary>
public class tk2dShadowSystem : MonoBehaviour
{
	public class Shadow
	{
		public Transform m_tTarget;
		public float m_fFloorY, m_fOffsetY, m_fScale;
		public bool m_bVisible;
		public Vector2 m_vPosition;
	}
	
	public List<Shadow> m_lShadows = new List<Shadow>();
	
	public int Launch(Transform _tTarget, float _fFloorY, float _fOffsetY, float _fScale)
	{
		int iSlot = m_lShadows.FindIndex(oShadow => oShadow.m_tTarget == _tTarget);
		if(iSlot < 0)
		{
			iSlot = m_lShadows.FindIndex(oShadow => oShadow.m_tTarget == null);
		}
		if(iSlot < 0)
		{
			iSlot = m_lShadows.Count;
			m_lShadows.Add(new Shadow());
		}
		Shadow oNew = m_lShadows[iSlot];
		oNew.m_tTarget = _tTarget;
		oNew.m_fFloorY = _fFloorY;
		oNew.m_fOffsetY = _fOffsetY;
		oNew.m_fScale = _fScale;
		oNew.m_vPosition = new Vector2(_tTarget.localPosition.x, _fFloorY + _fOffsetY);
		return iSlot;
	}
	
	public void Kill(int _iIndex)
	{
		if(_iIndex >= 0 && _iIndex < m_lShadows.Count)
		{
			m_lShadows[_iIndex].m_tTarget = null;
		}
	}
	
	public void UpdateAllShadows()
	{
		foreach(Shadow oShadow in m_lShadows)
		{
			// A destroyed target compares equal to null, so its slot is free for the next Launch.
			oShadow.m_bVisible = oShadow.m_tTarget != null && oShadow.m_tTarget.gameObject.activeInHierarchy;
			if(oShadow.m_bVisible)
			{
				oShadow.m_vPosition = new Vector2(oShadow.m_tTarget.localPosition.x, oShadow.m_fFloorY + oShadow.m_fOffsetY);
			}
		}
	}
}
