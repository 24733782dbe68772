// Stands in for the Android native plug-in's immersive mode and Google Play services: never signed in;
// every call is written to GooglePlayManager.Calls and nothing is sent.
using System.Collections.Generic;

public class SA_Singleton<T> where T : class, new()
{
	private static T _instance;
	public static T instance { get { return _instance ?? (_instance = new T()); } }
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode() { GooglePlayManager.Calls.Add("EnableImmersiveMode"); }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public void connect() { GooglePlayManager.Calls.Add("connect"); }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static readonly List<string> Calls = new List<string>();

	public void submitScoreById(string leaderboardId, long score) { Calls.Add("submitScoreById " + leaderboardId + " " + score); }
	public void showLeaderBoardById(string leaderboardId) { Calls.Add("showLeaderBoardById " + leaderboardId); }
	public void reportAchievementById(string achievementId) { Calls.Add("reportAchievementById " + achievementId); }
}
