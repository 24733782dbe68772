/*
 * Times an empty loop of 102,400,000 iterations at start and logs the milliseconds elapsed.
 */
using UnityEngine;

public class PerformanceTest : MonoBehaviour 
{	
	private int MAX_ITERATIONS = 102400000;
		
	void Start () 
	{
		int iTimeStart = 0;
		int iTimeEnd = 0;
		int iTimeElapsed = 0;
		
	    // Masking with int.MaxValue clears the sign bit, so the tick value is never negative.
	    iTimeStart = System.Environment.TickCount & int.MaxValue;
	    for (int i = 0; i < MAX_ITERATIONS; i++)
	    {
	    	
	    }
	    iTimeEnd = System.Environment.TickCount & int.MaxValue;
		iTimeElapsed = iTimeEnd - iTimeStart;
		Debug.Log("Test 01: " + iTimeElapsed);
	}
}
