using UnityEngine;
using System;

public static class DEFS_HAIRS
{
	/// <summary>
	/// This is a separate instance from Hairs[0]. It differs in price (0 against -1) and in the
	/// premium flag (false against true), so comparing it with the list by reference or by value
	/// will not match that entry.
	/// </summary>
	public  static Hair DefaultHair = new Hair(0,0, new Color32(10,10,10,255),false); // default hair is Bold with black color
	/// <summary>
	/// Must hold exactly as many slots as Hairs has entries, because Sort writes one entry per
	/// hair by the same index and an unused slot would be sorted in as a second bald. Hairs has
	/// 120 entries: 1 lone entry, 5 colours of set 0, then 19 sets of 6 colours. Adding a hair
	/// without growing this array makes Sort throw IndexOutOfRangeException.
	/// </summary>
	public static HairShort[] HairsShort = new HairShort[120];
	/// <summary>
	/// Entries are laid out as one lone entry, then sets of six colours. Within a set the price and
	/// style number are shared, and each set costs 100 more than the one before it. For example,
	/// set 0 is style 1 at 200 and set 19 is style 20 at 2100. Moving or inserting entries changes
	/// the indices that HairsShort points back to.
	/// </summary>
	public static Hair[] Hairs= new Hair[]
	{
		// Hair without bald
		new Hair	(-1,0,	new Color32(10,10,10,255),true ), // black and bold is initial
		
		// set 0 color 1
		new Hair(200,1,	new Color32(100,40,0,255),false	),// Brown
		new Hair(200,1,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(200,1,	new Color32(210,0,0,255),	false ), // Red
		new Hair(200,1,	new Color32(175,175,175,255), false ), // Gray
		new Hair(200,1,	new Color32(255,140,0,255),	false ), //orange
		
		// set 1 color 2
		new Hair(300,2,	new Color32(10,10,10,255),false	),// Black
		new Hair(300,2,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(300,2,	new Color32(255,255,0,255),	false ), // Yellow
		new Hair(300,2,	new Color32(210,0,0,255),	false ), // Red
		new Hair(300,2,	new Color32(175,175,175,255), false ), // Gray
		new Hair(300,2,	new Color32(255,140,0,255),	false	),
		
		// set 2 color 3
		new Hair(400,3,	new Color32(10,10,10,255),false	), // Black
		new Hair(400,3,	new Color32(100,40,0,255),	false	),// Brown
		new Hair(400,3,	new Color32(255,255,0,255),	false	),// Yellow
		new Hair(400,3,	new Color32(210,0,0,255),	false ),  // Red
		new Hair(400,3,	new Color32(175,175,175,255), false ),// Gray
		new Hair(400,3,	new Color32(255,140,0,255),	false	),
		
		// set 3 color 4
		new Hair(500,4,	new Color32(10,10,10,255),false	),// Black
		new Hair(500,4,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(500,4,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(500,4,	new Color32(210,0,0,255),	false ), // Red
		new Hair(500,4,	new Color32(175,175,175,255), false ),// Gray
		new Hair(500,4,	new Color32(255,140,0,255),	false	),
		
		// set 4 color 5
		new Hair(600,5,	new Color32(10,10,10,255),false ), // Black
		new Hair(600,5,	new Color32(100,40,0,255),	false	),// Brown
		new Hair(600,5,	new Color32(255,255,0,255),	false ), // Yellow
		new Hair(600,5,	new Color32(210,0,0,255),	false ), // Red
		new Hair(600,5,	new Color32(175,175,175,255), false ),// Gray
		new Hair(600,5,	new Color32(255,140,0,255),	false	),
		
		// set 5 color 6
		new Hair(700,6,	new Color32(10,10,10,255),false ),  // Black
		new Hair(700,6,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(700,6,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(700,6,	new Color32(210,0,0,255),	false ), // Red
		new Hair(700,6,	new Color32(175,175,175,255), false ),// Gray
		new Hair(700,6,	new Color32(255,140,0,255),	false ),
		
		// set 6 color 7
		new Hair(800,7,	new Color32(10,10,10,255),false	), // Black
		new Hair(800,7,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(800,7,	new Color32(255,255,0,255),	false ), // Yellow
		new Hair(800,7,	new Color32(210,0,0,255),	false ), // Red
		new Hair(800,7,	new Color32(175,175,175,255), false ),// Gray
		new Hair(800,7,	new Color32(255,140,0,255),	false ),

		// set 7 color 8
		new Hair(900,8,	new Color32(10,10,10,255),false ), // Black
		new Hair(900,8,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(900,8,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(900,8,	new Color32(210,0,0,255),	false ), // Red
		new Hair(900,8,	new Color32(175,175,175,255), false ),// Gray
		new Hair(900,8,	new Color32(255,140,0,255),	false ),
		
		// set 8 color 9
		new Hair(1000,9,	new Color32(10,10,10,255),false ), // Black
		new Hair(1000,9,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1000,9,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1000,9,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1000,9,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1000,9,	new Color32(255,140,0,255),	false ),
		
		// set 9 color 10
		new Hair(1100,10,	new Color32(10,10,10,255),false ), // Black
		new Hair(1100,10,	new Color32(100,40,0,255),	false	),// Brown
		new Hair(1100,10,	new Color32(35,40,240,255),	false ), // Blue
		new Hair(1100,10,	new Color32(255,255,0,255),	false ), // Yellow
		new Hair(1100,10,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1100,10,	new Color32(255,140,0,255),	false ), 
		
		// set 10 color 11
		new Hair(1200,11,	new Color32(10,10,10,255),false ), // Black
		new Hair(1200,11,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1200,11,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1200,11,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1200,11,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1200,11,	new Color32(255,140,0,255),	false ),
		
		// set 11 color 12
		new Hair(1300,12,	new Color32(10,10,10,255),false ), // Black
		new Hair(1300,12,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1300,12,	new Color32(255,255,0,255),false ), // Yellow
		new Hair(1300,12,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1300,12,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1300,12,	new Color32(255,140,0,255),	false ),
		
		// set 12 color 13
		new Hair(1400,13,	new Color32(10,10,10,255),false ), // Black
		new Hair(1400,13,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1400,13,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1400,13,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1400,13,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1400,13,	new Color32(255,140,0,255),	false ),

		// set 13 color 14
		new Hair(1500,14,	new Color32(10,10,10,255),false), // Black
		new Hair(1500,14,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1500,14,	new Color32(255,255,0,255),	false	),// Yellow
		new Hair(1500,14,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1500,14,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1500,14,	new Color32(255,140,0,255),	false ),
					
		// set 14 color 15
		
		new Hair(1600,15,	new Color32(10,10,10,255),false	), // Black
		new Hair(1600,15,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1600,15,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1600,15,	new Color32(210,0,0,255),	false	), // Red
		new Hair(1600,15,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1600,15,	new Color32(255,140,0,255),	false ),
		
		// set 15 color 16
		new Hair(1700,16,	new Color32(10,10,10,255),false ), // Black
		new Hair(1700,16,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1700,16,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1700,16,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1700,16,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1700,16,	new Color32(255,140,0,255),	false ),
		
		// set 16 color 17
		new Hair(1800,17,	new Color32(10,10,10,255),false ), // Black
		new Hair(1800,17,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1800,17,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1800,17,	new Color32(210,0,0,255),	false ),  // Red
		new Hair(1800,17,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1800,17,	new Color32(255,140,0,255),	false ),
		
		// set 17 color 18
		new Hair(1900,18,	new Color32(10,10,10,255),false ), // Black
		new Hair(1900,18,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(1900,18,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(1900,18,	new Color32(210,0,0,255),	false ), // Red
		new Hair(1900,18,	new Color32(175,175,175,255), false ),// Gray
		new Hair(1900,18,	new Color32(255,140,0,255),	false ),
		
		// set 18 color 19
		new Hair(2000,19,	new Color32(10,10,10,255),false ), // Black
		new Hair(2000,19,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(2000,19,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(2000,19,	new Color32(210,0,0,255),	false ),  // Red
		new Hair(2000,19,	new Color32(175,175,175,255), false ),// Gray
		new Hair(2000,19,	new Color32(255,140,0,255),	false ),
		
		// set 19 color 20
		new Hair(2100,20,	new Color32(10,10,10,255),false ), // Black
		new Hair(2100,20,	new Color32(100,40,0,255),	false ),// Brown
		new Hair(2100,20,	new Color32(255,255,0,255),	false ),// Yellow
		new Hair(2100,20,	new Color32(210,0,0,255),	false ),   // Red
		new Hair(2100,20,	new Color32(175,175,175,255), false ),// Gray
		new Hair(2100,20,	new Color32(255,140,0,255),	false ),
		
	};
	
	/// <summary>
	/// Rebuilds the whole HairsShort index from Hairs and then sorts it. Each call overwrites every
	/// slot, so repeated calls are harmless. Call it again after Hairs changes, or the index goes
	/// stale.
	/// </summary>
	public static void Sort()
	{
		// n is read from Hairs, not from HairsShort. Hairs is therefore the list that decides how
		// many slots get filled.
		int n = Hairs.Length;
		for( int i= 0; i < n;i++)
		{
			Hair _hair = Hairs[i];
			// The third argument stores the position in Hairs, so after sorting each short entry
			// still leads back to its full Hair. Prices and premium flags are copied, so later
			// edits to a Hair are not seen until Sort runs again.
			HairShort _hs = new HairShort(_hair.m_iPrice,_hair.m_bIsPremium,i);
			HairsShort[i] = _hs;
		}
		// The order comes entirely from HairShort's own comparison. Array.Sort throws
		// InvalidOperationException if the elements cannot be compared. Entries that compare
		// equal, such as the six colours of one set that share a price, may end up in any order
		// relative to each other.
		System.Array.Sort(HairsShort);
	}
}
