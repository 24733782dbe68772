using UnityEngine;
using Spine.Unity;
using DarkTonic.MasterAudio;

/// <summary>
/// Public fields are set in the Unity inspector; Start copies the numbered ones into arrays, so
/// slot k of a page is index k in every slot array.
/// </summary>
public class ShopManager : MonoBehaviour
{
	/// <summary>
	/// Root of the shop panel, activated and slid between m_vPosShopInit and m_vPosShopFinised.
	/// </summary>
	public GameObject m_oShop;
	public GameObject m_oArrowRed;
	/// <summary>
	/// Category tabs; Start stores them in m_oButtonsArray in the order shirt, skin, hair, facial
	/// hair, which the 1-based numbers passed to SelectionButton follow.
	/// </summary>
	public GameObject m_oShirtButton;
	public GameObject m_oSkinButton;
	public GameObject m_oHairButton;
	public GameObject m_oHairFacilButton;

	/// <summary>
	/// Price label per slot, filled from m_iCurrentPrice in UpdatePage.
	/// </summary>
	public tk2dTextMesh m_tmPrice01;
	public tk2dTextMesh m_tmPrice02;
	public tk2dTextMesh m_tmPrice03;
	public tk2dTextMesh m_tmPrice04;
	public tk2dTextMesh m_tmPrice05;
	public tk2dTextMesh m_tmPrice06;

	/// <summary>
	/// Name box per slot, shown only while m_bEnableName is set, which only the shirt category
	/// does.
	/// </summary>
	public GameObject m_oName01;
	public GameObject m_oName02;
	public GameObject m_oName03;
	public GameObject m_oName04;
	public GameObject m_oName05;
	public GameObject m_oName06;

	/// <summary>
	/// Two text meshes per slot; SetTextMesh gives both the same name text and scale.
	/// </summary>
	public tk2dTextMesh m_tm01Name01;
	public tk2dTextMesh m_tm01Name02;
	public tk2dTextMesh m_tm02Name01;
	public tk2dTextMesh m_tm02Name02;
	public tk2dTextMesh m_tm03Name01;
	public tk2dTextMesh m_tm03Name02;
	public tk2dTextMesh m_tm04Name01;
	public tk2dTextMesh m_tm04Name02;
	public tk2dTextMesh m_tm05Name01;
	public tk2dTextMesh m_tm05Name02;
	public tk2dTextMesh m_tm06Name01;
	public tk2dTextMesh m_tm06Name02;

	//Contenedor de los asset a elegir ejemplo contenedor de camisetas o peinados
	public GameObject m_oContainer01;
	public GameObject m_oContainer02;
	public GameObject m_oContainer03;
	public GameObject m_oContainer04;
	public GameObject m_oContainer05;
	public GameObject m_oContainer06;

	/// <summary>
	/// Item transforms that ChangeToCointainerItem moves together, so shirt items and head items
	/// sit at different offsets in the slot.
	/// </summary>
	public Transform m_tContainerItem01;
	public Transform m_tContainerItem02;
	public Transform m_tContainerItem03;
	public Transform m_tContainerItem04;
	public Transform m_tContainerItem05;
	public Transform m_tContainerItem06;

	//Contenedor de que capas dibujar
	public GameObject m_oContainer01A;
	public GameObject m_oContainer01B;
	public GameObject m_oContainer01C;
	public GameObject m_oContainer01D;

	public GameObject m_oContainer02A;
	public GameObject m_oContainer02B;
	public GameObject m_oContainer02C;
	public GameObject m_oContainer02D;

	public GameObject m_oContainer03A;
	public GameObject m_oContainer03B;
	public GameObject m_oContainer03C;
	public GameObject m_oContainer03D;

	public GameObject m_oContainer04A;
	public GameObject m_oContainer04B;
	public GameObject m_oContainer04C;
	public GameObject m_oContainer04D;

	public GameObject m_oContainer05A;
	public GameObject m_oContainer05B;
	public GameObject m_oContainer05C;
	public GameObject m_oContainer05D;

	public GameObject m_oContainer06A;
	public GameObject m_oContainer06B;
	public GameObject m_oContainer06C;
	public GameObject m_oContainer06D;

	//Gesitos candado y tic
	public GameObject m_oPadlock01;
	public GameObject m_oPadlock02;
	public GameObject m_oPadlock03;
	public GameObject m_oPadlock04;
	public GameObject m_oPadlock05;
	public GameObject m_oPadlock06;

	public GameObject m_oTic01;
	public GameObject m_oTic02;
	public GameObject m_oTic03;
	public GameObject m_oTic04;
	public GameObject m_oTic05;
	public GameObject m_oTic06;

	public Transform m_oPlayer;
	/// <summary>
	/// Reparented between the two camera anchors: LR while the shop is open, LL at
	/// m_vPosPlayerOrigin after HideCloset.
	/// </summary>
	public GameObject m_oPlayerHUB;

	public GameObject m_oArrowLeft;
	public GameObject m_oArrowRight;

	/// <summary>
	/// Tab transforms indexed 0 to 3, filled in Start.
	/// </summary>
	Transform[] m_oButtonsArray = new Transform[4];

	/// <summary>
	/// Local y given to the selected tab; m_iNotSelected is the y for the others, so the chosen tab
	/// sits 4 units lower.
	/// </summary>
	int m_iSelected = -4;
	int m_iNotSelected = 0;
	tk2dTextMesh[] m_tmPriceArray = new tk2dTextMesh[6];
	/// <summary>
	/// Public and not filled in Start, unlike the other slot arrays; UpdatePage uses all six
	/// entries.
	/// </summary>
	public GameObject[] m_oBoxPriceArray = new GameObject[6];
	GameObject[] m_oNameArray = new GameObject[6];
	tk2dTextMesh[] m_tmName01Array = new tk2dTextMesh[6];
	tk2dTextMesh[] m_tmName02Array = new tk2dTextMesh[6];


	GameObject[] m_oContainersAArray = new GameObject[6];
	GameObject[] m_oContainersBArray = new GameObject[6];
	GameObject[] m_oContainersCArray = new GameObject[6];
	GameObject[] m_oContainersDArray = new GameObject[6];
	GameObject[] m_oContainerArray = new GameObject[6];
	Transform[] m_tContainerItemArray = new Transform[6];
	GameObject[] m_oPadlockAArray = new GameObject[6];
	GameObject[] m_oTicArray = new GameObject[6];

