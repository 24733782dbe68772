/*
 * Keeps two renderings of the same character outfit in step: a high-detail set of objects and a
 * pixel set, which use the sprite name prefixes "CharHD" and "CharIdle". UpdateShirt and
 * UpdateHair take colours and catalogue indices. An index above zero shows both objects, loads a
 * sprite named by prefix plus a DEFS name entry and tints it. Zero or below hides both. The
 * serialized colour fields are only exposed through getters, and neither update method writes
 * them.
 */
using UnityEngine;

public class PlayerEditable : MonoBehaviour
{
	public GameObject Hair;
	public GameObject FacialHair;
	public GameObject Shirt;
	public GameObject ShirtDecoration01;
	public GameObject ShirtDecoration02;
	public GameObject ShirtDecoration03;
	
	/// <summary>
	/// Pixel-set twins of the objects above; each is shown, hidden and tinted together with its
	/// high-detail counterpart.
	/// </summary>
	public GameObject HairPixel;
	public GameObject FacialHairPixel;
	public GameObject ShirtPixel;
	public GameObject ShirtDecorationPixel01;
	public GameObject ShirtDecorationPixel02;
	public GameObject ShirtDecorationPixel03;
	
	/// <summary>
	/// Shorts and socks exist only in the pixel set, and UpdateShirt only recolours them.
	/// </summary>
	public GameObject ShortsPixel;
	public GameObject SocksPixel;
	
	/// <summary>
	/// These colours come from serialization alone, so the getters return inspector values rather
	/// than the colours last passed to UpdateShirt or UpdateHair.
	/// </summary>
	[SerializeField]	private Color32	m_cColorHair;
	public	Color32	ColorHair		{ get { return m_cColorHair; } }
	[SerializeField]	private Color32	m_cColorFacialHair;
	public	Color32	ColorFacialHair	{ get { return m_cColorFacialHair; } }
	[SerializeField]	private Color32	m_cColorShirt;
	public	Color32	ColorShirt		{ get { return m_cColorShirt; } }
	[SerializeField]	private Color32	m_cColorShirtDecoration01;
	public	Color32	ColorShirtDecoration01	{ get { return m_cColorShirtDecoration01; } }
	[SerializeField]	private Color32	m_cColorShirtDecoration02;
	public	Color32	ColorShirtDecoration02	{ get { return m_cColorShirtDecoration02; } }
	[SerializeField]	private Color32	m_cColorShirtDecoration03;
	public	Color32	ColorShirtDecoration03	{ get { return m_cColorShirtDecoration03; } }
	
