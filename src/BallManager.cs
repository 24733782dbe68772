/*
 * Keeps a fixed pool for every kind of flying object, built once by Setup and reused by searching
 * the pool for a dead slot, and schedules launches in waves. Launch requests go into four parallel
 * lists (delay, position, velocity, type) through AddNewSequence. The Sequences coroutine drains
 * them in order, firing each entry once scaled time since the previous launch passes its delay.
 * When the lists are empty it invokes LaunchUpdate after m_fTimeToInvocke, and LaunchUpdate picks
 * the next wave from the counter m_iCount (or advances the tutorial steps) and restarts Sequences.
 * This loop feeds itself until the game state is END or ResetValues cancels it. Setup must run
 * before any other method, and CreateTutorial before the tutorial methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallManager : MonoBehaviour 
{
	//
	// HANDS
	//////////////////////
	private HandTutorial[] m_oHandsTutorialArray;

	//
	// BAD TUTORIAL ITEMS
	//////////////////////
	private int m_iCurrentIndexBadTutorial = 0;
	/// <summary>
	/// Ring of X-mark objects, created inactive by CreateTutorial and handed out by GetBadTutorial;
	/// m_iCurrentIndexBadTutorial above is its cursor.
	/// </summary>
	private GameObject[] m_oBadTutorialArray;

	//
	// BALLS
	//////////////////////
	private	GameObject[]	m_oBallGameObjectArray;
	/// <summary>
	/// Components cached from m_oBallGameObjectArray at the same index. Every typed pool below
	/// keeps this pairing, so slot i of the GameObject array and slot i of the component array are
	/// one object.
	/// </summary>
	private Ball[]			m_oBallArray;
	
	//
	// BALLS RUGBY
	//////////////////////
	private	GameObject[]	m_oBallRugbyGameObjectArray;
	private BallRugby[]		m_oBallRugbyArray;

	//
	// BALL CLASSIC
	//////////////////////
	private	GameObject[]	m_oBallClassicGameObjectArray;
	private BallClassic[]	m_oBallClassicArray;
	
	//
	// BEACH BALLS
	//////////////////////
	private	GameObject[]	m_oBeachBallGameObjectArray;
	private BeachBall[]		m_oBeachBallArray;
	
	//
	// WATERMELONS
	//////////////////////
	private	GameObject[]	m_oWatermelonGameObjectArray;
	private Watermelon[]	m_oWatermelonArray;
	
	//
	// WATERMELON MID
	//////////////////////
	private GameObject[]	m_oWatermelonMidGameObjectLeft;
	/// <summary>
	/// Left halves. Setup mirrors each one by negating its local x scale, so it faces the other way
	/// from the matching right half.
	/// </summary>
	private GameObject[]	m_oWatermelonMidGameObjectRight;
	private WatermelonMid[]	m_oWatermelonMidLeftArray;
	private WatermelonMid[]	m_oWatermelonMidRightArray;
	
	//
	// BANANAS
	//////////////////////
	private	GameObject[]	m_oBananaGameObjectArray;
	private Banana[]		m_oBananaArray;
	
	//
	// VESPAS
	//////////////////////
	private	GameObject[]	m_oVespaGameObjectArray;
	private Vespa[]			m_oVespaArray;
	
	//
	// VESPAS WHEEL
	//////////////////////
	private	GameObject[]	m_oVespaWheelGameObjectArray;
	private VespaWheel[]	m_oVespaWheelArray;
	
	//
	// BOMBS
	//////////////////////
	private	GameObject[]	m_oBombGameObjectArray;
	private Bomb[]			m_oBombArray;
	
	//
	// BOTTLEJB
	//////////////////////
	private	GameObject[]	m_oBottleJBGameObjectArray;
	private BottleJB[]		m_oBottleJBArray;

	//
	// PIGHEAD
	//////////////////////
	private GameObject[]	m_oPigHeadGameObjectArray;
	private PigHead[]		m_oPigHeadArray;

	//
	// LIGHTER
	//////////////////////
	private GameObject[]	m_oLighterGameObjectArray;
	private Lighter[]		m_oLighterArray;

	//
	// CLOCK
	//////////////////////
	private GameObject[]	m_oClockGameObjectArray;
	private Clock[]			m_oClockArray;

	//
	// SCREEN BOUNDS
	//////////////////////
	private float						m_fScreenBoundsLeft;
	/// <summary>
	/// Read from the Manager once in Setup; the left and right values are used directly as spawn x
	/// positions for side launches.
	/// </summary>
	private float						m_fScreenBoundsRight;
	private float						m_fScreenBoundsBottom;
	private float						m_fScreenBoundsTop;
	/// <summary>
	/// Usable vertical span: top minus bottom minus m_fMargin. It is computed in Setup and scaled
	/// by GetPostionYInScreen.
	/// </summary>
	private float						m_fScreenHeight;

	//
	// VARS
	//////////////////////
	public Vector2						m_vLaunchVelocityMin = new Vector2(20f, 0f);
	public Vector2						m_vLaunchVelocityMax = new Vector2(40f, 10f);
	public float						m_vLaunchPositionMin = 30f;
	public float						m_vLaunchPositionMax = 200f;
	/// <summary>
	/// Size of the X-mark ring; GetBadTutorial wraps its cursor modulo this count.
	/// </summary>
	private int							m_iMaxBadTutorial = 4;
	/// <summary>
	/// Offset added to every spawn height, and also subtracted from m_fScreenHeight.
	/// </summary>
	private float 						m_fMargin = 30f;

	/// <summary>
	/// Scaled time since the last launch. Sequences adds to it each frame and LaunchBalls sets it
	/// back to zero, so every queued delay counts from the previous launch, not from the start of
	/// the wave.
	/// </summary>
	private float 						m_fCurrentTime;
	/// <summary>
	/// Wave counter, raised once per non-tutorial LaunchUpdate. It drives launch speed, the gap
	/// between waves, the odds of a bad object, and which types GetGoodBall and GetBadBall can
	/// return.
	/// </summary>
	private int							m_iCount;
	/// <summary>
	/// Launch queue kept as four lists indexed together. AddNewSequence appends to all four and
	/// Sequences removes index 0 from all four, so any change must keep their lengths equal.
	/// </summary>
	private List<float> 				m_lfListSequenceTime = new List<float>();
	private List<Vector3> 				m_lvListSequencePosition = new List<Vector3>();
	private List<Vector2> 				m_lvListSequenceSpeed = new List<Vector2>();
	private List<DEFS.BALL_TYPES> 		m_leListSequenceTypes = new List<DEFS.BALL_TYPES>();
	/// <summary>
	/// Beach-ball speed mode. At -1, LaunchBalls picks a random horizontal multiplier; a value n of
	/// zero or more gives 0.5*(n+1) and counts down by one per beach ball.
	/// </summary>
	private int							m_iRandomBallBeach = -1;
	/// <summary>
	/// Delay between waves, and between entries of a normal wave; LaunchUpdate recalculates it
	/// before building each wave.
	/// </summary>
	private float						m_fTimeToInvocke = 1f;

	/// <summary>
	/// Unity calls Start once before the first frame, so the pools exist before any launch or
	/// update method can reach them.
	/// </summary>
	void Start () 
	{
		Setup();
	}
	// START	
		
	private float GetPostionYInScreen(float _fFaction)
	{
		// Maps a fraction of the usable height to a local y. With bottom -100 (so top 100),
		// m_fScreenHeight is 100 - (-100) - 30 = 170; then 0.5 gives 170*0.5+30 = 115 and 1.1
		// gives 217. Fractions over 1 place objects past the usable span.
		return m_fScreenHeight * _fFaction + m_fMargin;
	}

	// All the stuff related to the very first tutorial
	public void CreateTutorial()
	{
		// Hands
		m_oHandsTutorialArray = new HandTutorial[7];
		// Seven hands. ViewPointsSequenceGood uses indices 0, 1, 2, 3, 5 and 6, and index 4 is
		// kept for the vespa wheel; KillHandTutorial reaches them by the same indices.
		for(int i = 0; i < 7; i++)
		{
			m_oHandsTutorialArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/HandTutorial"))).GetComponent<HandTutorial>();
			m_oHandsTutorialArray[i].Initialize();
		}
		// X mark
		m_oBadTutorialArray = new GameObject[m_iMaxBadTutorial];
		for(int j = 0; j < m_iMaxBadTutorial; j++)
		{
			// The marks are parented under the same camera anchor as the launched objects, so
			// copying an object's localPosition places a mark on it.
			m_oBadTutorialArray[j] = ((GameObject)Instantiate(Resources.Load("Prefabs/BadTutorial")));
			m_oBadTutorialArray[j].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBadTutorialArray[j].SetActive(false);
		}
	}
	private GameObject GetBadTutorial()
	{
		// The cursor is pre-incremented, so the first call returns slot 1, then 2, 3, 0. Four
		// calls in a row, as in ShowXInBadItems, therefore return four different marks.
		return m_oBadTutorialArray[++m_iCurrentIndexBadTutorial % m_iMaxBadTutorial];
	}
	/// <summary>
	/// Deactivates every mark in the ring, whether or not it was shown.
	/// </summary>
	private void HideBadItems()
	{
		for(int i = 0; i < m_iMaxBadTutorial; i++)
		{
			m_oBadTutorialArray[i].SetActive(false);
		}
	}

	// SETUP
	public void Setup()
	{
		// Bounds
		m_fScreenBoundsLeft = Singleton<Manager>.Instance.ScreenBoundsLeft;
		m_fScreenBoundsRight = Singleton<Manager>.Instance.ScreenBoundsRight;
		m_fScreenBoundsBottom = Singleton<Manager>.Instance.ScreenBoundsBottom;
		// The top bound is taken as the mirror of the bottom one, so the vertical range is
		// symmetric about the anchor's y origin.
		m_fScreenBoundsTop = -m_fScreenBoundsBottom;

		m_fScreenHeight = m_fScreenBoundsTop - m_fScreenBoundsBottom - m_fMargin;

		//
		// BALLS
		//////////////////////
		m_oBallGameObjectArray = new GameObject[DEFS.MAX_Q_BALL];
		// Every pool follows this pattern: instantiate the prefab from Resources, parent it under
		// Camera2DAnchorLC so positions are local to that anchor, and cache its component. Pool
		// sizes come from the DEFS constants and stay fixed afterwards.
		m_oBallArray = new Ball[DEFS.MAX_Q_BALL];
		for (int i = 0; i < DEFS.MAX_Q_BALL; i++)
		{
			m_oBallGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Ball")));
			m_oBallGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBallArray[i] = m_oBallGameObjectArray[i].GetComponent<Ball>();
		}
		
		//
		// BALLS RUGBY
		//////////////////////
		m_oBallRugbyGameObjectArray = new GameObject[DEFS.MAX_Q_BALL_RUGBY];
		m_oBallRugbyArray = new BallRugby[DEFS.MAX_Q_BALL_RUGBY];
		for (int i = 0; i < DEFS.MAX_Q_BALL_RUGBY; i++)
		{
			m_oBallRugbyGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/BallRugby")));
			m_oBallRugbyGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBallRugbyArray[i] = m_oBallRugbyGameObjectArray[i].GetComponent<BallRugby>();
		}
		
		//
		// BALL CLASSIC
		//////////////////////
		m_oBallClassicGameObjectArray = new GameObject[DEFS.MAX_Q_BALL_CLASSIC];
		m_oBallClassicArray = new BallClassic[DEFS.MAX_Q_BALL_CLASSIC];
		for (int i = 0; i < DEFS.MAX_Q_BALL_CLASSIC; i++)
		{
			m_oBallClassicGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/BallClassic")));
			m_oBallClassicGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBallClassicArray[i] = m_oBallClassicGameObjectArray[i].GetComponent<BallClassic>();
		}
		
		//
		// BEACH BALLS
		//////////////////////
		m_oBeachBallGameObjectArray = new GameObject[DEFS.MAX_Q_BEACH_BALL];
		m_oBeachBallArray = new BeachBall[DEFS.MAX_Q_BEACH_BALL];
		for (int i = 0; i < DEFS.MAX_Q_BEACH_BALL; i++)
		{
			m_oBeachBallGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/BeachBall")));
			m_oBeachBallGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBeachBallArray[i] = m_oBeachBallGameObjectArray[i].GetComponent<BeachBall>();
		}
		
		//
		// WATERMELONS
		//////////////////////
		m_oWatermelonGameObjectArray = new GameObject[DEFS.MAX_Q_WATERMELON];
		m_oWatermelonArray = new Watermelon[DEFS.MAX_Q_WATERMELON];
		for (int i = 0; i < DEFS.MAX_Q_WATERMELON ; i++)
		{
			m_oWatermelonGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Watermelon")));
			m_oWatermelonGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oWatermelonArray[i] = m_oWatermelonGameObjectArray[i].GetComponent<Watermelon>();
		}
		
		//
		// WATERMELON MID
		//////////////////////
		m_oWatermelonMidGameObjectLeft = new GameObject[DEFS.MAX_Q_WATERMELON_BREAK];
		m_oWatermelonMidGameObjectRight = new GameObject[DEFS.MAX_Q_WATERMELON_BREAK];
		m_oWatermelonMidLeftArray = new WatermelonMid[DEFS.MAX_Q_WATERMELON_BREAK];
		m_oWatermelonMidRightArray = new WatermelonMid[DEFS.MAX_Q_WATERMELON_BREAK];
		for (int i = 0; i < DEFS.MAX_Q_WATERMELON_BREAK ; i++)
		{
			m_oWatermelonMidGameObjectLeft[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/WatermelonMid")));
			m_oWatermelonMidGameObjectRight[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/WatermelonMid")));
			m_oWatermelonMidGameObjectLeft[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oWatermelonMidGameObjectRight[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oWatermelonMidLeftArray[i] = m_oWatermelonMidGameObjectLeft[i].GetComponent<WatermelonMid>();
			m_oWatermelonMidRightArray[i] = m_oWatermelonMidGameObjectRight[i].GetComponent<WatermelonMid>();
			Vector3 vSave = m_oWatermelonMidGameObjectLeft[i].transform.localScale;
			// Flipping the x scale mirrors the left half; the right half keeps the prefab's
			// orientation.
			m_oWatermelonMidGameObjectLeft[i].transform.localScale = new Vector3( -vSave.x, vSave.y, vSave.z);
		}
		
		//
		// BANANAS
		//////////////////////
		m_oBananaGameObjectArray = new GameObject[DEFS.MAX_Q_BANANA];
		m_oBananaArray = new Banana[DEFS.MAX_Q_BANANA];
		for (int i = 0; i < DEFS.MAX_Q_BANANA ; i++)
		{
			m_oBananaGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Banana")));
			m_oBananaGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBananaArray[i] = m_oBananaGameObjectArray[i].GetComponent<Banana>();
		}
		
		//
		// VESPA
		//////////////////////
		m_oVespaGameObjectArray = new GameObject[DEFS.MAX_Q_VESPA];
		m_oVespaArray = new Vespa[DEFS.MAX_Q_VESPA];
		for (int i = 0; i < DEFS.MAX_Q_VESPA ; i++)
		{
			m_oVespaGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Vespa")));
			m_oVespaGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oVespaArray[i] = m_oVespaGameObjectArray[i].GetComponent<Vespa>();
		}
		
		//
		// VESPA WHEEL
		//////////////////////
		m_oVespaWheelGameObjectArray = new GameObject[DEFS.MAX_Q_VESPA_WHEEL];
		m_oVespaWheelArray = new VespaWheel[DEFS.MAX_Q_VESPA_WHEEL];
		for (int i = 0; i < DEFS.MAX_Q_VESPA_WHEEL ; i++)
		{
			m_oVespaWheelGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/VespaWheel")));
			m_oVespaWheelGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oVespaWheelArray[i] = m_oVespaWheelGameObjectArray[i].GetComponent<VespaWheel>();
		}
		
		//
		// BOMBS
		//////////////////////
		m_oBombGameObjectArray = new GameObject[DEFS.MAX_Q_BOMBS];
		m_oBombArray = new Bomb[DEFS.MAX_Q_BOMBS];
		for (int i = 0; i < DEFS.MAX_Q_BOMBS ; i++)
		{
			m_oBombGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Bomb")));
			m_oBombGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBombArray[i] = m_oBombGameObjectArray[i].GetComponent<Bomb>();
		}

		//
		// BOTTLE JB
		//////////////////////
		m_oBottleJBGameObjectArray = new GameObject[DEFS.MAX_Q_JB_BOTTLES];
		m_oBottleJBArray = new BottleJB[DEFS.MAX_Q_JB_BOTTLES];
		for (int i = 0; i < DEFS.MAX_Q_JB_BOTTLES ; i++)
		{
			m_oBottleJBGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/BottleJB")));
			m_oBottleJBGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oBottleJBArray[i] = m_oBottleJBGameObjectArray[i].GetComponent<BottleJB>();
		}
		
		//
		// PIG HEAD
		//////////////////////
		m_oPigHeadGameObjectArray = new GameObject[DEFS.MAX_Q_PIGHEAD];
		m_oPigHeadArray = new PigHead[DEFS.MAX_Q_PIGHEAD];
		for (int i = 0; i < DEFS.MAX_Q_PIGHEAD ; i++)
		{
			m_oPigHeadGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/PigHead")));
			m_oPigHeadGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oPigHeadArray[i] = m_oPigHeadGameObjectArray[i].GetComponent<PigHead>();
		}
		
		//
		// LIGHTER
		//////////////////////
		m_oLighterGameObjectArray = new GameObject[DEFS.MAX_Q_LIGHTER];
		m_oLighterArray = new Lighter[DEFS.MAX_Q_LIGHTER];
		for (int i = 0; i < DEFS.MAX_Q_LIGHTER ; i++)
		{
			m_oLighterGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Lighter")));
			m_oLighterGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oLighterArray[i] = m_oLighterGameObjectArray[i].GetComponent<Lighter>();
		}

		//
		// CLOCK
		//////////////////////
		m_oClockGameObjectArray = new GameObject[DEFS.MAX_Q_LIGHTER];
		m_oClockArray = new Clock[DEFS.MAX_Q_LIGHTER];
		for (int i = 0; i < DEFS.MAX_Q_LIGHTER ; i++)
		{
			m_oClockGameObjectArray[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Clock")));
			m_oClockGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_oClockArray[i] = m_oClockGameObjectArray[i].GetComponent<Clock>();
		}
	}	
	
	// BALLS
	public void UpdateBalls()
	{
		// Motion advances only for live objects; dead ones wait idle in the pool until
		// GetFirstAvailable hands them out again.
		for(int i = 0; i < DEFS.MAX_Q_BALL; i++)
		{
			Ball oBall = m_oBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	/// <summary>
	/// Calls Kill only on slots that are not already dead. Each Kill method below follows the same
	/// rule for its own pool.
	/// </summary>
	public void KillBalls()
	{
		for(int i = 0; i < DEFS.MAX_Q_BALL; i++)
		{
			Ball oBall = m_oBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// BALLS RUGBY
	public void UpdateBallRugbys()
	{
		for(int i = 0; i < DEFS.MAX_Q_BALL_RUGBY; i++)
		{
			BallRugby oBall = m_oBallRugbyArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillBallRugbys()
	{
		for(int i = 0; i < DEFS.MAX_Q_BALL_RUGBY; i++)
		{
			BallRugby oBall = m_oBallRugbyArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// BALL CLASSIC
	public void UpdateBallClassics()
	{
		for(int i = 0; i < DEFS.MAX_Q_BALL_CLASSIC; i++)
		{
			BallClassic oBall = m_oBallClassicArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillBallClassics()
	{
		for(int i = 0; i < DEFS.MAX_Q_BALL_CLASSIC; i++)
		{
			BallClassic oBall = m_oBallClassicArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// BEACH BALLS
	public void UpdateBeachBalls()
	{
		for(int i = 0; i < DEFS.MAX_Q_BEACH_BALL; i++)
		{
			BeachBall oBall = m_oBeachBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillBeachBalls()
	{
		for(int i = 0; i < DEFS.MAX_Q_BEACH_BALL; i++)
		{
			BeachBall oBall = m_oBeachBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// WATERMELONS
	public void UpdateWatermelons()
	{
		for(int i = 0; i < DEFS.MAX_Q_WATERMELON; i++)
		{
			Watermelon oBall = m_oWatermelonArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillWatermelons()
	{
		for(int i = 0; i < DEFS.MAX_Q_WATERMELON; i++)
		{
			Watermelon oBall = m_oWatermelonArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// WATERMELONS MIDS
	public void UpdateWatermelonsMid()
	{
		for(int i = 0; i < DEFS.MAX_Q_WATERMELON_BREAK; i++)
		{
			WatermelonMid oWatermelonMidL = m_oWatermelonMidLeftArray[i];
			WatermelonMid oWatermelonMidR = m_oWatermelonMidRightArray[i];
			if(!oWatermelonMidL.IsDead)
			{
				oWatermelonMidL.UpdateMotion();
			}
			if(!oWatermelonMidR.IsDead)
			{
				oWatermelonMidR.UpdateMotion();
			}
		}
	}
	
	public void KillWatermelonsMid()
	{
		for(int i = 0; i < DEFS.MAX_Q_WATERMELON_BREAK; i++)
		{
			WatermelonMid oWatermelonMidL = m_oWatermelonMidLeftArray[i];
			WatermelonMid oWatermelonMidR = m_oWatermelonMidRightArray[i];
			if(!oWatermelonMidL.IsDead)
			{
				oWatermelonMidL.Kill();
			}
			if(!oWatermelonMidR.IsDead)
			{
				oWatermelonMidR.Kill();
			}
		}
	}
	
	// BANANAS
	public void UpdateBananas()
	{
		for(int i = 0; i < DEFS.MAX_Q_BANANA; i++)
		{
			Banana oBall = m_oBananaArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillBananas()
	{
		for(int i = 0; i < DEFS.MAX_Q_BANANA; i++)
		{
			Banana oBall = m_oBananaArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// VESPAS
	public void UpdateVespas()
	{
		for(int i = 0; i < DEFS.MAX_Q_VESPA; i++)
		{
			Vespa oBall = m_oVespaArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillVespas()
	{
		for(int i = 0; i < DEFS.MAX_Q_VESPA; i++)
		{
			Vespa oBall = m_oVespaArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// VESPAS WHEEL
	public void UpdateVespaWheels()
	{
		for(int i = 0; i < DEFS.MAX_Q_VESPA_WHEEL; i++)
		{
			VespaWheel oBall = m_oVespaWheelArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillVespaWheels()
	{
		for(int i = 0; i < DEFS.MAX_Q_VESPA_WHEEL; i++)
		{
			VespaWheel oBall = m_oVespaWheelArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// BOMBS
	public void UpdateBombs()
	{
		for(int i = 0; i < DEFS.MAX_Q_BOMBS; i++)
		{
			Bomb oBall = m_oBombArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillBombs()
	{
		for(int i = 0; i < DEFS.MAX_Q_BOMBS; i++)
		{
			Bomb oBall = m_oBombArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}
	
	// BOTTLES JB
	public void UpdateBottleJB()
	{
		for(int i = 0; i < DEFS.MAX_Q_JB_BOTTLES; i++)
		{
			BottleJB oBall = m_oBottleJBArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillBottleJB()
	{
		for(int i = 0; i < DEFS.MAX_Q_JB_BOTTLES; i++)
		{
			BottleJB oBall = m_oBottleJBArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}

	// PIG HEAD
	public void UpdatePigHead()
	{
		for(int i = 0; i < DEFS.MAX_Q_PIGHEAD; i++)
		{
			PigHead oBall = m_oPigHeadArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillPigHead()
	{
		for(int i = 0; i < DEFS.MAX_Q_PIGHEAD; i++)
		{
			PigHead oBall = m_oPigHeadArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}

	// LIGHTER
	public void UpdateLighter()
	{
		for(int i = 0; i < DEFS.MAX_Q_LIGHTER; i++)
		{
			Lighter oBall = m_oLighterArray[i];
			if(!oBall.IsDead)
			{
				oBall.UpdateMotion();
			}
		}
	}
	
	public void KillLighter()
	{
		for(int i = 0; i < DEFS.MAX_Q_LIGHTER; i++)
		{
			Lighter oBall = m_oLighterArray[i];
			if(!oBall.IsDead)
			{
				oBall.Kill();
			}
		}
	}

	// CLOCK
	public void UpdateClock()
	{
		for(int i = 0; i < DEFS.MAX_Q_CLOCK; i++)
		{
			Clock oClock = m_oClockArray[i];
			if(!oClock.IsDead)
			{
				oClock.UpdateMotion();
			}
		}
	}
	
	public void KillClock()
	{
		for(int i = 0; i < DEFS.MAX_Q_CLOCK; i++)
		{
			Clock oClock = m_oClockArray[i];
			if(!oClock.IsDead)
			{
				oClock.Kill();
			}
		}
	}
	
	// HIGHLIGHT ON
	public void HighlightOnAllObjects()
	{
		// Goes over every pool except the watermelon halves, calling HighlightOn only on live
		// objects. HighlightOffAllObjects below mirrors this pool for pool.
		for(int i = 0; i < DEFS.MAX_Q_BALL; i++)
		{
			Ball oBall = m_oBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_BALL_RUGBY; i++)
		{
			BallRugby oBall = m_oBallRugbyArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_BALL_CLASSIC; i++)
		{
			BallClassic oBall = m_oBallClassicArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_BEACH_BALL; i++)
		{
			BeachBall oBall = m_oBeachBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_WATERMELON; i++)
		{
			Watermelon oBall = m_oWatermelonArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_BANANA; i++)
		{
			Banana oBall = m_oBananaArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_VESPA; i++)
		{
			Vespa oBall = m_oVespaArray[i];
			if(!oBall.IsDead) 
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_VESPA_WHEEL; i++)
		{
			VespaWheel oBall = m_oVespaWheelArray[i];
			if(!oBall.IsDead) 
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_BOMBS; i++)
		{
			Bomb oBall = m_oBombArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_JB_BOTTLES; i++)
		{
			BottleJB oBall = m_oBottleJBArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_PIGHEAD; i++)
		{
			PigHead oBall = m_oPigHeadArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_LIGHTER; i++)
		{
			Lighter oBall = m_oLighterArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOn();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_CLOCK; i++)
		{
			Clock oClock = m_oClockArray[i];
			if(!oClock.IsDead)
			{
				oClock.HighlightOn();
			}
		}
	}
	
	// HIGHLIGHT OFF
	public void HighlightOffAllObjects()
	{
		for(int i = 0; i < DEFS.MAX_Q_BALL; i++)
		{
			Ball oBall = m_oBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();		
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_BALL_RUGBY; i++)
		{
			BallRugby oBall = m_oBallRugbyArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_BALL_CLASSIC; i++)
		{
			BallClassic oBall = m_oBallClassicArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_BEACH_BALL; i++)
		{
			BeachBall oBall = m_oBeachBallArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_WATERMELON; i++)
		{
			Watermelon oBall = m_oWatermelonArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_BANANA; i++)
		{
			Banana oBall = m_oBananaArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_VESPA; i++)
		{
			Vespa oBall = m_oVespaArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_VESPA_WHEEL; i++)
		{
			VespaWheel oBall = m_oVespaWheelArray[i];
			if(!oBall.IsDead) 
			{
				oBall.HighlightOff();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_BOMBS; i++)
		{
			Bomb oBall = m_oBombArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}
		
		for(int i = 0; i < DEFS.MAX_Q_JB_BOTTLES; i++)
		{
			BottleJB oBall = m_oBottleJBArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_PIGHEAD; i++)
		{
			PigHead oBall = m_oPigHeadArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_LIGHTER; i++)
		{
			Lighter oBall = m_oLighterArray[i];
			if(!oBall.IsDead)
			{
				oBall.HighlightOff();
			}
		}

		for(int i = 0; i < DEFS.MAX_Q_CLOCK; i++)
		{
			Clock oClock = m_oClockArray[i];
			if(!oClock.IsDead)
			{
				oClock.HighlightOff();
			}
		}
	}
	
	// OBJECTS
	public int GetFirstAvailable(DEFS.BALL_TYPES _eType)
	{
		// Linear search for the lowest-index dead object in the given type's pool. The result
		// indexes that type's arrays; left and right watermelon halves are searched separately.
		switch(_eType)
		{
			case DEFS.BALL_TYPES.BALL_STANDARD:
			{
				for(int i = 0; i < DEFS.MAX_Q_BALL; i++)
				{
					Ball oBall = m_oBallArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}
		
			case DEFS.BALL_TYPES.BALL_RUGBY:
			{
				for(int i = 0; i < DEFS.MAX_Q_BALL_RUGBY; i++)
				{
					BallRugby oBall = m_oBallRugbyArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}
		
			case DEFS.BALL_TYPES.BALL_CLASSIC:
			{
				for(int i = 0; i < DEFS.MAX_Q_BALL_CLASSIC; i++)
				{
					BallClassic oBall = m_oBallClassicArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}	
				break;
			}
		
			case DEFS.BALL_TYPES.BEACH_BALL:
			{
				for(int i = 0; i < DEFS.MAX_Q_BEACH_BALL; i++)
				{
					BeachBall oBall = m_oBeachBallArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}
		
			case DEFS.BALL_TYPES.WATERMELON:
			{
				for(int i = 0; i < DEFS.MAX_Q_WATERMELON; i++)
				{
					Watermelon oBall = m_oWatermelonArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;	
			}
		
			case DEFS.BALL_TYPES.WATERMELONMID_LEFT:
			{
				for(int i = 0; i < DEFS.MAX_Q_WATERMELON_BREAK; i++)
				{
					WatermelonMid oBall = m_oWatermelonMidLeftArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;			
			}
		
			case DEFS.BALL_TYPES.WATERMELONMID_RIGHT:
			{
				for(int i = 0; i < DEFS.MAX_Q_WATERMELON_BREAK; i++)
				{
					WatermelonMid oBall = m_oWatermelonMidRightArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}
				
			case DEFS.BALL_TYPES.BANANA:
			{
				for(int i = 0; i < DEFS.MAX_Q_BANANA; i++)
				{
					Banana oBall = m_oBananaArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}

			case DEFS.BALL_TYPES.VESPA:
			{
				for(int i = 0; i < DEFS.MAX_Q_VESPA; i++)
				{
					Vespa oBall = m_oVespaArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;	
			}
				
			case DEFS.BALL_TYPES.VESPA_WHEEL:
			{
				for(int i = 0; i < DEFS.MAX_Q_VESPA_WHEEL; i++)
				{
					VespaWheel oBall = m_oVespaWheelArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;	
			}
				
			case DEFS.BALL_TYPES.BOMB:
			{
				for(int i = 0; i < DEFS.MAX_Q_BOMBS; i++)
				{
					Bomb oBall = m_oBombArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}
			
			case DEFS.BALL_TYPES.BOTTLEJB:
			{
				for(int i = 0; i < DEFS.MAX_Q_JB_BOTTLES; i++)
				{
					BottleJB oBall = m_oBottleJBArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}

			case DEFS.BALL_TYPES.PIGHEAD:
			{
				for(int i = 0; i < DEFS.MAX_Q_PIGHEAD; i++)
				{
					PigHead oBall = m_oPigHeadArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}

			case DEFS.BALL_TYPES.LIGHTER:
			{
				for(int i = 0; i < DEFS.MAX_Q_LIGHTER; i++)
				{
					Lighter oBall = m_oLighterArray[i];
					if(oBall.IsDead)
					{
						return i;
					}
				}
				break;
			}

			case DEFS.BALL_TYPES.CLOCK:
			{
				for(int i = 0; i < DEFS.MAX_Q_CLOCK; i++)
				{
					Clock oClock = m_oClockArray[i];
					if(oClock.IsDead)
					{
						return i;
					}
				}
				break;
			}
		}
		
		// -1 means the pool is full or the type has no case here. Every caller checks for a
		// non-negative index and otherwise drops the launch silently.
		return -1;
	}
	
	// SEQUENCES
	public void LaunchBallsSequence(int _iNumberGoodBalls, int _iNumberBadBalls)
	{
		// VARS
		float fVelX 		= UnityEngine.Random.Range(1f, Mathf.Clamp(1.5f + m_iCount *0.05f, 1f, 2.5f)) * (60 + RandomClass.GetRandom0_5() + RandomClass.GetRandom0_5());
		// The vertical launch speed is 30 plus a random part whose range widens by one per wave, up to 20.
		float fVelY  = 30f + UnityEngine.Random.Range(0, Mathf.Clamp(m_iCount, 0, 20));
		// The horizontal speed above is a random factor between 1 and a cap, times 60 plus two
		// RandomClass.GetRandom0_5 draws. The cap grows by 0.05 per wave from 1.5 and stops at 2.5
		// from wave 20. The height fraction here lies in [0.3, 1.1] and is shared by every entry
		// of the wave.
		float fPosPercentY 		= 0.3f + UnityEngine.Random.Range(0.0f, 0.8f);
		
		// Types
		int iTotalQuantity = (_iNumberBadBalls + _iNumberGoodBalls);
		// The list is shuffled, so a bad entry can land anywhere in the wave.
		List<DEFS.BALL_TYPES> ltBallTypes = GetListBalls(iTotalQuantity, _iNumberBadBalls);

		float fWaitToSpawn = 0f;
		// The first wave after a reset waits 3 s before its first launch. Later waves start at
		// once when Sequences runs, because their gap was already spent in the Invoke delay.
		if(m_iCount == 0)
		{
			fWaitToSpawn = 3f;
		}
		for(int i = 0; i < iTotalQuantity; i++)
		{
			// Entries after the first are spaced by m_fTimeToInvocke, measured from the previous
			// launch because LaunchBalls resets m_fCurrentTime.
			if(i > 0)
			{
				fWaitToSpawn = m_fTimeToInvocke;
			}
			// Each entry picks a side on its own. From the left bound it gets +fVelX, from the
			// right bound -fVelX, and both get the vertical speed negated.
			if(RandomClass.GetRandom0_1() == 0)
			{
				AddNewSequence(m_fScreenBoundsLeft, fPosPercentY, fVelX, -fVelY, ltBallTypes[i], fWaitToSpawn);
			}
			else
			{
				AddNewSequence(m_fScreenBoundsRight, fPosPercentY, -fVelX, -fVelY, ltBallTypes[i], fWaitToSpawn);
			}
		}
	}
	public void LaunchSpecialRugbyBalls()
	{
		// The main type comes from GetGoodBall, so this wave is not limited to rugby balls. When
		// GetRandom0_5 returns 0 the roles swap, and the outer objects become BOTTLEJB.
		DEFS.BALL_TYPES eTypeWhichBall = GetGoodBall();
		DEFS.BALL_TYPES eTypeBadBall = DEFS.BALL_TYPES.BOTTLEJB;
		if(RandomClass.GetRandom0_5() == 0)
		{
			eTypeBadBall = eTypeWhichBall;
			eTypeWhichBall = DEFS.BALL_TYPES.BOTTLEJB;
		}
		// Set to 6 so any beach balls in this wave use the countdown multipliers 3.5, 3, 2.5, 2
		// and 1.5 instead of random ones.
		m_iRandomBallBeach = 6;
		// Five objects in a row at x -60 to 60, starting at height fraction 1.1 with no horizontal
		// speed and vertical speed -50. Only the first waits (0.2 s); Sequences launches the
		// zero-delay entries after it in the same frame.
		AddNewSequence(-60f, 1.1f, 0f , -50f, eTypeWhichBall, 0.2f);
		AddNewSequence(-30f, 1.1f, 0f , -50f, eTypeWhichBall, 0f);
		// The middle slot holds the other type only when GetRandom0_4 returns 0.
		if(RandomClass.GetRandom0_4() == 0)
		{
			AddNewSequence(0f, 1.1f, 0f , -50f, eTypeBadBall, 0f);
		}
		else
		{
			AddNewSequence(0f, 1.1f, 0f , -50f, eTypeWhichBall, 0f);
		}
		AddNewSequence(30f, 1.1f, 0f , -50f, eTypeWhichBall, 0f);
		AddNewSequence(60f, 1.1f, 0f , -50f, eTypeWhichBall, 0f);
	}
	public void LaunchSpecialBeachBalls(bool _bChangeSide)
	{
		float velY = 30f;
		float posPercentY = 0.6f;
		float time = 0.5f;
		float velX = -90f;
		// By default the balls start at the right bound moving left. GetRandom0_1 returning 0
		// switches to the left bound and makes velX positive.
		float randomSide = m_fScreenBoundsRight;
		if(RandomClass.GetRandom0_1() == 0)
		{
			randomSide = m_fScreenBoundsLeft;
			velX *= -1f;
		}
		m_iRandomBallBeach = 6;

		// All five entries share one good type; after the first, each waits 0.5 s from the launch
		// before it.
		DEFS.BALL_TYPES eTypeWhichBall = GetGoodBall();
		// If the type drawn is BEACH_BALL, take velX = -90. The first ball stays within the ±100
		// cap and leaves at -90×3.5 = -315. The second has -99 and leaves at ×3 = -297. The
		// third's -108.9 is capped to -100, then ×2.5 = -250.
		AddNewSequence(randomSide, posPercentY, velX , velY, eTypeWhichBall, 0f);
		// Each following ball is thrown 10% harder horizontally. When _bChangeSide is true it also
		// starts from the opposite edge, with its direction mirrored.
		velX *= 1.1f;
		if(_bChangeSide)
		{
			randomSide *= -1f;
			velX *= -1f; 
		}
		AddNewSequence(randomSide, posPercentY, velX , velY, eTypeWhichBall, time);
		velX *= 1.1f;
		if(_bChangeSide)
		{
			randomSide *= -1f;
			velX *= -1f; 
		}
		AddNewSequence(randomSide, posPercentY, velX , velY, eTypeWhichBall, time);
		velX *= 1.1f;
		if(_bChangeSide)
		{
			randomSide *= -1f;
			velX *= -1f; 
		}
		AddNewSequence(randomSide, posPercentY, velX , velY, eTypeWhichBall, time);
		velX *= 1.1f;
		if(_bChangeSide)
		{
			randomSide *= -1f;
			velX *= -1f; 
		}
		AddNewSequence(randomSide, posPercentY, velX , velY, eTypeWhichBall, time);
		velX *= 1.1f;
		if(_bChangeSide)
		{
			randomSide *= -1f;
			velX *= -1f; 
		}
		AddNewSequence(randomSide, posPercentY, velX , velY, eTypeWhichBall, time);
	}

	/// <summary>
	/// Stops the wave loop entirely: zeroes the wave counter, stops the Sequences coroutine,
	/// empties all four queue lists together and cancels any pending LaunchUpdate. Nothing launches
	/// until LaunchUpdate is called again.
	/// </summary>
	public void ResetValues()
	{
		m_iCount = 0;
		StopCoroutine("Sequences");
		m_lfListSequenceTime.Clear();
		m_lvListSequencePosition.Clear();
		m_lvListSequenceSpeed.Clear();
		m_leListSequenceTypes.Clear();
		CancelInvoke("LaunchUpdate");
	}

	// Tutorial Sequence
	public void LaunchTutorialSequenceGood()
	{
		// Hits are turned off for this step, and the step counter moves from 0 to 1 so the next
		// LaunchUpdate poll does not start this sequence again.
		DataCache.ENABLE_HIT = false;
		DataCache.NEXT_STEP_TUTO++;
		// Six good types in a row, 30 units apart. Only the first waits 1.5 s and the rest fire in
		// the same frame; with idle pools each takes slot 0 of its pool, which
		// ViewPointsSequenceGood reads.
		AddNewSequence(-75f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BALL_STANDARD, 1.5f);
		AddNewSequence(-45f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BALL_CLASSIC, 0f);
		AddNewSequence(-15f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BANANA, 0f);
		AddNewSequence(15f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BALL_RUGBY, 0f);
		AddNewSequence(45f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BEACH_BALL, 0f);
		AddNewSequence(75f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.WATERMELON, 0f);
		// The near-zero slow-motion factor is set at 2.2 s, and the hands are sent at 2.5 s.
		Invoke("initSlowMotionTutorial", 2.2f);
		Invoke("ViewPointsSequenceGood", 2.5f);
	}
	/// <summary>
	/// Sends each hand to the current position of slot 0 of one pool. The mapping is fixed here
	/// (the banana uses hand 6, the beach ball hand 2) and must match the index later given to
	/// KillHandTutorial.
	/// </summary>
	public void ViewPointsSequenceGood()
	{
		m_oHandsTutorialArray[0].Launch(m_oBallGameObjectArray[0].transform.localPosition);
		m_oHandsTutorialArray[1].Launch(m_oBallClassicGameObjectArray[0].transform.localPosition);
		m_oHandsTutorialArray[6].Launch(m_oBananaGameObjectArray[0].transform.localPosition);
		m_oHandsTutorialArray[3].Launch(m_oBallRugbyGameObjectArray[0].transform.localPosition);
		m_oHandsTutorialArray[2].Launch(m_oBeachBallGameObjectArray[0].transform.localPosition);
		m_oHandsTutorialArray[5].Launch(m_oWatermelonGameObjectArray[0].transform.localPosition);
	}

	public void LaunchTutorialSequenceBad()
	{
		// This step advances the counter twice, here and in endSlowMotionTutorialBad, taking it
		// from 2 to 4 so the vespa step comes next.
		DataCache.NEXT_STEP_TUTO++;
		DataCache.ENABLE_HIT = false;
		// Four bad objects 40 units apart. As in the good step, only the first waits, so each
		// takes slot 0 of its pool, where ShowXInBadItems reads its position.
		AddNewSequence(-60f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BOTTLEJB, 1.5f);		// BOTTLE JB
		AddNewSequence(-20f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.BOMB, 0f);			// BOMB
		AddNewSequence(20f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.LIGHTER, 0f);			// LIGHTER
		AddNewSequence(60f, 1.1f, 0f , -50f, DEFS.BALL_TYPES.PIGHEAD, 0f);			// pihead
		// Both are scheduled at 2.2 s, so the near-freeze and the X marks come together;
		// endSlowMotionTutorialBad follows 1.5 s later.
		Invoke("initSlowMotionTutorialBad", 2.2f);
		Invoke("ShowXInBadItems", 2.2f);
	}
	/// <summary>
	/// Uses all four marks of the ring, one per bad object, copying x and y from the object's slot
	/// 0 and setting z to 0.
	/// </summary>
	public void ShowXInBadItems()
	{
		GameObject oNewBad = GetBadTutorial();
		oNewBad.SetActive(true);
		Vector3 vPos = m_oBottleJBGameObjectArray[0].transform.localPosition;
		oNewBad.transform.localPosition = new Vector3(vPos.x, vPos.y, 0f);
		oNewBad.GetComponent<OccluderObject>().Occluse();

		oNewBad = GetBadTutorial();
		oNewBad.SetActive(true);
		vPos = m_oBombGameObjectArray[0].transform.localPosition;
		oNewBad.transform.localPosition = new Vector3(vPos.x, vPos.y, 0f);
		oNewBad.GetComponent<OccluderObject>().Occluse();

		oNewBad = GetBadTutorial();
		oNewBad.SetActive(true);
		vPos = m_oLighterGameObjectArray[0].transform.localPosition;
		oNewBad.transform.localPosition = new Vector3(vPos.x, vPos.y, 0f);
		oNewBad.GetComponent<OccluderObject>().Occluse();

		oNewBad = GetBadTutorial();
		oNewBad.SetActive(true);
		vPos = m_oPigHeadGameObjectArray[0].transform.localPosition;
		oNewBad.transform.localPosition = new Vector3(vPos.x, vPos.y, 0f);
		oNewBad.GetComponent<OccluderObject>().Occluse();
	}
	
	public void LaunchTutorialSequenceVespa()
	{
		DataCache.NEXT_STEP_TUTO++;
		// The vespa comes from the right edge at height fraction 0.6 with speed (-60, 30) after a
		// 3 s delay. LaunchVespa's ±100 cap leaves -60 unchanged.
		AddNewSequence(m_fScreenBoundsRight, 0.6f, -60f , 30f, DEFS.BALL_TYPES.VESPA, 3f);
		// Start sequence VESPA
		Invoke("initSlowMotionTutorialVespa", 4f);
	}

	private void initSlowMotionTutorial()
	{
		// Passes a tiny non-zero factor rather than 0.
		Singleton<Manager>.Instance.SetSlowMotion(0.000001f);
	}

	/// <summary>
	/// Runs 2.2 s after LaunchTutorialSequenceBad, alongside ShowXInBadItems, and hands over to
	/// endSlowMotionTutorialBad for the restore to speed 1.
	/// </summary>
	private void initSlowMotionTutorialBad()
	{
		DataCache.ENABLE_HIT = false;
		Singleton<Manager>.Instance.SetSlowMotion(0.000001f);
		Invoke("endSlowMotionTutorialBad", 1.5f);
	}
	/// <summary>
	/// Hides the marks, restores speed 1 and raises the tutorial step a second time, from 3 to 4,
	/// so the next LaunchUpdate poll starts the vespa step.
	/// </summary>
	private void endSlowMotionTutorialBad()
	{
		HideBadItems();
		DataCache.ENABLE_HIT = false;
		Singleton<Manager>.Instance.SetSlowMotion(1f);
		DataCache.NEXT_STEP_TUTO++;
	}

	private void initSlowMotionTutorialVespa()
	{
		DataCache.ENABLE_HIT = false;
		Singleton<Manager>.Instance.SetSlowMotion(0.000001f);
		// Takes the next mark from the ring; after ShowXInBadItems used four, the cursor is at 4,
		// so this returns slot 1.
		GameObject oNewBad = GetBadTutorial();
		oNewBad.SetActive(true);
		Vector3 vPos = m_oVespaGameObjectArray[0].transform.localPosition;
		oNewBad.transform.localPosition = new Vector3(vPos.x, vPos.y, 0f);
		oNewBad.GetComponent<OccluderObject>().Occluse();
		// Runs 4 s after LaunchTutorialSequenceVespa; the restore comes 1.5 s later in
		// endSlowMotionTutorialVespa.
		Invoke("endSlowMotionTutorialVespa", 1.5f);
	}
	/// <summary>
	/// Restores normal speed for 1 s before initSlowMotionTutorialVespaWheel nearly freezes play
	/// again. Unlike the bad step, this does not advance the tutorial counter.
	/// </summary>
	private void endSlowMotionTutorialVespa()
	{
		HideBadItems();
		DataCache.ENABLE_HIT = false;
		Singleton<Manager>.Instance.SetSlowMotion(1f);
		Invoke("initSlowMotionTutorialVespaWheel", 1f);
	}
	private void initSlowMotionTutorialVespaWheel()
	{
		Singleton<Manager>.Instance.SetSlowMotion(0.000001f);
		// Points hand 4 at slot 0 of the wheel pool, reading that slot's position whether or not a
		// wheel is alive there.
		m_oHandsTutorialArray[4].Launch(m_oVespaWheelArray[0].transform.localPosition);
	}

	// Rage sequence
	public void LaunchSequenceRage()
	{
		// Integer overload of Random.Range, so the horizontal speed is a whole number from 55 to
		// 74.
		float fVelX = UnityEngine.Random.Range(55, 75);
		float fVelY  = 30f;
		// Two height bands: a low one in [0.1, 0.3] and a high one in [0.6, 0.8].
		float fPosPercentY 		= UnityEngine.Random.Range(0.1f, 0.3f);
		float fPosPercentY2 		= 0.5f + UnityEngine.Random.Range(0.1f, 0.3f);
		
		// Types
		List<DEFS.BALL_TYPES> ltBallTypes = GetListBalls(4, 0);

		// Twelve entries from four shuffled good types, each type used three times, alternating
		// sides and mixing vertical signs. Delays of 0.2 to 0.3 s keep the first eight staggered.
		AddNewSequence(m_fScreenBoundsLeft, fPosPercentY, fVelX, -fVelY, ltBallTypes[0], 0.3f);
		AddNewSequence(m_fScreenBoundsRight, fPosPercentY2, -fVelX, -fVelY, ltBallTypes[0], 0.2f);
		AddNewSequence(m_fScreenBoundsLeft, fPosPercentY2, fVelX, fVelY, ltBallTypes[1], 0.25f);
		AddNewSequence(m_fScreenBoundsRight, fPosPercentY2, -fVelX, fVelY, ltBallTypes[1], 0.25f);
		AddNewSequence(m_fScreenBoundsLeft, fPosPercentY, fVelX, -fVelY, ltBallTypes[2], 0.25f);
		AddNewSequence(m_fScreenBoundsRight, fPosPercentY2, -fVelX, fVelY, ltBallTypes[2], 0.2f);
		AddNewSequence(m_fScreenBoundsLeft, fPosPercentY, fVelX, fVelY, ltBallTypes[3], 0.25f);
		AddNewSequence(m_fScreenBoundsRight, fPosPercentY2, -fVelX, -fVelY, ltBallTypes[3], 0.2f);
		// The last four use vertical speed 35 and start after a 1 s pause. They fire as two pairs,
		// where the second entry of each pair has zero delay and leaves in the same frame.
		fVelY = 35f;
		AddNewSequence(m_fScreenBoundsLeft, fPosPercentY, fVelX, -fVelY, ltBallTypes[0], 1f);
		AddNewSequence(m_fScreenBoundsRight, fPosPercentY2, -fVelX, -fVelY, ltBallTypes[2], 0f);
		AddNewSequence(m_fScreenBoundsLeft, fPosPercentY2, fVelX, -fVelY, ltBallTypes[1], 0.3f);
		AddNewSequence(m_fScreenBoundsRight, fPosPercentY, -fVelX, -fVelY, ltBallTypes[3], 0f);
	}

	// U P D A T E
	public void LaunchUpdate()
	{
		// Each tutorial step starts only when NEXT_STEP_TUTO equals 0, 2 or 4. Between those
		// values a step is running, and this call just restarts Sequences; with an empty queue
		// that schedules LaunchUpdate again, so it polls every m_fTimeToInvocke until the counter
		// moves.
		if(DataCache.TUTORIAL_ENABLED == true)
		{
			if(DataCache.NEXT_STEP_TUTO == 0)
			{
				LaunchTutorialSequenceGood();
			}
			if(DataCache.NEXT_STEP_TUTO == 2)
			{
				LaunchTutorialSequenceBad();
			}
			if(DataCache.NEXT_STEP_TUTO == 4)
			{
				LaunchTutorialSequenceVespa();
			}
			// After the last step the game is paused, the score and missions are reset and the
			// tutorial flag is cleared. m_iCount is not raised in tutorial mode.
			if(DataCache.NEXT_STEP_TUTO >= 6)
			{
				Singleton<Manager>.Instance.GameState = (int)DEFS.GAME_STATE.PAUSE;
				Singleton<Manager>.Instance.ShowUIPlayerPause();
				Singleton<Manager>.Instance.ResetGameScore();
				DEFS_MISSIONS.Reset();
				DataCache.TUTORIAL_ENABLED = false;
			}
		}
		else
		{
			// Normal waves use random beach-ball multipliers unless a special wave sets the
			// countdown.
			m_iRandomBallBeach = -1;
			// The gap shrinks by 0.05 s per wave: wave 0 waits 1.8 s, wave 10 waits 1.3 s, and
			// from wave 28 on it stays at the 0.4 s floor.
			m_fTimeToInvocke = 1.8f - m_iCount * 0.5f * 0.1f;
			if(m_fTimeToInvocke < 0.4f)
			{
				m_fTimeToInvocke = 0.4f;
			}
			// Waves 10, 20, 30 and so on are special waves with a fixed 3.5 s gap in place of the
			// shrinking one.
			if(m_iCount % 10 == 0 && m_iCount > 0)
			{
				m_fTimeToInvocke = 3.5f;
				Singleton<Manager>.Instance.Naked.StartNaked();
				// Integer overload, so the result is 0, 1 or 2, one per case.
				switch( UnityEngine.Random.Range(0,3) )
				{
					case 0: // Rugby balls
						LaunchSpecialRugbyBalls();
						break;
					case 1: //Beach Ball
						LaunchSpecialBeachBalls(false);
						break;
					case 2: //Beach Ball
						LaunchSpecialBeachBalls(true);
						break;
				}
			}
			else
			{
				// Waves 0 to 4 always hold one good object. From waves 5, 15 and 45 on, a single
				// bad object replaces it when GetRandom0_8, GetRandom0_5 or GetRandom0_4 returns
				// 0, respectively.
				if(m_iCount < 5)
				{
					LaunchBallsSequence(1, 0);
				}
				else if(m_iCount < 15)
				{
					if(RandomClass.GetRandom0_8() == 0)
					{
						LaunchBallsSequence(0, 1);
					}
					else
					{
						LaunchBallsSequence(1, 0);
					}
				}
				else if(m_iCount < 45)
				{
					if(RandomClass.GetRandom0_5() == 0)
					{
						LaunchBallsSequence(0, 1);
					}
					else
					{
						LaunchBallsSequence(1, 0);
					}
				}
				else
				{
					if(RandomClass.GetRandom0_4() == 0)
					{
						LaunchBallsSequence(0, 1);
					}
					else
					{
						LaunchBallsSequence(1, 0);
					}
				}
			}
			// Raised after the wave is queued, so GetGoodBall and GetBadBall inside this wave
			// still see the old count.
			m_iCount++;
		}
		// Stopping first keeps a single Sequences instance running. The string form is needed
		// because StopCoroutine by name only stops coroutines started by name.
		StopCoroutine("Sequences");
		StartCoroutine("Sequences");
	}
		
	// LAUNCHES
	public void LaunchBall(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		// Callers pass an index from GetFirstAvailable after checking it is not -1; the Launch
		// methods with an index parameter do no check of their own.
		m_oBallArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchBallRugby(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oBallRugbyArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchBallClassic(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oBallClassicArray[_iIndex].Launch(_vPosition, _vVelocity);
	}
	
	public void LaunchBeachBall(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity, float _fRangeRandomX)
	{
		// MAX SPEED
		float fVelX = _vVelocity.x;
		// The cap applies before the multiplier, so the final speed can pass 100: -120 becomes
		// -100, and with a multiplier of 3.5 the ball leaves at -350.
		if(fVelX < -100f)
		{
			fVelX = -100f;
		}
		else if(fVelX > 100f)
		{
			fVelX = 100f;
		}
		// Only x is scaled; the vertical speed passes through unchanged.
		Vector2 vVelNew = new Vector2(fVelX * _fRangeRandomX, _vVelocity.y);
		
		m_oBeachBallArray[_iIndex].Launch(_vPosition, vVelNew);
	}

	public void LaunchBomb(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oBombArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchWatermelon(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oWatermelonArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchWatermelonMid(Vector3 _vPosition, Quaternion _qRotation, Vector2 _vSpeed )
	{
		// Each half takes its own free slot, so if one pool is full the other half still launches
		// alone. The halves start 5 units left and right of the given point, with the same
		// rotation and speed.
		int iIndexLeft = GetFirstAvailable(DEFS.BALL_TYPES.WATERMELONMID_LEFT);
		if(iIndexLeft >= 0)
		{
			LaunchWatermelonMidLeft(iIndexLeft, _vPosition + new Vector3(-5f, 0f, 0f), _qRotation, _vSpeed);
		}
		int iIndexRight = GetFirstAvailable(DEFS.BALL_TYPES.WATERMELONMID_RIGHT);
		if(iIndexRight >= 0)
		{
			LaunchWatermelonMidRight(iIndexRight, _vPosition + new Vector3(5f, 0f, 0f), _qRotation, _vSpeed);
		}
	}
	
	public void LaunchBanana(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oBananaArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchWatermelonMidLeft(int _iIndex, Vector3 _vPosition, Quaternion _qRotation, Vector2 _vSpeed)
	{		
		m_oWatermelonMidLeftArray[_iIndex].Launch(DEFS.DIRECTION.LEFT, _vPosition, _qRotation, _vSpeed);
	}
	
	public void LaunchWatermelonMidRight(int _iIndex, Vector3 _vPosition, Quaternion _qRotation, Vector2 _vSpeed)
	{		
		m_oWatermelonMidRightArray[_iIndex].Launch(DEFS.DIRECTION.RIGHT, _vPosition, _qRotation, _vSpeed);
	}
	
	public void LaunchVespa(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		// MAX SPEED
		float fVelX = _vVelocity.x;
		// Same ±100 cap as beach balls but with no multiplier, so a vespa never leaves faster than
		// 100 horizontally.
		if(fVelX < -100f)
		{
			fVelX = -100f;
		}
		else if(fVelX > 100f)
		{
			fVelX = 100f;
		}
		Vector2 vVelNew = new Vector2(fVelX, _vVelocity.y);
		
		m_oVespaArray[_iIndex].Launch(_vPosition, vVelNew);
	}
	
	/// <summary>
	/// Finds its own slot; when every wheel is in use the request is dropped.
	/// </summary>
	public void LaunchVespaWheel(Vector3 _vPosition)
	{
		int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.VESPA_WHEEL);
		if(iIndex >= 0)
		{
			m_oVespaWheelArray[iIndex].Launch(_vPosition);
		}
	}
	
	public void LaunchBottleJB(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oBottleJBArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchPigHead(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oPigHeadArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchLighter(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oLighterArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	public void LaunchClock(int _iIndex, Vector3 _vPosition, Vector2 _vVelocity)
	{		
		m_oClockArray[_iIndex].Launch(_vPosition, _vVelocity);
	}

	//
	// COROUTINES
	//////////////////////
	public void AddNewSequence(float _fPosX, float _fPosPercentY, float _fVelX, float _fVelY, DEFS.BALL_TYPES _eType, float _fTime)
	{
		// The delay is relative to the previous launch, because LaunchBalls resets m_fCurrentTime.
		// A delay of 0 fires in the same frame as the entry before it.
		m_lfListSequenceTime.Add(_fTime);
		// Depth is fixed now, at queue time, by asking the Manager with the good-or-bad flag from
		// IsBadBall.
		float fPosZ = Singleton<Manager>.Instance.GetCurrentObjectPositionZ(IsBadBall(_eType));
		// x is used as given (a screen bound or a fixed local x), while y is converted from a
		// height fraction.
		m_lvListSequencePosition.Add(new Vector3( _fPosX, GetPostionYInScreen( _fPosPercentY ), fPosZ ));
		m_lvListSequenceSpeed.Add(new Vector2( _fVelX, _fVelY));
		m_leListSequenceTypes.Add(_eType);
	}

	private IEnumerator Sequences()
	{	
	    // Checks the queue head once per frame until the lists are empty.
	    while (m_lfListSequenceTime.Count != 0)
	    {		
			// On END it clears everything through ResetValues and exits without scheduling another
			// wave.
			if(Singleton<Manager>.Instance.GameState == (int)DEFS.GAME_STATE.END)
			{
				ResetValues();
				yield break;
			}
			// Time is scaled by DataCache.SLOW_MOTION, so a near-zero factor also holds back
			// pending launches.
			m_fCurrentTime += Time.deltaTime * DataCache.SLOW_MOTION;
			// The comparison is strict, so even a 0 s delay at the head waits for a frame with
			// positive scaled time.
			if(m_fCurrentTime > m_lfListSequenceTime[0])
			{
				// LaunchBalls zeroes m_fCurrentTime, which starts the clock for the next entry's
				// delay.
				LaunchBalls(m_leListSequenceTypes[0], m_lvListSequencePosition[0], m_lvListSequenceSpeed[0]);
				m_lfListSequenceTime.RemoveAt(0);
				m_lvListSequencePosition.RemoveAt(0);
				m_lvListSequenceSpeed.RemoveAt(0);
				m_leListSequenceTypes.RemoveAt(0);
				
				if(m_leListSequenceTypes.Count != 0)
				{
					// Drains the zero-delay entries that follow in this same frame. Any positive
					// delay stops the drain and waits for later frames.
					while(m_leListSequenceTypes.Count != 0 && m_lfListSequenceTime[0] == 0f)
					{
						LaunchBalls(m_leListSequenceTypes[0], m_lvListSequencePosition[0], m_lvListSequenceSpeed[0]);
						m_lfListSequenceTime.RemoveAt(0);
						m_lvListSequencePosition.RemoveAt(0);
						m_lvListSequenceSpeed.RemoveAt(0);
						m_leListSequenceTypes.RemoveAt(0);
					}
				}
			}
			yield return null;
	    }	
		// Once the queue is empty, the next wave is scheduled with the gap set by the last
		// LaunchUpdate; this keeps the wave loop going.
		if(Singleton<Manager>.Instance.GameState != (int)DEFS.GAME_STATE.END)
		{
			Invoke("LaunchUpdate", m_fTimeToInvocke);
		}
	}

	public void LaunchBalls(DEFS.BALL_TYPES _eType, Vector3 _vPosition, Vector2 _vSpeed)
	{
		// The reset happens even when the pool is full and nothing launches, so the next delay
		// still counts from this call.
		m_fCurrentTime = 0f;
		// Types with no case here, such as the watermelon halves and the vespa wheel, are ignored;
		// LaunchWatermelonMid and LaunchVespaWheel launch those directly.
		switch(_eType)
		{
			case DEFS.BALL_TYPES.BALL_STANDARD:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BALL_STANDARD);
				if(iIndex >= 0)
				{
					LaunchBall(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}
		
			case DEFS.BALL_TYPES.BALL_RUGBY:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BALL_RUGBY);
				if(iIndex >= 0)
				{
					LaunchBallRugby(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.BALL_CLASSIC:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BALL_CLASSIC);
				if(iIndex >= 0)
				{
					LaunchBallClassic(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}
		
			case DEFS.BALL_TYPES.BEACH_BALL:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BEACH_BALL);
				if(iIndex >= 0)
				{	
					// Countdown mode: starting from 6 the multiplier is 0.5*7 = 3.5, then 3, 2.5,
					// and so on down to 0.5. After seven beach balls the mode reaches -1 and
					// returns to random floats in [1, 3.5].
					float fMultiplierX = 0.5f * (m_iRandomBallBeach + 1);
					if(m_iRandomBallBeach == -1)
					{
						fMultiplierX = UnityEngine.Random.Range(1f, 3.5f);
					}
					else
					{
						m_iRandomBallBeach--;
					}
					LaunchBeachBall(iIndex, _vPosition, _vSpeed, fMultiplierX);
				}		
				break;	
			}
		
			case DEFS.BALL_TYPES.WATERMELON:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.WATERMELON);
				if(iIndex >= 0)
				{
					LaunchWatermelon(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}
			
			case DEFS.BALL_TYPES.BANANA:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BANANA);
				if(iIndex >= 0)
				{
					LaunchBanana(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.VESPA:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.VESPA);
				if(iIndex >= 0)
				{
					LaunchVespa(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.BOMB:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BOMB);
				if(iIndex >= 0)
				{
					LaunchBomb(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.BOTTLEJB:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.BOTTLEJB);
				if(iIndex >= 0)
				{
					LaunchBottleJB(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.PIGHEAD:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.PIGHEAD);
				if(iIndex >= 0)
				{
					LaunchPigHead(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.LIGHTER:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.LIGHTER);
				if(iIndex >= 0)
				{
					LaunchLighter(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}

			case DEFS.BALL_TYPES.CLOCK:
			{
				int iIndex = GetFirstAvailable(DEFS.BALL_TYPES.CLOCK);
				if(iIndex >= 0)
				{
					LaunchClock(iIndex, _vPosition, _vSpeed);
				}		
				break;	
			}
		}		
	}

	private List<DEFS.BALL_TYPES> GetListBalls(int _iSize, int _iNumberBadBalls)
	{
		// Caps the bad count at the wave size, so for a non-negative bad count the list holds
		// exactly _iSize entries.
		if(_iNumberBadBalls > _iSize)
		{
			_iNumberBadBalls = _iSize;
		}
		List<DEFS.BALL_TYPES> ieBallTypes = new List<DEFS.BALL_TYPES>();


		// Bad Balls
		for(int i = 0; i < _iNumberBadBalls; i++)
		{
			ieBallTypes.Add(GetBadBall());
		}
		// Good balls
		for(int i = 0; i < _iSize - _iNumberBadBalls; i++)
		{
			ieBallTypes.Add(GetGoodBall());
		}

		// Bad types are added first, so the shuffle is what spreads them through the wave.
		return ScrambleList<DEFS.BALL_TYPES>(ieBallTypes);
	}
	/// <summary>
	/// Builds a random order by repeatedly moving a random element from the input to a new list.
	/// The input list ends up empty. Example: from [A,B,C], drawing 1 takes B, then drawing 0 from
	/// [A,C] takes A, giving [B,A,C].
	/// </summary>
	public static List<T> ScrambleList<T>(List<T> _ltIn)
	{
		List<T> ltNew = new List<T>();
		while(_ltIn.Count > 0)
		{
			// Integer overload with an exclusive upper bound, so any current index from 0 to
			// Count-1 can be chosen.
			int iValue = UnityEngine.Random.Range(0, _ltIn.Count);
			ltNew.Add(_ltIn[iValue]);
			_ltIn.RemoveAt(iValue);
		}
		return ltNew;
	}

	/// <summary>
	/// The seven listed types, CLOCK included, count as good. Any other type, including the
	/// watermelon halves and the vespa wheel, counts as bad. AddNewSequence uses this to choose
	/// spawn depth.
	/// </summary>
	private bool IsBadBall(DEFS.BALL_TYPES _eType)
	{
		switch(_eType)
		{
			case DEFS.BALL_TYPES.BALL_STANDARD:
			case DEFS.BALL_TYPES.BALL_CLASSIC:
			case DEFS.BALL_TYPES.BEACH_BALL:
			case DEFS.BALL_TYPES.BALL_RUGBY:
			case DEFS.BALL_TYPES.WATERMELON:
			case DEFS.BALL_TYPES.BANANA:
			case DEFS.BALL_TYPES.CLOCK:
			{
				return false;
			}

			default:
				return true;
		}
	}
	private DEFS.BALL_TYPES GetGoodBall()
	{
		// The lower bound of the draw falls by one per wave, from 50 at wave 0 to 0 at wave 50,
		// unlocking the rarer types over time.
		int iValue = 50 - m_iCount;
		if(iValue <= 0)
		{
			iValue = 0;
		}
		// Draws an integer in [iValue, 99]. At wave 0 the range is 50 to 99: 50 gives
		// BALL_CLASSIC, anything higher BALL_STANDARD. At wave 30 the range is 20 to 99, adding
		// BALL_RUGBY on 20 to 25 and CLOCK on 26 to 30. From wave 50 all seven types can appear,
		// with WATERMELON on 0 to 5.
		int iRandom = UnityEngine.Random.Range(iValue,100);
		if(iRandom <= 5)
		{
			return DEFS.BALL_TYPES.WATERMELON;
		}
		if(iRandom <= 10)
		{
			return DEFS.BALL_TYPES.BANANA;
		}
		if(iRandom <= 15)
		{
			return DEFS.BALL_TYPES.BEACH_BALL;
		}
		if(iRandom <= 25)
		{
			return DEFS.BALL_TYPES.BALL_RUGBY;
		}
		if(iRandom <= 30)
		{
			return DEFS.BALL_TYPES.CLOCK;
		}
		if(iRandom <= 50)
		{
			return DEFS.BALL_TYPES.BALL_CLASSIC;
		}
		return DEFS.BALL_TYPES.BALL_STANDARD;
	}
	private DEFS.BALL_TYPES GetBadBall()
	{
		// Same scheme with a lower bound of 65 - m_iCount, which reaches 0 at wave 65.
		int iValue = 65 - m_iCount;
		if(iValue <= 0)
		{
			iValue = 0;
		}
		
		// Draws an integer in [iValue, 70]. At wave 0 the range is 65 to 70, so the result is
		// always BOMB. At wave 25 it is 40 to 70, where 40 to 45 give LIGHTER. From wave 65 on:
		// VESPA 0–5, PIGHEAD 6–15, BOTTLEJB 16–30, LIGHTER 31–45, BOMB 46–70.
		int iRandom = UnityEngine.Random.Range(iValue,71);
		if(iRandom <= 5)
		{
			return DEFS.BALL_TYPES.VESPA;
		}
		if(iRandom <= 15)
		{
			return DEFS.BALL_TYPES.PIGHEAD;
		}
		if(iRandom <= 30)
		{
			return DEFS.BALL_TYPES.BOTTLEJB;
		}
		if(iRandom <= 45)
		{
			return DEFS.BALL_TYPES.LIGHTER;
		}
		return DEFS.BALL_TYPES.BOMB;
	}

	// HandTutorial
	public void KillHandTutorial(DEFS.BALL_TUTORIAL _eBall)
	{
		// The enum value is used directly as the hand index, so it must be 0 to 6, within the
		// seven hands built by CreateTutorial.
		m_oHandsTutorialArray[(int)_eBall].Kill();
	}
} // End of BallManager