	/// <summary>
	/// Zero-based page; slot k shows display position m_iPage * 6 + k.
	/// </summary>
	int m_iPage;

	//Asset (idntificador de que textura va en cada contenedor)
	//Valor por defecto en el contenedor
	string m_sShirtA;
	//Cada uno de los diferentes asset (volor de lo que se debe cargar en cada textura del contenedor)
	string[] m_sShirtsBArray;
	string[] m_sShirtsCArray;
	string[] m_sShirtsDArray;
	//Color por defecto en el contenedor
	Color[] m_oShirtsAColorArray;
	//Cada uno de los diferentes colores de la textura del contenedor
	Color[] m_oShirtsBColorArray;
	Color[] m_oShirtsCColorArray;
	Color[] m_oShirtsDColorArray;
	//Caracteristicas
	string[] m_sShirtsNameArray;
	/// <summary>
	/// Every shirt array here is indexed by display position j of DEFS_TEAMS.TeamsShort, not by
	/// team index.
	/// </summary>
	int[] m_iShirtsPrice;

	/// <summary>
	/// Hair, facial hair and skin data use only layers A and B, with the same display-order
	/// indexing as the shirts.
	/// </summary>
	string m_sHairA;
	string[] m_sHairsBArray;
	Color[] m_oHairsAColorArray;
	Color[] m_oHairsBColorArray;
	int[] m_iHairsPrice;

	string m_sHairFacialA;
	string[] m_sHairFacialsBArray;
	Color[] m_oHairFacialsAColorArray;
	Color[] m_oHairFacialsBColorArray;
	int[] m_iHairFacialsPrice;

	string m_sSkinA;
	string[] m_sSkinsBArray;
	Color[] m_oSkinsAColorArray;
	Color[] m_oSkinsBColorArray;
	int[] m_iSkinsPrice;
	
	/// <summary>
	/// The shop slides in from x = 270 to x = 0, and back out on close.
	/// </summary>
	Vector3 m_vPosShopFinised = new Vector3(0, -14, 0);
	Vector3 m_vPosShopInit = new Vector3(270f, -14, 0);
	
	Vector3 m_vPosPlayerFinised = new Vector3(-22, 19, 0);
	/// <summary>
	/// The player HUD enters from m_vPosPlayerInit to m_vPosPlayerFinised; m_vPosPlayerOrigin is
	/// where it is put back under the LL anchor.
	/// </summary>
	Vector3 m_vPosPlayerInit = new Vector3(25, 19, 0);
	Vector3 m_vPosPlayerOrigin = new Vector3(-32, 29, 0);

	/// <summary>
	/// Slot item offsets for shirts and for the head-based categories.
	/// </summary>
	Vector3 m_vPosContainerShirt = new Vector3(4, 17, 0);
	Vector3 m_vPosContainerHead = new Vector3(0, -12, 0);
			
	//Stat actual
	string m_sCurrentA;
	/// <summary>
	/// These alias one category's arrays; the Action*Button methods reassign the references and do
	/// not copy the contents.
	/// </summary>
	string[] m_sCurrentBArray;
	string[] m_sCurrentCArray;
	string[] m_sCurrentDArray;
	Color[] m_oCurrentAColorArray;
	Color[] m_oCurrentBColorArray;
	Color[] m_oCurrentCColorArray;
	Color[] m_oCurrentDColorArray;
	string[] m_sCurrentName;
	/// <summary>
	/// Indexed by original table index, unlike the other current arrays, which are indexed by
	/// display position.
	/// </summary>
	bool[] m_bCurrentPurchased;
	/// <summary>
	/// Original table index of the equipped item in the active category.
	/// </summary>
	int m_iCurrentSelected;
	int[] m_iCurrentPrice;
	
	/// <summary>
	/// Layer and name switches read by UpdatePage; it reads the C, D and name arrays only while
	/// their switch is on, so categories that don't reassign them leave them unread.
	/// </summary>
	bool m_bEnableLayerB = true;
	bool m_bEnableLayerC = true;
	bool m_bEnableLayerD = true;
	bool m_bEnableName = true;

	Vector3 m_vPosArrowRedFinised;
	Vector3 m_vPosArrowRedInit;

	/// <summary>
	/// m_bIsPlayAnimation gates slot, page and tab input; m_bIsPlayAnimationArrowRed gates only
	/// BackMenu.
	/// </summary>
	bool m_bIsPlayAnimation;
	bool m_bIsPlayAnimationArrowRed;

	/// <summary>
	/// Prepended to every sprite name set in UpdatePage, so "Shirt" becomes "CharHDShirt".
	/// </summary>
	string m_sPrefixHD = "CharHD";
	/// <summary>
	/// Active category; it picks the DEFS table in ShortToOriginalArray and the manager calls in
	/// SelecEquip and BuyEquipo.
	/// </summary>
	DEFS.SHOP_LOCATION m_eLocation;

