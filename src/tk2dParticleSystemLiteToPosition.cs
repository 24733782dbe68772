/*
 * Draws a pool of particles as one combined mesh, where each live particle is a copy of the
 * current sprite's geometry that is scaled and offset by that particle's state. ReloadParticles
 * fills a fixed-size pool from the inspector settings, and the Launch methods revive dead pool
 * entries at a given position. Two coroutines run alongside this: LaunchLoop fires a burst every
 * m_fEmitterFrequency seconds while looping, and UpdateAllParticles advances and redraws the live
 * particles every frame. When looping is off and no particle is active, the mesh is cleared and
 * Sleep deactivates the game object about a second later. The Build and Update overrides keep the
 * one-sprite template arrays filled, and UpdateParticle copies those arrays once per particle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[AddComponentMenu("2D Toolkit/Sprite/tk2dParticleSystemLiteToPosition")]
public class tk2dParticleSystemLiteToPosition : tk2dBaseSprite
{
	//Coroutines
	bool m_bCoroutineLaunchLoopStarted = false;
	/// <summary>
	/// These flags ensure that each coroutine is started only once; each coroutine clears its own
	/// flag when it stops itself, so a later Launch can start it again.
	/// </summary>
	bool m_bCoroutineUpdateAllParticlesStarted = false;
	
	/// <summary>
	/// When true, every ReloadParticles call and every Start call launches a default burst.
	/// </summary>
	public bool m_bAutoStart = true;
	
    public bool m_bIsLooped = true;
	/// <summary>
	/// This is the number of seconds LaunchLoop waits between bursts.
	/// </summary>
	public float m_fEmitterFrequency = 0.5f;
	/// <summary>
	/// This is the burst size used whenever a Launch call passes 0.
	/// </summary>
	public int m_iLaunchParticles = 8;
	
	/// <summary>
	/// This is the pool size. Build allocates geometry for this many copies, and the Launch loops
	/// and UpdateParticle scan this many slots.
	/// </summary>
	public int m_iNumberOfParticles = 64;
	/// <summary>
	/// This value and the settings below it are copied into each particle only by ReloadParticles,
	/// so changing them at runtime has no effect until the pool is reloaded.
	/// </summary>
	public float m_fLifeSpan = 10.0f;
	public float m_fLifeSpanVariance = 0f;
	
	public float m_fStartSize = 1.0f;
	public float m_fStartSizeVariance = 0f;
	
	public bool m_bEmitInCircle = false;
	
	public Vector2 m_vPositionStart = new Vector2(0f,0f);
	public Vector2 m_vPositionStartVariance = new Vector2(0f,0f);
	
	public Transform m_oPositionEnd = null;
	public Vector2 m_vPositionEndVariance = new Vector2(0f,0f);
	
	public float m_fSpeed = 200.0f;
	public float m_fMaxForce = 400.0f;
	public float m_fMaxDist = 5.0f;
	
	public Vector2 m_vVelocityStart = new Vector2(-200f,-200f);
	public Vector2 m_vVelocityStartVariance = new Vector2(400f,400f);
	
	public Vector2 m_vAcceleration = new Vector2(0f,0f);
	public Vector2 m_vAccelerationVariance = new Vector2(0f,200f);
	
	public Color32 m_cColorStartVariance = new Color32(255,255,255,255);
	
	/// <summary>
	/// Both callbacks are handed unchanged to every particle in the pool.
	/// </summary>
	public tk2dParticleSystemLite m_oParticleSystemLiteCallback01 = null;
	public tk2dParticleSystemLite m_oParticleSystemLiteCallback02 = null;
	
	private tk2dParticleDataLiteToPosition[] m_oParticlesArray;
	/// <summary>
	/// UpdateParticle sizes its arrays from this count, so the count has to match the number of
	/// alive particles. It is reset to zero here only in ReloadParticles.
	/// </summary>
	public int m_iParticlesActive;
	/// <summary>
	/// This flag lets either Launch method build the pool on demand if Awake has not done so yet.
	/// </summary>
	private bool m_bParticlesArrayInitializated;
	
	/// <summary>
	/// The mesh is created with DontSave, so it is not stored with the scene; OnDestroy frees it
	/// explicitly.
	/// </summary>
	Mesh mesh;
	
	void Awake()
	{
        base.Awake ();
        mesh = new Mesh();
        mesh.hideFlags = HideFlags.DontSave;
        GetComponent<MeshFilter>().mesh = mesh;
            // The sprite id is clamped into the collection's range before Build, because Build
            // indexes spriteDefinitions with it.
            if (Collection) 
            {
                if (_spriteId < 0 || _spriteId >= Collection.Count) {
                    _spriteId = 0;
                }
                Build ();
            }
		// With m_bAutoStart set, this call already launches one burst, and Start then launches a
		// second one.
		ReloadParticles();
	}
	
	void Start()
	{
		gameObject.SetActive(true);
		// Cancelling a pending Sleep stops it from deactivating the object after the object has
		// been restarted.
		StopCoroutine("Sleep");
		if(!m_bCoroutineLaunchLoopStarted)
		{
			m_bCoroutineLaunchLoopStarted = true;
			StartCoroutine("LaunchLoop");
		}
		if(!m_bCoroutineUpdateAllParticlesStarted)
		{
			m_bCoroutineUpdateAllParticlesStarted = true;
			StartCoroutine("UpdateAllParticles");
		}
		if(m_bAutoStart)
		{
			Launch(0);
		}
	}
	
	public void ReloadParticles()
	{
		// Replacing the array discards every existing particle, so any particles still on screen
		// vanish on the next redraw.
		m_oParticlesArray = new tk2dParticleDataLiteToPosition[m_iNumberOfParticles];
		m_iParticlesActive = 0;
		
		for(int i = 0; i < m_iNumberOfParticles; i++)
		{
			tk2dParticleDataLiteToPosition oParticleData = new tk2dParticleDataLiteToPosition();
			oParticleData.m_fLifeSpan = m_fLifeSpan;
			oParticleData.m_fLifeSpanVariance = m_fLifeSpanVariance;
			oParticleData.m_fStartSize = m_fStartSize;
			oParticleData.m_fStartSizeVariance = m_fStartSizeVariance;
			oParticleData.m_bEmitInCircle = m_bEmitInCircle;
			oParticleData.m_vVelocityStart = m_vVelocityStart;
			oParticleData.m_vVelocityStartVariance = m_vVelocityStartVariance;
			oParticleData.m_vAccelerationStart = m_vAcceleration;
			oParticleData.m_vAccelerationStartVariance = m_vAccelerationVariance;
			oParticleData.m_vPositionStart = m_vPositionStart;
			oParticleData.m_vPositionStartVariance = m_vPositionStartVariance;
			oParticleData.m_oPositionEnd = m_oPositionEnd;
			oParticleData.m_vPositionEndVariance = m_vPositionEndVariance;
			oParticleData.m_fSpeed = m_fSpeed;
			oParticleData.m_fMaxForce = m_fMaxForce;
			oParticleData.m_fMaxDist = m_fMaxDist;
			// Each particle's start colour is taken from the sprite's colour at reload time.
			oParticleData.m_cColorStart = color;
			oParticleData.m_cColorStartVariance = m_cColorStartVariance;
			oParticleData.m_oParticleSystemLiteCallback01 = m_oParticleSystemLiteCallback01;
			oParticleData.m_oParticleSystemLiteCallback02 = m_oParticleSystemLiteCallback02;
			// Each particle keeps a reference back to this system.
			oParticleData.m_oSystem = this;
			m_oParticlesArray[i] = oParticleData;
		}
		m_bParticlesArrayInitializated = true;
		
		if(m_bAutoStart)
		{
			Launch(0);
		}
	}
	
	/// <summary>
	/// Particles launch at (0,0), and a count of 0 means m_iLaunchParticles.
	/// </summary>
	public void Launch(int _iNumberOfParticles = 0)
	{
		LaunchWithPosition(new Vector2(0.0f,0.0f), _iNumberOfParticles);
	}
	
	public void LaunchWithPositionAndColor(Vector2 _vPosition, Color32 _cColorStart, Color32 _cColorStartVariance, int _iNumberOfParticles = 0)
	{
		// When m_iLaunchParticles is also 0, the counter passes 1 before it is compared, so it
		// never equals 0 and every free slot is launched.
		if(_iNumberOfParticles == 0)
		{
			_iNumberOfParticles = m_iLaunchParticles;
		}
		
		gameObject.SetActive(true);
		StopCoroutine("Sleep");
			if(!m_bParticlesArrayInitializated)
			{
				ReloadParticles();
			}
			
			int iLaunchedParticles = 0;
			// Slots are scanned in order, and only dead ones are revived. With a pool of 64, 60 of
			// them alive, and a request for 8, only 4 are launched and no error is raised.
			for(int i = 0; i < m_iNumberOfParticles; i++)
			{
       			tk2dParticleDataLiteToPosition oParticleData = m_oParticlesArray[i];
				if(!oParticleData.m_bIsAlive)
				{
					oParticleData.Initialize(_vPosition);
					oParticleData.SetColorStart(_cColorStart, _cColorStartVariance);
					iLaunchedParticles++;
					if(iLaunchedParticles == _iNumberOfParticles)
					{
						break;
					}
				}
	       	}
			
			// The coroutines are restarted here if they had stopped, for example after a
			// non-looped system finished and went to sleep.
			if(!m_bCoroutineLaunchLoopStarted)
			{
				m_bCoroutineLaunchLoopStarted = true;
				StartCoroutine("LaunchLoop");
			}
			if(!m_bCoroutineUpdateAllParticlesStarted)
			{
				m_bCoroutineUpdateAllParticlesStarted = true;
				StartCoroutine("UpdateAllParticles");
			}
	}
	
	/// <summary>
	/// This method works the same way as LaunchWithPositionAndColor, except that each particle
	/// keeps the start colour set by ReloadParticles.
	/// </summary>
	public void LaunchWithPosition(Vector2 _vPosition, int _iNumberOfParticles = 0)
	{
		if(_iNumberOfParticles == 0)
		{
			_iNumberOfParticles = m_iLaunchParticles;
		}
		
		gameObject.SetActive(true);
		StopCoroutine("Sleep");
			if(!m_bParticlesArrayInitializated)
			{
				ReloadParticles();
			}
			
			int iLaunchedParticles = 0;
			for(int i = 0; i < m_iNumberOfParticles; i++)
			{
       			tk2dParticleDataLiteToPosition oParticleData = m_oParticlesArray[i];
				if(!oParticleData.m_bIsAlive)
				{
					oParticleData.Initialize(_vPosition);
					iLaunchedParticles++;
					if(iLaunchedParticles == _iNumberOfParticles)
					{
						break;
					}
				}
	       	}
			
			if(!m_bCoroutineLaunchLoopStarted)
			{
				m_bCoroutineLaunchLoopStarted = true;
				StartCoroutine("LaunchLoop");
			}
			if(!m_bCoroutineUpdateAllParticlesStarted)
			{
				m_bCoroutineUpdateAllParticlesStarted = true;
				StartCoroutine("UpdateAllParticles");
			}
	}
	
	/// <summary>
	/// The value of m_bIsLooped is checked on every pass, so clearing it ends the loop after the
	/// current wait has finished.
	/// </summary>
	IEnumerator LaunchLoop()
	{
		while(true)
		{
			if(m_bIsLooped)
			{
				Launch(m_iLaunchParticles);
				yield return new WaitForSeconds(m_fEmitterFrequency);
			}
			else
			{
				m_bCoroutineLaunchLoopStarted = false;
				StopCoroutine("LaunchLoop");
				yield break;
			}
		}
	}
	
	/// <summary>
	/// Runs once per frame. When the system is not looping and has no active particles, it clears
	/// the mesh, stops itself and hands over to Sleep with a fresh counter.
	/// </summary>
	IEnumerator UpdateAllParticles()
	{
		while(true)
		{
			UpdateParticle();
			if((!m_bIsLooped) && m_iParticlesActive < 1)
			{
				m_bCoroutineUpdateAllParticlesStarted = false;
				StopCoroutine("UpdateAllParticles");
				mesh.Clear();
				iSleepCounter = 0;
				StartCoroutine("Sleep");
				yield break;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Sleep counts its 0.1-second waits with this counter. The counter is reset before each Sleep
	/// starts.
	/// </summary>
	int iSleepCounter = 0;
	/// <summary>
	/// The counter goes from 0 to 11 with one 0.1-second wait per step, so the check happens after
	/// about 1.1 seconds. The object is deactivated only if there are still no active particles by
	/// then, and Launch cancels this coroutine by name.
	/// </summary>
	IEnumerator Sleep()
	{
		while(true)
		{
			if(iSleepCounter > 10)
			{
				if(m_iParticlesActive < 1)
				{
					gameObject.SetActive(false);
				}
				yield break;
			}
			iSleepCounter++;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
    protected void OnDestroy() 
	{
        if (mesh) 
		{
            Destroy(mesh);
        }
        // The collider mesh comes from the base class and is freed here together with the particle
        // mesh.
        if (meshColliderMesh) 
		{
            Destroy(meshColliderMesh);
        }
	}
	
    /// <summary>
    /// Caches the sprite definition in m_oSprite for UpdateParticle and fills the one-sprite
    /// template arrays. It then builds a mesh holding m_iNumberOfParticles unscaled copies of the
    /// sprite at its local origin.
    /// </summary>
    public override void Build() 
	{
        tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		m_oSprite = sprite;
        meshVertices = new Vector3[sprite.positions.Length];
        meshColors = new Color32[sprite.positions.Length];
        meshNormals = new Vector3[0];
        meshTangents = new Vector4[0];
        if (sprite.normals != null && sprite.normals.Length > 0)
        {
            meshNormals = new Vector3[sprite.normals.Length];
        }
        if (sprite.tangents != null && sprite.tangents.Length > 0)
        {
            meshTangents = new Vector4[sprite.tangents.Length];
        }
        SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);
		
        // Create mesh, independent of renderers
        if (mesh == null) 
		{
            mesh = new Mesh();
            mesh.hideFlags = HideFlags.DontSave;
            GetComponent<MeshFilter>().mesh = mesh;
        }
		
		// For example, a quad with 4 vertices and 6 indices in a pool of 64 gives 256 vertices and
		// 384 indices.
		Vector3[] positions = new Vector3[m_iNumberOfParticles * meshVertices.Length];
		Vector3[] normals = new Vector3[m_iNumberOfParticles * meshNormals.Length];
		Vector4[] tangents = new Vector4[m_iNumberOfParticles * meshTangents.Length];
		Color32[] colours = new Color32[m_iNumberOfParticles * meshColors.Length];
		Vector2[] uvs = new Vector2[m_iNumberOfParticles * sprite.uvs.Length];
		int[] quadIndices = new int[m_iNumberOfParticles * sprite.indices.Length];
		
		int iIndexPositions = 0;
		int iIndexNormals = 0;
		int iIndexTangents = 0;
		int iIndexColours = 0;
		int iIndexUvs = 0;
		int iIndexQuadIndices = 0;
		int iMultiplierQuadIndices = 0;
		for(int i = 0; i < m_iNumberOfParticles; i++)
		{
			for(int j = 0; j < meshVertices.Length; j++)
			{
				positions[iIndexPositions] = new Vector3(meshVertices[j].x, meshVertices[j].y, meshVertices[j].z);
				iIndexPositions++;
			}
			
			for(int j = 0; j < meshNormals.Length; j++)
			{
				normals[iIndexNormals] = meshNormals[j];
				iIndexNormals++;
			}
			
			for(int j = 0; j < meshTangents.Length; j++)
			{
				tangents[iIndexTangents] = meshTangents[j];
				iIndexTangents++;
			}
			
			for(int j = 0; j < meshColors.Length; j++)
			{
				colours[iIndexColours] = meshColors[j];
				iIndexColours++;
			}
			
			for(int j = 0; j < sprite.uvs.Length; j++)
			{
				uvs[iIndexUvs] = sprite.uvs[j];
				iIndexUvs++;
			}
			
			for (int j = 0; j < sprite.indices.Length; ++j)
			{
                quadIndices[iIndexQuadIndices] = sprite.indices[j] + iMultiplierQuadIndices;
				iIndexQuadIndices++;
			}
			// Each sprite copy's indices are offset by the vertices of the copies before it, the same
			// rule UpdateParticle keeps.
			iMultiplierQuadIndices += meshVertices.Length;
		}
        
        // Create bogus geometry
        mesh.Clear();
        mesh.vertices = positions;
        mesh.normals = normals;
        mesh.tangents = tangents;
        mesh.colors32 = colours;
        mesh.uv = uvs;
        mesh.triangles = quadIndices;
		// The bounds are set from the sprite's own bounds, not from the spread of the particles.
		mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);

        // update material
        UpdateMaterial();

        CreateCollider();
    }
	
	/// <summary>
	/// These static helpers forward to the base class's generic factories, using this component
	/// type.
	/// </summary>
	public static tk2dParticleSystemLiteToPosition AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) 
	{
        return AddComponent<tk2dParticleSystemLiteToPosition>(go, spriteCollection, spriteId);
    }
	
    public static tk2dParticleSystemLiteToPosition AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) 
	{
        return AddComponent<tk2dParticleSystemLiteToPosition>(go, spriteCollection, spriteName);
    }
	
    public static GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) 
	{
        return CreateFromTexture<tk2dParticleSystemLiteToPosition>(texture, size, region, anchor);
    }
	
    /// <summary>
    /// These overrides are the base class's redraw hooks, and each one delegates to the matching
    /// Impl method below.
    /// </summary>
    protected override void UpdateGeometry() 
	{
       	UpdateGeometryImpl();
    }
	
    protected override void UpdateColors() 
	{
        UpdateColorsImpl();
    }
	
    protected override void UpdateVertices() 
	{
        UpdateVerticesImpl();
    }

    protected void UpdateColorsImpl() 
	{
        if (mesh == null || meshColors == null || meshColors.Length == 0)
        {
            return;
        }

        // This is the vertex count of one sprite copy, as filled by SetColors.
        int vertexCount = GetNumVertices();
        Color32[] dest = new Color32[vertexCount];
        SetColors(dest);
		
		Color32[] colors = new Color32[mesh.vertices.Length];
		// The sprite colours are repeated once for each copy currently in the mesh. For example,
		// 12 mesh vertices with 4 per sprite give 3 groups. UpdateParticle later overwrites these
		// colours with the per-particle colour.
		int iTotalVertexGroups = mesh.vertices.Length / vertexCount;
		int iIndex = 0;
		for(int i = 0; i < iTotalVertexGroups; i++)
		{
			for(int j = 0; j < vertexCount; j++)
			{
				colors[iIndex++] = dest[j];
			}
		}
        
		mesh.colors32 = colors;
    }
	
    /// <summary>
    /// Refreshes the template arrays through SetPositions, resizing normals and tangents when the
    /// sprite's counts have changed. The per-particle geometry is written again by UpdateParticle.
    /// </summary>
    protected void UpdateVerticesImpl() 
	{
        tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
        
        if (mesh == null || meshVertices == null || meshVertices.Length == 0)
        {
            return;
        }

        if (sprite.normals.Length != meshNormals.Length) 
		{
            meshNormals = (sprite.normals != null && sprite.normals.Length > 0) ? new Vector3[sprite.normals.Length] : new Vector3[0];
		}
		
		if (sprite.tangents.Length != meshTangents.Length)
		{
            meshTangents = (sprite.tangents != null && sprite.tangents.Length > 0) ? new Vector4[sprite.tangents.Length] : new Vector4[0];
		}
		
		Vector3[] positions = new Vector3[m_iParticlesActive * meshVertices.Length];
		Vector3[] normals = new Vector3[m_iParticlesActive * meshNormals.Length];
		Vector4[] tangents = new Vector4[m_iParticlesActive * meshTangents.Length];
		Vector2[] uvChannel		= new Vector2[m_iParticlesActive * sprite.uvs.Length];
		
		SetPositions(meshVertices, meshNormals, meshTangents);
		
		mesh.Clear();
        mesh.vertices = positions;
        mesh.normals = normals;
        mesh.tangents = tangents;
        mesh.uv = uvChannel;
		mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
    }
	
    /// <summary>
    /// Resizes all four template arrays when the sprite's vertex count no longer matches, for
    /// example after a sprite swap, and then refills them. The actual particle geometry is drawn
    /// again by the next UpdateParticle.
    /// </summary>
    protected void UpdateGeometryImpl() 
	{
		if (mesh == null)
        {
            return;
        }
        tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
        if (meshVertices == null || meshVertices.Length != sprite.positions.Length) 
		{
            // This will muck with the game object's bounds
            meshVertices = new Vector3[sprite.positions.Length];
            meshNormals = (sprite.normals != null && sprite.normals.Length > 0) ? new Vector3[sprite.normals.Length] : new Vector3[0];
            meshTangents = (sprite.tangents != null && sprite.tangents.Length > 0) ? new Vector4[sprite.tangents.Length] : new Vector4[0];
            meshColors = new Color32[sprite.positions.Length];
        }
		Vector3[] positions = new Vector3[m_iParticlesActive * meshVertices.Length];
		Vector3[] normals = new Vector3[m_iParticlesActive * meshNormals.Length];
		Vector4[] tangents = new Vector4[m_iParticlesActive * meshTangents.Length];
		Vector2[] uvs = new Vector2[m_iParticlesActive * sprite.uvs.Length];
		int[] quadIndices = new int[m_iParticlesActive * sprite.indices.Length];
	
		SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);
		
		mesh.Clear();
        mesh.vertices = positions;
        mesh.normals = normals;
        mesh.tangents = tangents;
        mesh.uv = uvs;
       	mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
		mesh.triangles = quadIndices;
    }
	
    protected override void UpdateMaterial()
    {
        // The assignment is made only when the material has actually changed.
        if (renderer.sharedMaterial != collectionInst.spriteDefinitions[spriteId].materialInst) 
		{
            renderer.material = collectionInst.spriteDefinitions[spriteId].materialInst;
        }
    }
	
    /// <summary>
    /// This count covers one sprite copy, not the combined particle mesh.
    /// </summary>
    protected override int GetCurrentVertexCount() 
	{
        if (meshVertices == null)
        {
            return 0;
        }
        return meshVertices.Length;
    }
	
    override public void ForceBuild() 
	{
        base.ForceBuild();
        // After the base rebuild, the particle mesh is assigned to the MeshFilter again.
        GetComponent<MeshFilter>().mesh = mesh;
    }
	
    /// <summary>
    /// untrimmedBoundsData[0] is the sprite's centre and [1] is its size. For example, take centre
    /// (0,0), size (2,2), scale (1,1), dMin (0,0) and dMax (2,0). Then oldMin is (-1,-1) and
    /// newScale is (2,1). offsetScale is (-2,-1), so offset is (1,0), and the left edge stays at 1
    /// + (-1*2) = -1.
    /// </summary>
    public override void ReshapeBounds(Vector3 dMin, Vector3 dMax)
    {
        tk2dSpriteDefinition sprite = CurrentSprite;
        Vector3 oldMin = Vector3.Scale(sprite.untrimmedBoundsData[0] - 0.5f * sprite.untrimmedBoundsData[1], _scale);
		Vector3 oldScale = Vector3.Scale(sprite.untrimmedBoundsData[1], _scale);
        Vector3 newScale = oldScale + dMax - dMin;
        newScale.x /= sprite.untrimmedBoundsData[1].x;
        newScale.y /= sprite.untrimmedBoundsData[1].y;
		// The Approximately checks avoid dividing by a zero scale, and in that case they use no
		// offset.
		Vector3 offsetScale = new Vector3(
			Mathf.Approximately(_scale.x, 0.0f) ? 0 : oldMin.x * newScale.x / _scale.x,
			Mathf.Approximately(_scale.y, 0.0f) ? 0 : oldMin.y * newScale.y / _scale.y);
        Vector3 offset = oldMin + dMin - offsetScale;
        // Only the x and y extents are reshaped, so the depth position is left as it is.
        offset.z = 0.0f;
		
        // The offset is in local space, so it is converted to world space before it is assigned.
        transform.position = transform.TransformPoint(offset);
        scale = new Vector3(newScale.x, newScale.y, _scale.z);
    }
	
	/// <summary>
	/// These arrays hold one sprite copy's geometry and colours. SetPositions and SetColors fill
	/// them in Build and UpdateGeometryImpl.
	/// </summary>
	Vector3[] meshVertices;
	Vector3[] meshNormals;
	Vector4[] meshTangents;
	Color32[] meshColors;
	
	/// <summary>
	/// This is set only in Build, and UpdateParticle reads its uvs and indices.
	/// </summary>
	tk2dSpriteDefinition m_oSprite;
	
	public void UpdateParticle()
	{
		// Nothing is drawn until Build has filled the template arrays.
		if(meshVertices == null)
		{
			return;
		}
		if(m_iParticlesActive > 0)
		{
			Vector3[] positions = new Vector3[m_iParticlesActive * meshVertices.Length];
			Vector3[] normals = new Vector3[m_iParticlesActive * meshNormals.Length];
			Vector4[] tangents = new Vector4[m_iParticlesActive * meshTangents.Length];
			Color32[] colours = new Color32[m_iParticlesActive * meshColors.Length];
			Vector2[] uvs = new Vector2[m_iParticlesActive * m_oSprite.uvs.Length];
			int[] quadIndices = new int[m_iParticlesActive * m_oSprite.indices.Length];
			
			int iIndexPositions = 0;
			int iIndexNormals = 0;
			int iIndexTangents = 0;
			int iIndexColours = 0;
			int iIndexUvs = 0;
			int iIndexQuadIndices = 0;
			int iMultiplierQuadIndices = 0;
			
			int iParticlesDrawn = 0;
			for(int j = 0; j < m_iNumberOfParticles; j++)
			{
				tk2dParticleDataLiteToPosition oParticleData = m_oParticlesArray[j];
				if(oParticleData.m_bIsAlive)
				{
					// Each alive particle is advanced by one step before its vertices are written.
					oParticleData.UpdateMotion();
					for(int i = 0; i < meshVertices.Length; i++)
					{
						positions[iIndexPositions] = meshVertices[i];
						// Only x and y are scaled and offset, and z is kept as it is. For example,
						// vertex (0.5,0.5,0) with size 2 and position (10,3) becomes (11,4,0).
						positions[iIndexPositions].x = positions[iIndexPositions].x * oParticleData.m_fCurrentSize;
						positions[iIndexPositions].y = positions[iIndexPositions].y * oParticleData.m_fCurrentSize;
						positions[iIndexPositions] = new Vector3(positions[iIndexPositions].x + oParticleData.m_vPosition.x, positions[iIndexPositions].y + oParticleData.m_vPosition.y, positions[iIndexPositions].z);
						iIndexPositions++;
					}
					
					for(int i = 0; i < meshNormals.Length; i++)
					{
						normals[iIndexNormals] = meshNormals[i];
						iIndexNormals++;
					}
					
					for(int i = 0; i < meshTangents.Length; i++)
					{
						tangents[iIndexTangents] = meshTangents[i];
						iIndexTangents++;
					}
					
					// A single colour is used for all of this particle's vertices and replaces the
					// sprite's vertex colours. In premultiplied mode, (1,0.5,0,0.5) becomes
					// (0.5,0.25,0,0.5).
					Color lColor = oParticleData.m_cCurrentColor;
		            if (collectionInst.premultipliedAlpha) 
					{
		                lColor.r *= lColor.a;
		                lColor.g *= lColor.a;
		                lColor.b *= lColor.a;
		            }
					for(int i = 0; i < meshColors.Length; i++)
					{
						colours[iIndexColours] = lColor;
						iIndexColours++;
					}
					
					for(int i = 0; i < m_oSprite.uvs.Length; i++)
					{
						uvs[iIndexUvs] = m_oSprite.uvs[i];
						iIndexUvs++;
					}
					
					for (int i = 0; i < m_oSprite.indices.Length; ++i)
					{
	                	quadIndices[iIndexQuadIndices] = m_oSprite.indices[i] + iMultiplierQuadIndices;
						iIndexQuadIndices++;
					}
					// Each particle's indices are offset by the vertices of the particles before it.
					iMultiplierQuadIndices += meshVertices.Length;
					if(oParticleData.m_bIsAlive)
					{
						iParticlesDrawn++;
					}
					// The loop stops scanning the pool once the drawn count passes
					// m_iParticlesActive.
					if(iParticlesDrawn > m_iParticlesActive)
					{
						break;
					}
				}
			}
	        
	        // Create bogus geometry
	        mesh.Clear();
	        mesh.vertices = positions;
	        mesh.normals = normals;
	        mesh.tangents = tangents;
	        mesh.colors32 = colours;
	        mesh.uv = uvs;
	        mesh.triangles = quadIndices;
		}
		else
		{
			// With no active particles, the mesh is emptied so that nothing is drawn.
			mesh.Clear();
		}
	}
}
