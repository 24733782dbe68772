/*
 * Holds two static helpers: a resolution scale factor read from the 2D camera, and an integer
 * formatter that inserts thousands separators.
 */
using UnityEngine;

/// <summary>
/// This class is meant just for holding helper functions that do not fit anywhere else
/// </summary>
 public static class Helpers
{
    public static float GetPositionConstant()
    {
        // With no camera set, the factor is 1.
        if(Manager.Instance.Camera2D != null)
        {
            // Divides the larger width by the smaller, so the result is never below 1; for
            // example, target 1536 over native 768 gives 2, and 768 over 1536 also gives 2.
            if (Manager.Instance.Camera2D.TargetResolution.x > Manager.Instance.Camera2D.NativeResolution.x)
            {
                return Manager.Instance.Camera2D.TargetResolution.x / Manager.Instance.Camera2D.NativeResolution.x;
            }
            else if (Manager.Instance.Camera2D.NativeResolution.x > Manager.Instance.Camera2D.TargetResolution.x)
            {
                return Manager.Instance.Camera2D.NativeResolution.x / Manager.Instance.Camera2D.TargetResolution.x;
            }
            return 1;
        }
        return 1;
    }
	
	/// <summary>
	/// Picks the branch by digit count and slices the digit string into groups of three from the
	/// right.
	/// </summary>
	public static string ProcessIntValue(int _iValue){
		string 	sValue 	= _iValue.ToString();
		string	sResult	= string.Empty;
		
		// Ten digits, the most an int holds: 2147483647 becomes "2,147,483,647".
		if(_iValue > 999999999) 		sResult += sValue.Substring(0, 1) + "," + sValue.Substring(1, 3) + "," + sValue.Substring(4, 3) + "," + sValue.Substring(7, 3);
		else if(_iValue > 99999999)		sResult += sValue.Substring(0, 3) + "," + sValue.Substring(3, 3) + "," + sValue.Substring(6, 3);
		else if(_iValue > 9999999)		sResult += sValue.Substring(0, 2) + "," + sValue.Substring(2, 3) + "," + sValue.Substring(5, 3);
		else if(_iValue > 999999)		sResult += sValue.Substring(0, 1) + "," + sValue.Substring(1, 3) + "," + sValue.Substring(4, 3);
		else if(_iValue > 99999)		sResult += sValue.Substring(0, 3) + "," + sValue.Substring(3, 3);
		else if(_iValue > 9999)			sResult += sValue.Substring(0, 2) + "," + sValue.Substring(2, 3);
  		else if(_iValue > 999)			sResult += sValue.Substring(0, 1) + "," + sValue.Substring(1, 3);
  		else 							sResult += sValue;
		
		return sResult;
	}
}
