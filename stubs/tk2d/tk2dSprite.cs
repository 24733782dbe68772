// Stand-in for 2D Toolkit's sprites, sprite collections and text meshes: they keep their values and draw nothing.
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int _spriteId;
	public string spriteName;
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 _scale = new Vector3(1, 1, 1);
	public bool FlipX;
	public int renderLayer;
	protected Mesh meshColliderMesh;

	public tk2dSpriteCollectionData collectionInst { get { return Collection; } }
	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public tk2dSpriteDefinition CurrentSprite { get { return Collection == null ? null : Collection.spriteDefinitions[_spriteId]; } }

	protected void Awake() { }

	public void SetSprite(string name)
	{
		spriteName = name;
		int i = Collection == null ? -1 : Array.FindIndex(Collection.spriteDefinitions, d => d.name == name);
		if (i >= 0) _spriteId = i;
	}

	/// <summary>
	/// No mesh is built, so Build, ForceBuild and the AddComponent helpers leave the object without
	/// sprite geometry; 2D Toolkit builds the mesh from the current sprite here.
	/// </summary>
	public virtual void Build() { }
	public virtual void ForceBuild() { Build(); }
	public virtual void ReshapeBounds(Vector3 dMin, Vector3 dMax) { }
	protected virtual void UpdateGeometry() { }
	protected virtual void UpdateColors() { }
	protected virtual void UpdateVertices() { }
	protected virtual void UpdateMaterial() { }
	protected virtual int GetCurrentVertexCount() { return 0; }
	protected virtual void CreateCollider() { }

	public int GetNumVertices() { tk2dSpriteDefinition s = CurrentSprite; return s == null ? 0 : s.positions.Length; }

	// The current sprite's vertices times scale (x mirrored by FlipX), its normals and tangents.
	protected void SetPositions(Vector3[] pos, Vector3[] normals, Vector4[] tangents)
	{
		tk2dSpriteDefinition s = CurrentSprite;
		if (s == null) return;
		for (int i = 0; i < pos.Length && i < s.positions.Length; i++)
			pos[i] = new Vector3(s.positions[i].x * _scale.x * (FlipX ? -1 : 1), s.positions[i].y * _scale.y, s.positions[i].z * _scale.z);
		Array.Copy(s.normals, normals, Math.Min(s.normals.Length, normals.Length));
		Array.Copy(s.tangents, tangents, Math.Min(s.tangents.Length, tangents.Length));
	}

	protected void SetColors(Color32[] dest)
	{
		Color c = color;
		if (Collection != null && Collection.premultipliedAlpha) { c.r *= c.a; c.g *= c.a; c.b *= c.a; }
		for (int i = 0; i < dest.Length; i++) dest[i] = c;
	}

	public Bounds GetBounds()
	{
		Vector3[] p = new Vector3[GetNumVertices()];
		SetPositions(p, new Vector3[0], new Vector4[0]);
		if (p.Length == 0) return new Bounds(new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		Vector3 min = p[0], max = p[0];
		foreach (Vector3 v in p)
		{
			min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
			max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
		}
		return new Bounds(0.5f * (min + max), max - min);
	}

	// Render layers only order drawing; nothing is drawn here, so the bounds stay as they are.
	protected static Bounds AdjustedMeshBounds(Bounds bounds, int renderLayer) { return bounds; }

	public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) where T : tk2dBaseSprite
	{
		T s = go.AddComponent<T>();
		s.Collection = spriteCollection;
		s._spriteId = spriteId;
		s.Build();
		return s;
	}

	public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) where T : tk2dBaseSprite
	{
		return AddComponent<T>(go, spriteCollection, Math.Max(0, Array.FindIndex(spriteCollection.spriteDefinitions, d => d.name == spriteName)));
	}

	/// <summary>
	/// The texture, size, region and anchor are ignored, so the object gets a sprite with no
	/// collection, where 2D Toolkit builds a collection from the texture region.
	/// </summary>
	public static GameObject CreateFromTexture<T>(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.AddComponent<T>();
		return go;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public bool premultipliedAlpha;
	public int Count { get { return spriteDefinitions.Length; } }
}

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	public Vector3[] positions = new Vector3[0], normals = new Vector3[0], untrimmedBoundsData = new Vector3[2];
	public Vector4[] tangents = new Vector4[0];
	public Vector2[] uvs = new Vector2[0];
	public int[] indices = new int[0];
	public Material materialInst;
}

public class tk2dSpriteCollectionSize { }

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1), color2 = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);
}
