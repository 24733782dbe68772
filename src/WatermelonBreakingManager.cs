/*
 * Keeps a small pool of splash effects and plays them in turn when a watermelon breaks; each break
 * also asks BallManager to launch the halves with the same position, rotation and speed.
 */
using UnityEngine;

public class WatermelonBreakingManager : MonoBehaviour {
	
	private GameObject[] m_oWatermelonSplasObjectArray;
	private WatermelonSplash[] m_wWatermelonSplashArray;

	public int m_iMaxWatermelonSplash = 2;
	private int m_iCurrentWatermelonSplashIndex;

	public int MaxWatermelonSplash {
		get { return m_iMaxWatermelonSplash; }
		set { m_iMaxWatermelonSplash = value; }
	}
	
	void Start ()
	{
		Setup ();
	}

	public void Setup() {
		// Both arrays are sized once here from m_iMaxWatermelonSplash, and the modulo index in
		// Launch relies on that count matching their length.
		m_wWatermelonSplashArray = new WatermelonSplash[m_iMaxWatermelonSplash];
		m_oWatermelonSplasObjectArray = new GameObject[m_iMaxWatermelonSplash];
		for (int i = 0; i < m_iMaxWatermelonSplash; ++i) {
			m_oWatermelonSplasObjectArray[i] = (GameObject) Instantiate(Resources.Load("Prefabs/WatermelonSplash"));
			m_oWatermelonSplasObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			m_wWatermelonSplashArray[i] = m_oWatermelonSplasObjectArray[i].GetComponent<WatermelonSplash>();
		}
		m_iCurrentWatermelonSplashIndex = 0;
	}
	
	public void Launch(Vector3 _vPosition, Quaternion _qRotation, Vector2 _vSpeed) {
		m_oWatermelonSplasObjectArray[m_iCurrentWatermelonSplashIndex].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
		m_wWatermelonSplashArray[m_iCurrentWatermelonSplashIndex].transform.localPosition = new Vector3(_vPosition.x,  _vPosition.y, _vPosition.z - 10);
		// The z angle is the quaternion's y component times 360; for example y 0.25 gives 90
		// degrees.
		m_wWatermelonSplashArray[m_iCurrentWatermelonSplashIndex].transform.eulerAngles = new Vector3(0, 0, _qRotation.y * 360);
		m_oWatermelonSplasObjectArray[m_iCurrentWatermelonSplashIndex].SetActive (true);
		m_wWatermelonSplashArray[m_iCurrentWatermelonSplashIndex].Launch ();

		Singleton<Manager>.Instance.BallManager.LaunchWatermelonMid (_vPosition, _qRotation, _vSpeed);

		// Cycles through the pool; with the default of 2, the third break reuses the first splash.
		m_iCurrentWatermelonSplashIndex = (m_iCurrentWatermelonSplashIndex + 1) % m_iMaxWatermelonSplash;
	}
}
