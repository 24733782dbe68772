/*
 * Defines shop data for skins and team kits, plus small sort keys for each. DEFS_SKINS.Sort copies
 * each skin's price, premium flag and position into SkinsShort and sorts that array instead of
 * Skins. Skins therefore keeps its fixed order, and m_iIndex leads from a sorted slot back to the
 * full entry. TeamsShort uses the same premium-then-price order, but moves teams whose country
 * matches the selected language ahead of other teams.
 */
using UnityEngine;
using System;

public struct Skin {
	public int		m_iPrice;
	public Color32	m_cColorBase;
	public Color32	m_cColorNose;
	public bool		m_bIsPremium;
	
	public Skin(int _iPrice, Color32 _cColorBase, Color32 _cColorNose, bool _bIsPremium = false) {
		m_iPrice		= _iPrice;
		m_cColorBase	= _cColorBase;
		m_cColorNose	= _cColorNose;
		m_bIsPremium	= _bIsPremium;
	}
}

/// <summary>
/// A compact sort key for one skin; m_iIndex is its position in DEFS_SKINS.Skins.
/// </summary>
public struct SkinShort : IComparable<SkinShort> {
	public int			m_iPrice;
	public bool			m_bIsPremium;
	public int			m_iIndex;
	
	public SkinShort(int _iPrice, bool _bIsPremium, int _iIndex) {
		m_iPrice		= _iPrice;
		m_bIsPremium	= _bIsPremium;
		m_iIndex		= _iIndex;
	}
	
	/// <summary>
	/// Premium sorts ahead of non-premium, then lower price comes first: the premium entry priced
	/// -1 precedes every 2000 entry. Equal prices return 0, and Array.Sort is not stable, so skins
	/// with the same price may come out in any order.
	/// </summary>
	public int CompareTo(SkinShort other) {
		if(m_bIsPremium != other.m_bIsPremium) {
			if(m_bIsPremium)
				return -1;
			else
				return 1;
		} else {
			if(m_iPrice == other.m_iPrice)
				return 0;				//	If price are the same, ambiguous, return zero.
			else if(m_iPrice < other.m_iPrice)
				return -1;
			else
				return 1;
		}
	}
}

public static class DEFS_SKINS {
	/// <summary>
	/// Same colours as Skins[0], but priced 0 and not premium.
	/// </summary>
	public static Skin		DefaultSkin 	= new Skin(0, new Color32(184, 136, 113, 255), new Color32(158, 103, 076, 255), false);
	/// <summary>
	/// Fixed at six slots to match Skins. Sort writes one slot per skin, so Skins must not grow
	/// beyond this length without resizing this array.
	/// </summary>
	public static SkinShort[]SkinsShort		= new SkinShort[6];
	public static Skin[]	Skins			= new []{
		new Skin(-1, new Color32(184, 136, 113, 255), new Color32(158, 103, 076, 255), true),
		new Skin(2000, new Color32(230, 182, 159, 255), new Color32(234, 146, 119, 255)),
		new Skin(2000, new Color32(114, 084, 069, 255), new Color32(092, 059, 043, 255)),
		new Skin(2000, new Color32(068, 041, 028, 255), new Color32(092, 059, 043, 255)),
		new Skin(2000, new Color32(255, 214, 195, 255), new Color32(255, 190, 159, 255)),
		new Skin(2000, new Color32(255, 227, 176, 255), new Color32(255, 192, 124, 255))
	};
	
	/// <summary>
	/// Rewrites every slot before sorting, so repeated calls give the same result and stale entries
	/// never remain.
	/// </summary>
	public static void Sort() {
		for(int i = 0, iCount = Skins.Length; i < iCount; ++i) {
			SkinShort		oSkin			= new SkinShort(Skins[i].m_iPrice, Skins[i].m_bIsPremium, i);
			SkinsShort[i]	= oSkin;
		}
		
		Array.Sort<SkinShort>(SkinsShort);
	}
}

public struct Team {
	public int								m_iPrice;
	public string							m_strName;
	public Color32							m_cColorBase;
	public int								m_iDecoration01;
	public Color32							m_cColor01;
	public int								m_iDecoration02;
	public Color32							m_cColor02;
	public int								m_iDecoration03;
	public Color32							m_cColor03;
	public Color32							m_cColorShort;
	public Color32							m_cColorSocks;
	public bool								m_bIsPremium;
	public DEFS.LANGUAGES_AVAILABLE			m_eCountry;
	
	public Team(int _iPrice, string _strName, Color32 _cColorBase, int _iDecoration01, Color32 _cColor01, int _iDecoration02, Color32 _cColor02, int _iDecoration03, Color32 _cColor03, Color32 _cColorShort, Color32 _cColorSocks, DEFS.LANGUAGES_AVAILABLE _eCountry, bool _bIsPremium = false) {
		m_iPrice		= _iPrice;
		m_strName 		= _strName;
		m_cColorBase	= _cColorBase;
		m_iDecoration01	= _iDecoration01;
		m_cColor01		= _cColor01;
		m_iDecoration02	= _iDecoration02;
		m_cColor02		= _cColor02;
		m_iDecoration03	= _iDecoration03;
		m_cColor03		= _cColor03;
		m_cColorShort	= _cColorShort;
		m_cColorSocks	= _cColorSocks;
		m_bIsPremium	= _bIsPremium;
		m_eCountry		= _eCountry;
	}
}

/// <summary>
/// A compact sort key for one team; m_iIndex is the team's position in whatever Team array the
/// caller built it from.
/// </summary>
public struct TeamsShort : IComparable<TeamsShort> {
	public int								m_iPrice;
	public int								m_iIndex;
	public bool								m_bIsPremium;
	public DEFS.LANGUAGES_AVAILABLE			m_eCountry;
	
	public TeamsShort(int _iPrice, DEFS.LANGUAGES_AVAILABLE _eCountry, bool _bIsPremium, int _iIndex) {
		m_iPrice		= _iPrice;
		m_bIsPremium	= _bIsPremium;
		m_eCountry		= _eCountry;
		m_iIndex		= _iIndex;
	}
	
	/// <summary>
	/// The order is premium first, then a country matching DataCache.m_eLanguageSelected, then
	/// lower price. It reads that static value at comparison time, so the same data can sort
	/// differently after the language changes.
	/// </summary>
	public int CompareTo(TeamsShort other) {
		if(m_bIsPremium != other.m_bIsPremium) {
			if(m_bIsPremium)
				return -1;
			else
				return 1;
		} else {
			// When the countries differ but neither matches the selected language, both checks
			// fail and the comparison falls through to price.
			if(m_eCountry != other.m_eCountry) {
				if(m_eCountry == DataCache.m_eLanguageSelected)
					return -1;
				else if(other.m_eCountry == DataCache.m_eLanguageSelected)
					return 1;
			}
			
			if(m_iPrice == other.m_iPrice)
				return 0;				//	If price are the same, ambiguous, return zero.
			else if(m_iPrice < other.m_iPrice)
				return -1;
			else
				return 1;
		}
	}
}
