/*
 * Keeps a fixed ring of explosion instances, created from the Prefabs/BombExplosion resource under
 * the 2D camera anchor, and plays them in turn at the requested positions.
 */
using UnityEngine;

public class BombExplosionManager : MonoBehaviour
{	
	public int m_iMaxBombExplosion = 4;

	GameObject[] m_oBombExplosionGameObjectArray;
	BombExplosion[] m_oBombExplosionArray;
	
	int m_iCurrentBombExplosionIndex;
	
	public int MaxBombExplosion
	{
		get { return m_iMaxBombExplosion; }
		set { m_iMaxBombExplosion = value; }
	}
	
	void Start()
	{
		Setup();
	}
	
	public void Setup()
	{
		// INIT
		m_oBombExplosionGameObjectArray = new GameObject[m_iMaxBombExplosion];
		m_oBombExplosionArray = new BombExplosion[m_iMaxBombExplosion];
		
		for(int i=0;i<m_iMaxBombExplosion;i++)
		{
			// CREATE
			m_oBombExplosionGameObjectArray[i] = Instantiate (Resources.Load ("Prefabs/BombExplosion")) as GameObject;
			
			// SET PARENT
			m_oBombExplosionGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;
			
			// INIT
			m_oBombExplosionArray[i] = m_oBombExplosionGameObjectArray[i].GetComponent<BombExplosion>();
		}
		
		m_iCurrentBombExplosionIndex = 0;
	}
	
	/// <summary>
	/// Reuses slots in round-robin order, so with 4 slots the fifth call restarts slot 0 even if it
	/// is still playing: index 3 advances to (3+1)%4 = 0. At least one slot is needed.
	/// </summary>
	public void Launch(Vector3 _vPosition)
	{
		// CHANGE POSITION
		Transform _oTransform = m_oBombExplosionGameObjectArray[m_iCurrentBombExplosionIndex].transform;
		
		// INIT POSITION
		_oTransform.localPosition = _vPosition;
		
		// ROTATE
		_oTransform.eulerAngles = new Vector3(0f,0f,RandomClass.GetRandomFloat0_360());
		
		// SET PARENT
		_oTransform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;	
		
		// ACTIVE
		m_oBombExplosionGameObjectArray[m_iCurrentBombExplosionIndex].SetActive(true);

		// LAUNCH ANIMATION
		m_oBombExplosionArray[m_iCurrentBombExplosionIndex].Launch();
	
		// SET INDEX 
		m_iCurrentBombExplosionIndex = (m_iCurrentBombExplosionIndex +1)%m_iMaxBombExplosion;
	}
}
