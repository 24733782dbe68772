/*
 * Pauses a running game through PauseManager when the application is sent to the background.
 */
using UnityEngine;

public class OnApplicationController : MonoBehaviour 
{
	void OnApplicationPause(bool _bPauseStatus)
	{
		if(_bPauseStatus && Manager.Instance.GameState == (int)DEFS.GAME_STATE.RUNNING)
		{
			Manager.Instance.PauseManager.Pause();
		}
	}
	
	void OnApplicationQuit() 
	{
	}	
}
