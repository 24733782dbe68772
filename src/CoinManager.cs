/*
 * Owns two fixed ring pools of coins, regular and silver, built once from prefabs under a camera
 * anchor. Launch scatters a random number of coins from a point and picks the pool for each coin
 * with a percentage roll. UpdateCoins and KillCoins, called from outside, step or clear only the
 * live coins in both pools.
 */
using System;
using UnityEngine;

public class CoinManager : MonoBehaviour
{
	private GameObject[] m_oCoinGameObjectArray;
	private Coin[] m_oCoinArray;
	
	/// <summary>
	/// Next regular slot to reuse; it wraps, so with 16 coins a 17th launch takes slot 0 even if
	/// that coin is still alive, and Launch simply resets it.
	/// </summary>
	private int m_iCoinIndex;
	
	private GameObject[] m_oCoinSilverGameObjectArray;
	private Coin[] m_oCoinSilverArray;
	
	private int m_iCoinSilverIndex;
	
	public int m_iMaxCoins = 16;
	
	public int m_iMaxCoinSilvers = 16;
	
	//Propierty methods
	public int MaxCoins {
		get {
			return m_iMaxCoins;
		}
		set {
			m_iMaxCoins = value;
		}
	}
	
	public int MaxCoinSilvers {
		get {
			return m_iMaxCoinSilvers;
		}
		set {
			m_iMaxCoinSilvers = value;
		}
	}

	// Use this for initialization
	private void Start () 
	{
		Setup();
	}
	
	public void Setup()
	{
		//Setup pool
		m_oCoinGameObjectArray = new GameObject[m_iMaxCoins];
		m_oCoinArray = new Coin[m_iMaxCoins];
		
		for(int i = 0; i < m_iMaxCoins; i++)
		{			
			// Each instance runs its own Awake when created, which sets it up and kills it, so the
			// pool starts with every coin hidden.
			m_oCoinGameObjectArray[i] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Coin")) as GameObject;

			m_oCoinGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;

			m_oCoinArray[i] = m_oCoinGameObjectArray[i].GetComponent<Coin>();
		}
		
		m_iCoinIndex = 0;

		m_oCoinSilverGameObjectArray = new GameObject[m_iMaxCoinSilvers];
		m_oCoinSilverArray = new Coin[m_iMaxCoinSilvers];
		
		for(int i = 0; i < m_iMaxCoinSilvers; i++)
		{			
			m_oCoinSilverGameObjectArray[i] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/CoinSilver")) as GameObject;

			m_oCoinSilverGameObjectArray[i].transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLC.transform;

			m_oCoinSilverArray[i] = m_oCoinSilverGameObjectArray[i].GetComponent<Coin>();
		}
		
		m_iCoinSilverIndex = 0;
	}
	
	public void Launch(Vector3 _vInitialPosition)
	{
		// The tutorial spawns no coins and adds none to the total.
		if(DataCache.TUTORIAL_ENABLED)
		{
			return;
		}
		
		// The integer Random.Range excludes its maximum, so the count is DEFS.MIN_COIN to
		// DEFS.MAX_COIN - 1.
		int iNumberCoin = UnityEngine.Random.Range(DEFS.MIN_COIN, DEFS.MAX_COIN);
		
		for(int i = 0; i < iNumberCoin; i++)
		{
			// Horizontal speed gets a random sign. Vertical speed uses the integer overload, so it
			// is 70 to 119.
			Vector2 oSpeed = new Vector2(RandomClass.GetRandom0_1() != 0 ? -RandomClass.GetRandomFloat20_40() : RandomClass.GetRandomFloat20_40(), UnityEngine.Random.Range(70, 120));
						
			// Rolls 0 to 100. A roll under DEFS.FAC_LAUNCH_COIN_SILVER takes the regular pool and
			// anything else the silver pool, so the threshold is the regular coin's chance in
			// percent.
			int iRandomCoinSilver = UnityEngine.Random.Range(0, 101);
			
			if(iRandomCoinSilver < DEFS.FAC_LAUNCH_COIN_SILVER)
			{
				
				m_oCoinArray[m_iCoinIndex].Launch(_vInitialPosition, oSpeed);
				
				// Pre-increment, then wrap: with 16 slots, index 15 becomes 0.
				m_iCoinIndex = ++m_iCoinIndex % m_iMaxCoins;
			}
			else
			{
				m_oCoinSilverArray[m_iCoinSilverIndex].Launch(_vInitialPosition, oSpeed);
				
				m_iCoinSilverIndex = ++m_iCoinSilverIndex % m_iMaxCoinSilvers;
			}
		}
		
		// The full count is added at once, whichever pools the coins came from.
		Singleton<Manager>.Instance.AddCoins(iNumberCoin);
	}
	
	public void UpdateCoins()
	{
		for(int i = 0; i < m_iMaxCoins; i++)
		{			
			Coin oCoin = m_oCoinArray[i];
			
			if(oCoin.IsDead)
			{
				continue;
			}
		
			oCoin.UpdateMotion();
		}
		
		for(int i = 0; i < m_iMaxCoinSilvers; i++)
		{			
			Coin oCoin = m_oCoinSilverArray[i];
			
			if(oCoin.IsDead)
			{
				continue;
			}
		
			oCoin.UpdateMotion();
		}
	}
	
	public void KillCoins()
	{
		for(int i = 0; i < m_iMaxCoins; i++)
		{			
			Coin oCoin = m_oCoinArray[i];
			
			if(oCoin.IsDead)
			{
				continue;
			}
		
			oCoin.Kill();
		}
		
		for(int i = 0; i < m_iMaxCoinSilvers; i++)
		{			
			Coin oCoin = m_oCoinSilverArray[i];
			
			if(oCoin.IsDead)
			{
				continue;
			}
		
			oCoin.Kill();
		}
	}
}
