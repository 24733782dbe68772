/*
 * Drives a character portrait that slides in along x, holds, and slides back. SetEquip applies
 * outfit names and colours to sprites cached in Awake. Launch picks a random body and facial
 * expression, then runs Show, Run, HideAnimation and Hide in sequence. A flag blocks a new Launch
 * until the hide finishes. On slow devices the tweens are skipped and the positions are set
 * directly. Start must run before Launch, because Launch uses the transform and positions captured
 * there.
 */
using UnityEngine;

public class PlayerHUD : MonoBehaviour
{
	/// <summary>
	/// Durations in seconds: the hold between arriving and starting to hide, the slide-in tween,
	/// and the slide-out tween.
	/// </summary>
	private	float	m_fTimeStopAnimation	= 1.0F;
	private	float	m_fTimeAnimationShow	= 0.6F;
	private	float	m_fTimeAnimationHide	= 0.3F;
	
	/// <summary>
	/// Set by Launch and cleared only when hiding completes, so a Launch made during any phase
	/// returns at once.
	/// </summary>
	private bool	m_bIsCurrentAnimation;
	/// <summary>
	/// Only x differs between these: start is x = -35 and finished is x = 30, both keeping the y
	/// and z the object had at Start.
	/// </summary>
	private Vector3	m_vPositionStart;
	private Vector3	m_vPositionFinished;
	
	public GameObject m_oBorderBody;
	public GameObject m_oBorderHair;
	public GameObject m_oBorderHairFacial;
	public GameObject m_oFaceEyeBrows;
	public GameObject m_oFaceEyesMouth;
	public GameObject m_oFaceNose;
	public GameObject m_oHair;
	public GameObject m_oHairFacial;
	public GameObject m_oHands;
	public GameObject m_oHead;
	public GameObject m_oShirt;
	public GameObject m_oShirtDecoration01;
	public GameObject m_oShirtDecoration02;
	public GameObject m_oShirtDecoration03;
	public GameObject m_oBracer;
	
	/// <summary>
	/// Each referenced object needs a tk2dSprite; a missing one leaves null here and fails at first
	/// use.
	/// </summary>
	private tk2dSprite m_oSpriteBorderBody;
	private tk2dSprite m_oSpriteBorderHair;
	private tk2dSprite m_oSpriteBorderHairFacial;
	private tk2dSprite m_oSpriteFaceEyeBrows;
	private tk2dSprite m_oSpriteFaceEyesMouth;
	private tk2dSprite m_oSpriteFaceNose;
	private tk2dSprite m_oSpriteHair;
	private tk2dSprite m_oSpriteHairFacial;
	private tk2dSprite m_oSpriteHands;
	private tk2dSprite m_oSpriteHead;
	private tk2dSprite m_oSpriteShirt;
	private tk2dSprite m_oSpriteShirtDecoration01;
	private tk2dSprite m_oSpriteShirtDecoration02;
	private tk2dSprite m_oSpriteShirtDecoration03;
	private tk2dSprite m_oSpriteBracer;
	
	/// <summary>
	/// Remembers whether a bracer is equipped, so SetExpressionBody can restore it after the "Down"
	/// expression hid it.
	/// </summary>
	private	bool				m_bIsEnableBracer;
	
	private Transform m_tTransform;
	
	/// <summary>
	/// Launch indexes these with random results, so the two arrays must cover 0–1 and 0–3
	/// respectively.
	/// </summary>
	private string[] m_sExpresionBody = new string[] { "Fever", "Down" };
	private string[] m_sExpresionFacial = new string[] { "Angry", "Sad", "Fever", "Serious" };
	
	// HighlightableObject
	protected	HighlightableObject m_oHighlightableObject;
	
	private void Awake()
	{
		m_oHighlightableObject = gameObject.AddComponent<HighlightableObject>();
		m_oHighlightableObject.OccluderOn();
		
		m_oSpriteBorderBody = m_oBorderBody.GetComponent<tk2dSprite>();
		m_oSpriteBorderHair = m_oBorderHair.GetComponent<tk2dSprite>();
		m_oSpriteBorderHairFacial = m_oBorderHairFacial.GetComponent<tk2dSprite>();
		m_oSpriteFaceEyeBrows = m_oFaceEyeBrows.GetComponent<tk2dSprite>();
		m_oSpriteFaceEyesMouth = m_oFaceEyesMouth.GetComponent<tk2dSprite>();
		m_oSpriteFaceNose = m_oFaceNose.GetComponent<tk2dSprite>();
		m_oSpriteHair = m_oHair.GetComponent<tk2dSprite>();
		m_oSpriteHairFacial = m_oHairFacial.GetComponent<tk2dSprite>();
		m_oSpriteHands = m_oHands.GetComponent<tk2dSprite>();
		m_oSpriteHead = m_oHead.GetComponent<tk2dSprite>();
		m_oSpriteShirt = m_oShirt.GetComponent<tk2dSprite>();
		m_oSpriteShirtDecoration01 = m_oShirtDecoration01.GetComponent<tk2dSprite>();
		m_oSpriteShirtDecoration02 = m_oShirtDecoration02.GetComponent<tk2dSprite>();
		m_oSpriteShirtDecoration03 = m_oShirtDecoration03.GetComponent<tk2dSprite>();
		m_oSpriteBracer = m_oBracer.GetComponent<tk2dSprite>();
	}

