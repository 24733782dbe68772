/*
 * Hands out random numbers from fixed tables that Unity's Random.Range fills once, so each call is
 * an array read rather than a generator call. Every getter fills the tables on first use and then
 * reads its own table at one index shared by all getters. Each call of any getter moves that index
 * down by one, with wrap-around, so the values a caller sees depend on how many other calls came
 * before. Initialize can be called again to refill all tables, and it leaves the index where it
 * is.
 */
using UnityEngine;

public class RandomClass {
    /// <summary>
    /// Length of every table; the shared index always stays in 0 to MAX_ARRAY - 1.
    /// </summary>
    private static int MAX_ARRAY = 512;
    /// <summary>
    /// Starts at the last slot because reads walk downward: the first call reads slot 511, the next
    /// reads slot 510.
    /// </summary>
    private static int m_iIndex = MAX_ARRAY - 1;
    /// <summary>
    /// Integer tables named for their inclusive range; each is filled with an upper bound one
    /// higher, so m_iRandom0_360 holds 0 to 360.
    /// </summary>
    private static int[] m_iRandom0_1 = new int[MAX_ARRAY],
                         m_iRandom0_2 = new int[MAX_ARRAY],
                         m_iRandom0_3 = new int[MAX_ARRAY],
                         m_iRandom0_4 = new int[MAX_ARRAY],
                         m_iRandom0_5 = new int[MAX_ARRAY],
                         m_iRandom0_8 = new int[MAX_ARRAY],
                         m_iRandom0_99 = new int[MAX_ARRAY],
                         m_iRandom0_360 = new int[MAX_ARRAY];
    /// <summary>
    /// Float tables; the float overload of Random.Range can return both ends, so values lie in the
    /// named interval, and the ball tables use the DataCache bounds.
    /// </summary>
    private static float[] m_fRandomFloat__9_9 = new float[MAX_ARRAY],
                           m_fRandomFloat0_1 = new float[MAX_ARRAY],
                           m_fRandomFloat0_360 = new float[MAX_ARRAY],
                           m_fRandomFloat20_40 = new float[MAX_ARRAY],
                           m_fRandomFloat100_150 = new float[MAX_ARRAY],
                           m_fRandomFloat100_200 = new float[MAX_ARRAY],
                           m_fRandomFloatBallVelocityX = new float[MAX_ARRAY],
                           m_fRandomFloatBallVelocityY = new float[MAX_ARRAY];

    /// <summary>
    /// Set only after every table is filled, so a getter called before that fills them itself.
    /// </summary>
    private static bool m_bIsInitialized = false;

    /// <summary>
    /// An instance holds no state of its own; constructing one only makes sure the shared tables
    /// are filled.
    /// </summary>
    public RandomClass() {
        if (!m_bIsInitialized) {
            Initialize();
        }
    }
    public static void Initialize() {
        // The int overload of Random.Range excludes its upper bound, so (0, 2) yields 0 or 1.
        InitArray(m_iRandom0_1, 0, 2);
        InitArray(m_iRandom0_2, 0, 3);
        InitArray(m_iRandom0_3, 0, 4);
        InitArray(m_iRandom0_4, 0, 5);
        InitArray(m_iRandom0_5, 0, 6);
        InitArray(m_iRandom0_8, 0, 9);
        InitArray(m_iRandom0_99, 0, 100);
        InitArray(m_iRandom0_360, 0, 361);
        InitArrayFloat(m_fRandomFloat__9_9, -9f, 9f);
        InitArrayFloat(m_fRandomFloat0_1, 0f, 1f);
        InitArrayFloat(m_fRandomFloat0_360, 0f, 360f);
        InitArrayFloat(m_fRandomFloat20_40, 20f, 40f);
        InitArrayFloat(m_fRandomFloat100_150, 100f, 150f);
        InitArrayFloat(m_fRandomFloat100_200, 100f, 200f);
        InitArrayFloat(m_fRandomFloatBallVelocityX, DataCache.MIN_BALL_VELOCITY_X, DataCache.MAX_BALL_VELOCITY_X);
        InitArrayFloat(m_fRandomFloatBallVelocityY, DataCache.MIN_BALL_VELOCITY_Y, DataCache.MAX_BALL_VELOCITY_Y);
        m_bIsInitialized = true;
    }
    /// <summary>
    /// Returns 0 or 1; like each getter below, it fills the tables on the first call and then takes
    /// the value at the shared index.
    /// </summary>
    public static int GetRandom0_1() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_1);
    }
    public static int GetRandom0_2() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_2);
    }
    public static int GetRandom0_3() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_3);
    }
    public static int GetRandom0_4() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_4);
    }
    public static int GetRandom0_5() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_5);
    }
    public static int GetRandom0_8() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_8);
    }
    public static int GetRandom0_99() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_99);
    }
    public static int GetRandom0_360() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRand(m_iRandom0_360);
    }
    public static float GetRandomFloat__9_9() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloat__9_9);
    }
    public static float GetRandomFloat0_1() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloat0_1);
    }
    public static float GetRandomFloat0_360() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloat0_360);
    }
    public static float GetRandomFloat20_40() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloat20_40);
    }
    public static float GetRandomFloat100_150() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloat100_150);
    }
    public static float GetRandomFloat100_200() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloat100_200);
    }
    /// <summary>
    /// Uses the DataCache bounds as they were when Initialize last ran.
    /// </summary>
    public static float GetRandomFloatBallVelocityX() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloatBallVelocityX);
    }
    public static float GetRandomFloatBallVelocityY() {
        if (!m_bIsInitialized) {
            Initialize();
        }

        return NextRandFloat(m_fRandomFloatBallVelocityY);
    }

    /// <summary>
    /// Fills every slot of the given table from Random.Range(_iMin, _iMax), which never returns
    /// _iMax; the table must hold at least MAX_ARRAY entries.
    /// </summary>
    private static void InitArray(int[] _iArray, int _iMin, int _iMax) {
        for(int i = 0; i < MAX_ARRAY; i++) {
            _iArray[i] = Random.Range(_iMin, _iMax);
        }
    }
    private static void InitArrayFloat(float[] _fArray, float _fMin, float _fMax) {
        for(int i = 0; i < MAX_ARRAY; i++) {
            _fArray[i] = Random.Range(_fMin, _fMax);
        }
    }
    /// <summary>
    /// Reads at the shared index, then steps it down, wrapping from -1 to MAX_ARRAY - 1. Because
    /// all tables share the index, two getters called in turn each see every other slot of their
    /// table. After 512 calls in total, the same slots come round again.
    /// </summary>
    private static int NextRand(int[] _iArray) {
        int iValue = _iArray[m_iIndex];
        m_iIndex--;
        if (m_iIndex < 0) {
            m_iIndex = MAX_ARRAY - 1;
        }
        return iValue;
    }
    /// <summary>
    /// Steps the same index as NextRand, so float and int calls both advance it.
    /// </summary>
    private static float NextRandFloat(float[] _fArray) {
        float fValue = _fArray[m_iIndex];
        m_iIndex--;
        if (m_iIndex < 0) {
            m_iIndex = MAX_ARRAY - 1;
        }
        return fValue;
    }
}
