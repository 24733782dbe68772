using UnityEngine;

/// <summary>
/// Scene singleton. Instance is the scene's one T, looked up once and cached; if the scene has none, it is
/// made on a new GameObject. A cached instance that was destroyed is looked up again.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_oInstance;

	public static T Instance
	{
		get
		{
			if(m_oInstance == null)
			{
				m_oInstance = FindObjectOfType<T>();
				if(m_oInstance == null)
				{
					m_oInstance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return m_oInstance;
		}
	}
}