	/// <summary>
	/// ShowCloset and UpdatePage index the slot arrays built here, so they depend on Start having
	/// run first.
	/// </summary>
	void Start()
	{
		m_vPosArrowRedFinised = DEFS.POS_ARROW_RED_FINISED;
		m_vPosArrowRedInit = DEFS.POS_ARROW_RED_INIT;

		m_oButtonsArray[0] = m_oShirtButton.transform;
		m_oButtonsArray[1] = m_oSkinButton.transform;
		m_oButtonsArray[2] = m_oHairButton.transform;
		m_oButtonsArray[3] = m_oHairFacilButton.transform;

		m_oContainersAArray[0] = m_oContainer01A;
		m_oContainersAArray[1] = m_oContainer02A;
		m_oContainersAArray[2] = m_oContainer03A;
		m_oContainersAArray[3] = m_oContainer04A;
		m_oContainersAArray[4] = m_oContainer05A;
		m_oContainersAArray[5] = m_oContainer06A;

		m_oContainersBArray[0] = m_oContainer01B;
		m_oContainersBArray[1] = m_oContainer02B;
		m_oContainersBArray[2] = m_oContainer03B;
		m_oContainersBArray[3] = m_oContainer04B;
		m_oContainersBArray[4] = m_oContainer05B;
		m_oContainersBArray[5] = m_oContainer06B;

		m_oContainersCArray[0] = m_oContainer01C;
		m_oContainersCArray[1] = m_oContainer02C;
		m_oContainersCArray[2] = m_oContainer03C;
		m_oContainersCArray[3] = m_oContainer04C;
		m_oContainersCArray[4] = m_oContainer05C;
		m_oContainersCArray[5] = m_oContainer06C;

		m_oContainersDArray[0] = m_oContainer01D;
		m_oContainersDArray[1] = m_oContainer02D;
		m_oContainersDArray[2] = m_oContainer03D;
		m_oContainersDArray[3] = m_oContainer04D;
		m_oContainersDArray[4] = m_oContainer05D;
		m_oContainersDArray[5] = m_oContainer06D;

		m_oPadlockAArray[0] = m_oPadlock01;
		m_oPadlockAArray[1] = m_oPadlock02;
		m_oPadlockAArray[2] = m_oPadlock03;
		m_oPadlockAArray[3] = m_oPadlock04;
		m_oPadlockAArray[4] = m_oPadlock05;
		m_oPadlockAArray[5] = m_oPadlock06;
		
		m_tContainerItemArray[0] = m_tContainerItem01;
		m_tContainerItemArray[1] = m_tContainerItem02;
		m_tContainerItemArray[2] = m_tContainerItem03;
		m_tContainerItemArray[3] = m_tContainerItem04;
		m_tContainerItemArray[4] = m_tContainerItem05;
		m_tContainerItemArray[5] = m_tContainerItem06;

		m_oContainerArray[0] = m_oContainer01;
		m_oContainerArray[1] = m_oContainer02;
		m_oContainerArray[2] = m_oContainer03;
		m_oContainerArray[3] = m_oContainer04;
		m_oContainerArray[4] = m_oContainer05;
		m_oContainerArray[5] = m_oContainer06;

		m_tmPriceArray[0] = m_tmPrice01;
		m_tmPriceArray[1] = m_tmPrice02;
		m_tmPriceArray[2] = m_tmPrice03;
		m_tmPriceArray[3] = m_tmPrice04;
		m_tmPriceArray[4] = m_tmPrice05;
		m_tmPriceArray[5] = m_tmPrice06;

		m_tmName01Array[0] = m_tm01Name01;
		m_tmName01Array[1] = m_tm02Name01;
		m_tmName01Array[2] = m_tm03Name01;
		m_tmName01Array[3] = m_tm04Name01;
		m_tmName01Array[4] = m_tm05Name01;
		m_tmName01Array[5] = m_tm06Name01;

		m_tmName02Array[0] = m_tm01Name02;
		m_tmName02Array[1] = m_tm02Name02;
		m_tmName02Array[2] = m_tm03Name02;
		m_tmName02Array[3] = m_tm04Name02;
		m_tmName02Array[4] = m_tm05Name02;
		m_tmName02Array[5] = m_tm06Name02;

		m_oNameArray[0] = m_oName01;
		m_oNameArray[1] = m_oName02;
		m_oNameArray[2] = m_oName03;
		m_oNameArray[3] = m_oName04;
		m_oNameArray[4] = m_oName05;
		m_oNameArray[5] = m_oName06;

		m_oTicArray[0] = m_oTic01;
		m_oTicArray[1] = m_oTic02;
		m_oTicArray[2] = m_oTic03;
		m_oTicArray[3] = m_oTic04;
		m_oTicArray[4] = m_oTic05;
		m_oTicArray[5] = m_oTic06;

		// Category data is read from the DEFS tables only here, once per Start.
		LoadCloset();
	}

	/// <summary>
	/// Opens the shop on the shirt category and registers BackMenu as the main menu's back action.
	/// </summary>
	public void ShowCloset()
	{
		Singleton<Manager>.Instance.MainMenuManager.m_aCallButtonBack = BackMenu;
		Singleton<Manager>.Instance.PlayerHUD.ChangeLayerTo("PlayerHDShop");
		Singleton<Manager>.Instance.Player.SpritePlayerFlipX(false);

		m_oShop.SetActive(true);
		m_oArrowRed.SetActive(true);
		// Called before the flags below are raised, because ActionShirtButton returns at once
		// while m_bIsPlayAnimation is true.
		ActionShirtButton();
		
		m_bIsPlayAnimation = true;
		m_bIsPlayAnimationArrowRed = true;
		// The coin panel stays blocked until the arrow tween in ShowPlayer completes.
		Singleton<Manager>.Instance.ShopCoinsManager.Block();
		
		float dt = 0.3f;
		
		// The tween configs here set no ease of their own, so the default ease is set before each
		// group of tweens.
		Go.defaultEaseType = GoEaseType.BackOut;
		m_oShop.transform.localPosition = m_vPosShopInit;
		Go.addTween(new GoTween(m_oShop.transform, dt, new GoTweenConfig().localPosition(m_vPosShopFinised, false),
		                        (AbstractGoTween c) => { m_bIsPlayAnimation = false; }));
		
		// The player enters halfway through the shop's 0.3 s slide, at 0.15 s.
		Invoke("ShowPlayer", dt / 2.0f);
		
	}
	
	/// <summary>
	/// Brings the player HUD in from the right and the red arrow to its resting place; the arrow's
	/// completion lifts the opening lock on BackMenu and the coin panel.
	/// </summary>
	void ShowPlayer()
	{
		//Para que nunca se vea el sprite original de "m_oPlayer	"
		m_oPlayer.localPosition = new Vector3(-110f, 20f, 500f);
		
		float dt = 0.3f;
		
		Go.defaultEaseType = GoEaseType.QuintOut;
		
		// Under the LR anchor, m_vPosPlayerInit and m_vPosPlayerFinised are relative to that
		// anchor; HideCloset moves the HUD back to LL.
		m_oPlayerHUB.transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLR.transform;
		m_oPlayerHUB.transform.localPosition = m_vPosPlayerInit;
		PlayerHUD playerHUD = m_oPlayerHUB.GetComponent<PlayerHUD>();
		
		playerHUD.SpritePlayerFlipX(true);
		
		// HideCloset cancels the delayed pose reset, so a purchase pose could still be showing
		// when the shop opens again.
		ExpresionNormal();
		
		Go.addTween(new GoTween(m_oPlayerHUB.transform, dt, new GoTweenConfig().localPosition(m_vPosPlayerFinised, false)));
		
		Go.addTween(new GoTween(m_oArrowRed.transform, dt, new GoTweenConfig().localPosition(m_vPosArrowRedFinised, false),
		                        (AbstractGoTween c) => { m_bIsPlayAnimationArrowRed = false;  Singleton<Manager>.Instance.ShopCoinsManager.Unblock(); }));
		
	}
	