	private void Start ()
	{
		m_tTransform = transform;
		m_vPositionStart = new Vector3(-35.0F, m_tTransform.localPosition.y, m_tTransform.localPosition.z);
		m_vPositionFinished = new Vector3(30.0F, m_tTransform.localPosition.y, m_tTransform.localPosition.z);
	}

	/// <summary>
	/// Slots are read by index: names 2–7 and 1, colours 0–7 and 11. The colour array needs at
	/// least 12 entries and the name array at least 8. "None" hides a slot. Colour 0 tints both
	/// head and hands. The eyebrows take hair colour 2 even when hair is "None". The bracer sprite
	/// name is not set here; SetExpressionBody supplies it.
	/// </summary>
	public void SetEquip(string[] _sEquip, Color[] _cEquipColor)
	{
		const string prefix = "CharHD";
		
		m_oBorderHair.SetActive(_sEquip[2] != "None");
		m_oHair.SetActive(_sEquip[2] != "None");
		if (_sEquip[2] != "None")
		{
			m_oSpriteBorderHair.SetSprite(prefix + "WhiteBorder" + _sEquip[2]);
			m_oSpriteHair.color = _cEquipColor[2];
			m_oSpriteHair.SetSprite(prefix + _sEquip[2]);
		}
		
		m_oBorderHairFacial.SetActive(_sEquip[3] != "None");
		m_oHairFacial.SetActive(_sEquip[3] != "None");
		if (_sEquip[3] != "None")
		{
			m_oSpriteBorderHairFacial.SetSprite(prefix + "WhiteBorder" + _sEquip[3]);
			m_oSpriteHairFacial.color = _cEquipColor[3];
			m_oSpriteHairFacial.SetSprite(prefix + _sEquip[3]);
		}
		
		// The shirt has no "None" check, so slot 4 must always name a valid sprite.
		m_oSpriteShirt.SetSprite(prefix + _sEquip[4]);
		m_oSpriteShirt.color = _cEquipColor[4];
		
		m_oShirtDecoration01.SetActive(_sEquip[5] != "None");
		if (_sEquip[5] != "None")
		{
			m_oSpriteShirtDecoration01.SetSprite(prefix + _sEquip[5]);
			m_oSpriteShirtDecoration01.color = _cEquipColor[5];
		}
		
		m_oShirtDecoration02.SetActive(_sEquip[6] != "None");
		if (_sEquip[6] != "None")
		{
			m_oSpriteShirtDecoration02.SetSprite(prefix + _sEquip[6]);
			m_oSpriteShirtDecoration02.color = _cEquipColor[6];
		}
		
		m_oShirtDecoration03.SetActive(_sEquip[7] != "None");
		if (_sEquip[7] != "None")
		{
			m_oSpriteShirtDecoration03.SetSprite(prefix + _sEquip[7]);
			m_oSpriteShirtDecoration03.color = _cEquipColor[7];
		}
		
		m_bIsEnableBracer = (_sEquip[1] != "None");
		m_oBracer.SetActive(m_bIsEnableBracer);
		if (m_bIsEnableBracer)
			m_oSpriteBracer.color = _cEquipColor[1];
		
		m_oSpriteHead.color = _cEquipColor[0];
		m_oSpriteFaceNose.color = _cEquipColor[11];
		
		m_oSpriteHands.color = _cEquipColor[0];
		m_oSpriteFaceEyeBrows.color = _cEquipColor[2];
	}

	/// <summary>
	/// For example, "Fever" loads "CharHDWhiteBorderBodyFever", "CharHDArmsFever" and
	/// "CharHDArmsFeverBracer". "Down" hides the bracer whatever is equipped and leaves its sprite
	/// name unchanged.
	/// </summary>
	public void SetExpressionBody(string _sExpression)
	{
		const string prefix = "CharHD";
		
		m_oSpriteBorderBody.SetSprite(prefix + "WhiteBorderBody" + _sExpression);
		m_oSpriteHands.SetSprite(prefix + "Arms" + _sExpression);
		
		if (_sExpression == "Down")
		{
			m_oBracer.SetActive(false);
		}
		else
		{
			m_oBracer.SetActive(m_bIsEnableBracer);
			m_oSpriteBracer.SetSprite(prefix + "Arms" + _sExpression + "Bracer");
		}
	}
	
