using System;
using UnityEngine;


/// <summary>
/// This is one shop entry. m_iFacialHair selects the style (an index into FACIALHAIR_NAME), and
/// m_cColorBase tints it.
/// </summary>
public struct FacialHair {

	public int m_iPrice;
	public int m_iFacialHair;
	public Color32 m_cColorBase;
	public bool m_bIsPremium;

	public FacialHair(int _iPrice, int _iFacialHair, Color32 _cColorBase, bool _bIsPremium = false){

		m_iPrice = _iPrice;
		m_iFacialHair = _iFacialHair;
		m_cColorBase = _cColorBase;
		m_bIsPremium = _bIsPremium;
	}
}


	/// <summary>
	/// This is a sort key that stands for one FacialHair entry. m_iIndex points back into
	/// DEFS_FACIALHAIRS.FacialHairs.
	/// </summary>
	public struct FacialHairShort : IComparable<FacialHairShort> {

		public int m_iPrice;
		public bool m_bIsPremium;
		public int m_iIndex;


		public FacialHairShort(int _iPrice,  bool _bIsPremium, int _iIndex){

			m_iPrice = _iPrice;
			m_bIsPremium = _bIsPremium;
			m_iIndex = _iIndex;
		}

	/// <summary>
	/// Premium items sort before non-premium ones. Within each group, items sort by ascending
	/// price.
	/// </summary>
	public int CompareTo(FacialHairShort other){

		// When only one side is premium, that side comes first whatever the prices.
		if (m_bIsPremium != other.m_bIsPremium) {
			if (m_bIsPremium == true)
				return -1;
			else
				return 1;
		}

		// Equal prices compare as 0. Array.Sort is not stable, so items with the same price can
		// end up in any order relative to their catalogue index.
		if (m_iPrice == other.m_iPrice) {
			return 0;
		} else if (m_iPrice < other.m_iPrice) {
			return -1;
		} else {
			return 1;
		}
	}



}


/// <summary>
/// Sort must run before FacialHairsShort is read. Until then every slot is a default value: price
/// 0, not premium, index 0.
/// </summary>
public static class DEFS_FACIALHAIRS {
	
	/// <summary>
	/// This is style 0 (none) in white, free and not premium.
	/// </summary>
	public static FacialHair DefaultFacialHair  =  	new FacialHair(0, 0, new Color32(255,255,255,255), false);
	
	
	#region FACIALHAIRS
	
	/// <summary>
	/// The size 84 must equal FacialHairs.Length: 1 bonus entry, plus 5 of style A, plus 13 styles
	/// × 6 colours = 84. If the catalogue grows, Sort throws IndexOutOfRangeException. If it
	/// shrinks, the leftover default slots are sorted in as free entries pointing at index 0.
	/// </summary>
	public static FacialHairShort[] FacialHairsShort = new FacialHairShort[84];