	/// <summary>
	/// Tints both shirt bodies with the base colour without changing their sprites, then handles
	/// each decoration slot independently, then tints shorts and socks.
	/// </summary>
	public void UpdateShirt(Color32 _cColorBase,
							int		_iDecoration01, Color32 _cColorDecoration01,
							int		_iDecoration02, Color32 _cColorDecoration02,
							int		_iDecoration03, Color32 _cColorDecoration03,
							Color32 _cColorShorts, Color32 _cColorSocks)
	{
		// Both sets use the same DEFS name suffix, so every decoration and hair name needs a
		// sprite under both prefixes.
		string prefix = "CharHD";
		string prefixPixel = "CharIdle";
		
		Shirt.GetComponent<tk2dSprite>().color = _cColorBase;
		
		ShirtPixel.GetComponent<tk2dSprite>().color = _cColorBase;
		
		// An index of zero or below hides both objects and skips the array lookup. A positive
		// index must lie within SHIRT_DECORATION_NAME, or the lookup throws.
		if (_iDecoration01 <= 0)
		{
			ShirtDecoration01.SetActive(false);
			ShirtDecorationPixel01.SetActive(false);
		}
		else
		{
			ShirtDecoration01.SetActive(true);
			tk2dSprite sprite = ShirtDecoration01.GetComponent<tk2dSprite>();
			// For example, index 2 loads "CharHD" + SHIRT_DECORATION_NAME[2] here and "CharIdle" +
			// SHIRT_DECORATION_NAME[2] on the pixel twin, both with the same colour.
			sprite.SetSprite(prefix + DEFS.SHIRT_DECORATION_NAME[_iDecoration01]);
			sprite.color = _cColorDecoration01;
			
			ShirtDecorationPixel01.SetActive(true);
			tk2dSprite spritePixel = ShirtDecorationPixel01.GetComponent<tk2dSprite>();
			spritePixel.SetSprite(prefixPixel + DEFS.SHIRT_DECORATION_NAME[_iDecoration01]);
			spritePixel.color = _cColorDecoration01;
		}
		
		if (_iDecoration02 <= 0)
		{
			ShirtDecoration02.SetActive(false);
			ShirtDecorationPixel02.SetActive(false);
		}
		else
		{
			ShirtDecoration02.SetActive(true);
			tk2dSprite sprite = ShirtDecoration02.GetComponent<tk2dSprite>();
			sprite.SetSprite(prefix + DEFS.SHIRT_DECORATION_NAME[_iDecoration02]);
			sprite.color = _cColorDecoration02;
			
			ShirtDecorationPixel02.SetActive(true);
			tk2dSprite spritePixel = ShirtDecorationPixel02.GetComponent<tk2dSprite>();
			spritePixel.SetSprite(prefixPixel + DEFS.SHIRT_DECORATION_NAME[_iDecoration02]);
			spritePixel.color = _cColorDecoration02;
		}
		
		if (_iDecoration03 <= 0)
		{
			ShirtDecoration03.SetActive(false);
			ShirtDecorationPixel03.SetActive(false);
		}
		else
		{
			ShirtDecoration03.SetActive(true);
			tk2dSprite sprite = ShirtDecoration03.GetComponent<tk2dSprite>();
			sprite.SetSprite(prefix + DEFS.SHIRT_DECORATION_NAME[_iDecoration03]);
			sprite.color = _cColorDecoration03;
			
			ShirtDecorationPixel03.SetActive(true);
			tk2dSprite spritePixel = ShirtDecorationPixel03.GetComponent<tk2dSprite>();
			spritePixel.SetSprite(prefixPixel + DEFS.SHIRT_DECORATION_NAME[_iDecoration03]);
			spritePixel.color = _cColorDecoration03;
		}
		
		ShortsPixel.GetComponent<tk2dSprite>().color = _cColorShorts;
		SocksPixel.GetComponent<tk2dSprite>().color = _cColorSocks;
	}
	
	/// <summary>
	/// Applies the same show-or-hide rule as the shirt decorations, once for hair and once for
	/// facial hair, each with its own colour.
	/// </summary>
	public void UpdateHair(Color32 _cColorHair,
						   int _iHair,
						   Color32 _cColorFacialHair,
						   int _iFacialHair)
	{
		string prefix = "CharHD";
		string prefixPixel = "CharIdle";
		
		// Zero or below hides both hair objects. A positive index must be valid for HAIR_NAME.
		if (_iHair <= 0)
		{
			Hair.SetActive(false);
			HairPixel.SetActive(false);
		}
		else
		{
			Hair.SetActive(true);
			tk2dSprite sprite = Hair.GetComponent<tk2dSprite>();
			sprite.SetSprite(prefix + DEFS.HAIR_NAME[_iHair]);
			sprite.color = _cColorHair;
			
			HairPixel.SetActive(true);
			tk2dSprite spritePixel = HairPixel.GetComponent<tk2dSprite>();
			spritePixel.SetSprite(prefixPixel + DEFS.HAIR_NAME[_iHair]);
			spritePixel.color = _cColorHair;
		}
		
		
		// Same rule as hair, but the index is checked against FACIALHAIR_NAME.
		if (_iFacialHair <= 0)
		{
			FacialHair.SetActive(false);
			FacialHairPixel.SetActive(false);
		}
		else
		{
			FacialHair.SetActive(true);
			tk2dSprite sprite = FacialHair.GetComponent<tk2dSprite>();
			sprite.SetSprite(prefix + DEFS.FACIALHAIR_NAME[_iFacialHair]);
			sprite.color = _cColorFacialHair;
			
			FacialHairPixel.SetActive(true);
			tk2dSprite spritePixel = FacialHairPixel.GetComponent<tk2dSprite>();
			spritePixel.SetSprite(prefixPixel + DEFS.FACIALHAIR_NAME[_iFacialHair]);
			spritePixel.color = _cColorFacialHair;
		}
	}
}
