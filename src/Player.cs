/*
 * Drives a layered 2D character built from eleven clothing and body sprites that share one
 * transform. Awake caches the trail effects and runs Setup, which links each layer's sprite and
 * animator, so every later call relies on it. SetEquip chooses the clip name for each layer. Hit
 * snaps the character to a kick pose next to the struck point, draws particle trails and schedules
 * Fall. Fall starts a coroutine that runs UpdateMotion each frame under gravity until the
 * character lands. Landing restores the idle clip and resets the air-hit chain.
 */
using System.Collections;
using System;
using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Collider whose centre and half height are added to the manager's floor height to get the
	/// resting y, and whose top edge decides between aerial and ground kicks in Hit.
	/// </summary>
	public BoxCollider2D m_oPlayerBounds;
	public GameObject m_oPlayerBody;
	public GameObject m_oPlayerBracer;
	public GameObject m_oPlayerHair;
	public GameObject m_oPlayerHairFacial;
	public GameObject m_oPlayerShirtBase;
	public GameObject m_oPlayerShirtDecoration01;
	public GameObject m_oPlayerShirtDecoration02;
	public GameObject m_oPlayerShirtDecoration03;
	public GameObject m_oPlayerShoes;
	public GameObject m_oPlayerShorts;
	public GameObject m_oPlayerSocks;
	public GameObject m_oPlayerFX;
	
	/// <summary>
	/// Resting y of the transform, recomputed in Start and ResetPosition. UpdateMotion treats any y
	/// below it as a landing.
	/// </summary>
	private float m_fFoorPositionY = 0f;

	/// <summary>
	/// Item names per layer, set by SetEquip. AnimationPlay appends each one to a clip prefix, and
	/// the value "None" hides the optional layers.
	/// </summary>
	private string m_sPlayerBody;
	private string m_sPlayerBracer;
	private string m_sPlayerHair;
	private string m_sPlayerHairFacial;
	private string m_sPlayerShirtBase;
	private string m_sPlayerShirtDecoration01;
	private string m_sPlayerShirtDecoration02;
	private string m_sPlayerShirtDecoration03;
	private string m_sPlayerShoes;
	private string m_sPlayerShorts;
	private string m_sPlayerSocks;

	/// <summary>
	/// Bit flags for the three shirt decoration layers. AnimationPlay reads these, not the name
	/// strings, to decide which decoration clips to start.
	/// </summary>
	private DEFS.SHIRT_DECORATION m_eDecorations = DEFS.SHIRT_DECORATION.NONE;
	
	/** **************************************************** **/
	/** ** @Unity3D references ***************************** **/
	/** **************************************************** **/
	
	private tk2dBaseSprite m_oSpritePlayerBody = null;
	private tk2dBaseSprite m_oSpritePlayerBracer = null;
	private tk2dBaseSprite m_oSpritePlayerHair = null;
	private tk2dBaseSprite m_oSpritePlayerHairFacial = null;
	private tk2dBaseSprite m_oSpritePlayerShirtBase = null;
	private tk2dBaseSprite m_oSpritePlayerShirtDecoration01 = null;
	private tk2dBaseSprite m_oSpritePlayerShirtDecoration02 = null;
	private tk2dBaseSprite m_oSpritePlayerShirtDecoration03 = null;
	private tk2dBaseSprite m_oSpritePlayerShoes = null;
	private tk2dBaseSprite m_oSpritePlayerShorts = null;
	private tk2dBaseSprite m_oSpritePlayerSocks = null;
	private tk2dBaseSprite m_oSpritePlayerFX = null;
	
	private tk2dSpriteAnimator m_oAnimationPlayerBody = null;
	private tk2dSpriteAnimator m_oAnimationPlayerBracer = null;
	private tk2dSpriteAnimator m_oAnimationPlayerHair = null;
	private tk2dSpriteAnimator m_oAnimationPlayerHairFacial = null;
	private tk2dSpriteAnimator m_oAnimationPlayerShirtBase = null;
	private tk2dSpriteAnimator m_oAnimationPlayerShirtDecoration01 = null;
	private tk2dSpriteAnimator m_oAnimationPlayerShirtDecoration02 = null;
	private tk2dSpriteAnimator m_oAnimationPlayerShirtDecoration03 = null;
	private tk2dSpriteAnimator m_oAnimationPlayerShoes = null;
	private tk2dSpriteAnimator m_oAnimationPlayerShorts = null;
	private tk2dSpriteAnimator m_oAnimationPlayerSocks = null;

	/** @Motion ***********************/
	private Vector2 m_vDrag;
	private Vector2 m_vMaxVelocity;
	private Color32 m_cColor;
	private float m_fMaxThrust;
	private Vector3 m_vPosition;
	/// <summary>
	/// Per-frame velocity in local units per second, integrated by UpdateMotion and zeroed by Hit
	/// before each fall.
	/// </summary>
	public Vector2 m_vVelocity;
	/// <summary>
	/// Gravity is -350 after Setup and -400 after each Hit. The x component stays zero in both.
	/// </summary>
	public Vector2 m_vAcceleration;
	/// <summary>
	/// While true, both UpdateCoroutine and UpdateMotion stop at once, so clearing it is what lets
	/// a fall run.
	/// </summary>
	private bool m_bIsOnFloor;
	/// <summary>
	/// Number of Hit calls since the last landing or ResetPosition, fed into the mission air-hit
	/// record.
	/// </summary>
	private int m_iChainToHits;
	
	/** @Accessors ********************/
	public tk2dBaseSprite SpritePlayerBody { get { return m_oSpritePlayerBody; } }
	public tk2dBaseSprite SpritePlayerBracer { get { return m_oSpritePlayerBracer; } }
	public tk2dBaseSprite SpritePlayerHair { get { return m_oSpritePlayerHair; } }
	public tk2dBaseSprite SpritePlayerHairFacial { get { return m_oSpritePlayerHairFacial; } }
	public tk2dBaseSprite SpritePlayerShirtBase { get { return m_oSpritePlayerShirtBase; } }
	public tk2dBaseSprite SpritePlayerShirtDecoration01 { get { return m_oSpritePlayerShirtDecoration01; } }
	public tk2dBaseSprite SpritePlayerShirtDecoration02 { get { return m_oSpritePlayerShirtDecoration02; } }
	public tk2dBaseSprite SpritePlayerShirtDecoration03 { get { return m_oSpritePlayerShirtDecoration03; } }
	public tk2dBaseSprite SpritePlayerShoes { get { return m_oSpritePlayerShoes; } }
	public tk2dBaseSprite SpritePlayerShorts { get { return m_oSpritePlayerShorts; } }
	public tk2dBaseSprite SpritePlayerSocks { get { return m_oSpritePlayerSocks; } }

	/** @Control Shoes Player *********/
	private int m_iCurrentUses = 0;
	private int m_iTotalUses = 0;
	public int CurrentUses
	{
		get { return m_iCurrentUses; }
		set { m_iCurrentUses = value; }
	}
	public int TotalUses { get { return m_iTotalUses; } }
	/// <summary>
	/// Refills uses to the total set in Awake and recolours the shoes. It needs Setup to have
	/// linked the shoe sprite.
	/// </summary>
	public void BuyShoes() { m_iCurrentUses = TotalUses; m_oSpritePlayerShoes.color = EnableShoes() ? DEFS.STAFF_COLOR_SHOES : DEFS.NORMAL_COLOR_SHOES; }
	public bool EnableShoes() { return CurrentUses > 0; }
	/// <summary>
	/// Does nothing at zero, so the count never goes negative. The colour switches back to normal
	/// on the call that spends the last use.
	/// </summary>
	public void UseShoes() { if (!EnableShoes()) { return; } CurrentUses--; m_oSpritePlayerShoes.color = EnableShoes() ? DEFS.STAFF_COLOR_SHOES : DEFS.NORMAL_COLOR_SHOES; }

	/** @Trails ***********************/
	private tk2dParticleSystemLite[] m_oTrailEffects = new tk2dParticleSystemLite[6];
	/// <summary>
	/// Also acts as a sentinel: ComputeVelocity skips clamping when the max equals this value.
	/// </summary>
	private float MAX_VELOCITY = 10000f;
	/// <summary>
	/// Dead zone in x. A hit point closer than 10 units horizontally leaves the facing unchanged.
	/// </summary>
	private float FLIP_X_DISTANCE = 10f;
	
	/** **************************************************** **/
	/** ** Global methods ********************************** **/
	/** **************************************************** **/
	// Use this for initialization
	private void Awake()
	{
		// The total must be set before BuyShoes can refill anything.
		m_iTotalUses = DEFS.STAFF_SHOES_USES;
		m_oTrailEffects[0] = Singleton<Manager>.Instance.TrailParticlesPlayer01;
		m_oTrailEffects[1] = Singleton<Manager>.Instance.TrailParticlesPlayer02;
		m_oTrailEffects[2] = Singleton<Manager>.Instance.TrailParticlesPlayer03;
		m_oTrailEffects[3] = Singleton<Manager>.Instance.TrailParticlesPlayer04;
		m_oTrailEffects[4] = Singleton<Manager>.Instance.TrailParticlesPlayer05;
		m_oTrailEffects[5] = Singleton<Manager>.Instance.TrailParticlesPlayer06;
		// Setup runs here, before Start, because Start's ChangeLayerTo and all later calls use the
		// sprites and animators it links.
		Setup(); // Execute Setup.
	}
	public void ResetPosition()
	{
		// Plays the idle clip first. AnimationPlay needs SetEquip to have filled the item names
		// beforehand.
		AnimationPlay("CharIdle");
		SpritePlayerFlipX(false);
		m_bIsOnFloor = true;
		// Same floor formula as Start. Example: manager floor 0, bounds centre y 5 and size y 20
		// give 0 + 5 + 10 = 15.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oPlayerBounds.center.y + (m_oPlayerBounds.size.y * 0.5f);
		// Puts the character back at x = -30 on the floor and syncs the cached position so the
		// next Hit or fall starts from here.
		transform.localPosition = new Vector3(-30f,m_fFoorPositionY,transform.localPosition.z);
		m_vPosition = transform.localPosition;
		m_iChainToHits = 0;
	}
	private void Start()
	{
		// Computed in Start rather than Awake, so the manager's floor value is read only once
		// scene initialisation has run.
		m_fFoorPositionY = Singleton<Manager>.Instance.FloorPositionY + m_oPlayerBounds.center.y + (m_oPlayerBounds.size.y * 0.5f);
		m_bIsOnFloor = true;
		transform.localPosition = new Vector3(transform.localPosition.x,m_fFoorPositionY,transform.localPosition.z);
		ChangeLayerTo("Shop");
		// The shadow follows this transform along the floor height, and slow devices skip it.
		if(!DataCache.SLOW_DEVICE) { Singleton<Manager>.Instance.ShadowSystem.Launch(transform, m_fFoorPositionY, 16f * -1, 1f); }
	}
	public void Setup()
	{
		// Both axes are set to the sentinel, so ComputeVelocity never clamps with these values.
		m_vMaxVelocity = new Vector2(MAX_VELOCITY,MAX_VELOCITY);
		m_vVelocity = new Vector2(0f,0f);
		m_vAcceleration = new Vector2(0f,-350f);
		// Seeds the cached position that UpdateMotion integrates from.
		m_vPosition = transform.localPosition;
		/** @Unity3D link sprites */
		m_oSpritePlayerBody = m_oPlayerBody.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerBracer = m_oPlayerBracer.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerHair = m_oPlayerHair.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerHairFacial = m_oPlayerHairFacial.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerShirtBase = m_oPlayerShirtBase.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerShirtDecoration01 = m_oPlayerShirtDecoration01.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerShirtDecoration02 = m_oPlayerShirtDecoration02.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerShirtDecoration03 = m_oPlayerShirtDecoration03.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerShoes = m_oPlayerShoes.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerShorts = m_oPlayerShorts.GetComponent<tk2dBaseSprite>();
		m_oSpritePlayerSocks = m_oPlayerSocks.GetComponent<tk2dBaseSprite>();
		/** @Unity3D link animations */
		m_oAnimationPlayerBody = m_oPlayerBody.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerBracer = m_oPlayerBracer.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerHair = m_oPlayerHair.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerHairFacial = m_oPlayerHairFacial.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerShirtBase = m_oPlayerShirtBase.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerShirtDecoration01 = m_oPlayerShirtDecoration01.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerShirtDecoration02 = m_oPlayerShirtDecoration02.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerShirtDecoration03 = m_oPlayerShirtDecoration03.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerShoes = m_oPlayerShoes.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerShorts = m_oPlayerShorts.GetComponent<tk2dSpriteAnimator>();
		m_oAnimationPlayerSocks = m_oPlayerSocks.GetComponent<tk2dSpriteAnimator>();
	}
	
	/// <summary>
	/// Sets the renderer sorting layer on all eleven clothing layers. Start uses it with "Shop",
	/// and it fails if Setup has not linked the sprites.
	/// </summary>
	public void ChangeLayerTo(string _sNameLayer)
	{
		m_oSpritePlayerBody.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerBracer.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerHair.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerHairFacial.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerShirtBase.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerShirtDecoration01.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerShirtDecoration02.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerShirtDecoration03.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerShoes.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerShorts.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
		m_oSpritePlayerSocks.GetComponent<Renderer>().sortingLayerName = _sNameLayer;
	}

	/// <summary>
	/// Only the shirt base changes. All three decorations are turned off, marked "None" and
	/// their flags cleared.
	/// </summary>
	public void SetEquipPremiun(string _sEquip)
	{
		m_sPlayerShirtBase = _sEquip;
		m_sPlayerShirtDecoration01 = "None";
		m_sPlayerShirtDecoration02 = "None";
		m_sPlayerShirtDecoration03 = "None";
		
		/** Desactivamos los decorados. */
		m_oPlayerShirtDecoration01.SetActive(false);
		m_oPlayerShirtDecoration02.SetActive(false);
		m_oPlayerShirtDecoration03.SetActive(false);
		// Clearing the flags stops AnimationPlay from starting clips on the hidden decoration
		// layers.
		ChangeDecoration(DEFS.SHIRT_DECORATION.NONE);
	}
	
	/// <summary>
	/// Both arrays are read by fixed index 0 to 10 in layer order, so each needs at least eleven
	/// entries.
	/// </summary>
	public void SetEquip(string[] _sEquip,Color[] _cEquipColor)
	{
		m_sPlayerBody = _sEquip[0];
		m_sPlayerBracer = _sEquip[1];
		m_sPlayerHair = _sEquip[2];
		m_sPlayerHairFacial = _sEquip[3];
		m_sPlayerShirtBase = _sEquip[4];
		m_sPlayerShirtDecoration01 = _sEquip[5];
		m_sPlayerShirtDecoration02 = _sEquip[6];
		m_sPlayerShirtDecoration03 = _sEquip[7];
		m_sPlayerShoes = _sEquip[8];
		m_sPlayerShorts = _sEquip[9];
		m_sPlayerSocks = _sEquip[10];

		m_oSpritePlayerBody.color = _cEquipColor[0];
		m_oSpritePlayerBracer.color = _cEquipColor[1];
		m_oSpritePlayerHair.color = _cEquipColor[2];
		m_oSpritePlayerHairFacial.color = _cEquipColor[3];
		m_oSpritePlayerShirtBase.color = _cEquipColor[4];
		m_oSpritePlayerShirtDecoration01.color = _cEquipColor[5];
		m_oSpritePlayerShirtDecoration02.color = _cEquipColor[6];
		m_oSpritePlayerShirtDecoration03.color = _cEquipColor[7];
		// Shoe colour comes from the remaining staff uses, not from the colour array, so entry 8
		// of the colours is not read.
		m_oSpritePlayerShoes.color = EnableShoes() ? DEFS.STAFF_COLOR_SHOES : DEFS.NORMAL_COLOR_SHOES;
		m_oSpritePlayerShorts.color = _cEquipColor[9];
		m_oSpritePlayerSocks.color = _cEquipColor[10];
		
		// Only the bracer, hair, facial hair and the three decorations can be hidden. Body, shirt
		// base, shoes, shorts and socks stay in their current active state.
		m_oPlayerBracer.SetActive(m_sPlayerBracer != "None");
		m_oPlayerHair.SetActive(m_sPlayerHair != "None");
		m_oPlayerHairFacial.SetActive(m_sPlayerHairFacial != "None");		
		m_oPlayerShirtDecoration01.SetActive(m_sPlayerShirtDecoration01 != "None");
		m_oPlayerShirtDecoration02.SetActive(m_sPlayerShirtDecoration02 != "None");
		m_oPlayerShirtDecoration03.SetActive(m_sPlayerShirtDecoration03 != "None");
		
		DEFS.SHIRT_DECORATION eDecorations = DEFS.SHIRT_DECORATION.NONE;
		// A slot counts as decorated when its name differs from the first entry of
		// DEFS.SHIRT_DECORATION_NAME. The result is stored through ChangeDecoration for
		// AnimationPlay.
		if (m_sPlayerShirtDecoration01 != DEFS.SHIRT_DECORATION_NAME[0]) { eDecorations |= DEFS.SHIRT_DECORATION.DECORATION01; }
		if (m_sPlayerShirtDecoration02 != DEFS.SHIRT_DECORATION_NAME[0]) { eDecorations |= DEFS.SHIRT_DECORATION.DECORATION02; }
		if (m_sPlayerShirtDecoration03 != DEFS.SHIRT_DECORATION_NAME[0]) { eDecorations |= DEFS.SHIRT_DECORATION.DECORATION03; }
		ChangeDecoration(eDecorations);
		
		// Starts idle right away so the new item names take effect on every layer.
		AnimationPlay("CharIdle");
	}

	/** -------------------------------------------------------------------------------------------
	 * 	Description: UpdateCoroutine	@Coroutine.
	 * --------------------------- */
	private IEnumerator UpdateCoroutine()
	{ 
		// Runs UpdateMotion once per frame and ends as soon as the character is on the floor,
		// including the frame after a landing.
		while (true)
		{	
			if(m_bIsOnFloor) { yield break; }
			UpdateMotion();
			yield return null;
		}
	}
	/** -------------------------------------------------------------------------------------------
	 * 	Description: UpdateMotion.
	 * --------------------------- */
	public void UpdateMotion()
	{
		if (m_bIsOnFloor) { return; }
		// A landing is detected only after the cached y has dropped below the floor, so the last
		// step can overshoot before it is snapped back.
		if (m_vPosition.y < this.m_fFoorPositionY)
		{
			m_vPosition = new Vector3(m_vPosition.x,m_fFoorPositionY,m_vPosition.z);
			transform.localPosition = m_vPosition;
			m_bIsOnFloor = true;
			Singleton<Manager>.Instance.DustManager.LaunchLand(m_vPosition);
			AnimationPlay("CharIdle");
			m_iChainToHits = 0;
			// This works by name because Fall starts the coroutine by name as well. Stopping by
			// name has no effect on coroutines started from an IEnumerator.
			StopCoroutine("UpdateCoroutine");
		}
		else
		{
			float fVelocityDelta;
			float fTargetVelocityX;
			float fTargetVelocityY;
			float fResultMovingX;
			float fResultMovingY;
			// Moves by the average of the old velocity and the velocity after a full step, and
			// stores that average. Example: vy 0, ay -400, dt 0.02 gives a full step of -8, a
			// delta of -4, a stored vy of -4 and a move of -0.08 before slow motion.
			fVelocityDelta = (ComputeVelocity(Time.deltaTime,m_vVelocity.x,m_vAcceleration.x,m_vDrag.x,m_vMaxVelocity.x) - m_vVelocity.x) / 2;
			fTargetVelocityX = m_vVelocity.x + fVelocityDelta;
			fResultMovingX = fTargetVelocityX * Time.deltaTime;
			fTargetVelocityX = m_vVelocity.x + fVelocityDelta;
			fVelocityDelta = (ComputeVelocity(Time.deltaTime,m_vVelocity.y,m_vAcceleration.y,m_vDrag.y,m_vMaxVelocity.y) - m_vVelocity.y) / 2;
			fTargetVelocityY = m_vVelocity.y + fVelocityDelta;
			fResultMovingY = fTargetVelocityY * Time.deltaTime;
			fTargetVelocityY = m_vVelocity.y + fVelocityDelta;
			
			// The stored velocity holds only half a step's change, so each frame it grows by
			// acceleration times deltaTime divided by two.
			m_vVelocity = new Vector2(fTargetVelocityX,fTargetVelocityY);
			
			/** New Position. */
			m_vPosition = new Vector3(m_vPosition.x + fResultMovingX * DataCache.SLOW_MOTION, m_vPosition.y + fResultMovingY * DataCache.SLOW_MOTION, m_vPosition.z);
			transform.localPosition = m_vPosition;
		}
	}
	/// <summary>
	/// Acceleration takes precedence, and drag applies only when acceleration is exactly zero. Drag
	/// moves the value toward zero without crossing it: v 3 with a drag step of 5 gives 0, and v 8
	/// gives 3.
	/// </summary>
	public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
	{
		if (_fAcceleration != 0)
		{
			_fVelocity += _fAcceleration * _oDeltaTime;
		}
		else if (_fDrag != 0)
		{
			float drag = _fDrag * _oDeltaTime;
			if (_fVelocity - drag > 0) { _fVelocity = _fVelocity - drag; }
			else if (_fVelocity + drag < 0) { _fVelocity += drag; }
			else { _fVelocity = 0; }
		}
		// Clamps to ±max only for a non-zero velocity whose max is not the sentinel.
		if ((_fVelocity != 0) && (_fMax != MAX_VELOCITY))
		{
			if (_fVelocity > _fMax) { _fVelocity = _fMax; }
			else if (_fVelocity < -_fMax) { _fVelocity = -_fMax; }
		}
		return _fVelocity;
	}
	/// <summary>
	/// Scales every layer's clip rate by the slow-motion factor so the animation speed matches the
	/// scaled movement in UpdateMotion.
	/// </summary>
	public void UpdateFpsAnimationsWithSlowMotion()
	{
		m_oAnimationPlayerBody.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerBracer.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerHair.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerHairFacial.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerShirtBase.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerShirtDecoration01.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerShirtDecoration02.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerShirtDecoration03.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerShoes.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerShorts.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
		m_oAnimationPlayerSocks.ClipFps = DataCache.FPS_STANDARD * DataCache.SLOW_MOTION;
	}
	/** -------------------------------------------------------------------------------------------
 	     * 	Description: Kick Player.
 	     * --------------------------- */
	public DEFS.TYPE_KICK Hit(Vector3 _vPosition)
	{
		// Turns the character to face the struck point, chooses a kick, teleports next to the
		// point, draws trails and then either lands or schedules Fall. It returns the kick type
		// chosen.
		DEFS.TYPE_KICK eResult = DEFS.TYPE_KICK.NONE;
		// Flips to face left when the point lies more than 10 units to the left and unflips when
		// it lies more than 10 units to the right. Within that range the facing is kept.
		if (transform.localPosition.x > _vPosition.x) { if (transform.localPosition.x - _vPosition.x > FLIP_X_DISTANCE) { SpritePlayerFlipX(true); } }
		else { if (_vPosition.x - transform.localPosition.x > FLIP_X_DISTANCE) { SpritePlayerFlipX(false); } }
		int iRandomKick = 0;
		// A point above the top of the bounds gets a random aerial kick: Random.Range with ints
		// excludes the upper bound, so the result is 0 to 3. Lower points within 65 units in x get
		// kick 4 and count a ground hit, and the rest get kick 5.
		if(_vPosition.y > transform.localPosition.y + m_oPlayerBounds.center.y + (m_oPlayerBounds.size.y * 0.5f)) { iRandomKick = UnityEngine.Random.Range(0,4); }
		else if(Mathf.Abs(_vPosition.x - m_vPosition.x) < 65f) { iRandomKick = 4; DEFS_MISSIONS.HIT_FORM_GROUND++; }
		else { iRandomKick = 5; }
		Vector2 vStopMotionResult = new Vector2(0f,0f);
		switch(iRandomKick)
		{
		// Each case places the character a fixed offset from the point, mirrored in x by the
		// body's facing. Kick A, for example, ends 20 units beside the point and 3 units above it.
		case 0:
			AnimationPlay("CharKickA");
			eResult = DEFS.TYPE_KICK.KICK_A;
			if(m_oSpritePlayerBody.FlipX) { vStopMotionResult = new Vector2(20 + _vPosition.x, 3 + _vPosition.y); }
			else { vStopMotionResult = new Vector2(-20 + _vPosition.x, 3 + _vPosition.y); }
			// Kicks A to D clear the completion callback, so their last pose holds until the
			// landing in UpdateMotion plays idle.
			m_oAnimationPlayerBody.AnimationCompleted = null;
			break;
		case 1:
			AnimationPlay("CharKickB");
			eResult = DEFS.TYPE_KICK.KICK_B;
			if(m_oSpritePlayerBody.FlipX) { vStopMotionResult = new Vector2(10 + _vPosition.x, 4 + _vPosition.y); }
			else { vStopMotionResult = new Vector2(-10 + _vPosition.x, 4 + _vPosition.y); }
			m_oAnimationPlayerBody.AnimationCompleted = null;
			break;
		case 2:
			AnimationPlay("CharKickC");
			eResult = DEFS.TYPE_KICK.KICK_C;
			if(m_oSpritePlayerBody.FlipX) { vStopMotionResult = new Vector2(1 + _vPosition.x, -12 + _vPosition.y); }
			else { vStopMotionResult = new Vector2(-1 + _vPosition.x, -12 + _vPosition.y); }
			m_oAnimationPlayerBody.AnimationCompleted = null;
			break;
		case 3:
			AnimationPlay("CharKickD");
			eResult = DEFS.TYPE_KICK.KICK_D;
			if(m_oSpritePlayerBody.FlipX) { vStopMotionResult = new Vector2(12 + _vPosition.x, -10 + _vPosition.y); }
			else { vStopMotionResult = new Vector2(-12 + _vPosition.x, -10 + _vPosition.y); }
			m_oAnimationPlayerBody.AnimationCompleted = null;
			break;
		case 4:
			AnimationPlay("CharKickE");
			eResult = DEFS.TYPE_KICK.KICK_E;
			if(m_oSpritePlayerBody.FlipX) { vStopMotionResult = new Vector2(12 + _vPosition.x, 8 + _vPosition.y); }
			else { vStopMotionResult = new Vector2(-12 + _vPosition.x, 8 + _vPosition.y); }
			// Kicks E and F go back to idle when the body clip finishes, through
			// HitCompleteDelegate.
			m_oAnimationPlayerBody.AnimationCompleted = HitCompleteDelegate;
			break;
		case 5:
			AnimationPlay("CharKickF");
			eResult = DEFS.TYPE_KICK.KICK_F;
			if(m_oSpritePlayerBody.FlipX) { vStopMotionResult = new Vector2(15 + _vPosition.x, 14 + _vPosition.y); }
			else { vStopMotionResult = new Vector2(-15 + _vPosition.x, 14 + _vPosition.y); }
			m_oAnimationPlayerBody.AnimationCompleted = HitCompleteDelegate;
			break;
		}
		
		// Ground dust appears only when leaving the floor for a point above y = 40.
		if(m_bIsOnFloor && _vPosition.y > 40f) { Singleton<Manager>.Instance.DustManager.LaunchJump(transform.localPosition); }
		m_bIsOnFloor = false;
		
		// A target below the floor is clamped onto it and counts as landed, so no fall is
		// scheduled. Otherwise any pending Fall is cancelled first so that only one is queued,
		// which gives a pause of STOP_MOTION_TIME before gravity starts.
		if(vStopMotionResult.y < m_fFoorPositionY) { vStopMotionResult = new Vector2(vStopMotionResult.x, m_fFoorPositionY); m_bIsOnFloor = true; }
		else { CancelInvoke("Fall"); Invoke("Fall", DEFS.STOP_MOTION_TIME); }
		
		int iIterationLoop = 10;
		// Midpoint used as the low point of the trail arc, placed at floor height.
		float fCenter = m_vPosition.x + ((_vPosition.x - transform.localPosition.x) / 2);
		Vector3 oCenterPotin = new Vector3(fCenter, m_fFoorPositionY, 0);
		
		/** Trails Effects initial ground level. */
		if(!DataCache.SLOW_DEVICE) { for (int iLoop = 0; iLoop < iIterationLoop + 1; iLoop++) { float fLerpPercent = (float)iLoop/(float)iIterationLoop; Vector3 oPoint = Vector3.Lerp(new Vector3(transform.localPosition.x, transform.localPosition.y, 0), oCenterPotin, fLerpPercent); if (!DataCache.ENABLE_RAGE) { m_oTrailEffects[1].LaunchWithPositionAndColor(oPoint,new Color32(25,25,200,(byte)(130f*fLerpPercent)),new Color32(230,230,255,(byte)(130f * fLerpPercent)) ,new Color32(255,232,79,0) ,new Color32(255,174,0,0),0); } else { m_oTrailEffects[1].LaunchWithPositionAndColor(oPoint,new Color32(255,30,30,(byte)(130f*fLerpPercent)),new Color32(20,20,20,(byte)(130f * fLerpPercent)) ,new Color32(255,232,79,0) ,new Color32(255,174,0,0),0); } } }
		
		/** New Position. */
		transform.localPosition = new Vector3(vStopMotionResult.x,vStopMotionResult.y,transform.localPosition.z);

		/** Trails Effects in jump. */
		m_vPosition = transform.localPosition;
		// Nine points run from the midpoint up to the new position, with alpha rising from 142
		// toward 255 (130 + 125 stays within a byte). The first four use trail effect 1, and the
		// rest use the effect matching the kick index.
		if(!DataCache.SLOW_DEVICE) { for (int iLoop = 1; iLoop < iIterationLoop; iLoop++) { float fLerpPercent = (float)iLoop/(float)iIterationLoop; Vector3 oPoint = Vector3.Lerp(oCenterPotin, new Vector3(m_vPosition.x, m_vPosition.y, 0), fLerpPercent); if(!DataCache.ENABLE_RAGE) { m_oTrailEffects[iLoop < iIterationLoop/2 ? 1 : iRandomKick].LaunchWithPositionAndColor(oPoint,new Color32(25,25,200,(byte)(130f + (125f * fLerpPercent))),new Color32(230,230,255,(byte)(130f + (125f * fLerpPercent))),new Color32(255,232,79,0),new Color32(255,174,0,0),0); } else { m_oTrailEffects[iLoop < iIterationLoop/2 ? 1 : iRandomKick].LaunchWithPositionAndColor(oPoint,new Color32(255,30,30,(byte)(130f + (125f * fLerpPercent))),new Color32(250,35,250,(byte)(130f + (125f * fLerpPercent))),new Color32(255,232,79,0),new Color32(255,174,0,0),0); } } }

		// Each hit restarts the fall from rest with a stronger gravity than the one Setup gives.
		m_vVelocity = new Vector2(0f,0f);
		m_vAcceleration = new Vector2(0f,-400f);
		
		/** Metrics. */
		m_iChainToHits++;
		// Keeps the largest chain of hits without landing in the shared mission record.
		if(m_iChainToHits > DEFS_MISSIONS.MAX_HITS_PLAYER_IN_AIR)
		{
			DEFS_MISSIONS.MAX_HITS_PLAYER_IN_AIR = m_iChainToHits;
		}
		return (eResult);
	}
	/** -------------------------------------------------------------------------------------------
	 * 	Description: Fall Player.
	 * --------------------------- */
	public void Fall()
	{
		// Stopping first keeps a single motion coroutine running when Fall is invoked again.
		StopCoroutine("UpdateCoroutine");
		StartCoroutine("UpdateCoroutine");
	}
	/** -------------------------------------------------------------------------------------------
	 * 	Description: HitCompleteDelegate	@CallBack.
	 * --------------------------- */
	private void HitCompleteDelegate(tk2dSpriteAnimator _oSprite,tk2dSpriteAnimationClip _oClip)
	{
		AnimationPlay("CharIdle");
	}
	public void NakedGetPlayer()
	{
		AnimationPlay("CharIdle");
	}
	/** -------------------------------------------------------------------------------------------
 	     * 	Description: AnimationPlay.
 	     * --------------------------- */
	private void AnimationPlay(string _sPrefix)
	{
		// Clip names are the prefix followed by the item name, for example "CharIdle" plus the
		// body name. Each animator restarts at frame 0 so that all layers stay in step.
		m_oAnimationPlayerBody.PlayFromFrame(_sPrefix + m_sPlayerBody,0);
		// Layers named "None" are skipped. Decorations are gated by the flags instead, so a
		// decoration that is named but not flagged keeps its old clip.
		if(m_sPlayerBracer != "None") { m_oAnimationPlayerBracer.PlayFromFrame(_sPrefix + m_sPlayerBracer,0); }
		if(m_sPlayerHair != "None") { m_oAnimationPlayerHair.PlayFromFrame(_sPrefix + m_sPlayerHair,0); }
		if(m_sPlayerHairFacial != "None") { m_oAnimationPlayerHairFacial.PlayFromFrame(_sPrefix + m_sPlayerHairFacial,0); }
		m_oAnimationPlayerShirtBase.PlayFromFrame(_sPrefix + m_sPlayerShirtBase,0);
		if(IsDecoration01Active()) { m_oAnimationPlayerShirtDecoration01.PlayFromFrame(_sPrefix + m_sPlayerShirtDecoration01,0); }
		if(IsDecoration02Active()) { m_oAnimationPlayerShirtDecoration02.PlayFromFrame(_sPrefix + m_sPlayerShirtDecoration02,0); }
		if(IsDecoration03Active()) { m_oAnimationPlayerShirtDecoration03.PlayFromFrame(_sPrefix + m_sPlayerShirtDecoration03,0); }
		m_oAnimationPlayerShoes.PlayFromFrame(_sPrefix + m_sPlayerShoes,0);
		m_oAnimationPlayerShorts.PlayFromFrame(_sPrefix + m_sPlayerShorts,0);
		m_oAnimationPlayerSocks.PlayFromFrame(_sPrefix + m_sPlayerSocks,0);
	}
	/// <summary>
	/// Flips all eleven clothing layers together with the six shared trail systems, so the trails
	/// mirror along with the body.
	/// </summary>
	public void SpritePlayerFlipX(bool _bIsFlip)
	{
		m_oSpritePlayerBody.FlipX = _bIsFlip;
		m_oSpritePlayerBracer.FlipX = _bIsFlip;
		m_oSpritePlayerHair.FlipX = _bIsFlip;
		m_oSpritePlayerHairFacial.FlipX = _bIsFlip;
		m_oSpritePlayerShirtBase.FlipX = _bIsFlip;
		m_oSpritePlayerShirtDecoration01.FlipX = _bIsFlip;
		m_oSpritePlayerShirtDecoration02.FlipX = _bIsFlip;
		m_oSpritePlayerShirtDecoration03.FlipX = _bIsFlip;
		m_oSpritePlayerShoes.FlipX = _bIsFlip;
		m_oSpritePlayerShorts.FlipX = _bIsFlip;
		m_oSpritePlayerSocks.FlipX = _bIsFlip;
		
		Singleton<Manager>.Instance.TrailParticlesPlayer01.FlipX = _bIsFlip;
		Singleton<Manager>.Instance.TrailParticlesPlayer02.FlipX = _bIsFlip;
		Singleton<Manager>.Instance.TrailParticlesPlayer03.FlipX = _bIsFlip;
		Singleton<Manager>.Instance.TrailParticlesPlayer04.FlipX = _bIsFlip;
		Singleton<Manager>.Instance.TrailParticlesPlayer05.FlipX = _bIsFlip;
		Singleton<Manager>.Instance.TrailParticlesPlayer06.FlipX = _bIsFlip;
	}
	/** @Mutators Decorations Player */
	public void ChangeDecoration(DEFS.SHIRT_DECORATION _eDecoration) { m_eDecorations = _eDecoration; }
	/// <summary>
	/// The flag checks use masks, so each decoration is tested on its own whatever the others are
	/// set to.
	/// </summary>
	private bool IsDecoration01Active() { return ((m_eDecorations & DEFS.SHIRT_DECORATION.DECORATION01) == DEFS.SHIRT_DECORATION.DECORATION01); }
	private bool IsDecoration02Active() { return ((m_eDecorations & DEFS.SHIRT_DECORATION.DECORATION02) == DEFS.SHIRT_DECORATION.DECORATION02); }
	private bool IsDecoration03Active() { return ((m_eDecorations & DEFS.SHIRT_DECORATION.DECORATION03) == DEFS.SHIRT_DECORATION.DECORATION03); }
}