	/// <summary>
	/// A position in this array is the index stored in FacialHairShort.m_iIndex, so reordering
	/// entries changes what those indices refer to.
	/// </summary>
	public static FacialHair[] FacialHairs = { 

		//BONUS
		new FacialHair( -1, 0, new Color32(255,255,255,255), true),
	
		//FACIALHAIRA
		new FacialHair(150, 1,new Color32(100,40,0,255), false), //PRICE 150 COINS
		new FacialHair(150, 1,new Color32(255,255,0,255), false), //PRICE 150 COINS
		new FacialHair(150, 1,new Color32(210,0,0,255), false), //PRICE 150 COINS
		new FacialHair(150, 1,new Color32(175,175,175,255), false), //PRICE 150 COINS
		new FacialHair(150, 1,new Color32(255,140,0,255), false), //PRICE 150 COINS
		//FACIALHAIRB
		new FacialHair(200, 2,new Color32(10,10,10,255), false), //PRICE 200 COINS
		new FacialHair(200, 2,new Color32(100,40,0,255), false), //PRICE 200 COINS
		new FacialHair(200, 2,new Color32(255,255,0,255), false), //PRICE 200 COINS
		new FacialHair(200, 2,new Color32(210,0,0,255), false), //PRICE 200 COINS
		new FacialHair(200, 2,new Color32(175,175,175,255), false), //PRICE 200 COINS
		new FacialHair(200, 2,new Color32(255,140,0,255), false), //PRICE 200 COINS
		//FACIALHAIRC
		new FacialHair(250, 3,new Color32(10,10,10,255), false), //PRICE 250 COINS
		new FacialHair(250, 3,new Color32(100,40,0,255), false), //PRICE 250 COINS
		new FacialHair(250, 3,new Color32(255,255,0,255), false), //PRICE 250 COINS
		new FacialHair(250, 3,new Color32(210,0,0,255), false), //PRICE 250 COINS
		new FacialHair(250, 3,new Color32(175,175,175,255), false), //PRICE 250 COINS
		new FacialHair(250, 3,new Color32(255,140,0,255), false), //PRICE 250 COINS
		//FACIALHAIRD
		new FacialHair(300, 4,new Color32(10,10,10,255), false), //PRICE 300 COINS
		new FacialHair(300, 4,new Color32(100,40,0,255), false), //PRICE 300 COINS
		new FacialHair(300, 4,new Color32(255,255,0,255), false), //PRICE 300 COINS
		new FacialHair(300, 4,new Color32(210,0,0,255), false), //PRICE 300 COINS
		new FacialHair(300, 4,new Color32(175,175,175,255), false), //PRICE 300 COINS
		new FacialHair(300, 4,new Color32(255,140,0,255), false), //PRICE 300 COINS
		//FACIALHAIRE
		new FacialHair(350, 5,new Color32(10,10,10,255), false), //PRICE 350 COINS
		new FacialHair(350, 5,new Color32(100,40,0,255), false), //PRICE 350 COINS
		new FacialHair(350, 5,new Color32(255,255,0,255), false), //PRICE 350 COINS
		new FacialHair(350, 5,new Color32(210,0,0,255), false), //PRICE 350 COINS
		new FacialHair(350, 5,new Color32(175,175,175,255), false), //PRICE 350 COINS
		new FacialHair(350, 5,new Color32(255,140,0,255), false), //PRICE 350 COINS
		//FACIALHAIRF
		new FacialHair(400, 6,new Color32(10,10,10,255), false), //PRICE 400 COINS
		new FacialHair(400, 6,new Color32(100,40,0,255), false), //PRICE 400 COINS
		new FacialHair(400, 6,new Color32(255,255,0,255), false), //PRICE 400 COINS
		new FacialHair(400, 6,new Color32(210,0,0,255), false), //PRICE 400 COINS
		new FacialHair(400, 6,new Color32(175,175,175,255), false), //PRICE 400 COINS
		new FacialHair(400, 6,new Color32(255,140,0,255), false), //PRICE 400 COINS
		//FACIALHAIRG
		new FacialHair(450, 7,new Color32(10,10,10,255), false), //PRICE 450 COINS
		new FacialHair(450, 7,new Color32(100,40,0,255), false), //PRICE 450 COINS
		new FacialHair(450, 7,new Color32(255,255,0,255), false), //PRICE 450 COINS
		new FacialHair(450, 7,new Color32(210,0,0,255), false), //PRICE 450 COINS
		new FacialHair(450, 7,new Color32(175,175,175,255), false), //PRICE 450 COINS
		new FacialHair(450, 7,new Color32(255,140,0,255), false), //PRICE 450 COINS
		//FACIALHAIRH
		new FacialHair(500, 8,new Color32(10,10,10,255), false), //PRICE 500 COINS
		new FacialHair(500, 8,new Color32(100,40,0,255), false), //PRICE 500 COINS
		new FacialHair(500, 8,new Color32(255,255,0,255), false), //PRICE 500 COINS
		new FacialHair(500, 8,new Color32(210,0,0,255), false), //PRICE 500 COINS
		new FacialHair(500, 8,new Color32(175,175,175,255), false), //PRICE 500 COINS
		new FacialHair(500, 8,new Color32(255,140,0,255), false), //PRICE 500 COINS
		//FACIALHAIRI
		new FacialHair(550, 9,new Color32(10,10,10,255), false), //PRICE 550 COINS
		new FacialHair(550, 9,new Color32(100,40,0,255), false), //PRICE 550 COINS
		new FacialHair(550, 9,new Color32(255,255,0,255), false), //PRICE 550 COINS
		new FacialHair(550, 9,new Color32(210,0,0,255), false), //PRICE 550 COINS
		new FacialHair(550, 9,new Color32(175,175,175,255), false), //PRICE 550 COINS
		new FacialHair(550, 9,new Color32(255,140,0,255), false), //PRICE 550 COINS
		//FACIALHAIRJ
		new FacialHair(600, 10,new Color32(10,10,10,255), false), //PRICE 600 COINS
		new FacialHair(600, 10,new Color32(100,40,0,255), false), //PRICE 600 COINS
		new FacialHair(600, 10,new Color32(255,255,0,255), false), //PRICE 600 COINS
		new FacialHair(600, 10,new Color32(210,0,0,255), false), //PRICE 600 COINS
		new FacialHair(600, 10,new Color32(175,175,175,255), false), //PRICE 600 COINS
		new FacialHair(600, 10,new Color32(255,140,0,255), false), //PRICE 600 COINS
		//FACIALHAIRK
		new FacialHair(650, 11,new Color32(10,10,10,255), false), //PRICE 650 COINS
		new FacialHair(650, 11,new Color32(100,40,0,255), false), //PRICE 650 COINS
		new FacialHair(650, 11,new Color32(255,255,0,255), false), //PRICE 650 COINS
		new FacialHair(650, 11,new Color32(210,0,0,255), false), //PRICE 650 COINS
		new FacialHair(650, 11,new Color32(175,175,175,255), false), //PRICE 650 COINS
		new FacialHair(650, 11,new Color32(255,140,0,255), false), //PRICE 650 COINS
		//FACIALHAIRL
		new FacialHair(700, 12,new Color32(10,10,10,255), false), //PRICE 700 COINS
		new FacialHair(700, 12,new Color32(100,40,0,255), false), //PRICE 700 COINS
		new FacialHair(700, 12,new Color32(255,255,0,255), false), //PRICE 700 COINS
		new FacialHair(700, 12,new Color32(210,0,0,255), false), //PRICE 700 COINS
		new FacialHair(700, 12,new Color32(175,175,175,255), false), //PRICE 700 COINS
		new FacialHair(700, 12,new Color32(255,140,0,255), false), //PRICE 700 COINS
		//FACIALHAIRM
		new FacialHair(750, 13,new Color32(10,10,10,255), false), //PRICE 750 COINS
		new FacialHair(750, 13,new Color32(100,40,0,255), false), //PRICE 750 COINS
		new FacialHair(750, 13,new Color32(255,255,0,255), false), //PRICE 750 COINS
		new FacialHair(750, 13,new Color32(210,0,0,255), false), //PRICE 750 COINS
		new FacialHair(750, 13,new Color32(175,175,175,255), false), //PRICE 750 COINS
		new FacialHair(750, 13,new Color32(255,140,0,255), false), //PRICE 750 COINS
		//FACIALHAIRN
		new FacialHair(800, 14,new Color32(10,10,10,255), false), //PRICE 800 COINS
		new FacialHair(800, 14,new Color32(100,40,0,255), false), //PRICE 800 COINS
		new FacialHair(800, 14,new Color32(255,255,0,255), false), //PRICE 800 COINS
		new FacialHair(800, 14,new Color32(210,0,0,255), false), //PRICE 800 COINS
		new FacialHair(800, 14,new Color32(175,175,175,255), false), //PRICE 800 COINS
		new FacialHair(800, 14,new Color32(255,140,0,255), false), //PRICE 800 COINS
	};

	/// <summary>
	/// This rebuilds FacialHairsShort from FacialHairs and orders it premium first, then by price.
	/// With the current data the result starts with the bonus entry at index 0, followed by the
	/// 150-coin entries.
	/// </summary>
	public static void Sort (){

		// i must also stay within FacialHairsShort, which has a fixed length of 84 and does not
		// follow FacialHairs.
		for (int i = 0, totalHairs = FacialHairs.Length; i < totalHairs; i++){

			FacialHair tmp = FacialHairs[i];
			FacialHairsShort[i] = new FacialHairShort(tmp.m_iPrice, tmp.m_bIsPremium, i);
		}

		// The default comparer uses IComparable<FacialHairShort>.CompareTo. Running Sort again
		// gives the same grouping, but entries with the same price may come out in a different
		// order.
		Array.Sort (FacialHairsShort);
	}

	
	#endregion 
	
}
