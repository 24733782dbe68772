using UnityEngine;

/// <summary>
/// Pool of small sprites drawn as one mesh. A launch wakes free slots at a position; each frame the live
/// particles move, blend their colour from start to end over their life, and are freed when it is over.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class tk2dParticleSystemLite : tk2dBaseSprite
{
	public int m_iNumberOfParticles = 64;
	public int m_iLaunchParticles = 8;
	public float m_fLifeSpan = 1.0f;
	public float m_fLifeSpanVariance = 0f;
	public float m_fStartSize = 1.0f;
	public float m_fStartSizeVariance = 0f;
	public Vector2 m_vPositionStartVariance = new Vector2(0f,0f);
	public Vector2 m_vVelocityStart = new Vector2(-20f,-20f);
	public Vector2 m_vVelocityStartVariance = new Vector2(40f,40f);
	public Vector2 m_vAcceleration = new Vector2(0f,-40f);
	// End colour of launches that give no colour; they start with the sprite colour.
	public Color32 m_cColorEnd = new Color32(255,255,255,0);
	
	public int m_iParticlesActive;
	
	protected class Particle
	{
		public bool m_bIsAlive;
		public float m_fLifeSpan, m_fCurrentLifeSpan, m_fSize, m_fFloorY;
		public Vector2 m_vPosition, m_vVelocity, m_vAcceleration;
		public Color32 m_cColorStart, m_cColorEnd, m_cCurrentColor;
	}
	
	private Particle[] m_oParticlesArray;
	private Mesh mesh;
	private bool m_bMeshFilled;
	// Two triangles per quad; corners 0..3 are bottom-left, bottom-right, top-left, top-right.
	private static readonly int[] QUAD_INDICES = {0, 2, 1, 2, 3, 1};
	
	// Floor systems keep each particle at or above the height it was launched at.
	protected virtual bool IsOnFloor { get { return false; } }
	
	public void LaunchWithPosition(Vector2 _vPosition, int _iNumberOfParticles = 0)
	{
		Color32 cColor = color;
		Emit(_vPosition, cColor, cColor, m_cColorEnd, m_cColorEnd, _iNumberOfParticles);
	}
	
	public void LaunchWithPositionAndColor(Vector2 _vPosition, Color32 _cColorStart, Color32 _cColorStartVariance, Color32 _cColorEnd, Color32 _cColorEndVariance, int _iNumberOfParticles = 0)
	{
		Emit(_vPosition, _cColorStart, _cColorStartVariance, _cColorEnd, _cColorEndVariance, _iNumberOfParticles);
	}
	
	/// <summary>
	/// A count of 0 means m_iLaunchParticles. Only dead slots are taken, in array order, so a full pool
	/// launches fewer or none. One random t picks both the start and the end colour between their variants.
	/// </summary>
	protected void Emit(Vector2 _vPosition, Color32 _cColorStart, Color32 _cColorStartVariance, Color32 _cColorEnd, Color32 _cColorEndVariance, int _iNumberOfParticles)
	{
		if(_iNumberOfParticles == 0)
		{
			_iNumberOfParticles = m_iLaunchParticles;
		}
		if(m_oParticlesArray == null)
		{
			m_oParticlesArray = new Particle[m_iNumberOfParticles];
			for(int i = 0; i < m_iNumberOfParticles; i++)
			{
				m_oParticlesArray[i] = new Particle();
			}
		}
		
		for(int i = 0; i < m_oParticlesArray.Length && _iNumberOfParticles > 0; i++)
		{
			Particle oParticle = m_oParticlesArray[i];
			if(oParticle.m_bIsAlive)
			{
				continue;
			}
			_iNumberOfParticles--;
			m_iParticlesActive++;
			oParticle.m_bIsAlive = true;
			oParticle.m_fCurrentLifeSpan = 0f;
			oParticle.m_fLifeSpan = m_fLifeSpan + m_fLifeSpanVariance * RandomClass.GetRandomFloat0_1();
			oParticle.m_fSize = m_fStartSize + m_fStartSizeVariance * RandomClass.GetRandomFloat0_1();
			oParticle.m_fFloorY = IsOnFloor ? _vPosition.y : float.MinValue;
			oParticle.m_vPosition = new Vector2(_vPosition.x + m_vPositionStartVariance.x * RandomClass.GetRandomFloat0_1(), _vPosition.y + m_vPositionStartVariance.y * RandomClass.GetRandomFloat0_1());
			oParticle.m_vVelocity = new Vector2(m_vVelocityStart.x + m_vVelocityStartVariance.x * RandomClass.GetRandomFloat0_1(), m_vVelocityStart.y + m_vVelocityStartVariance.y * RandomClass.GetRandomFloat0_1());
			oParticle.m_vAcceleration = m_vAcceleration;
			float fColor = RandomClass.GetRandomFloat0_1();
			oParticle.m_cColorStart = Color32.Lerp(_cColorStart, _cColorStartVariance, fColor);
			oParticle.m_cColorEnd = Color32.Lerp(_cColorEnd, _cColorEndVariance, fColor);
			oParticle.m_cCurrentColor = oParticle.m_cColorStart;
		}
	}
	
	/// <summary>
	/// Called once a frame; does nothing while no particle is alive and the mesh is already empty.
	/// </summary>
	public void UpdateAllParticles()
	{
		if(m_iParticlesActive > 0 || m_bMeshFilled)
		{
			UpdateParticle();
		}
	}
	
	/// <summary>
	/// Advances every live particle by Time.deltaTime (position by the mean of the old and new velocity),
	/// frees the ones whose life is over, then rebuilds the mesh: one quad of the particle's size each.
	/// </summary>
	public void UpdateParticle()
	{
		if(m_oParticlesArray == null)
		{
			return;
		}
		float fDeltaTime = Time.deltaTime;
		foreach(Particle oParticle in m_oParticlesArray)
		{
			if(!oParticle.m_bIsAlive)
			{
				continue;
			}
			oParticle.m_fCurrentLifeSpan += fDeltaTime;
			if(oParticle.m_fCurrentLifeSpan >= oParticle.m_fLifeSpan)
			{
				oParticle.m_bIsAlive = false;
				m_iParticlesActive--;
				continue;
			}
			float fVelocityX = oParticle.m_vVelocity.x + oParticle.m_vAcceleration.x * fDeltaTime;
			float fVelocityY = oParticle.m_vVelocity.y + oParticle.m_vAcceleration.y * fDeltaTime;
			float fPositionY = oParticle.m_vPosition.y + (oParticle.m_vVelocity.y + fVelocityY) * 0.5f * fDeltaTime;
			if(fPositionY < oParticle.m_fFloorY)
			{
				fPositionY = oParticle.m_fFloorY;
				fVelocityY = 0f;
			}
			oParticle.m_vPosition = new Vector2(oParticle.m_vPosition.x + (oParticle.m_vVelocity.x + fVelocityX) * 0.5f * fDeltaTime, fPositionY);
			oParticle.m_vVelocity = new Vector2(fVelocityX, fVelocityY);
			oParticle.m_cCurrentColor = Color32.Lerp(oParticle.m_cColorStart, oParticle.m_cColorEnd, oParticle.m_fCurrentLifeSpan / oParticle.m_fLifeSpan);
		}
		
		if(mesh == null)
		{
			mesh = new Mesh();
			GetComponent<MeshFilter>().mesh = mesh;
		}
		Vector3[] positions = new Vector3[m_iParticlesActive * 4];
		Color32[] colours = new Color32[positions.Length];
		int[] quadIndices = new int[m_iParticlesActive * 6];
		int iVertex = 0;
		int iIndex = 0;
		foreach(Particle oParticle in m_oParticlesArray)
		{
			if(!oParticle.m_bIsAlive)
			{
				continue;
			}
			float fHalf = oParticle.m_fSize * 0.5f;
			for(int i = 0; i < 4; i++)
			{
				positions[iVertex + i] = new Vector3(oParticle.m_vPosition.x + (i % 2 == 0 ? -fHalf : fHalf), oParticle.m_vPosition.y + (i < 2 ? -fHalf : fHalf), 0f);
				colours[iVertex + i] = oParticle.m_cCurrentColor;
			}
			foreach(int iCorner in QUAD_INDICES)
			{
				quadIndices[iIndex++] = iVertex + iCorner;
			}
			iVertex += 4;
		}
		mesh.Clear();
		mesh.vertices = positions;
		mesh.colors32 = colours;
		mesh.triangles = quadIndices;
		m_bMeshFilled = m_iParticlesActive > 0;
	}
}
