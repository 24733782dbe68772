/*
 * Runs the stadium stands: it shows terrace slabs for the current level, seats a random lineup of
 * spectators row by row, and reveals them one at a time with a pop-in scale animation, swapping
 * each completed row for a whole-row group animation. ShowTerraces sets the terrace count.
 * ReorderTerraces then hides the old crowd, and 0.3 s later OrderTerraces draws name lists for
 * each visible row and builds the matching per-side lists of seat objects and names. Repeated
 * CallSpectator calls pace the reveals through SelectSpectator, SetUpShowSpectator,
 * ChooseSpectator and ShowSpectator, which take seats out of those shared lists and queue them in
 * m_loCurrentSpriteScale for the SpectatorScaleHit, SpectatorScaleLow, SpectatorScale chain. Rows
 * with no hidden seats left are queued for ChangeSpectatorsForGroup, and a side leaves
 * m_lsAllTerrace once it has none left; an available band use fills centre row 01 at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake copies the inspector references below into indexed arrays, and HideSpectators and
/// OrderTerraces dereference those arrays directly, so each public GameObject field must be
/// assigned in the scene before they run.
/// </summary>
public class TerracesManager : MonoBehaviour {
	//-- Public attributes ---------------------------------------------------
	public GameObject m_oStairsLeft;
	/// <summary>
	/// The stairs are shown once four terrace slabs exist, and ShowTerraces swaps their sprite as
	/// more slabs are added.
	/// </summary>
	public GameObject m_oStairsRight;

	/// <summary>
	/// Terrace slabs numbered 01 (the first row shown on each side) to 05. Awake stores them in
	/// m_oTerracesArray in reverse, 05 first, so a side's row 01 sits at the highest index of its
	/// block of five.
	/// </summary>
	public GameObject m_oLeftTerrace01;
	public GameObject m_oLeftTerrace02;
	public GameObject m_oLeftTerrace03;
	public GameObject m_oLeftTerrace04;
	public GameObject m_oLeftTerrace05;
	public GameObject m_oCenterTerrace01;
	public GameObject m_oCenterTerrace02;
	public GameObject m_oCenterTerrace03;
	public GameObject m_oCenterTerrace04;
	public GameObject m_oCenterTerrace05;
	public GameObject m_oRightTerrace01;
	public GameObject m_oRightTerrace02;
	public GameObject m_oRightTerrace03;
	public GameObject m_oRightTerrace04;
	public GameObject m_oRightTerrace05;

	/// <summary>
	/// ShowTerraces switches chairs on only from game level 6 upward, one row per level, and at
	/// level 10 it gives all fifteen chairs alternating sprites.
	/// </summary>
	public GameObject m_oLeftChair01;
	public GameObject m_oLeftChair02;
	public GameObject m_oLeftChair03;
	public GameObject m_oLeftChair04;
	public GameObject m_oLeftChair05;
	public GameObject m_oCenterChair01;
	public GameObject m_oCenterChair02;
	public GameObject m_oCenterChair03;
	public GameObject m_oCenterChair04;
	public GameObject m_oCenterChair05;
	public GameObject m_oRightChair01;
	public GameObject m_oRightChair02;
	public GameObject m_oRightChair03;
	public GameObject m_oRightChair04;
	public GameObject m_oRightChair05;

	/// <summary>
	/// Each group object holds the whole-row animation that replaces a row's single spectators once
	/// every seat in that row has been revealed; OrderTerraces chooses which clip it plays.
	/// </summary>
	public GameObject m_oLeftTerraceGroup01;
	public GameObject m_oLeftTerraceGroup02;
	public GameObject m_oLeftTerraceGroup03;
	public GameObject m_oLeftTerraceGroup04;
	public GameObject m_oLeftTerraceGroup05;
	public GameObject m_oCenterTerraceGroup01;
	public GameObject m_oCenterTerraceGroup02;
	public GameObject m_oCenterTerraceGroup03;
	public GameObject m_oCenterTerraceGroup04;
	public GameObject m_oCenterTerraceGroup05;
	public GameObject m_oRightTerraceGroup01;
	public GameObject m_oRightTerraceGroup02;
	public GameObject m_oRightTerraceGroup03;
	public GameObject m_oRightTerraceGroup04;
	public GameObject m_oRightTerraceGroup05;

	/// <summary>
	/// Left seats 01–04 form row 01, 05–09 row 02, 10–13 row 03, 14–18 row 04 and 19–22 row 05,
	/// giving the 4/5/4/5/4 seat counts that the randomly drawn name lists must match.
	/// </summary>
	public GameObject m_oLeftSpectator01;
	public GameObject m_oLeftSpectator02;
	public GameObject m_oLeftSpectator03;
	public GameObject m_oLeftSpectator04;
	public GameObject m_oLeftSpectator05;
	public GameObject m_oLeftSpectator06;
	public GameObject m_oLeftSpectator07;
	public GameObject m_oLeftSpectator08;
	public GameObject m_oLeftSpectator09;
	public GameObject m_oLeftSpectator10;
	public GameObject m_oLeftSpectator11;
	public GameObject m_oLeftSpectator12;
	public GameObject m_oLeftSpectator13;
	public GameObject m_oLeftSpectator14;
	public GameObject m_oLeftSpectator15;
	public GameObject m_oLeftSpectator16;
	public GameObject m_oLeftSpectator17;
	public GameObject m_oLeftSpectator18;
	public GameObject m_oLeftSpectator19;
	public GameObject m_oLeftSpectator20;
	public GameObject m_oLeftSpectator21;
	public GameObject m_oLeftSpectator22;
	/// <summary>
	/// Per-row lists of left seat objects still waiting to be revealed, sized by GetSizeTerraces.
	/// Index 0 is the highest active row and the last index is row 01, and entries are removed as
	/// seats are shown.
	/// </summary>
	private List<GameObject>[] m_llLeftSpectator;
	/// <summary>
	/// Names matched index by index to m_llLeftSpectator: row k here and seat list k must have the
	/// same length, because ChooseSpectator removes the same position from both.
	/// </summary>
	private List<List<string>> m_lsLeftSpectator;

	/// <summary>
	/// Centre seats 01–05 form row 01, 06–09 row 02, 10–14 row 03, 15–18 row 04 and 19–23 row 05,
	/// giving 5/4/5/4/5. Seats 01–05 are also the band seats held in m_oGameObjectBand.
	/// </summary>
	public GameObject m_oCenterSpectator01;
	public GameObject m_oCenterSpectator02;
	public GameObject m_oCenterSpectator03;
	public GameObject m_oCenterSpectator04;
	public GameObject m_oCenterSpectator05;
	public GameObject m_oCenterSpectator06;
	public GameObject m_oCenterSpectator07;
	public GameObject m_oCenterSpectator08;
	public GameObject m_oCenterSpectator09;
	public GameObject m_oCenterSpectator10;
	public GameObject m_oCenterSpectator11;
	public GameObject m_oCenterSpectator12;
	public GameObject m_oCenterSpectator13;
	public GameObject m_oCenterSpectator14;
	public GameObject m_oCenterSpectator15;
	public GameObject m_oCenterSpectator16;
	public GameObject m_oCenterSpectator17;
	public GameObject m_oCenterSpectator18;
	public GameObject m_oCenterSpectator19;
	public GameObject m_oCenterSpectator20;
	public GameObject m_oCenterSpectator21;
	public GameObject m_oCenterSpectator22;
	public GameObject m_oCenterSpectator23;
	/// <summary>
	/// Centre counterpart of m_llLeftSpectator. When a band use is active, row 01's list is created
	/// but left empty, so those five seats are never drawn one by one.
	/// </summary>
	private List<GameObject>[] m_llCenterSpectator;
	/// <summary>
	/// Centre names, with the same pairing rule as m_lsLeftSpectator. The row 01 entry is still
	/// added when a band plays, next to its empty seat list.
	/// </summary>
	private List<List<string>> m_lsCenterSpectator;

	/// <summary>
	/// Right seats use the same 4/5/4/5/4 row layout as the left side.
	/// </summary>
	public GameObject m_oRightSpectator01;
	public GameObject m_oRightSpectator02;
	public GameObject m_oRightSpectator03;
	public GameObject m_oRightSpectator04;
	public GameObject m_oRightSpectator05;
	public GameObject m_oRightSpectator06;
	public GameObject m_oRightSpectator07;
	public GameObject m_oRightSpectator08;
	public GameObject m_oRightSpectator09;
	public GameObject m_oRightSpectator10;
	public GameObject m_oRightSpectator11;
	public GameObject m_oRightSpectator12;
	public GameObject m_oRightSpectator13;
	public GameObject m_oRightSpectator14;
	public GameObject m_oRightSpectator15;
	public GameObject m_oRightSpectator16;
	public GameObject m_oRightSpectator17;
	public GameObject m_oRightSpectator18;
	public GameObject m_oRightSpectator19;
	public GameObject m_oRightSpectator20;
	public GameObject m_oRightSpectator21;
	public GameObject m_oRightSpectator22;
	/// <summary>
	/// Right counterpart of m_llLeftSpectator, filled by the RIGHT 2 block of OrderTerraces.
	/// </summary>
	private List<GameObject>[] m_llRigthSpectator;
	/// <summary>
	/// Right counterpart of m_lsLeftSpectator, filled by the RIGHT 1 block of OrderTerraces.
	/// </summary>
	private List<List<string>> m_lsRigthSpectator;
	//---


	//-- Private attributes --------------------------------------------------
	private int m_iLevelTerrace;
	/// <summary>
	/// m_iCurrentLevel is the game level, clamped to 0–10. m_iLevelTerrace is the number of terrace
	/// slabs derived from it through m_iLevel2LevelTerrace, 0 to 15, and OrderTerraces reads it, so
	/// ShowTerraces must run before a reorder.
	/// </summary>
	private int m_iCurrentLevel;
	/// <summary>
	/// Reveal pacing: CallSpectator counts calls in m_iCurrentCallForShowSpectator and reveals when
	/// the count reaches this threshold, then raises the threshold by one. From the reset values,
	/// reveals fall on calls 1, 3, 6, 10, 15 and so on.
	/// </summary>
	private int m_iStartNumberCallForShowSpectator = 1;
	private int m_iCurrentCallForShowSpectator;
	/// <summary>
	/// Index into m_sArrayBands, picked at random when a band use is spent; GetBand and
	/// GetGroupBand build their names from it.
	/// </summary>
	private int m_iBandColorCurrent;
	/// <summary>
	/// True while the current seating has a band; CallSpectator then reveals one extra spectator
	/// each time it triggers.
	/// </summary>
	private bool m_bCurrentActiveBand;

	/// <summary>
	/// Elapsed time of the current pop-in stage, shared by the three scale coroutines. Each stage
	/// resets it to zero when it starts, which works because only one stage runs at a time.
	/// </summary>
	private float m_fCurrentTime;
	/// <summary>
	/// Speed factors: elapsed time multiplied by these gives the lerp fraction, Hit for the rising
	/// stage and Low for both settling stages.
	/// </summary>
	private float m_fDurationTimeHit = 2f, m_fDurationTimeLow = 3.33f;
	/// <summary>
	/// Each of the three pop-in stages ends once its elapsed time reaches 0.2 seconds. For example,
	/// the rising stage's fraction is at most 0.2 × 2 = 0.4, where Lerp(0, 1.2, 0.4) gives a y
	/// scale of 0.48.
	/// </summary>
	private float m_fDurationTime = 0.2f;
	/// <summary>
	/// Peak and dip y scales: the settling stages lerp from 1.2 toward 0.7 and then from 0.7 toward
	/// 1.
	/// </summary>
	private float m_fScaleHit = 1.2f;
	private float m_fScaleLow = 0.7f;

	/// <summary>
	/// Counts every ShowSpectator call since the last reorder, band seats included. CallSpectator
	/// adds extra reveals once this passes 20, 30, 40, 50 and 60.
	/// </summary>
	private int m_iCurrentSpectatorsShow;
   /// <summary>
   /// Keeps a second pop-in chain from starting. ShowSpectator sets it when it starts
   /// SpectatorScaleHit, and SpectatorScale clears it once the queue is empty.
   /// </summary>
   private bool m_bAnimationIsPlaying;
   /// <summary>
   /// Remaining band uses. OrderTerraces spends one each time it seats at least one terrace while
   /// this is above zero.
   /// </summary>
   private int m_iCurrentUsesBand;
	private int m_iTotalUsesBand;

   /// <summary>
   /// Reveal count since the last ReorderTerraces, which resets it to 0.
   /// </summary>
   public int CurrentSpectatorsShow { get {return m_iCurrentSpectatorsShow;} }

   public int CurrentUsesBand { get {return m_iCurrentUsesBand;} set {m_iCurrentUsesBand = value;} }

   public int TotalUsesBand { get {return m_iTotalUsesBand;} }

	/// <summary>
	/// Refills the band uses to the total read from DEFS in Awake. The refill only shows on the
	/// next OrderTerraces.
	/// </summary>
	public void BuyBand()
	{
		m_iCurrentUsesBand = TotalUsesBand;
	}

	/// <summary>
	/// Only decides whether the next seating gets a band; the use is spent in OrderTerraces, not
	/// here.
	/// </summary>
	private bool EnableBand()
	{
		return CurrentUsesBand > 0;
	}

	/// <summary>
	/// Scale reused by all three pop-in stages; x and z stay 1 and only y is animated.
	/// </summary>
	private Vector3 m_vCurrentScale = new Vector3(1f, 0, 1f);
	/// <summary>
	/// FIFO queue of revealed spectators waiting to pop in. Element 0 is the one being animated,
	/// and only SpectatorScale removes it when it is done; ChangeSpectatorsForGroup waits until
	/// this queue is empty.
	/// </summary>
	private List<GameObject> m_loCurrentSpriteScale = new List<GameObject>();

	/// <summary>
	/// Scratch lists rebuilt on every ChooseRowTerrace call. They hold only the rows that still
	/// have seats, objects and names at matching indices, so the returned index addresses both.
	/// </summary>
	private List<List<GameObject>> m_llCurrentChooseRowTerrace = new List<List<GameObject>>();
	private List<List<string>> m_lsCurrentChooseRowTerrace = new List<List<string>>();

	/// <summary>
	/// Fixed-size arrays that HideSpectators walks to tween every seat out; their lengths match the
	/// 22, 23 and 22 public seat fields.
	/// </summary>
	private GameObject[] m_oAllLeftSpectators = new GameObject[22];
	private GameObject[] m_oAllCenterSpectators = new GameObject[23];
	private GameObject[] m_oAllRightSpectators = new GameObject[22];
	/// <summary>
	/// Assigned in the inspector, unlike the other arrays. InitializeSpectatorsUp shuffles these
	/// seven objects and the seven names in m_sAllUpSpectators separately, so any name can land on
	/// any object.
	/// </summary>
	public GameObject[] m_oAllUpSpectators = new GameObject[7];
	private string[] m_sAllUpSpectators = new string[7];

	/// <summary>
	/// Shuffled queues that the UP case of SelectSpectator consumes from index 0, one object and
	/// one name per reveal.
	/// </summary>
	private List<GameObject> m_oCurrentAllUpSpectators = new List<GameObject>();
	private List<string> m_sCurrentAllUpSpectators = new List<string>();

	/// <summary>
	/// Pool of sides that still have hidden seats. SelectSpectator picks from it uniformly and
	/// removes a side once its last seat is shown; while it is empty, CallSpectator does nothing.
	/// </summary>
	private List<eTerrace> m_lsAllTerrace = new List<eTerrace>();
	private enum eTerrace
	{
		LEFT,
		CENTER,
		RIGHT,
		UP
	};

	/// <summary>
	/// Maps a row's name list to its index in m_oTerracesArray and m_oTerracesGroupsArray.
	/// List&lt;string&gt; compares by reference, so a lookup only succeeds with the same list
	/// instance OrderTerraces stored in the per-side name lists, which is the one ChooseSpectator
	/// passes in after emptying it.
	/// </summary>
	private Dictionary<List<string>, int> m_dTerraceToPositio = new Dictionary<List<string>, int>();
	/// <summary>
	/// Index layout filled by Awake: 0–4 are left rows 05 to 01, 5–9 centre rows 05 to 01, and
	/// 10–14 right rows 05 to 01. For example, centre row 01 is index 9, which the band code uses
	/// directly.
	/// </summary>
	private GameObject[] m_oTerracesArray = new GameObject[15];
	private GameObject[] m_oTerracesGroupsArray = new GameObject[15];

	/// <summary>
	/// Parallel FIFO queues of rows whose seats are all revealed. The group at index 0 replaces the
	/// children of the terrace at index 0, so both lists are always added to and removed from
	/// together.
	/// </summary>
	private List<GameObject> m_loCurrentGroupsTerraces = new List<GameObject>();
	private List<GameObject> m_loCurrentTerraces = new List<GameObject>();
	/// <summary>
	/// The five centre row 01 seats, which show the band members when a band plays.
	/// </summary>
	private GameObject[] m_oGameObjectBand = new GameObject[5];

	/// <summary>
	/// Maps game level to terrace count. For example, level 3 gives 7 terraces, and levels 5 to 10
	/// each add one terrace up to 15.
	/// </summary>
	private int[] m_iLevel2LevelTerrace = new int[11];

	/// <summary>
	/// Colour suffixes; GetBand and GetGroupBand append one of them to build sprite and clip names.
	/// </summary>
	private string[] m_sArrayBands = {"Red", "Green", "Blue"};
	//---

	//-- Monobehaviour Functions ---------------------------------------------
	void Awake()
	{
		// Awake only caches references and constants and shows nothing, so ShowTerraces and then
		// ReorderTerraces must be called before any spectators appear.
		m_iTotalUsesBand = DEFS.STAFF_BAND_USES;
		//Levels of the spectator stands in the game
		m_iLevel2LevelTerrace[0] = 0;
		m_iLevel2LevelTerrace[1] = 3;
		m_iLevel2LevelTerrace[2] = 5;
		m_iLevel2LevelTerrace[3] = 7;
		m_iLevel2LevelTerrace[4] = 9;
		m_iLevel2LevelTerrace[5] = 10;
		m_iLevel2LevelTerrace[6] = 11;
		m_iLevel2LevelTerrace[7] = 12;
		m_iLevel2LevelTerrace[8] = 13;
		m_iLevel2LevelTerrace[9] = 14;
		m_iLevel2LevelTerrace[10] = 15;

		//Down Left Terrace
		m_oTerracesArray[0] = m_oLeftTerrace05;
		m_oTerracesArray[1] = m_oLeftTerrace04;
		m_oTerracesArray[2] = m_oLeftTerrace03;
		m_oTerracesArray[3] = m_oLeftTerrace02;
		m_oTerracesArray[4] = m_oLeftTerrace01;
		//Down Center Terrace
		m_oTerracesArray[5] = m_oCenterTerrace05;
		m_oTerracesArray[6] = m_oCenterTerrace04;
		m_oTerracesArray[7] = m_oCenterTerrace03;
		m_oTerracesArray[8] = m_oCenterTerrace02;
		m_oTerracesArray[9] = m_oCenterTerrace01;
		//Down Right Terrace
		m_oTerracesArray[10] = m_oRightTerrace05;
		m_oTerracesArray[11] = m_oRightTerrace04;
		m_oTerracesArray[12] = m_oRightTerrace03;
		m_oTerracesArray[13] = m_oRightTerrace02;
		m_oTerracesArray[14] = m_oRightTerrace01;

		//Down Left Group Terrace
		m_oTerracesGroupsArray[0] = m_oLeftTerraceGroup05;
		m_oTerracesGroupsArray[1] = m_oLeftTerraceGroup04;
		m_oTerracesGroupsArray[2] = m_oLeftTerraceGroup03;
		m_oTerracesGroupsArray[3] = m_oLeftTerraceGroup02;
		m_oTerracesGroupsArray[4] = m_oLeftTerraceGroup01;
		//Down Center Group Terrace
		m_oTerracesGroupsArray[5] = m_oCenterTerraceGroup05;
		m_oTerracesGroupsArray[6] = m_oCenterTerraceGroup04;
		m_oTerracesGroupsArray[7] = m_oCenterTerraceGroup03;
		m_oTerracesGroupsArray[8] = m_oCenterTerraceGroup02;
		m_oTerracesGroupsArray[9] = m_oCenterTerraceGroup01;
		//Down Right Group Terrace
		m_oTerracesGroupsArray[10] = m_oRightTerraceGroup05;
		m_oTerracesGroupsArray[11] = m_oRightTerraceGroup04;
		m_oTerracesGroupsArray[12] = m_oRightTerraceGroup03;
		m_oTerracesGroupsArray[13] = m_oRightTerraceGroup02;
		m_oTerracesGroupsArray[14] = m_oRightTerraceGroup01;

		//LeftSpectator
		m_oAllLeftSpectators[0] = m_oLeftSpectator01;
		m_oAllLeftSpectators[1] = m_oLeftSpectator02;
		m_oAllLeftSpectators[2] = m_oLeftSpectator03;
		m_oAllLeftSpectators[3] = m_oLeftSpectator04;
		m_oAllLeftSpectators[4] = m_oLeftSpectator05;
		m_oAllLeftSpectators[5] = m_oLeftSpectator06;
		m_oAllLeftSpectators[6] = m_oLeftSpectator07;
		m_oAllLeftSpectators[7] = m_oLeftSpectator08;
		m_oAllLeftSpectators[8] = m_oLeftSpectator09;
		m_oAllLeftSpectators[9] = m_oLeftSpectator10;
		m_oAllLeftSpectators[10] = m_oLeftSpectator11;
		m_oAllLeftSpectators[11] = m_oLeftSpectator12;
		m_oAllLeftSpectators[12] = m_oLeftSpectator13;
		m_oAllLeftSpectators[13] = m_oLeftSpectator14;
		m_oAllLeftSpectators[14] = m_oLeftSpectator15;
		m_oAllLeftSpectators[15] = m_oLeftSpectator16;
		m_oAllLeftSpectators[16] = m_oLeftSpectator17;
		m_oAllLeftSpectators[17] = m_oLeftSpectator18;
		m_oAllLeftSpectators[18] = m_oLeftSpectator19;
		m_oAllLeftSpectators[19] = m_oLeftSpectator20;
		m_oAllLeftSpectators[20] = m_oLeftSpectator21;
		m_oAllLeftSpectators[21] = m_oLeftSpectator22;

		//CenterSpectator
		m_oAllCenterSpectators[0] = m_oCenterSpectator01;
		m_oAllCenterSpectators[1] = m_oCenterSpectator02;
		m_oAllCenterSpectators[2] = m_oCenterSpectator03;
		m_oAllCenterSpectators[3] = m_oCenterSpectator04;
		m_oAllCenterSpectators[4] = m_oCenterSpectator05;
		m_oAllCenterSpectators[5] = m_oCenterSpectator06;
		m_oAllCenterSpectators[6] = m_oCenterSpectator07;
		m_oAllCenterSpectators[7] = m_oCenterSpectator08;
		m_oAllCenterSpectators[8] = m_oCenterSpectator09;
		m_oAllCenterSpectators[9] = m_oCenterSpectator10;
		m_oAllCenterSpectators[10] = m_oCenterSpectator11;
		m_oAllCenterSpectators[11] = m_oCenterSpectator12;
		m_oAllCenterSpectators[12] = m_oCenterSpectator13;
		m_oAllCenterSpectators[13] = m_oCenterSpectator14;
		m_oAllCenterSpectators[14] = m_oCenterSpectator15;
		m_oAllCenterSpectators[15] = m_oCenterSpectator16;
		m_oAllCenterSpectators[16] = m_oCenterSpectator17;
		m_oAllCenterSpectators[17] = m_oCenterSpectator18;
		m_oAllCenterSpectators[18] = m_oCenterSpectator19;
		m_oAllCenterSpectators[19] = m_oCenterSpectator20;
		m_oAllCenterSpectators[20] = m_oCenterSpectator21;
		m_oAllCenterSpectators[21] = m_oCenterSpectator22;
		m_oAllCenterSpectators[22] = m_oCenterSpectator23;

		//RightSpectator
		m_oAllRightSpectators[0] = m_oRightSpectator01;
		m_oAllRightSpectators[1] = m_oRightSpectator02;
		m_oAllRightSpectators[2] = m_oRightSpectator03;
		m_oAllRightSpectators[3] = m_oRightSpectator04;
		m_oAllRightSpectators[4] = m_oRightSpectator05;
		m_oAllRightSpectators[5] = m_oRightSpectator06;
		m_oAllRightSpectators[6] = m_oRightSpectator07;
		m_oAllRightSpectators[7] = m_oRightSpectator08;
		m_oAllRightSpectators[8] = m_oRightSpectator09;
		m_oAllRightSpectators[9] = m_oRightSpectator10;
		m_oAllRightSpectators[10] = m_oRightSpectator11;
		m_oAllRightSpectators[11] = m_oRightSpectator12;
		m_oAllRightSpectators[12] = m_oRightSpectator13;
		m_oAllRightSpectators[13] = m_oRightSpectator14;
		m_oAllRightSpectators[14] = m_oRightSpectator15;
		m_oAllRightSpectators[15] = m_oRightSpectator16;
		m_oAllRightSpectators[16] = m_oRightSpectator17;
		m_oAllRightSpectators[17] = m_oRightSpectator18;
		m_oAllRightSpectators[18] = m_oRightSpectator19;
		m_oAllRightSpectators[19] = m_oRightSpectator20;
		m_oAllRightSpectators[20] = m_oRightSpectator21;
		m_oAllRightSpectators[21] = m_oRightSpectator22;

		//UpSpectator
		m_sAllUpSpectators[0] = "SpectatorKidA01";
		m_sAllUpSpectators[1] = "SpectatorKidB01";
		m_sAllUpSpectators[2] = "SpectatorKidC01";
		m_sAllUpSpectators[3] = "SpectatorKidD01";
		m_sAllUpSpectators[4] = "SpectatorManA01";
		m_sAllUpSpectators[5] = "SpectatorManC01";
		m_sAllUpSpectators[6] = "SpectatorWomanA01";

		// Band
		m_oGameObjectBand[0] = m_oCenterSpectator01;
		m_oGameObjectBand[1] = m_oCenterSpectator02;
		m_oGameObjectBand[2] = m_oCenterSpectator03;
		m_oGameObjectBand[3] = m_oCenterSpectator04;
		m_oGameObjectBand[4] = m_oCenterSpectator05;
	}
	//---

	//-- Terraces Functions ---------------------------------------------
	public int GetLevel() {
		// Returns the clamped level last set through ShowTerraces or LevelUp.
		return m_iCurrentLevel;
	}

	/// <summary>
	/// The increment happens before the clamp, so calling this at level 10 leaves m_iCurrentLevel
	/// at 10. It does not reseat spectators; ReorderTerraces must be called for the new rows to be
	/// filled.
	/// </summary>
	public void LevelUp() {
		ShowTerraces(++m_iCurrentLevel);
	}

	//-- Show/Hide Terraces Functions ------------------------------------
	private void SetLevelTerraces(int iLevelTeraces)
	{
		// Only the upper bound is clamped, to 10, the last index of m_iLevel2LevelTerrace.
		m_iCurrentLevel = iLevelTeraces;
		if(m_iCurrentLevel >= m_iLevel2LevelTerrace.Length)
		{
			m_iCurrentLevel = m_iLevel2LevelTerrace.Length - 1;
		}
	}

	/// <summary>
	/// Slabs switch on in the order centre, left, right for row 01, then the same order for rows 02
	/// to 05, so slab k (counting from 1) is visible when the terrace count is at least k. For
	/// example, 7 terraces show all three row 01 slabs, all three row 02 slabs and centre row 03;
	/// slabs past the count are switched off.
	/// </summary>
	public void ShowTerraces(int iLevelTeraces)
	{
		SetLevelTerraces(iLevelTeraces);
		m_iLevelTerrace = m_iLevel2LevelTerrace[m_iCurrentLevel];

		//Base Terrace
		m_oCenterTerrace01.SetActive(  m_iLevelTerrace > 0  );
		m_oLeftTerrace01.SetActive(m_iLevelTerrace > 1);
      m_oRightTerrace01.SetActive(m_iLevelTerrace > 2);
      m_oCenterTerrace02.SetActive(m_iLevelTerrace > 3);
      m_oLeftTerrace02.SetActive(m_iLevelTerrace > 4);
      m_oRightTerrace02.SetActive(m_iLevelTerrace > 5);
      m_oCenterTerrace03.SetActive(m_iLevelTerrace > 6);
      m_oLeftTerrace03.SetActive(m_iLevelTerrace > 7);
      m_oRightTerrace03.SetActive(m_iLevelTerrace > 8);
      m_oCenterTerrace04.SetActive(m_iLevelTerrace > 9);
      m_oLeftTerrace04.SetActive(m_iLevelTerrace > 10);
      m_oRightTerrace04.SetActive(m_iLevelTerrace > 11);
      m_oCenterTerrace05.SetActive(m_iLevelTerrace > 12);
      m_oLeftTerrace05.SetActive(m_iLevelTerrace > 13);
      m_oRightTerrace05.SetActive(m_iLevelTerrace > 14);

		// The stairs appear from the fourth slab, centre row 02, onward.
		m_oStairsLeft.SetActive(m_iLevelTerrace > 3);
		m_oStairsRight.SetActive(m_iLevelTerrace > 3);

      // These checks run one after another with no else, so the highest matching threshold sets
      // the final sprite. For example, 10 terraces pass >5 and >9 and end on StairsA03, and 15
      // terraces end on StairsB.
      if (m_iLevelTerrace > 5)
      {
         m_oStairsLeft.GetComponent<tk2dSprite>().SetSprite("StairsA02");
         m_oStairsRight.GetComponent<tk2dSprite>().SetSprite("StairsA02");
      }

      if (m_iLevelTerrace > 9)
      {
         m_oStairsLeft.GetComponent<tk2dSprite>().SetSprite("StairsA03");
         m_oStairsRight.GetComponent<tk2dSprite>().SetSprite("StairsA03");
      }

      if (m_iLevelTerrace > 12)
      {
         m_oStairsLeft.GetComponent<tk2dSprite>().SetSprite("StairsA04");
         m_oStairsRight.GetComponent<tk2dSprite>().SetSprite("StairsA04");
      }

      if (m_iLevelTerrace > 14)
      {
         m_oStairsLeft.GetComponent<tk2dSprite>().SetSprite("StairsB");
         m_oStairsRight.GetComponent<tk2dSprite>().SetSprite("StairsB");
      }


		// These checks use the game level, not the terrace count. Level 6 upgrades the three row
		// 01 slabs and shows their chairs, each higher level up to 10 does the same for the next
		// row, and level 10 gives row 05 the top sprite.
		if(m_iCurrentLevel > 5)
		{
         m_oCenterTerrace01.GetComponent<tk2dSprite>().SetSprite("TerracesB");
         m_oLeftTerrace01.GetComponent<tk2dSprite>().SetSprite("TerracesB");
         m_oRightTerrace01.GetComponent<tk2dSprite>().SetSprite("TerracesB");
			m_oCenterChair01.SetActive(true);
			m_oLeftChair01.SetActive(true);
			m_oRightChair01.SetActive(true);
		}

		if(m_iCurrentLevel > 6) {
         m_oCenterTerrace02.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
         m_oLeftTerrace02.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
         m_oRightTerrace02.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
			m_oCenterChair02.SetActive(true);
			m_oLeftChair02.SetActive(true);
			m_oRightChair02.SetActive(true);
		}

		if(m_iCurrentLevel > 7) {
         m_oCenterTerrace03.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
         m_oLeftTerrace03.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
         m_oRightTerrace03.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
			m_oCenterChair03.SetActive(true);
			m_oLeftChair03.SetActive(true);
			m_oRightChair03.SetActive(true);
		}

		if(m_iCurrentLevel > 8) {
         m_oCenterTerrace04.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
         m_oLeftTerrace04.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
         m_oRightTerrace04.GetComponent<tk2dSprite>().SetSprite("TerracesBTall");
			m_oCenterChair04.SetActive(true);
			m_oLeftChair04.SetActive(true);
			m_oRightChair04.SetActive(true);
		}

		if(m_iCurrentLevel > 9) {
         m_oCenterTerrace05.GetComponent<tk2dSprite>().SetSprite("TerracesBTop");
         m_oLeftTerrace05.GetComponent<tk2dSprite>().SetSprite("TerracesBTop");
			m_oRightTerrace05.GetComponent<tk2dSprite>().SetSprite("TerracesBTop");
			m_oCenterChair05.SetActive(true);
			m_oLeftChair05.SetActive(true);
			m_oRightChair05.SetActive(true);
			// Assigns the two chair sprites alternately by row: centre rows 05, 03 and 01 get
			// ChairC5, while left and right rows 05, 03 and 01 get ChairC4.
			m_oCenterChair05.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oCenterChair04.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oCenterChair03.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oCenterChair02.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oCenterChair01.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oLeftChair05.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oLeftChair04.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oLeftChair03.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oLeftChair02.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oLeftChair01.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oRightChair05.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oRightChair04.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oRightChair03.GetComponent<tk2dSprite>().SetSprite("ChairC4");
			m_oRightChair02.GetComponent<tk2dSprite>().SetSprite("ChairC5");
			m_oRightChair01.GetComponent<tk2dSprite>().SetSprite("ChairC4");
		}
	}
	//---

	//-- Reorder Spectators Functions ------------------------------------
	public void ReorderTerraces()
	{
		// Stops each coroutine by the string name it was started with, resets pacing and animation
		// state, and drops the side pool and queued rows, so nothing from the previous seating
		// keeps running. The per-side name lists are replaced with new instances, so the new rows
		// get new dictionary keys.
		StopCoroutine("ChangeSpectatorsForGroup");
		StopCoroutine("SpectatorScaleHit");
		StopCoroutine("SpectatorScale");
		StopCoroutine("SpectatorScaleLow");
		m_iCurrentCallForShowSpectator = 0;
		m_iStartNumberCallForShowSpectator = 1;
		m_iCurrentSpectatorsShow = 0;
		m_fCurrentTime = 0f;
		m_lsAllTerrace.Clear();
		m_loCurrentGroupsTerraces.Clear();
		m_loCurrentTerraces.Clear();
		m_loCurrentSpriteScale.Clear();
		m_oCurrentAllUpSpectators.Clear();
		m_sCurrentAllUpSpectators.Clear();
		m_bAnimationIsPlaying = false;

		m_lsCenterSpectator = new List<List<string>>();
		m_lsRigthSpectator = new List<List<string>>();
		m_lsLeftSpectator = new List<List<string>>();
		// The hide tweens last 0.15 s, and OrderTerraces is delayed 0.3 s so they have finished
		// and deactivated the old seats before new ones are shown. During the gap the side pool is
		// empty, so CallSpectator returns early.
		HideSpectators();
		Invoke("OrderTerraces", 0.3f);
	}

	/// <summary>
	/// Shrinks every seat, row group and upper-stand object to y scale 0 over 0.15 s and
	/// deactivates each one in its tween's completion callback. The objects stay active while they
	/// tween, so the shrink is visible.
	/// </summary>
	private void HideSpectators()
	{
		float duration = 0.15f;
		Vector3 scaleVector = new Vector3(1f, 0f, 1f);
		// This assigns a static default on Go, so it stays in effect after this method returns.
		Go.defaultEaseType = GoEaseType.BackIn;

		int length = m_oAllLeftSpectators.Length;
		for(int i = 0 ; i < length ; i++)
		{
			// The loop index is copied into a local so each callback captures its own value;
			// capturing the for-loop variable would give every callback the value it had when the
			// loop ended.
			int iIndex = i;
			Go.addTween(new GoTween(m_oAllLeftSpectators[i].transform, duration, new GoTweenConfig()
				.scale(scaleVector, false), (c) =>
				{
					m_oAllLeftSpectators[iIndex].SetActive(false);
				}));
		}

		length = m_oAllCenterSpectators.Length;
		for(int i = 0 ; i < length ; i++)
		{
			int iIndex = i;
			Go.addTween(new GoTween(m_oAllCenterSpectators[i].transform, duration, new GoTweenConfig()
				.scale(scaleVector, false), (c) =>
				{
					m_oAllCenterSpectators[iIndex].SetActive(false);
				}));
		}

		length = m_oAllRightSpectators.Length;
		for(int i = 0 ; i < length ; i++)
		{
			int iIndex = i;
			Go.addTween(new GoTween(m_oAllRightSpectators[i].transform, duration, new GoTweenConfig()
				.scale(scaleVector, false), (c) =>
				{
					m_oAllRightSpectators[iIndex].SetActive(false);
				}));
		}


		length = m_oTerracesGroupsArray.Length;
		for(int i = 0 ; i < length ; i++)
		{
			int iIndex = i;
			Go.addTween(new GoTween(m_oTerracesGroupsArray[i].transform, duration, new GoTweenConfig()
				.scale(scaleVector, false), (c) =>
				{
					m_oTerracesGroupsArray[iIndex].SetActive(false);
				}));
		}

		length = m_oAllUpSpectators.Length;
		for(int i = 0 ; i < length ; i++)
		{
			int iIndex = i;
			Go.addTween(new GoTween(m_oAllUpSpectators[i].transform, duration, new GoTweenConfig()
				.scale(scaleVector, false), (c) =>
				{
					m_oAllUpSpectators[iIndex].SetActive(false);
				}));
		}
	}

	/// <summary>
	/// Builds a new seating for the current terrace count. It draws a random name list and group
	/// clip for each visible row, lays out the matching seat objects per row, may seat a band in
	/// centre row 01, and then fills the side pool. Rows are drawn without replacement from 8
	/// four-seat and 7 five-seat lists, and 15 terraces need exactly 8 and 7, so at full size every
	/// list is used once.
	/// </summary>
	private void OrderTerraces()
	{
		// For example, 7 terraces give (2, 3, 2): two left rows, three centre rows and two right
		// rows. The array elements stay null until the blocks below create them.
		Vector3 sizeTerraces = GetSizeTerraces(m_iLevelTerrace);

		m_llLeftSpectator = new List<GameObject>[(int)sizeTerraces.x];
		m_llCenterSpectator = new List<GameObject>[(int)sizeTerraces.y];
		m_llRigthSpectator = new List<GameObject>[(int)sizeTerraces.z];

		// This is the pool of four-seat rows. sGroupsOfFour[k] is the group animation matching the
		// names of lsRowsOfFour[k]. Both must be removed at the same index to stay paired.
		List<List<string>> lsRowsOfFour = new List<List<string>>();
		List<string> sGroupsOfFour = new List<string>();
		List<string> sRowOfFour1 = new List<string>();
		sRowOfFour1.Add("SpectatorKidBSit01");
		sRowOfFour1.Add("SpectatorManDSit01");
		sRowOfFour1.Add("SpectatorKidASit01");
		sRowOfFour1.Add("SpectatorManGSit01");
		sGroupsOfFour.Add("SpectatorGroup4B");

		List<string> sRowOfFour2 = new List<string>();
		sRowOfFour2.Add("SpectatorWomanASit01");
		sRowOfFour2.Add("SpectatorManFSit01");
		sRowOfFour2.Add("SpectatorKidDSit01");
		sRowOfFour2.Add("SpectatorManHSit01");
		sGroupsOfFour.Add("SpectatorGroup4A");

		List<string> sRowOfFour3 = new List<string>();
		sRowOfFour3.Add("SpectatorManJSit01");
		sRowOfFour3.Add("SpectatorManKSit01");
		sRowOfFour3.Add("SpectatorManISit01");
		sRowOfFour3.Add("SpectatorKidESit01");
		sGroupsOfFour.Add("SpectatorGroup4C");

		List<string> sRowOfFour4 = new List<string>();
		sRowOfFour4.Add("SpectatorBrivotroF01");
		sRowOfFour4.Add("SpectatorBrivotroG01");
		sRowOfFour4.Add("SpectatorBrivotroH01");
		sRowOfFour4.Add("SpectatorBrivotroI01");
		sGroupsOfFour.Add("SpectatorGroup4Brivotro");

		List<string> sRowOfFour5 = new List<string>();
		sRowOfFour5.Add("SpectatorWomanCSit01");
		sRowOfFour5.Add("SpectatorManSSit01");
		sRowOfFour5.Add("SpectatorKidISit01");
		sRowOfFour5.Add("SpectatorKidJSit01");
		sGroupsOfFour.Add("SpectatorGroup4D");

		List<string> sRowOfFour6 = new List<string>();
		sRowOfFour6.Add("SpectatorSpecialOndina01");
		sRowOfFour6.Add("SpectatorSpecialSarai01");
		sRowOfFour6.Add("SpectatorSpecialCallahan01");
		sRowOfFour6.Add("SpectatorSpecialTeodor01");
		sGroupsOfFour.Add("SpectatorGroup4G");

		List<string> sRowOfFour7 = new List<string>();
		sRowOfFour7.Add("SpectatorSpecialHeisemberg01");
		sRowOfFour7.Add("SpectatorSpecialMaradona01");
		sRowOfFour7.Add("SpectatorKidKSit01");
		sRowOfFour7.Add("SpectatorWomanJSit01");
		sGroupsOfFour.Add("SpectatorGroup4F");

		List<string> sRowOfFour8 = new List<string>();
		sRowOfFour8.Add("SpectatorSpecialVelma01");
		sRowOfFour8.Add("SpectatorSpecialIlse01");
		sRowOfFour8.Add("SpectatorSpecialPetra01");
		sRowOfFour8.Add("SpectatorSpecialPotter01");
		sGroupsOfFour.Add("SpectatorGroup4I");

		lsRowsOfFour.Add(sRowOfFour1);
		lsRowsOfFour.Add(sRowOfFour2);
		lsRowsOfFour.Add(sRowOfFour3);
		lsRowsOfFour.Add(sRowOfFour4);
		lsRowsOfFour.Add(sRowOfFour5);
		lsRowsOfFour.Add(sRowOfFour6);
		lsRowsOfFour.Add(sRowOfFour7);
		lsRowsOfFour.Add(sRowOfFour8);


		// This is the pool of five-seat rows. sGroupsOfFive[k] pairs with lsRowsOfFive[k] the same
		// way. Left and right sides alternate 4/5/4/5/4 from the top, and centre alternates
		// 5/4/5/4/5. Each draw takes from the pool whose seat count matches the object row built
		// below.
		List<List<string>> lsRowsOfFive = new List<List<string>>();
		List<string> sGroupsOfFive = new List<string>();
		List<string> sRowOfFive1 = new List<string>();
		sRowOfFive1.Add("SpectatorManCSit01");
		sRowOfFive1.Add("SpectatorManBSit01");
		sRowOfFive1.Add("SpectatorManASit01");
		sRowOfFive1.Add("SpectatorManESit01");
		sRowOfFive1.Add("SpectatorKidCSit01");
		sGroupsOfFive.Add("SpectatorGroup5A");

		List<string> sRowOfFive2 = new List<string>();
		sRowOfFive2.Add("SpectatorManMSit01");
		sRowOfFive2.Add("SpectatorKidFSit01");
		sRowOfFive2.Add("SpectatorManNSit01");
		sRowOfFive2.Add("SpectatorWomanBSit01");
		sRowOfFive2.Add("SpectatorManOSit01");
		sGroupsOfFive.Add("SpectatorGroup5B");

		List<string> sRowOfFive3 = new List<string>();
		sRowOfFive3.Add("SpectatorWomanISit01");
		sRowOfFive3.Add("SpectatorManWSit01");
		sRowOfFive3.Add("SpectatorManXSit01");
		sRowOfFive3.Add("SpectatorSpecialZidane01");
		sRowOfFive3.Add("SpectatorSpecialMaterazzi01");
		sGroupsOfFive.Add("SpectatorGroup5E");

		List<string> sRowOfFive4 = new List<string>();
		sRowOfFive4.Add("SpectatorBrivotroA01");
		sRowOfFive4.Add("SpectatorBrivotroB01");
		sRowOfFive4.Add("SpectatorBrivotroC01");
		sRowOfFive4.Add("SpectatorBrivotroD01");
		sRowOfFive4.Add("SpectatorBrivotroE01");
		sGroupsOfFive.Add("SpectatorGroup5Brivotro");

		List<string> sRowOfFive5 = new List<string>();
		sRowOfFive5.Add("SpectatorSpecialGreta01");
		sRowOfFive5.Add("SpectatorSpecialAnselm01");
		sRowOfFive5.Add("SpectatorSpecialBastian01");
		sRowOfFive5.Add("SpectatorSpecialLiora01");
		sRowOfFive5.Add("SpectatorSpecialNoemi01");
		sGroupsOfFive.Add("SpectatorGroup5F");

		List<string> sRowOfFive6 = new List<string>();
		sRowOfFive6.Add("SpectatorManPSit01");
		sRowOfFive6.Add("SpectatorKidGSit01");
		sRowOfFive6.Add("SpectatorManQSit01");
		sRowOfFive6.Add("SpectatorManRSit01");
		sRowOfFive6.Add("SpectatorKidHSit01");
		sGroupsOfFive.Add("SpectatorGroup5C");

		List<string> sRowOfFive7 = new List<string>();
		sRowOfFive7.Add("SpectatorWomanDSit01");
		sRowOfFive7.Add("SpectatorWomanESit01");
		sRowOfFive7.Add("SpectatorManTSit01");
		sRowOfFive7.Add("SpectatorManUSit01");
		sRowOfFive7.Add("SpectatorManVSit01");
		sGroupsOfFive.Add("SpectatorGroup5D");

		lsRowsOfFive.Add(sRowOfFive1);
		lsRowsOfFive.Add(sRowOfFive2);
		lsRowsOfFive.Add(sRowOfFive3);
		lsRowsOfFive.Add(sRowOfFive4);
		lsRowsOfFive.Add(sRowOfFive5);
		lsRowsOfFive.Add(sRowOfFive6);
		lsRowsOfFive.Add(sRowOfFive7);

		// iPos is reused for every draw; Random.Range with int bounds excludes the upper bound, so
		// it always indexes inside the current pool.
		int iPos;
		tk2dSpriteAnimator oSpriteAnimator;

		// LEFT 1
		if(m_iLevelTerrace > 13)
		{
			// Left rows are drawn from the top visible row down to row 01, so m_lsLeftSpectator
			// ends up in the same top-to-bottom order that the LEFT 2 block uses for seat objects,
			// with index 0 the highest row.
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsLeftSpectator.Add(lsRowsOfFour[iPos]);
			// The drawn list itself becomes the key, mapping it to left row 05, index 0 of the
			// terrace arrays.
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 0);
			oSpriteAnimator = m_oLeftTerraceGroup05.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			// Removing the name list and the clip at the same index keeps the two pools paired and
			// stops a later row from drawing the same list.
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 10)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsLeftSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 1);
			oSpriteAnimator = m_oLeftTerraceGroup04.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}
      if (m_iLevelTerrace > 7)
      {
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsLeftSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 2);
			oSpriteAnimator = m_oLeftTerraceGroup03.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 4)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsLeftSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 3);
			oSpriteAnimator = m_oLeftTerraceGroup02.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 1)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsLeftSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 4);
			oSpriteAnimator = m_oLeftTerraceGroup01.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}

		//LEFT 2
	   if (m_iLevelTerrace > 13)
	   {
		   // Only the branch for the highest threshold reached runs. It creates as many lists as
		   // GetSizeTerraces gave the left side, with seats 01–04 always in the last list (row
		   // 01). At 14 terraces that means five lists, indices 0 to 4, holding 4, 5, 4, 5 and 4
		   // seats.
		   m_llLeftSpectator[0] = new List<GameObject>();
		   m_llLeftSpectator[1] = new List<GameObject>();
		   m_llLeftSpectator[2] = new List<GameObject>();
		   m_llLeftSpectator[3] = new List<GameObject>();
		   m_llLeftSpectator[4] = new List<GameObject>();
		   m_llLeftSpectator[4].Add(m_oLeftSpectator01);
		   m_llLeftSpectator[4].Add(m_oLeftSpectator02);
		   m_llLeftSpectator[4].Add(m_oLeftSpectator03);
		   m_llLeftSpectator[4].Add(m_oLeftSpectator04);
		   m_llLeftSpectator[3].Add(m_oLeftSpectator05);
		   m_llLeftSpectator[3].Add(m_oLeftSpectator06);
		   m_llLeftSpectator[3].Add(m_oLeftSpectator07);
		   m_llLeftSpectator[3].Add(m_oLeftSpectator08);
		   m_llLeftSpectator[3].Add(m_oLeftSpectator09);
		   m_llLeftSpectator[2].Add(m_oLeftSpectator10);
		   m_llLeftSpectator[2].Add(m_oLeftSpectator11);
		   m_llLeftSpectator[2].Add(m_oLeftSpectator12);
		   m_llLeftSpectator[2].Add(m_oLeftSpectator13);
		   m_llLeftSpectator[1].Add(m_oLeftSpectator14);
		   m_llLeftSpectator[1].Add(m_oLeftSpectator15);
		   m_llLeftSpectator[1].Add(m_oLeftSpectator16);
		   m_llLeftSpectator[1].Add(m_oLeftSpectator17);
		   m_llLeftSpectator[1].Add(m_oLeftSpectator18);
		   m_llLeftSpectator[0].Add(m_oLeftSpectator19);
		   m_llLeftSpectator[0].Add(m_oLeftSpectator20);
		   m_llLeftSpectator[0].Add(m_oLeftSpectator21);
		   m_llLeftSpectator[0].Add(m_oLeftSpectator22);
	   }
	   else if(m_iLevelTerrace > 10)
		{
			m_llLeftSpectator[0] = new List<GameObject>();
			m_llLeftSpectator[1] = new List<GameObject>();
			m_llLeftSpectator[2] = new List<GameObject>();
			m_llLeftSpectator[3] = new List<GameObject>();
			m_llLeftSpectator[3].Add(m_oLeftSpectator01);
			m_llLeftSpectator[3].Add(m_oLeftSpectator02);
			m_llLeftSpectator[3].Add(m_oLeftSpectator03);
			m_llLeftSpectator[3].Add(m_oLeftSpectator04);
			m_llLeftSpectator[2].Add(m_oLeftSpectator05);
			m_llLeftSpectator[2].Add(m_oLeftSpectator06);
			m_llLeftSpectator[2].Add(m_oLeftSpectator07);
			m_llLeftSpectator[2].Add(m_oLeftSpectator08);
			m_llLeftSpectator[2].Add(m_oLeftSpectator09);
			m_llLeftSpectator[1].Add(m_oLeftSpectator10);
			m_llLeftSpectator[1].Add(m_oLeftSpectator11);
			m_llLeftSpectator[1].Add(m_oLeftSpectator12);
			m_llLeftSpectator[1].Add(m_oLeftSpectator13);
			m_llLeftSpectator[0].Add(m_oLeftSpectator14);
			m_llLeftSpectator[0].Add(m_oLeftSpectator15);
			m_llLeftSpectator[0].Add(m_oLeftSpectator16);
			m_llLeftSpectator[0].Add(m_oLeftSpectator17);
			m_llLeftSpectator[0].Add(m_oLeftSpectator18);
		}
		else if(m_iLevelTerrace > 7)
		{
			m_llLeftSpectator[0] = new List<GameObject>();
			m_llLeftSpectator[1] = new List<GameObject>();
			m_llLeftSpectator[2] = new List<GameObject>();
			m_llLeftSpectator[2].Add(m_oLeftSpectator01);
			m_llLeftSpectator[2].Add(m_oLeftSpectator02);
			m_llLeftSpectator[2].Add(m_oLeftSpectator03);
			m_llLeftSpectator[2].Add(m_oLeftSpectator04);
			m_llLeftSpectator[1].Add(m_oLeftSpectator05);
			m_llLeftSpectator[1].Add(m_oLeftSpectator06);
			m_llLeftSpectator[1].Add(m_oLeftSpectator07);
			m_llLeftSpectator[1].Add(m_oLeftSpectator08);
			m_llLeftSpectator[1].Add(m_oLeftSpectator09);
			m_llLeftSpectator[0].Add(m_oLeftSpectator10);
			m_llLeftSpectator[0].Add(m_oLeftSpectator11);
			m_llLeftSpectator[0].Add(m_oLeftSpectator12);
			m_llLeftSpectator[0].Add(m_oLeftSpectator13);
		}
		else if(m_iLevelTerrace > 4)
		{
			m_llLeftSpectator[0] = new List<GameObject>();
			m_llLeftSpectator[1] = new List<GameObject>();
			m_llLeftSpectator[1].Add(m_oLeftSpectator01);
			m_llLeftSpectator[1].Add(m_oLeftSpectator02);
			m_llLeftSpectator[1].Add(m_oLeftSpectator03);
			m_llLeftSpectator[1].Add(m_oLeftSpectator04);
			m_llLeftSpectator[0].Add(m_oLeftSpectator05);
			m_llLeftSpectator[0].Add(m_oLeftSpectator06);
			m_llLeftSpectator[0].Add(m_oLeftSpectator07);
			m_llLeftSpectator[0].Add(m_oLeftSpectator08);
			m_llLeftSpectator[0].Add(m_oLeftSpectator09);
		}
		else if(m_iLevelTerrace > 1)
		{
			m_llLeftSpectator[0] = new List<GameObject>();
			m_llLeftSpectator[0].Add(m_oLeftSpectator01);
			m_llLeftSpectator[0].Add(m_oLeftSpectator02);
			m_llLeftSpectator[0].Add(m_oLeftSpectator03);
			m_llLeftSpectator[0].Add(m_oLeftSpectator04);
		}

		////////////////////////////////////////////////////////////////////////
		// CENTER 1
		if(m_iLevelTerrace > 12)
		{
			// Centre rows are drawn the same way, but row 01 is drawn in the CENTER 3 block after
			// the seat lists are built, so m_lsCenterSpectator still ends with row 01.
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsCenterSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 5);
			oSpriteAnimator = m_oCenterTerraceGroup05.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 9)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsCenterSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 6);
			oSpriteAnimator = m_oCenterTerraceGroup04.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 6)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsCenterSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 7);
			oSpriteAnimator = m_oCenterTerraceGroup03.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 3)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsCenterSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 8);
			oSpriteAnimator = m_oCenterTerraceGroup02.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}

		//CENTER 2
		if(m_iLevelTerrace > 12)
		{
			// Same layout rule as the left side. When a band use remains, row 01's seats are left
			// out, so its list stays empty and ChooseRowTerrace never picks it.
			m_llCenterSpectator[0] = new List<GameObject>();
			m_llCenterSpectator[1] = new List<GameObject>();
			m_llCenterSpectator[2] = new List<GameObject>();
			m_llCenterSpectator[3] = new List<GameObject>();
			m_llCenterSpectator[4] = new List<GameObject>();
			// EnableBand is checked here before CENTER 3 spends the use, so this check and the
			// band branch below get the same answer.
			if(!EnableBand())
			{
				m_llCenterSpectator[4].Add(m_oCenterSpectator01);
				m_llCenterSpectator[4].Add(m_oCenterSpectator02);
				m_llCenterSpectator[4].Add(m_oCenterSpectator03);
				m_llCenterSpectator[4].Add(m_oCenterSpectator04);
				m_llCenterSpectator[4].Add(m_oCenterSpectator05);
			}
			m_llCenterSpectator[3].Add(m_oCenterSpectator06);
			m_llCenterSpectator[3].Add(m_oCenterSpectator07);
			m_llCenterSpectator[3].Add(m_oCenterSpectator08);
			m_llCenterSpectator[3].Add(m_oCenterSpectator09);
			m_llCenterSpectator[2].Add(m_oCenterSpectator10);
			m_llCenterSpectator[2].Add(m_oCenterSpectator11);
			m_llCenterSpectator[2].Add(m_oCenterSpectator12);
			m_llCenterSpectator[2].Add(m_oCenterSpectator13);
			m_llCenterSpectator[2].Add(m_oCenterSpectator14);
			m_llCenterSpectator[1].Add(m_oCenterSpectator15);
			m_llCenterSpectator[1].Add(m_oCenterSpectator16);
			m_llCenterSpectator[1].Add(m_oCenterSpectator17);
			m_llCenterSpectator[1].Add(m_oCenterSpectator18);
			m_llCenterSpectator[0].Add(m_oCenterSpectator19);
			m_llCenterSpectator[0].Add(m_oCenterSpectator20);
			m_llCenterSpectator[0].Add(m_oCenterSpectator21);
			m_llCenterSpectator[0].Add(m_oCenterSpectator22);
			m_llCenterSpectator[0].Add(m_oCenterSpectator23);
		}
		else if(m_iLevelTerrace > 9)
		{
			m_llCenterSpectator[0] = new List<GameObject>();
			m_llCenterSpectator[1] = new List<GameObject>();
			m_llCenterSpectator[2] = new List<GameObject>();
			m_llCenterSpectator[3] = new List<GameObject>();
			if(!EnableBand())
			{
				m_llCenterSpectator[3].Add(m_oCenterSpectator01);
				m_llCenterSpectator[3].Add(m_oCenterSpectator02);
				m_llCenterSpectator[3].Add(m_oCenterSpectator03);
				m_llCenterSpectator[3].Add(m_oCenterSpectator04);
				m_llCenterSpectator[3].Add(m_oCenterSpectator05);
			}
			m_llCenterSpectator[2].Add(m_oCenterSpectator06);
			m_llCenterSpectator[2].Add(m_oCenterSpectator07);
			m_llCenterSpectator[2].Add(m_oCenterSpectator08);
			m_llCenterSpectator[2].Add(m_oCenterSpectator09);
			m_llCenterSpectator[1].Add(m_oCenterSpectator10);
			m_llCenterSpectator[1].Add(m_oCenterSpectator11);
			m_llCenterSpectator[1].Add(m_oCenterSpectator12);
			m_llCenterSpectator[1].Add(m_oCenterSpectator13);
			m_llCenterSpectator[1].Add(m_oCenterSpectator14);
			m_llCenterSpectator[0].Add(m_oCenterSpectator15);
			m_llCenterSpectator[0].Add(m_oCenterSpectator16);
			m_llCenterSpectator[0].Add(m_oCenterSpectator17);
			m_llCenterSpectator[0].Add(m_oCenterSpectator18);
		}
		else if(m_iLevelTerrace > 6)
		{
			m_llCenterSpectator[0] = new List<GameObject>();
			m_llCenterSpectator[1] = new List<GameObject>();
			m_llCenterSpectator[2] = new List<GameObject>();
			if(!EnableBand())
			{
				m_llCenterSpectator[2].Add(m_oCenterSpectator01);
				m_llCenterSpectator[2].Add(m_oCenterSpectator02);
				m_llCenterSpectator[2].Add(m_oCenterSpectator03);
				m_llCenterSpectator[2].Add(m_oCenterSpectator04);
				m_llCenterSpectator[2].Add(m_oCenterSpectator05);
			}
			m_llCenterSpectator[1].Add(m_oCenterSpectator06);
			m_llCenterSpectator[1].Add(m_oCenterSpectator07);
			m_llCenterSpectator[1].Add(m_oCenterSpectator08);
			m_llCenterSpectator[1].Add(m_oCenterSpectator09);
			m_llCenterSpectator[0].Add(m_oCenterSpectator10);
			m_llCenterSpectator[0].Add(m_oCenterSpectator11);
			m_llCenterSpectator[0].Add(m_oCenterSpectator12);
			m_llCenterSpectator[0].Add(m_oCenterSpectator13);
			m_llCenterSpectator[0].Add(m_oCenterSpectator14);
		}
		else if(m_iLevelTerrace > 3)
		{
			m_llCenterSpectator[0] = new List<GameObject>();
			m_llCenterSpectator[1] = new List<GameObject>();
			if(!EnableBand())
			{
				m_llCenterSpectator[1].Add(m_oCenterSpectator01);
				m_llCenterSpectator[1].Add(m_oCenterSpectator02);
				m_llCenterSpectator[1].Add(m_oCenterSpectator03);
				m_llCenterSpectator[1].Add(m_oCenterSpectator04);
				m_llCenterSpectator[1].Add(m_oCenterSpectator05);
			}
			m_llCenterSpectator[0].Add(m_oCenterSpectator06);
			m_llCenterSpectator[0].Add(m_oCenterSpectator07);
			m_llCenterSpectator[0].Add(m_oCenterSpectator08);
			m_llCenterSpectator[0].Add(m_oCenterSpectator09);
		}
		else if(m_iLevelTerrace > 0)
		{
			m_llCenterSpectator[0] = new List<GameObject>();
			if(!EnableBand())
			{
				m_llCenterSpectator[0].Add(m_oCenterSpectator01);
				m_llCenterSpectator[0].Add(m_oCenterSpectator02);
				m_llCenterSpectator[0].Add(m_oCenterSpectator03);
				m_llCenterSpectator[0].Add(m_oCenterSpectator04);
				m_llCenterSpectator[0].Add(m_oCenterSpectator05);
			}
		}


		//CENTER 3
		if(m_iLevelTerrace > 0)
		{
			// Centre row 01 is drawn for every non-zero terrace count. Its names normally go to
			// the seats; with a band they stay in m_lsCenterSpectator only as the partner of the
			// empty seat list.
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsCenterSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 9);
			oSpriteAnimator = m_oCenterTerraceGroup01.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);

			// Cleared on every seating, so CallSpectator's extra reveal applies only to a seating
			// that spent a band use.
			m_bCurrentActiveBand = false;
			if(EnableBand())
			{
				m_bCurrentActiveBand = true;
				CurrentUsesBand--;
				// Picks one of the three colours. The band group clip played next replaces the
				// clip started just above.
				m_iBandColorCurrent = UnityEngine.Random.Range(0, m_sArrayBands.Length);
				List<string> sBand = GetBand();
				oSpriteAnimator = m_oCenterTerraceGroup01.GetComponent<tk2dSpriteAnimator>();
				oSpriteAnimator.Play(GetGroupBand());


				// Shows all five band seats at once. Each plays its band name minus the last two
				// characters as its clip, for example SpectatorBandRedA01 plays SpectatorBandRedA,
				// and each is queued for the pop-in.
				for(int i = 0 ; i < lsRowsOfFive[iPos].Count ; i++)
				{
					string sSpectatorBand = sBand[i];
					sSpectatorBand = sSpectatorBand.Substring(0, sSpectatorBand.Length - 2);
              m_oGameObjectBand[i].GetComponent<tk2dSpriteAnimator>().Play(sSpectatorBand);

					ShowSpectator(m_oGameObjectBand[i], sBand[i]);
				}

				// Centre row 01 (index 9) is queued for its group swap right away, because its
				// seats are never drawn one by one; ChangeSpectatorsForGroup applies the swap
				// after the band pop-ins finish.
				m_loCurrentGroupsTerraces.Add(m_oTerracesGroupsArray[9]);
				m_loCurrentTerraces.Add(m_oTerracesArray[9]);
				StopCoroutine("ChangeSpectatorsForGroup");
				StartCoroutine("ChangeSpectatorsForGroup");
			}
			// The row leaves both pools whether or not a band plays.
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}


		//RIGHT 1
		if(m_iLevelTerrace > 14)
		{
			// Right rows follow the same top-down draw as the left and map to indices 10 to 14.
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsRigthSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 10);
			oSpriteAnimator = m_oRightTerraceGroup05.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 11)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsRigthSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 11);
			oSpriteAnimator = m_oRightTerraceGroup04.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 8)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsRigthSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 12);
			oSpriteAnimator = m_oRightTerraceGroup03.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 5)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFive.Count);
			m_lsRigthSpectator.Add(lsRowsOfFive[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFive[iPos], 13);
			oSpriteAnimator = m_oRightTerraceGroup02.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFive[iPos]);
			sGroupsOfFive.RemoveAt(iPos);
			lsRowsOfFive.RemoveAt(iPos);
		}
		if(m_iLevelTerrace > 2)
		{
			iPos = UnityEngine.Random.Range(0, lsRowsOfFour.Count);
			m_lsRigthSpectator.Add(lsRowsOfFour[iPos]);
			m_dTerraceToPositio.Add(lsRowsOfFour[iPos], 14);
			oSpriteAnimator = m_oRightTerraceGroup01.GetComponent<tk2dSpriteAnimator>();
			oSpriteAnimator.Play(sGroupsOfFour[iPos]);
			sGroupsOfFour.RemoveAt(iPos);
			lsRowsOfFour.RemoveAt(iPos);
		}

		//RIGHT 2
		if(m_iLevelTerrace > 14)
		{
			// The right seat layout mirrors the left, with the right thresholds >2, >5, >8, >11
			// and >14.
			m_llRigthSpectator[0] = new List<GameObject>();
			m_llRigthSpectator[1] = new List<GameObject>();
			m_llRigthSpectator[2] = new List<GameObject>();
			m_llRigthSpectator[3] = new List<GameObject>();
			m_llRigthSpectator[4] = new List<GameObject>();
			m_llRigthSpectator[4].Add(m_oRightSpectator01);
			m_llRigthSpectator[4].Add(m_oRightSpectator02);
			m_llRigthSpectator[4].Add(m_oRightSpectator03);
			m_llRigthSpectator[4].Add(m_oRightSpectator04);
			m_llRigthSpectator[3].Add(m_oRightSpectator05);
			m_llRigthSpectator[3].Add(m_oRightSpectator06);
			m_llRigthSpectator[3].Add(m_oRightSpectator07);
			m_llRigthSpectator[3].Add(m_oRightSpectator08);
			m_llRigthSpectator[3].Add(m_oRightSpectator09);
			m_llRigthSpectator[2].Add(m_oRightSpectator10);
			m_llRigthSpectator[2].Add(m_oRightSpectator11);
			m_llRigthSpectator[2].Add(m_oRightSpectator12);
			m_llRigthSpectator[2].Add(m_oRightSpectator13);
			m_llRigthSpectator[1].Add(m_oRightSpectator14);
			m_llRigthSpectator[1].Add(m_oRightSpectator15);
			m_llRigthSpectator[1].Add(m_oRightSpectator16);
			m_llRigthSpectator[1].Add(m_oRightSpectator17);
			m_llRigthSpectator[1].Add(m_oRightSpectator18);
			m_llRigthSpectator[0].Add(m_oRightSpectator19);
			m_llRigthSpectator[0].Add(m_oRightSpectator20);
			m_llRigthSpectator[0].Add(m_oRightSpectator21);
			m_llRigthSpectator[0].Add(m_oRightSpectator22);
		}
		else if(m_iLevelTerrace > 11)
		{
			m_llRigthSpectator[0] = new List<GameObject>();
			m_llRigthSpectator[1] = new List<GameObject>();
			m_llRigthSpectator[2] = new List<GameObject>();
			m_llRigthSpectator[3] = new List<GameObject>();
			m_llRigthSpectator[3].Add(m_oRightSpectator01);
			m_llRigthSpectator[3].Add(m_oRightSpectator02);
			m_llRigthSpectator[3].Add(m_oRightSpectator03);
			m_llRigthSpectator[3].Add(m_oRightSpectator04);
			m_llRigthSpectator[2].Add(m_oRightSpectator05);
			m_llRigthSpectator[2].Add(m_oRightSpectator06);
			m_llRigthSpectator[2].Add(m_oRightSpectator07);
			m_llRigthSpectator[2].Add(m_oRightSpectator08);
			m_llRigthSpectator[2].Add(m_oRightSpectator09);
			m_llRigthSpectator[1].Add(m_oRightSpectator10);
			m_llRigthSpectator[1].Add(m_oRightSpectator11);
			m_llRigthSpectator[1].Add(m_oRightSpectator12);
			m_llRigthSpectator[1].Add(m_oRightSpectator13);
			m_llRigthSpectator[0].Add(m_oRightSpectator14);
			m_llRigthSpectator[0].Add(m_oRightSpectator15);
			m_llRigthSpectator[0].Add(m_oRightSpectator16);
			m_llRigthSpectator[0].Add(m_oRightSpectator17);
			m_llRigthSpectator[0].Add(m_oRightSpectator18);
		}
		else if(m_iLevelTerrace > 8)
		{
			m_llRigthSpectator[0] = new List<GameObject>();
			m_llRigthSpectator[1] = new List<GameObject>();
			m_llRigthSpectator[2] = new List<GameObject>();
			m_llRigthSpectator[2].Add(m_oRightSpectator01);
			m_llRigthSpectator[2].Add(m_oRightSpectator02);
			m_llRigthSpectator[2].Add(m_oRightSpectator03);
			m_llRigthSpectator[2].Add(m_oRightSpectator04);
			m_llRigthSpectator[1].Add(m_oRightSpectator05);
			m_llRigthSpectator[1].Add(m_oRightSpectator06);
			m_llRigthSpectator[1].Add(m_oRightSpectator07);
			m_llRigthSpectator[1].Add(m_oRightSpectator08);
			m_llRigthSpectator[1].Add(m_oRightSpectator09);
			m_llRigthSpectator[0].Add(m_oRightSpectator10);
			m_llRigthSpectator[0].Add(m_oRightSpectator11);
			m_llRigthSpectator[0].Add(m_oRightSpectator12);
			m_llRigthSpectator[0].Add(m_oRightSpectator13);
		}
		else if(m_iLevelTerrace > 5)
		{
			m_llRigthSpectator[0] = new List<GameObject>();
			m_llRigthSpectator[1] = new List<GameObject>();
			m_llRigthSpectator[1].Add(m_oRightSpectator01);
			m_llRigthSpectator[1].Add(m_oRightSpectator02);
			m_llRigthSpectator[1].Add(m_oRightSpectator03);
			m_llRigthSpectator[1].Add(m_oRightSpectator04);
			m_llRigthSpectator[0].Add(m_oRightSpectator05);
			m_llRigthSpectator[0].Add(m_oRightSpectator06);
			m_llRigthSpectator[0].Add(m_oRightSpectator07);
			m_llRigthSpectator[0].Add(m_oRightSpectator08);
			m_llRigthSpectator[0].Add(m_oRightSpectator09);
		}
		else if(m_iLevelTerrace > 2)
		{
			m_llRigthSpectator[0] = new List<GameObject>();
			m_llRigthSpectator[0].Add(m_oRightSpectator01);
			m_llRigthSpectator[0].Add(m_oRightSpectator02);
			m_llRigthSpectator[0].Add(m_oRightSpectator03);
			m_llRigthSpectator[0].Add(m_oRightSpectator04);
		}

		// The upper stand is used only when no terraces are shown, which happens only at game
		// level 0.
		if(m_iLevelTerrace == 0)
		{
			InitializeSpectatorsUp();
		}

		// The order in which sides join the draw follows the order terraces appear in
		// ShowTerraces: centre, then left, then right. A centre with no seat to fill (level 1 with
		// the band) stays out of the draw.
		if(m_iLevelTerrace > 0 && !IsTerraceFull(m_llCenterSpectator))
		{m_lsAllTerrace.Add(eTerrace.CENTER);}
		// Left and right join only when at least one of their rows exists. Unlike the centre, they
		// have no band row that could leave them with nothing to draw.
		if(m_iLevelTerrace > 1)
		{m_lsAllTerrace.Add(eTerrace.LEFT);}
		if(m_iLevelTerrace > 2)
		{m_lsAllTerrace.Add(eTerrace.RIGHT);}
	}

	/// <summary>
	/// Builds the five band sprite names for the chosen colour, in the order of seats 01 to 05 in
	/// m_oGameObjectBand.
	/// </summary>
	private List<string> GetBand()
	{
		return new List<string>(){
			"SpectatorBand" + m_sArrayBands[m_iBandColorCurrent] + "A01",
			"SpectatorBand" + m_sArrayBands[m_iBandColorCurrent] + "B01",
			"SpectatorBand" + m_sArrayBands[m_iBandColorCurrent] + "C01",
			"SpectatorBand" + m_sArrayBands[m_iBandColorCurrent] + "D01",
			"SpectatorBand" + m_sArrayBands[m_iBandColorCurrent] + "E01",
		};
	}

	/// <summary>
	/// Clip name for the whole-row band animation played on centre group 01.
	/// </summary>
	private string GetGroupBand()
	{
		return "SpectatorGroup5Band" + m_sArrayBands[m_iBandColorCurrent];
	}

	/// <summary>
	/// Shuffles the seven upper objects and the seven names separately by repeated random removal,
	/// so every order is equally likely, then adds UP to the side pool. It appends to the current
	/// queues, which ReorderTerraces clears first.
	/// </summary>
	public void InitializeSpectatorsUp()
	{
		List<GameObject> loAllUpSpectators = new List<GameObject>();
		int length = m_oAllUpSpectators.Length;
		for(int i = 0 ; i < length ; i++)
		{
			loAllUpSpectators.Add(m_oAllUpSpectators[i]);
		}

		while(loAllUpSpectators.Count != 0)
		{
			int iPos = UnityEngine.Random.Range(0, loAllUpSpectators.Count);
			m_oCurrentAllUpSpectators.Add(loAllUpSpectators[iPos]);
			loAllUpSpectators.RemoveAt(iPos);
		}

		List<string> sAllUpSpectators = new List<string>();
		length = m_sAllUpSpectators.Length;
		for(int i = 0 ; i < length ; i++)
		{
			sAllUpSpectators.Add(m_sAllUpSpectators[i]);
		}

		while(sAllUpSpectators.Count != 0)
		{
			int iPos = UnityEngine.Random.Range(0, sAllUpSpectators.Count);
			m_sCurrentAllUpSpectators.Add(sAllUpSpectators[iPos]);
			sAllUpSpectators.RemoveAt(iPos);
		}

		m_lsAllTerrace.Add(eTerrace.UP);
	}

	/// <summary>
	/// Meant to be called over and over. It reveals only on the calls described at
	/// m_iStartNumberCallForShowSpectator and does nothing during the tutorial or while no side has
	/// hidden seats.
	/// </summary>
	public void CallSpectator()
	{
		// Checked before counting, so calls during the tutorial, or between a reorder and its
		// delayed OrderTerraces, do not move the pacing forward.
		if(m_lsAllTerrace.Count == 0 || DataCache.TUTORIAL_ENABLED) { return; }
		m_iCurrentCallForShowSpectator++;
		if(m_iCurrentCallForShowSpectator == m_iStartNumberCallForShowSpectator)
		{
			// Each SelectSpectator raises m_iCurrentSpectatorsShow before the next check, so extra
			// reveals can chain. With 29 shown, the first reveal makes 30, >20 adds one (31), >30
			// adds another (32) and >40 fails, giving three reveals.
			SelectSpectator();
			if(m_iCurrentSpectatorsShow > 20)
			{ SelectSpectator();
			}
			if(m_iCurrentSpectatorsShow > 30)
			{ SelectSpectator();
			}
			if(m_iCurrentSpectatorsShow > 40)
			{ SelectSpectator();
			}
			if(m_iCurrentSpectatorsShow > 50)
			{ SelectSpectator();
			}
			if(m_iCurrentSpectatorsShow > 60)
			{ SelectSpectator();
			}
			if(m_bCurrentActiveBand)
			{
				SelectSpectator();
			}
			// Resets the call counter and makes the gap before the next reveal one call longer.
			m_iCurrentCallForShowSpectator = 0;
			m_iStartNumberCallForShowSpectator++;
		}
	}





	/// <summary>
	/// Returns quietly if the last side emptied during an earlier reveal in the same CallSpectator.
	/// Each remaining side is equally likely, however many seats it has left.
	/// </summary>
	private void SelectSpectator()
	{
		if(m_lsAllTerrace.Count == 0)
		{return;}
		int iPos = UnityEngine.Random.Range(0, m_lsAllTerrace.Count);
		switch(m_lsAllTerrace[iPos])
		{
			case eTerrace.CENTER:
			{
				SetUpShowSpectator(m_llCenterSpectator, m_lsCenterSpectator, eTerrace.CENTER);
				break;
			}
			case eTerrace.LEFT:
			{
				SetUpShowSpectator(m_llLeftSpectator, m_lsLeftSpectator, eTerrace.LEFT);
				break;
			}
			case eTerrace.RIGHT:
			{
				SetUpShowSpectator(m_llRigthSpectator, m_lsRigthSpectator, eTerrace.RIGHT);
				break;
			}
			case eTerrace.UP:
			{
				// The shuffled queues are used from the front. The clip name is the sprite name
				// minus its last two characters, so SpectatorKidA01 plays SpectatorKidA.
				string sSpectatorSit = m_sCurrentAllUpSpectators[0];
				sSpectatorSit = sSpectatorSit.Substring(0, sSpectatorSit.Length - 2);
				m_oCurrentAllUpSpectators[0].GetComponent<tk2dSpriteAnimator>().Play(sSpectatorSit);
				ShowSpectator(m_oCurrentAllUpSpectators[0], m_sCurrentAllUpSpectators[0]);
				m_oCurrentAllUpSpectators.RemoveAt(0);
				m_sCurrentAllUpSpectators.RemoveAt(0);
				// UP is removed once all seven seats are used, so it is never chosen with empty
				// queues.
				if(m_oCurrentAllUpSpectators.Count <= 0)
				{m_lsAllTerrace.Remove(eTerrace.UP);}
				break;
			}
			default:
			{print("Error!"); break;}
		}
	}

	/// <summary>
	/// Picks a row, reveals one seat in it, and removes the side from the pool once every row is
	/// empty, so SelectSpectator never chooses a side with nothing left.
	/// </summary>
	private void SetUpShowSpectator(List<GameObject>[] _loTerraces, List<List<string>> _lsTerraces, eTerrace _eNameTerrace)
	{
		int iPos = ChooseRowTerrace(_loTerraces, _lsTerraces);
		ChooseSpectator(m_llCurrentChooseRowTerrace[iPos], m_lsCurrentChooseRowTerrace[iPos]);
		if(IsTerraceFull(_loTerraces))
		{m_lsAllTerrace.Remove(_eNameTerrace);}
	}

	/// <summary>
	/// Returns true when every row list is empty, whether its seats were revealed or left out for a
	/// band, and also for an array of length zero.
	/// </summary>
	private bool IsTerraceFull(List<GameObject>[] _oTerraces)
	{
		for(int i = 0 ; i < _oTerraces.Length ; i++)
		{
			if(_oTerraces[i].Count != 0) {return false;}
		}
		return true;
	}

	/// <summary>
	/// Weighted pick among the rows that still have seats. With n such rows, a number from 1 to
	/// n(n+1)/2 is drawn, and GetIndex turns it into an index where entry k has weight k+1. For
	/// example, three rows give 1..6: 1 is index 0, 2–3 index 1 and 4–6 index 2. The last entries
	/// are the rows nearest row 01, so those tend to fill first.
	/// </summary>
	private int ChooseRowTerrace(List<GameObject>[] _loTerraces, List<List<string>> _lsTerraces)
	{
		m_llCurrentChooseRowTerrace.Clear();
		m_lsCurrentChooseRowTerrace.Clear();
		for(int i = 0 ; i < _loTerraces.Length ; i++)
		{
			if(_loTerraces[i].Count != 0)
			{
				m_llCurrentChooseRowTerrace.Add(_loTerraces[i]);
				m_lsCurrentChooseRowTerrace.Add(_lsTerraces[i]);
			}
		}
		// Sums 0..n into the triangular number n(n+1)/2; with five rows this is 15, the largest
		// value GetIndex handles.
		int iTotal = 0;
		for(int i = 0 ; i <= m_llCurrentChooseRowTerrace.Count; i++)
		{
			iTotal +=  i;
		}
		// Range's int upper bound is exclusive, hence iTotal + 1 so that iTotal itself can be
		// drawn.
		int iPosition = UnityEngine.Random.Range(1, iTotal + 1);

		return GetIndex(iPosition);
	}

	/// <summary>
	/// Maps the triangular buckets back to an index: 1 → 0, 2–3 → 1, 4–6 → 2, 7–10 → 3, and 11 or
	/// more → 4. This covers up to five rows, the most any side has.
	/// </summary>
	private int GetIndex(int x)
	{
		if(x == 1) {
			return 0;
		}
		else if(x == 2 || x == 3) {
			return 1;
		}
		else if(x >= 4 && x <= 6) {
			return 2;
		}
		else if(x >= 7 && x <= 10) {
			return 3;
		}
		else {
			return 4;
		}
	}

	/// <summary>
	/// Reveals a random remaining seat and keeps the object and name lists aligned by removing the
	/// same index from both. When the row's last seat goes, the now-empty name list, the same
	/// instance as its dictionary key, gives the row's index; the row is then queued for its group
	/// swap and counted in DEFS_MISSIONS.TERRACES_COMPLETED.
	/// </summary>
	private void ChooseSpectator(List<GameObject> _oTerrace, List<string> _sTerrace)
	{
		int iPos = UnityEngine.Random.Range(0, _oTerrace.Count);
		string sSpectatorSit = _sTerrace[iPos];
		ShowSpectator(_oTerrace[iPos], sSpectatorSit);
		// The sprite gets the full name and the animator plays the name without its last two
		// characters, for example SpectatorKidBSit01 as the sprite and SpectatorKidBSit as the
		// clip.
		sSpectatorSit = sSpectatorSit.Substring(0, sSpectatorSit.Length - 2);
		_oTerrace[iPos].GetComponent<tk2dSpriteAnimator>().Play(sSpectatorSit);
		_oTerrace.RemoveAt(iPos);
		_sTerrace.RemoveAt(iPos);
		if(_oTerrace.Count == 0)
		{
			int iGetPosTerrace = m_dTerraceToPositio[_sTerrace];
			m_loCurrentGroupsTerraces.Add(m_oTerracesGroupsArray[iGetPosTerrace]);
			m_loCurrentTerraces.Add(m_oTerracesArray[iGetPosTerrace]);
			DEFS_MISSIONS.TERRACES_COMPLETED += 1;
			// Restarting only resets the 0.5 s wait of this endless loop; rows already queued stay
			// queued.
			StopCoroutine("ChangeSpectatorsForGroup");
			StartCoroutine("ChangeSpectatorsForGroup");
		}
	}

	/// <summary>
	/// Every reveal passes through here. The seat is activated flat (y 0) and queued, and the
	/// pop-in chain starts only if none is running; otherwise the running chain reaches this seat
	/// after the ones ahead of it.
	/// </summary>
	private void ShowSpectator(GameObject _oSpectator, string _sSpectator)
	{
		m_iCurrentSpectatorsShow += 1;
		_oSpectator.SetActive(true);
		_oSpectator.transform.localScale = new Vector3(1f, 0f, 1f);
		tk2dSprite oSprite = _oSpectator.GetComponent<tk2dSprite>();
		oSprite.SetSprite(_sSpectator);
		m_loCurrentSpriteScale.Add(_oSpectator);

		if(!m_bAnimationIsPlaying)
		{
			m_bAnimationIsPlaying = true;
			StopCoroutine("SpectatorScaleHit");
			StartCoroutine("SpectatorScaleHit");
		}
	}

	/// <summary>
	/// Rows per side (x left, y centre, z right) for a terrace count. For 0 to 15 the three counts
	/// add up to the input, following the centre, left, right order of ShowTerraces; for example, 8
	/// gives (3, 3, 2). Any other input gives no rows.
	/// </summary>
	private Vector3 GetSizeTerraces(int _iLevel)
	{
		switch(_iLevel)
		{
			case 0:  {	return new Vector3(0.0f,0.0f,0.0f); }
			case 1:  {	return new Vector3(0.0f,1.0f,0.0f); }
			case 2:  {	return new Vector3(1.0f,1.0f,0.0f); }
			case 3:  {	return new Vector3(1.0f,1.0f,1.0f); }
			case 4:  {	return new Vector3(1.0f,2.0f,1.0f); }
			case 5:  {	return new Vector3(2.0f,2.0f,1.0f); }
			case 6:  {	return new Vector3(2.0f,2.0f,2.0f); }
			case 7:  {	return new Vector3(2.0f,3.0f,2.0f); }
			case 8:  {	return new Vector3(3.0f,3.0f,2.0f); }
			case 9:  {	return new Vector3(3.0f,3.0f,3.0f); }
			case 10:  {	return new Vector3(3.0f,4.0f,3.0f); }
			case 11:  {	return new Vector3(4.0f,4.0f,3.0f); }
			case 12:  {	return new Vector3(4.0f,4.0f,4.0f); }
			case 13:  {	return new Vector3(4.0f,5.0f,4.0f); }
			case 14:  {	return new Vector3(5.0f,5.0f,4.0f); }
			case 15:  {	return new Vector3(5.0f,5.0f,5.0f); }
			default:  {	return new Vector3(0.0f,0.0f,0.0f); }
		}
	}

	//-- Animations Spectator --------------------------------------------
	private IEnumerator SpectatorScaleHit()
	{
		// First pop-in stage for the front of the queue: it grows y from 0 toward 1.2. After 0.2 s
		// it starts SpectatorScaleLow and stops itself, and it ends on its own once the queue is
		// empty.
		m_fCurrentTime = 0;
		m_vCurrentScale.y = 0f;
		while(m_loCurrentSpriteScale.Count > 0)
		{
			m_fCurrentTime += Time.deltaTime;
			if(m_fCurrentTime < m_fDurationTime)
			{
				float fFractionTime = m_fCurrentTime*m_fDurationTimeHit;
				m_vCurrentScale.y = Mathf.Lerp(0f, m_fScaleHit, fFractionTime);
				m_loCurrentSpriteScale[0].transform.localScale = m_vCurrentScale;
				yield return null;
			}
			else
			{
				// Because it stops itself by name, it is not resumed after the yield below, so
				// only the newly started stage carries on.
				StopCoroutine("SpectatorScaleHit");
				StopCoroutine("SpectatorScaleLow");
				StartCoroutine("SpectatorScaleLow");
				yield return null;
			}
		}
	}

	/// <summary>
	/// Second stage: it lerps y from 1.2 toward 0.7 for 0.2 s, with the fraction reaching at most
	/// 0.2 × 3.33 ≈ 0.67, then hands over to SpectatorScale.
	/// </summary>
	private IEnumerator SpectatorScaleLow()
	{
		m_fCurrentTime = 0;
		while(m_loCurrentSpriteScale.Count > 0)
		{
			m_fCurrentTime += Time.deltaTime;
			if(m_fCurrentTime < m_fDurationTime)
			{
				float fFractionTime = m_fCurrentTime*m_fDurationTimeLow;
				m_vCurrentScale.y = Mathf.Lerp(m_fScaleHit, m_fScaleLow, fFractionTime);
				m_loCurrentSpriteScale[0].transform.localScale = m_vCurrentScale;
				yield return null;
			}
			else
			{
				StopCoroutine("SpectatorScaleLow");
				StopCoroutine("SpectatorScale");
				StartCoroutine("SpectatorScale");
				yield return null;
			}
		}
	}

	/// <summary>
	/// Final stage: it lerps y from 0.7 toward 1 for 0.2 s, then sets y to exactly 1, removes the
	/// finished seat from the queue, and either clears the playing flag or starts the rising stage
	/// for the next seat.
	/// </summary>
	private IEnumerator SpectatorScale()
	{
		m_fCurrentTime = 0f;
		while(m_loCurrentSpriteScale.Count > 0)
		{
			m_fCurrentTime += Time.deltaTime;
			if(m_fCurrentTime < m_fDurationTime)
			{
				float fFractionTime = m_fCurrentTime*m_fDurationTimeLow;
				m_vCurrentScale.y = Mathf.Lerp(m_fScaleLow, 1f, fFractionTime);
				m_loCurrentSpriteScale[0].transform.localScale = m_vCurrentScale;
				yield return null;
			}
			else
			{
				m_vCurrentScale.y = 1f;
				m_loCurrentSpriteScale[0].transform.localScale = m_vCurrentScale;
				// The stop takes effect at the next yield, so the removal and hand-off below still
				// run in this frame.
				StopCoroutine("SpectatorScale");
				m_loCurrentSpriteScale.RemoveAt(0);
				if(m_loCurrentSpriteScale.Count == 0)
				{
					m_bAnimationIsPlaying = false;
				}
				else
				{
					StopCoroutine("SpectatorScaleHit");
					StartCoroutine("SpectatorScaleHit");
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// Runs forever once started. Every 0.5 s, and only when no pop-in is pending, it swaps each
	/// queued row in order: every child object of the terrace is switched off and the group object
	/// is shown at full scale. Waiting for the pop-in queue keeps a row's last spectator visible
	/// until its animation ends.
	/// </summary>
	private IEnumerator ChangeSpectatorsForGroup()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			// This inner loop empties the whole row queue in one pass as long as no pop-in is
			// queued.
			while(m_loCurrentSpriteScale.Count == 0 && m_loCurrentGroupsTerraces.Count != 0)
			{
				Transform oTerraceTransform = m_loCurrentTerraces[0].transform;
				for(int i = 0 ; i< oTerraceTransform.childCount ; i ++)
				{
					oTerraceTransform.GetChild(i).gameObject.SetActive(false);
				}
				// The scale has to be reset because HideSpectators leaves group objects flattened
				// to y 0.
				m_loCurrentGroupsTerraces[0].transform.localScale = new Vector3(1f, 1f, 1f);
				m_loCurrentGroupsTerraces[0].SetActive(true);
				m_loCurrentGroupsTerraces.RemoveAt(0);
				m_loCurrentTerraces.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Sets every row group, side seat and upper-stand animator to the same frame rate,
	/// FPS_TERRACES times SLOW_MOTION. It must be called again whenever either value changes,
	/// because nothing in this class re-reads them.
	/// </summary>
	public void UpdateFpsAnimationsWithSlowMotion()
   {
      m_oLeftTerraceGroup01.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftTerraceGroup02.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftTerraceGroup03.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftTerraceGroup04.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftTerraceGroup05.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;

	   m_oCenterTerraceGroup01.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterTerraceGroup02.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterTerraceGroup03.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterTerraceGroup04.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterTerraceGroup05.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;

      m_oRightTerraceGroup01.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightTerraceGroup02.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightTerraceGroup03.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightTerraceGroup04.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightTerraceGroup05.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;

      m_oLeftSpectator01.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator02.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator03.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator04.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator05.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator06.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator07.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator08.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator09.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator10.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator11.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator12.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator13.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator14.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator15.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator16.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator17.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator18.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator19.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator20.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator21.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oLeftSpectator22.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;

	   m_oCenterSpectator01.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator02.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator03.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator04.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator05.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator06.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator07.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator08.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator09.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator10.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator11.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator12.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator13.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator14.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator15.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator16.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator17.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator18.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator19.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator20.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator21.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator22.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oCenterSpectator23.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;

	   m_oRightSpectator01.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator02.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator03.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator04.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator05.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator06.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator07.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator08.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator09.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator10.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator11.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator12.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator13.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator14.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator15.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator16.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator17.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator18.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator19.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator20.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator21.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   m_oRightSpectator22.GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;

	   int length = m_oAllUpSpectators.Length;
	   for(int i = 0 ; i < length ; i++)
	   {
			m_oAllUpSpectators[i].GetComponent<tk2dSpriteAnimator>().ClipFps = DataCache.FPS_TERRACES * DataCache.SLOW_MOTION;
	   }
   }
   //---
}
