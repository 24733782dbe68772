using UnityEngine;

public class PerformanceTest : MonoBehaviour 
{	
	private int MAX_ITERATIONS = 102400000;
		
	void Start () 
	{
		int a = 0;
		int b = 0;
		int c = 0;
		
	    // Masking with int.MaxValue keeps tick counts non-negative after they wrap.
	    a = System.Environment.TickCount & int.MaxValue;
	    // The empty loop only measures loop overhead; the elapsed milliseconds go to the log.
	    for (int i = 0; i < MAX_ITERATIONS; i++)
	    {
	    	
	    }
	    b = System.Environment.TickCount & int.MaxValue;
		c = b - a;
		Debug.Log("Test 01: " + c);
	}
}