	/// <summary>
	/// Normal shop pose; Buy also schedules it by Invoke 1.5 s after a purchase.
	/// </summary>
	void ExpresionNormal()
	{
		Singleton<Manager>.Instance.PlayerHUD.SetExpressionBody("Down");
		Singleton<Manager>.Instance.PlayerHUD.SetExpressionFacial("Serious");
	}
	
	/// <summary>
	/// Slides everything out. Input stays blocked, via m_bIsPlayAnimation, until the arrow tween
	/// finishes; BackMenu stays blocked until the shop is shown again.
	/// </summary>
	void HideCloset()
	{
		m_bIsPlayAnimation = true;
		m_bIsPlayAnimationArrowRed = true;
		Singleton<Manager>.Instance.ShopCoinsManager.Block();
		
		// Stops a pending pose reset from a recent purchase from firing after the shop closes.
		CancelInvoke("ExpresionNormal");
		
		float dt = 0.3f;
		
		Go.defaultEaseType = GoEaseType.BackIn;
		// The shop slides back to its start position and is deactivated when the tween ends.
		Go.addTween(new GoTween(m_oShop.transform, dt, new GoTweenConfig().localPosition(m_vPosShopInit, false),
		                        (AbstractGoTween c) => { m_oShop.SetActive(false); }));
		
		Go.defaultEaseType = GoEaseType.QuintIn;
		// When the HUD reaches m_vPosPlayerInit, the main menu is shown and the HUD goes back,
		// unflipped, to the LL anchor at m_vPosPlayerOrigin.
		Go.addTween(new GoTween(m_oPlayerHUB.transform, dt, new GoTweenConfig().localPosition(m_vPosPlayerInit, false),
		                        (AbstractGoTween c) => {
			Singleton<Manager>.Instance.MainMenuManager.ShowMenu();

			PlayerHUD playerHUD = m_oPlayerHUB.GetComponent<PlayerHUD>();
			
			playerHUD.SpritePlayerFlipX(false);
			
			m_oPlayerHUB.transform.parent = Singleton<Manager>.Instance.Camera2DAnchorLL.transform;
			m_oPlayerHUB.transform.localPosition = m_vPosPlayerOrigin;
		}));
		
		// The coin panel stays blocked after this too; only ShowPlayer unblocks it.
		Go.addTween(new GoTween(m_oArrowRed.transform, dt, new GoTweenConfig().localPosition(m_vPosArrowRedInit, false),
		                        (AbstractGoTween c) => { m_oArrowRed.SetActive(false); m_bIsPlayAnimation = false; }));
	}

	
	/// <summary>
	/// Fills each category's arrays in display order, so entry j holds the item at
	/// Short[j].m_iIndex of the full table; for example, if TeamsShort[0].m_iIndex is 5, slot 0 of
	/// page 0 shows team 5's decorations, colours, name and price.
	/// </summary>
	void LoadCloset()
	{		
		//inicializar caraterísticas de camiseta
		m_sShirtA = "Shirt";
		m_sShirtsBArray = new string[DEFS_TEAMS.TeamsShort.Length];
		m_sShirtsCArray = new string[DEFS_TEAMS.TeamsShort.Length];
		m_sShirtsDArray = new string[DEFS_TEAMS.TeamsShort.Length];
		m_oShirtsAColorArray = new Color[DEFS_TEAMS.TeamsShort.Length];
		m_oShirtsBColorArray = new Color[DEFS_TEAMS.TeamsShort.Length];
		m_oShirtsCColorArray = new Color[DEFS_TEAMS.TeamsShort.Length];
		m_oShirtsDColorArray = new Color[DEFS_TEAMS.TeamsShort.Length];
		m_sShirtsNameArray = new string[DEFS_TEAMS.TeamsShort.Length];
		m_iShirtsPrice = new int[DEFS_TEAMS.TeamsShort.Length];

		// Decoration ids index DEFS.SHIRT_DECORATION_NAME to give the sprite names for layers B, C
		// and D.
		for (int i = DEFS_TEAMS.TeamsShort.Length, j = 0; j < i; j++) 
		{
			int iIndex = DEFS_TEAMS.TeamsShort[j].m_iIndex;
			m_sShirtsBArray[j] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.Teams[iIndex].m_iDecoration01];
			m_sShirtsCArray[j] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.Teams[iIndex].m_iDecoration02];
			m_sShirtsDArray[j] = DEFS.SHIRT_DECORATION_NAME[DEFS_TEAMS.Teams[iIndex].m_iDecoration03];
			m_oShirtsAColorArray[j] = DEFS_TEAMS.Teams[iIndex].m_cColorBase;
			m_oShirtsBColorArray[j] = DEFS_TEAMS.Teams[iIndex].m_cColor01;
			m_oShirtsCColorArray[j] = DEFS_TEAMS.Teams[iIndex].m_cColor02;
			m_oShirtsDColorArray[j] = DEFS_TEAMS.Teams[iIndex].m_cColor03;
			m_sShirtsNameArray[j] = DEFS_TEAMS.Teams[iIndex].m_strName;
			m_iShirtsPrice[j] = DEFS_TEAMS.Teams[iIndex].m_iPrice;
		}
		
		m_sHairA = "Head";
		m_sHairsBArray = new string[DEFS_HAIRS.Hairs.Length];
		m_oHairsAColorArray = new Color[DEFS_HAIRS.Hairs.Length];
		m_oHairsBColorArray = new Color[DEFS_HAIRS.Hairs.Length];
		m_iHairsPrice = new int[DEFS_HAIRS.Hairs.Length];

		// Sized and looped by Hairs.Length but read through HairsShort, so HairsShort needs at
		// least that many entries; the facial hair and skin loops follow the same pattern.
		for (int i = DEFS_HAIRS.Hairs.Length, j = 0; j < i; j++) 
		{
			int iIndex = DEFS_HAIRS.HairsShort[j].m_iIndex;
			m_sHairsBArray[j] = DEFS.HAIR_NAME[DEFS_HAIRS.Hairs[iIndex].m_iHair];
			// A white tint leaves the base head sprite uncoloured; the hair colour goes on layer
			// B.
			m_oHairsAColorArray[j] = new Color32 (255, 255, 255, 255);
			m_oHairsBColorArray[j] = DEFS_HAIRS.Hairs[iIndex].m_cColorBase;
			m_iHairsPrice[j] = DEFS_HAIRS.Hairs[iIndex].m_iPrice;
		}
		
		m_sHairFacialA = "Head";
		m_sHairFacialsBArray = new string[DEFS_FACIALHAIRS.FacialHairs.Length];
		m_oHairFacialsAColorArray = new Color[DEFS_FACIALHAIRS.FacialHairs.Length];
		m_oHairFacialsBColorArray = new Color[DEFS_FACIALHAIRS.FacialHairs.Length];
		m_iHairFacialsPrice = new int[DEFS_FACIALHAIRS.FacialHairs.Length];

		for (int i = DEFS_FACIALHAIRS.FacialHairs.Length, j = 0; j < i; j++) 
		{
			int iIndex = DEFS_FACIALHAIRS.FacialHairsShort[j].m_iIndex;
			m_sHairFacialsBArray[j] = DEFS.FACIALHAIR_NAME[DEFS_FACIALHAIRS.FacialHairs[iIndex].m_iFacialHair];
			m_oHairFacialsAColorArray[j] = new Color32 (255, 255, 255, 255);
			m_oHairFacialsBColorArray[j] = DEFS_FACIALHAIRS.FacialHairs[iIndex].m_cColorBase;
			m_iHairFacialsPrice[j] = DEFS_FACIALHAIRS.FacialHairs[iIndex].m_iPrice;
		}
		
		m_sSkinA = "Head";
		m_sSkinsBArray = new string[DEFS_SKINS.Skins.Length];
		m_oSkinsAColorArray = new Color[DEFS_SKINS.Skins.Length];
		m_oSkinsBColorArray = new Color[DEFS_SKINS.Skins.Length];
		m_iSkinsPrice = new int[DEFS_SKINS.Skins.Length];

		for (int i = DEFS_SKINS.Skins.Length, j = 0; j < i; j++) 
		{
			int iIndex = DEFS_SKINS.SkinsShort[j].m_iIndex;

			m_sSkinsBArray[j] = "FaceNose";//siempre va a ser la misma textura.
			// The skin tone tints the head on layer A, and the nose colour tints the shared
			// FaceNose sprite on layer B.
			m_oSkinsAColorArray[j] = DEFS_SKINS.Skins[iIndex].m_cColorBase;
			m_oSkinsBColorArray[j] = DEFS_SKINS.Skins[iIndex].m_cColorNose;
			m_iSkinsPrice[j] = DEFS_SKINS.Skins[iIndex].m_iPrice;
		}
		
	}
	
	/// <summary>
	/// Moves every slot's item transform to the same local offset, either the shirt offset or the
	/// head offset.
	/// </summary>
	void ChangeToCointainerItem(Vector3 _newPosContainer)
	{
		for (int i = m_tContainerItemArray.Length, j = 0; j < i; j++) 
		{
			m_tContainerItemArray[j].localPosition = _newPosContainer;
		}
	}
	
	/// <summary>
	/// Redraws the six slots for m_iPage from the current category arrays: every slot is first
	/// reset to hidden with padlock and price box on, then the filled positions are turned on.
	/// </summary>
	void UpdatePage()
	{		
		int iNumberContainer = 6;
		// One past the last display position on the page; page 2 gives 2 * 6 + 6 = 18.
		int iNumberEquipInThePage = m_iPage * iNumberContainer + iNumberContainer;
		
		for (int i = 0; i < iNumberContainer; i++) 
		{
			m_oContainersAArray[i].SetActive(false);
			m_oContainersBArray[i].SetActive(false);
			m_oContainersCArray[i].SetActive(false);
			m_oContainersDArray[i].SetActive(false);
			
			m_oPadlockAArray[i].SetActive(true);
			m_oBoxPriceArray[i].SetActive(true);
			
			m_oContainerArray[i].SetActive(false);
			m_oTicArray[i].SetActive(false);
		}
		
		// Stops at the page end or the category length; 14 items on page 2 fill i = 12 and 13 into
		// slots 0 and 1, and slots 2 to 5 stay hidden.
		for (int i = m_iPage * iNumberContainer; i < iNumberEquipInThePage && i < m_oCurrentAColorArray.Length; i++) 
		{
			m_oContainerArray[i % iNumberContainer].SetActive(true);
			
			// Ownership and selection use original indexes, while the other arrays are read with i
			// directly.
			if (m_bCurrentPurchased[ShortToOriginalArray (i)])
			{
				m_oBoxPriceArray[i % iNumberContainer].SetActive(false);
				// The tic shows only on the owned item that is equipped.
				m_oTicArray[i % iNumberContainer].SetActive(m_iCurrentSelected == ShortToOriginalArray (i));
				m_oPadlockAArray[i % iNumberContainer].SetActive(false);
			}
			
			//*************************
			//Muestra la camiseta (contenedor A)
			GameObject oContainerA = m_oContainersAArray[i % iNumberContainer];
			oContainerA.SetActive(true);
			tk2dSprite sprite = oContainerA.GetComponent<tk2dSprite>();

			sprite.SetSprite(m_sPrefixHD + m_sCurrentA);
			sprite.color = m_oCurrentAColorArray[i];
			
			//*************************
			// caja de nombre y texto			
			m_oNameArray[i % iNumberContainer].SetActive(m_bEnableName);//activado desactivado nombre.
			if (m_bEnableName)
			{
				SetTextMesh(m_tmName01Array[i % iNumberContainer], m_sCurrentName[i]); 
				SetTextMesh(m_tmName02Array[i % iNumberContainer], m_sCurrentName[i]); 
			}			
			// The price text is set even when the box stays hidden for owned items.
			m_tmPriceArray[i % iNumberContainer].text = m_iCurrentPrice[i].ToString(); //precio.
			
			//*************************
			//capa B
			if (m_bEnableLayerB)
			{
				GameObject oContainerB = m_oContainersBArray[i % iNumberContainer];
				// "None" leaves the layer hidden by the reset loop.
				if (m_sCurrentBArray[i] != "None") {

					oContainerB.SetActive (true);
					tk2dSprite spriteB = oContainerB.GetComponent<tk2dSprite> ();
					spriteB.SetSprite (m_sPrefixHD + m_sCurrentBArray [i]);
					spriteB.color = m_oCurrentBColorArray [i];
				}
			}
			//*************************
			//capa C
			if (m_bEnableLayerC)
			{
				GameObject oContainerC = m_oContainersCArray[i % iNumberContainer];
				if (m_sCurrentCArray[i] != "None") {

					oContainerC.SetActive (true);
					tk2dSprite spriteC = oContainerC.GetComponent<tk2dSprite> ();
					spriteC.SetSprite (m_sPrefixHD + m_sCurrentCArray [i]);
					spriteC.color = m_oCurrentCColorArray [i];
				}
			}
			//*************************
			//capa D
			if (m_bEnableLayerD)
			{
				GameObject oContainerD = m_oContainersDArray[i % iNumberContainer];
				if (m_sCurrentDArray[i] != "None") {

					oContainerD.SetActive (true);
					tk2dSprite spriteD = oContainerD.GetComponent<tk2dSprite> ();
					spriteD.SetSprite (m_sPrefixHD + m_sCurrentDArray [i]);
					spriteD.color = m_oCurrentDColorArray [i];
				}
			}
		}
		
		// Next and Back don't check the page range; hiding these arrows at the ends keeps m_iPage
		// within it.
		m_oArrowLeft.SetActive(m_iPage != 0);
		
		// The right arrow shows while the next page starts inside the list: with 14 items, 6 < 14
		// on page 0 and 12 < 14 on page 1, but 18 < 14 fails on page 2.
		bool bArrowRight = (m_iPage + 1) * iNumberContainer < m_oCurrentAColorArray.Length;
		m_oArrowRight.SetActive(bArrowRight);

		// Reaching the last page sets the category's view-all mission flag and saves missions; a
		// category that fits on one page does this as soon as it opens.
		if (!bArrowRight){
			if (m_eLocation == DEFS.SHOP_LOCATION.SHIRT){
				DEFS_MISSIONS.VIEW_ALL_SHIRT_SHOP = true;
				Singleton<Manager>.Instance.SafeCurrentMissions();
			}else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR){
				DEFS_MISSIONS.VIEW_ALL_HAIR_SHOP = true;
				Singleton<Manager>.Instance.SafeCurrentMissions();
			}else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR_FACIAL){
				DEFS_MISSIONS.VIEW_ALL_HAIR_FACIAL_SHOP = true;
				Singleton<Manager>.Instance.SafeCurrentMissions();
			}else if (m_eLocation == DEFS.SHOP_LOCATION.SKIN){
				DEFS_MISSIONS.VIEW_ALL_SKIN_SHOP = true;
				Singleton<Manager>.Instance.SafeCurrentMissions();
			}
		}
	}
	
	/// <summary>
	/// Shrinks the scale linearly for names longer than 13 characters: 17 characters gives 4 extra,
	/// so 0.13 - 4 * 0.0075 = 0.10; 13 or fewer keep 0.13.
	/// </summary>
	void SetTextMesh(tk2dTextMesh _tTextMesh, string _sText)
	{
		float fScaleDefault = 0.13f; //22 carácteres
		float fScaleFactor = 0.0075f; //letra q se le quitara al tamaño de la letra
		
		Vector3 vScale;
		
		int iNumberMaxChars = 13;
		if (_sText.Length > iNumberMaxChars){
			
			int iNumerChars = _sText.Length - iNumberMaxChars;
			
			float fScaleText = fScaleDefault - (iNumerChars * fScaleFactor);
			
			vScale = new Vector3(fScaleText, fScaleText, fScaleText);
		
		}else{
			
			vScale = new Vector3(fScaleDefault, fScaleDefault, fScaleDefault);
		}
		
		_tTextMesh.text = _sText;
		_tTextMesh.scale = vScale; 
	}	
	
	/// <summary>
	/// Takes the 1-based tab number and tweens that tab to y = m_iSelected and the others to
	/// m_iNotSelected, keeping x and z.
	/// </summary>
	void SelectionButton(int _iNumberButtonSelected)
	{
		// Each of the four tab tweens lasts 0.3 s and has its own callback, so the first one to
		// finish clears this flag.
		m_bIsPlayAnimation = true;
		_iNumberButtonSelected--;
		
		//Tween
		for (int i = m_oButtonsArray.Length, j = 0; j < i; j++) 
		{
			Vector3 vNewPos;
			
			if (j == _iNumberButtonSelected){
				
				vNewPos = new Vector3(m_oButtonsArray[j].localPosition.x, m_iSelected, m_oButtonsArray[j].localPosition.z);
				
			}else{
				
				vNewPos = new Vector3(m_oButtonsArray[j].localPosition.x, m_iNotSelected, m_oButtonsArray[j].localPosition.z);
				
			}
			
			MoveToTap(m_oButtonsArray[j], vNewPos);
		}
	}
	
	/// <summary>
	/// A 0.3 s tween to the given local position; its completion clears m_bIsPlayAnimation.
	/// </summary>
	void MoveToTap(Transform _otap, Vector3 _vPosition)
	{
		float dt = 0.3f;
		
		Go.defaultEaseType = GoEaseType.QuintOut;
		Go.addTween(new GoTween(_otap, dt, new GoTweenConfig().localPosition(_vPosition, false), 
		                        (AbstractGoTween c) => { m_bIsPlayAnimation = false; }));
	}

	/// <summary>
	/// Back-button callback set in ShowCloset; it is ignored while the arrow is still moving, so
	/// closing can't start during the opening slide.
	/// </summary>
	void BackMenu()
	{
		if (m_bIsPlayAnimationArrowRed)
		{
			return;
		}
		
		HideCloset();
	}
	
	/// <summary>
	/// Equips an owned item by original index: the manager records it for the category, data is
	/// saved, the worn equipment is refreshed, and the page is redrawn so the tic moves.
	/// </summary>
	void SelecEquip(int _iIndex)
	{
		m_iCurrentSelected = _iIndex;
		
		if (m_eLocation == DEFS.SHOP_LOCATION.SHIRT)
		{
			Singleton<Manager>.Instance.SelectTeam(m_iCurrentSelected);
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR)
		{
			Singleton<Manager>.Instance.SelectHair(_iIndex);
			
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR_FACIAL)
		{
			Singleton<Manager>.Instance.SelectFacialHair(_iIndex);
			
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.SKIN)
		{
			Singleton<Manager>.Instance.SelectSkin(_iIndex);
		}
		
		Singleton<Manager>.Instance.SafeData();
		Singleton<Manager>.Instance.UpdateEquip();
		UpdatePage();
	}
	
	/// <summary>
	/// Runs after the coins were taken: it unlocks and equips the item, marks each category's own
	/// purchase counters or mission flags, then does the same save, refresh and redraw as
	/// SelecEquip.
	/// </summary>
	void BuyEquipo(int _iIndex)
	{	
		m_iCurrentSelected = _iIndex;		
		
		if (m_eLocation == DEFS.SHOP_LOCATION.SHIRT)
		{
			Singleton<Manager>.Instance.UnlockTeam(_iIndex);
			Singleton<Manager>.Instance.SelectTeam(_iIndex);
			Singleton<Manager>.Instance.m_oPlayerData.ShirtPurchased();
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR)
		{
			
			Singleton<Manager>.Instance.UnlockHairs(_iIndex);
			Singleton<Manager>.Instance.SelectHair(_iIndex);
			DEFS_MISSIONS.IS_BUY_HAIR = true;
			Singleton<Manager>.Instance.m_oPlayerData.HairPurchased();
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR_FACIAL)
		{
			
			Singleton<Manager>.Instance.UnlockFacialHairs(_iIndex);
			Singleton<Manager>.Instance.SelectFacialHair(_iIndex);
			DEFS_MISSIONS.IS_BUY_HAIR_FACIAL = true;
			Singleton<Manager>.Instance.m_oPlayerData.FacialPurchased();
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.SKIN)
		{
			
			Singleton<Manager>.Instance.UnlockSkins(_iIndex);
			Singleton<Manager>.Instance.SelectSkin(_iIndex);
			DEFS_MISSIONS.IS_BUY_SKIN = true;
		}
		
		Singleton<Manager>.Instance.SafeData();
		Singleton<Manager>.Instance.UpdateEquip();
		UpdatePage();
	}
	
	/// <summary>
	/// Returns whether the coins were taken. The price list is in display order, so the price is
	/// read at the display position of the original index that is passed on to BuyEquipo.
	/// </summary>
	bool Buy(int _iIndex)
	{
		int iShort = 0;
		while (ShortToOriginalArray(iShort) != _iIndex) iShort++;
		bool bAvailableCoins = Singleton<Manager>.Instance.RemoveCoins(m_iCurrentPrice[iShort]);
		
		if (bAvailableCoins)
		{
			BuyEquipo(_iIndex);
			DEFS_MISSIONS.IS_BUY_SOMETHING_AT_THE_STORE = true;
			Singleton<Manager>.Instance.PlayerHUD.SetExpressionBody ("Ok");
			Singleton<Manager>.Instance.PlayerHUD.SetExpressionFacial ("Ok");
			// The purchase pose lasts 1.5 s; HideCloset cancels the reset if the shop closes
			// first.
			Invoke("ExpresionNormal", 1.5f);
			Singleton<Manager>.Instance.SafeCurrentMissions();
		}
		else
		{
			// Not enough coins: the coin panel is shown and nothing is unlocked.
			Singleton<Manager>.Instance.ShopCoinsManager.Show();
		}
		
		return bAvailableCoins;
	}

	/// <summary>
	/// Maps a display position to the original table index through the active category's Short
	/// list; if no category matches, it prints a message and returns -1.
	/// </summary>
	int ShortToOriginalArray(int _iIndex)
	{
		if (m_eLocation == DEFS.SHOP_LOCATION.SHIRT)
		{
			return DEFS_TEAMS.TeamsShort[_iIndex].m_iIndex;
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR)
		{
			return DEFS_HAIRS.HairsShort[_iIndex].m_iIndex;
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.HAIR_FACIAL)
		{
			return DEFS_FACIALHAIRS.FacialHairsShort[_iIndex].m_iIndex;
		}
		else if (m_eLocation == DEFS.SHOP_LOCATION.SKIN)
		{
			return DEFS_SKINS.SkinsShort[_iIndex].m_iIndex;
		}
		
		print ("Error!, Bug.");
		return -1;
	}


	/// <summary>
	/// Debug handler that prints a message only when input isn't locked.
	/// </summary>
	void Mesage()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		print("EL BOTON FUNCIONA! ");
	}

	void Button01()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		// Slot 0 of this page as a short-list position. An empty slot returns; a filled one is turned
		// into an original index, used for ownership, selection and Buy below.
		int iNumberButtonSelected = m_iPage * 6;
		
		//Por si no hay nada en este cointener
		if (iNumberButtonSelected >= m_iCurrentPrice.Length)
		{
			return;
		}
		
		iNumberButtonSelected = ShortToOriginalArray(iNumberButtonSelected);
		
		if (m_bCurrentPurchased[iNumberButtonSelected])
		{
			SelecEquip(iNumberButtonSelected);
		}
		else if (Buy(iNumberButtonSelected)){
			print("Ya lo tienes ");
		}
	}
	
	/// <summary>
	/// Same as Button01 for slot 1; Button03 to Button06 do the same for slots 2 to 5.
	/// </summary>
	void Button02()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		int iNumberButtonSelected = m_iPage * 6 + 1;
		
		//Por si no hay nada en este cointener
		if (iNumberButtonSelected >= m_iCurrentPrice.Length)
		{
			return;
		}
		
		iNumberButtonSelected = ShortToOriginalArray(iNumberButtonSelected);
		
		if (m_bCurrentPurchased[iNumberButtonSelected])
		{
			SelecEquip(iNumberButtonSelected);
		}
		else if (Buy(iNumberButtonSelected)){
			print("Ya lo tienes ");
		}
	}
	
	void Button03()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		int iNumberButtonSelected = m_iPage * 6 + 2;
		
		//Por si no hay nada en este cointener
		if (iNumberButtonSelected >= m_iCurrentPrice.Length)
		{
			return;
		}
		
		iNumberButtonSelected = ShortToOriginalArray(iNumberButtonSelected);
		
		if (m_bCurrentPurchased[iNumberButtonSelected])
		{
			SelecEquip(iNumberButtonSelected);
		}
		else if (Buy(iNumberButtonSelected)){
			print("Ya lo tienes ");
		}
	}
	
	void Button04()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		int iNumberButtonSelected = m_iPage * 6 + 3;
		
		//Por si no hay nada en este cointener
		if (iNumberButtonSelected >= m_iCurrentPrice.Length)
		{
			return;
		}
		
		iNumberButtonSelected = ShortToOriginalArray(iNumberButtonSelected);
		
		if (m_bCurrentPurchased[iNumberButtonSelected])
		{
			SelecEquip(iNumberButtonSelected);
		}
		else if (Buy(iNumberButtonSelected)){
			print("Ya lo tienes ");
		}
	}
	
	void Button05()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		int iNumberButtonSelected = m_iPage * 6 + 4;
		
		//Por si no hay nada en este cointener
		if (iNumberButtonSelected >= m_iCurrentPrice.Length)
		{
			return;
		}
		
		iNumberButtonSelected = ShortToOriginalArray(iNumberButtonSelected);

		if (m_bCurrentPurchased[iNumberButtonSelected])
		{
			SelecEquip(iNumberButtonSelected);
		}
		else if (Buy(iNumberButtonSelected)){
			print("Ya lo tienes ");
		}
	}
	
	void Button06()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		int iNumberButtonSelected = m_iPage * 6 + 5;
		
		//Por si no hay nada en este cointener
		if (iNumberButtonSelected >= m_iCurrentPrice.Length)
		{
			return;
		}
		
		iNumberButtonSelected = ShortToOriginalArray(iNumberButtonSelected);
		
		if (m_bCurrentPurchased[iNumberButtonSelected])
		{
			SelecEquip(iNumberButtonSelected);
		}
		else if (Buy(iNumberButtonSelected)){
			print("Ya lo tienes ");
		}
	}
	
	/// <summary>
	/// Page changes redraw through UpdatePage, which also recomputes both arrows.
	/// </summary>
	void Next()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		m_iPage++;
		MasterAudio.PlaySound("SFX_Boton");
		UpdatePage();
	}
	
	void Back()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}

		m_iPage--;
		MasterAudio.PlaySound("SFX_Boton");
		UpdatePage();
	}
	
	/// <summary>
	/// Switches to shirts: all layers and names on, current arrays pointed at the shirt data,
	/// ownership and selection read from the manager, and the page reset to 0.
	/// </summary>
	void ActionShirtButton()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		SelectionButton(1);
		
		m_eLocation = DEFS.SHOP_LOCATION.SHIRT;
		
		// Ownership and selection are fetched again on every tab change rather than kept from the
		// last visit.
		m_bCurrentPurchased = Singleton<Manager>.Instance.GetPurchasedTeams();
		m_iCurrentSelected = Singleton<Manager>.Instance.GetSelectTeam();
		
		ChangeToCointainerItem(m_vPosContainerShirt);
		m_bEnableLayerB = true;
		m_bEnableLayerC = true;
		m_bEnableLayerD = true;
		m_bEnableName = true;
		
		m_sCurrentA = m_sShirtA;
		m_sCurrentBArray = m_sShirtsBArray;
		m_sCurrentCArray = m_sShirtsCArray;
		m_sCurrentDArray = m_sShirtsDArray;
		
		m_oCurrentAColorArray = m_oShirtsAColorArray;
		m_oCurrentBColorArray = m_oShirtsBColorArray;
		m_oCurrentCColorArray = m_oShirtsCColorArray;
		m_oCurrentDColorArray = m_oShirtsDColorArray;
		
		m_sCurrentName = m_sShirtsNameArray;
		m_iCurrentPrice = m_iShirtsPrice;

		m_iPage = 0;
		UpdatePage();
	}
	
	/// <summary>
	/// Skins use layers A and B only; the C, D and name arrays keep whatever they last pointed at
	/// and stay unread while their switches are off.
	/// </summary>
	void ActionSkinButton()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		SelectionButton(2);
		
		m_eLocation = DEFS.SHOP_LOCATION.SKIN;
		
		m_bCurrentPurchased = Singleton<Manager>.Instance.GetPurchasedSkins();
		m_iCurrentSelected = Singleton<Manager>.Instance.GetSelectSkin();
		
		// Head offset, shared with hairs and facial hairs.
		ChangeToCointainerItem(m_vPosContainerHead);
		
		m_bEnableLayerB = true;
		m_bEnableLayerC = false;
		m_bEnableLayerD = false;
		m_bEnableName = false;
		
		m_sCurrentA = m_sSkinA;
		m_sCurrentBArray = m_sSkinsBArray;
		
		m_oCurrentAColorArray = m_oSkinsAColorArray;
		m_oCurrentBColorArray = m_oSkinsBColorArray;
		
		m_iCurrentPrice = m_iSkinsPrice;
		
		m_iPage = 0;
		UpdatePage();
	}
	
	/// <summary>
	/// Hairs use the same layout as skins, with the hair sprite on layer B over a white head.
	/// </summary>
	void ActionHairButton()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		SelectionButton(3);
		
		m_eLocation = DEFS.SHOP_LOCATION.HAIR;
		
		m_bCurrentPurchased = Singleton<Manager>.Instance.GetPurchasedHairs();
		m_iCurrentSelected = Singleton<Manager>.Instance.GetSelectHair();
		
		ChangeToCointainerItem(m_vPosContainerHead);
		
		m_bEnableLayerB = true;
		m_bEnableLayerC = false;
		m_bEnableLayerD = false;
		m_bEnableName = false;
		
		m_sCurrentA = m_sHairA;
		m_sCurrentBArray = m_sHairsBArray;
		
		m_oCurrentAColorArray = m_oHairsAColorArray;
		m_oCurrentBColorArray = m_oHairsBColorArray;
		
		m_iCurrentPrice = m_iHairsPrice;
		
		m_iPage = 0;
		UpdatePage();
	}
	
	/// <summary>
	/// Facial hairs use the same layout as hairs, with the facial hair sprite on layer B.
	/// </summary>
	void ActionHairFacialButton()
	{
		if (m_bIsPlayAnimation)
		{
			return;
		}
		
		SelectionButton(4);
		
		m_eLocation = DEFS.SHOP_LOCATION.HAIR_FACIAL;
		
		m_bCurrentPurchased = Singleton<Manager>.Instance.GetPurchasedFacialHairs();
		m_iCurrentSelected = Singleton<Manager>.Instance.GetSelectFacialHair();
		
		ChangeToCointainerItem(m_vPosContainerHead);
		
		m_bEnableLayerB = true;
		m_bEnableLayerC = false;
		m_bEnableLayerD = false;
		m_bEnableName = false;
		
		m_sCurrentA = m_sHairFacialA;
		m_sCurrentBArray = m_sHairFacialsBArray;
		
		m_oCurrentAColorArray = m_oHairFacialsAColorArray;
		m_oCurrentBColorArray = m_oHairFacialsBColorArray;
		
		m_iCurrentPrice = m_iHairFacialsPrice;
		
		m_iPage = 0;
		UpdatePage();
	}
	
}