	/// <summary>
	/// For example, "Sad" loads "CharHDFaceSadEyeBrows" and "CharHDFaceSadEyesMouth".
	/// </summary>
	public void SetExpressionFacial(string _sExpression)
	{
		const string prefix = "CharHDFace";
		
		m_oSpriteFaceEyeBrows.SetSprite(prefix + _sExpression + "EyeBrows");
		m_oSpriteFaceEyesMouth.SetSprite(prefix + _sExpression + "EyesMouth");
	}

	public void Launch()
	{
		if(m_bIsCurrentAnimation)
			return;
		
		// Snaps to the start position before any motion, so every run begins from the same x.
		m_tTransform.localPosition = m_vPositionStart;
		m_bIsCurrentAnimation = true;
		
		int iExpressionBody = RandomClass.GetRandom0_1();
		int iExpressionFacial = RandomClass.GetRandom0_3();
		
		SetExpressionBody(m_sExpresionBody[iExpressionBody]);
		SetExpressionFacial(m_sExpresionFacial[iExpressionFacial]);
		
		// HACK: Ajuste temporal para dispositivos lentos
		if(DataCache.SLOW_DEVICE)
		{
			// On slow devices the slide-in is skipped, but the hold time still applies through
			// Run.
			m_tTransform.localPosition = m_vPositionFinished;
			Run();
		}
		else
		{
			Show();
		}
	}

	private void Show()
	{
		// Go.defaultEaseType is a shared default, so it is set again before each tween to give the
		// show BackOut and the hide BackIn.
		Go.defaultEaseType = GoEaseType.BackOut;
		Go.addTween(
			new GoTween(m_tTransform, m_fTimeAnimationShow, new GoTweenConfig().localPosition(m_vPositionFinished, false),
			(c) =>
			{
				Run();
			}));
	}
	
	private void Hide()
	{
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.addTween(
			new GoTween(m_tTransform, m_fTimeAnimationHide, new GoTweenConfig().localPosition(m_vPositionStart, false),
			(c) =>
			{
				m_bIsCurrentAnimation = false;
			}));
	}

	private void Run()
	{
		// Invoke looks the method up by name, so renaming HideAnimation breaks the hide without a
		// compile error.
		Invoke("HideAnimation",m_fTimeStopAnimation);
	}

	private void HideAnimation()
	{
		// HACK: ajuste temporal para dispositivos lentos
		if(DataCache.SLOW_DEVICE)
		{
			// This mirrors the slide-out's completion callback: it jumps back and frees the next
			// Launch immediately.
			m_tTransform.localPosition = m_vPositionStart;
			m_bIsCurrentAnimation = false;
		}
		else
		{
			Hide();
		}
	}
	
	/// <summary>
	/// Flips every one of the fifteen cached sprites so the parts stay aligned when mirrored.
	/// </summary>
	public void SpritePlayerFlipX(bool _bIsFlip)
	{
		m_oSpriteBorderBody.FlipX = _bIsFlip;
		m_oSpriteBorderHair.FlipX = _bIsFlip;
		m_oSpriteBorderHairFacial.FlipX = _bIsFlip;
		m_oSpriteFaceEyeBrows.FlipX = _bIsFlip;
		m_oSpriteFaceEyesMouth.FlipX = _bIsFlip;
		m_oSpriteFaceNose.FlipX = _bIsFlip;
		m_oSpriteHair.FlipX = _bIsFlip;
		m_oSpriteHairFacial.FlipX = _bIsFlip;
		m_oSpriteHands.FlipX = _bIsFlip;
		m_oSpriteHead.FlipX = _bIsFlip;
		m_oSpriteShirt.FlipX = _bIsFlip;
		m_oSpriteShirtDecoration01.FlipX = _bIsFlip;
		m_oSpriteShirtDecoration02.FlipX = _bIsFlip;
		m_oSpriteShirtDecoration03.FlipX = _bIsFlip;
		m_oSpriteBracer.FlipX = _bIsFlip;
	}
	
	/// <summary>
	/// Changes the root renderer and direct children only; deeper descendants keep their layer, and
	/// each direct child must have a renderer.
	/// </summary>
	public void ChangeLayerTo(string _sNameLayer)
	{
		renderer.sortingLayerName = _sNameLayer;
		foreach (Transform item in transform)
		{
			item.renderer.sortingLayerName = _sNameLayer;
		}
	}
}
