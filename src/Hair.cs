/*
 * Defines a hair entry (price, style number, base color, premium flag) and HairShort, a small sort
 * key. HairShort keeps only the price and premium flag, plus m_iIndex to point back at the source
 * entry.
 */
using System;
using UnityEngine;


public struct Hair {

	public int m_iPrice;
	public int m_iHair;
	public Color32 m_cColorBase;
	public bool m_bIsPremium;

	public Hair(int _iPrice, int _iHair, Color32 _cColorBase, bool _bIsPremium = false){

		m_iPrice = _iPrice;
		m_iHair = _iHair;
		m_cColorBase = _cColorBase;
		m_bIsPremium = _bIsPremium;
	}
}


	public struct HairShort : IComparable<HairShort> {
		
		public int m_iPrice;
		public bool m_bIsPremium;
		public int m_iIndex;

		
		public HairShort(int _iPrice,  bool _bIsPremium, int _iIndex){
			
			m_iPrice = _iPrice;
			m_bIsPremium = _bIsPremium;
			m_iIndex = _iIndex;
		}
		
		/// <summary>
		/// Premium entries sort before non-premium ones, then by ascending price. For example, a
		/// premium entry at -1 comes before a plain one at 150. Two plain entries at 200 return 0,
		/// because m_iIndex breaks no ties.
		/// </summary>
		public int CompareTo(HairShort other){
			
			if (m_bIsPremium != other.m_bIsPremium) {
				if (m_bIsPremium == true)
					return -1;
				else
					return 1;
			}
			
			if (m_iPrice == other.m_iPrice) {
				return 0;
			} else if (m_iPrice < other.m_iPrice) {
				return -1;
			} else {
				return 1;
			}
		}
		
		
		
	}
