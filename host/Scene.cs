// GameScene and the prefabs, built as the scene and prefab assets would be: every null serialized reference of a game
// script gets an object named after its field, under its owner, carrying that component; the rules below add what
// the code needs besides: components, shared objects, parents, positions, inactive objects,
// inspector values and animator clips.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class GameHost
{
	// "Class.field" pattern, then its rule: Type = add that component; . = on the owner's own object; =Key = the same
	// object as Key; ^Key = child of Key; @x,y,z = local position (W, H: half the view's width and height);
	// ! = inactive at load; %Property=value = an inspector value (an array: its length); ~a,b = the animator's clips.
	// Keys are "Class.field", the anchors LC LL LR UL UR UC, C (the camera) and Prefabs.Name.
	const string Rules = @"
UL ^C @-W,H,0
UR ^C @W,H,0
UC ^C @0,H,0
Manager\.m_oCamera2D HighlightingEffect %orthographicSize=50
Manager\.m_oCamera2DAnchorLC ^C @0,-H,0
Manager\.m_oCamera2DAnchorLL ^C @-W,-H,0
Manager\.m_oCamera2DAnchorLR ^C @W,-H,0
Manager\.m_oPlayerGameObject Player ^LC
Manager\.m_oBirdGameObject Bird tk2dSprite tk2dSpriteAnimator ^LC
Manager\.m_oCloud0\dGameObject Cloud tk2dSprite ^LC @0,70,0
Manager\.m_o(Security|Naked) tk2dSprite tk2dSpriteAnimator ^LC
Manager\.m_o(ShadowSystem|\w+Particles\w*|TerracesManager|FenceManager|GroundManager|ScorePostManager|CornerFXManager) ^LC
Manager\.m_o(EndGameManager|ShopManager|ShopUpdatesManager|ViewForCoinsManager|BuyShirtManager) ^UC
Manager\.m_o(ToolTipManager|PowerUpPlayManager|MissionsManager|PauseManager|MainMenuManager) ^C
Manager\.m_oBlackLayer tk2dSprite ^C
Manager\.m_oRefereeHUD tk2dSprite ^LR @35,20,0
Manager\.m_oPlayerHUD tk2dSprite ^LL @-32,29,0
Manager\.m_oComboBar =Manager.m_goComboBar
Manager\.m_goComboBar ComboBar ^LC @0,-20,0
Manager\.m_oFailBar =Manager.m_goFailBar
Manager\.m_goFailBar FailBar ^LR @-17,-20,0
Manager\.m_goButtonPause tk2dSprite BoxCollider2D tk2dUIItem ^LR @-8,-12,0 !
Manager\.m_oCoinsCounterText ^MainMenuManager.m_oCointCount
Manager\.m_oEndPanel\w+ ^EndGameManager.m_oEndGame
Manager\.m_o(SpriteSoundButton|GameCenterButton) ^OptionsManager.m_oOptions
Manager\.m_oUpdatesScorePost ^ShopUpdatesManager.m_oUpdates %m_oAllsSuares=5
Manager\.m_oUpdates\w+ ^ShopUpdatesManager.m_oUpdates
MainMenuManager\.m_oPlayer =Manager.m_oPlayerGameObject
MainMenuManager\.m_oCointCount tk2dSprite ^UR @-36,15,0 !
MainMenuManager\.m_oOptions tk2dSprite ^UL @15,15,0 !
MainMenuManager\.m_oCloset tk2dSprite ^LR !
MainMenuManager\.m_oBlackboard tk2dSprite ^LL !
MainMenuManager\.m_oTitleGame tk2dSprite BoxCollider
MainMenuManager\.m_oLogoFX tk2dSprite tk2dSpriteAnimator ^MainMenuManager.m_oTitleGame !
MainMenuManager\.m_oPlay tk2dSprite @0,-25,0
MainMenuManager\.m_oTextTapToPlay0\d tk2dTextMesh CBAlertMovement %PositionIncrement=0,2,0 %FrecuenceLoop=1 ^MainMenuManager.m_oPlay
PauseManager\.m_oArrowRed tk2dSprite ^UL @15,15,-5 !
\w+\.m_oArrowRed =PauseManager.m_oArrowRed
(EndGameManager\.m_oCointCount|ShopCoinsManager\.m_oShopCoinButton) =MainMenuManager.m_oCointCount
(ShopCoinsManager\.m_oOptions|OptionsManager\.m_oButtonOptions) =MainMenuManager.m_oOptions
(OptionsManager\.m_oSound|PauseManager\.m_oButtonSound) =Manager.m_oSpriteSoundButton
ShopCoinsManager\.m_oPuase =Manager.m_goButtonPause
(Naked\.m_tPlayer|Shop\w*Manager\.m_oPlayer) =Manager.m_oPlayerGameObject
ShopManager\.m_oPlayerHUB =Manager.m_oPlayerHUD
EndGameManager\.m_oEndGame tk2dSprite !
EndGameManager\.m_oNewRecord\w+ CBFlicker ^EndGameManager.m_oEndGame
EndGameManager\.m_o\w+Text ^EndGameManager.m_oEndGame
OptionsManager\.m_oOptions tk2dSprite ^UL @-60,-14,0 !
OptionsManager\.m_oCredits tk2dSprite ^UC !
OptionsManager\.m_oUpdate ^OptionsManager.m_oOptions
ShopCoinsManager\.m_oShopCoin tk2dSprite @0,-210,-5 !
ShopCoinsManager\.m_oBuy\w+ ^ShopCoinsManager.m_oShopCoin
ShopManager\.m_oShop tk2dSprite @270,-14,0 !
ShopManager\.m_oContainer(\d\d)[A-D] tk2dSprite ^ShopManager.m_tContainerItem$1
ShopManager\.m_(tContainerItem|oName|oPadlock|oTic)(\d\d) ^ShopManager.m_oContainer$2
ShopManager\.m_tm(\d\d)Name\d\d ^ShopManager.m_oName$1
ShopManager\.m_tmPrice(\d\d) ^ShopManager.m_oPadlock$1
ShopManager\.m_\w+ ^ShopManager.m_oShop
ShopUpdatesManager\.m_oShopUpdate tk2dSprite @0,-210,0 !
ShopUpdatesManager\.m_o(SubMenu|Updates|Staff|Button\w+) ^ShopUpdatesManager.m_oShopUpdate
ShopUpdatesManager\.m_oStaffManager ^ShopUpdatesManager.m_oStaff
ToolTipManager\.m_oToolTip tk2dSprite @0,100,0 !
ToolTipManager\.m_oGameObjectMessage tk2dTextMesh ^ToolTipManager.m_oToolTip
ViewForCoinsManager\.m_oViewForCoin tk2dSprite @0,-210,0 !
ViewForCoinsManager\.m_oTextVideo ^ViewForCoinsManager.m_oViewForCoin
BuyShirtManager\.m_oBuyShirt tk2dSprite @0,-210,0 !
PowerUpPlayManager\.m_oPowerUp !
PowerUpPlayManager\.m_oPowerUp2xCoins BoxCollider2D ^PowerUpPlayManager.m_oPowerUp @-40,0,0
PowerUpPlayManager\.m_oPowerUp2xScore BoxCollider2D ^PowerUpPlayManager.m_oPowerUp @0,0,0
PowerUpPlayManager\.m_oPowerUpBlind BoxCollider2D ^PowerUpPlayManager.m_oPowerUp @40,0,0
PowerUp\w+\.m_oTextCoin @0,-8,0
MissionsManager\.m_oMissions tk2dSprite BoxCollider
MissionsManager\.m_oBoxColider =MissionsManager.m_oMissions
MissionsManager\.m_(o(Text|Price|Progress|Line)|tCoin)0\d ^MissionsManager.m_oPaper
MissionsManager\.m_\w+ ^MissionsManager.m_oMissions
FailBar\.m_oFailX tk2dSprite ^LC !
(FailBar|ComboBar|CornerFXManager|FenceManager|GroundManager|PlayerHUD)\.m_o\w+ tk2dSprite
ScorePostManager\.m_o(TV|Face) tk2dSprite
Player\.m_oPlayer(Body|Bracer|Hair\w*|Shirt\w+|Shoes|Shorts|Socks) tk2dSprite tk2dSpriteAnimator
TerracesManager\.m_o(Left|Right)Spectator0[1-4] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_o$1Terrace01
TerracesManager\.m_o(Left|Right)Spectator0[5-9] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_o$1Terrace02
TerracesManager\.m_o(Left|Right)Spectator1[0-3] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_o$1Terrace03
TerracesManager\.m_o(Left|Right)Spectator1[4-8] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_o$1Terrace04
TerracesManager\.m_o(Left|Right)Spectator(19|2\d) tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_o$1Terrace05
TerracesManager\.m_oCenterSpectator0[1-5] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_oCenterTerrace01
TerracesManager\.m_oCenterSpectator0[6-9] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_oCenterTerrace02
TerracesManager\.m_oCenterSpectator1[0-4] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_oCenterTerrace03
TerracesManager\.m_oCenterSpectator1[5-8] tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_oCenterTerrace04
TerracesManager\.m_oCenterSpectator(19|2\d) tk2dSprite tk2dSpriteAnimator ^TerracesManager.m_oCenterTerrace05
TerracesManager\.m_o\w*(Spectator|Group)\w* tk2dSprite tk2dSpriteAnimator
TerracesManager\.m_o\w+ tk2dSprite
\w+\.m_o\w*Bounds .
(Naked|Security)\.m_(a|s)\w+ .
Naked\.m_oBoxColider .
Naked\.m_oRotation . %AutoPlay=false
(Coin|WatermelonMid)\.m_oRotation .
(BottleJB|PigHead|Lighter|Coin|WatermelonMid)\.m_oFlicker . %RepeatTimes=4 %AutoPlay=false
(\w+)\.m_oCBRotate =$1.m_o$1Child
(\w+)\.m_o\1Child tk2dSprite
Coin\.m_oCoinChildren tk2dSprite
\w+\.m_oTickGreen OccluderObject tk2dSprite !
Bomb\.m_oWick tk2dSprite ^Bomb.m_oBombChild
HandTutorial\.m_oHand tk2dSprite
Prefabs\.(Ball|BallRugby|BallClassic|BeachBall|Watermelon|Banana|Vespa|VespaWheel|Bomb|BottleJB|PigHead|Lighter|Clock) $1 BoxCollider2D
Prefabs\.Coin(Silver)? Coin BoxCollider2D
Prefabs\.WatermelonMid WatermelonMid tk2dSprite BoxCollider2D
Prefabs\.HandTutorial HandTutorial
Prefabs\.BadTutorial OccluderObject tk2dSprite
Prefabs\.Dust Dust tk2dSprite tk2dSpriteAnimator ~DustLand,DustJump
Prefabs\.HitEffect HitEffect tk2dSprite tk2dSpriteAnimator ~FXKickWhite,FXKickYellow,FXKickBlue,FXKickGreenBlue
Prefabs\.FeedbackText FeedbackText tk2dTextMesh OccluderObject
Prefabs\.(BombExplosion|VespaExplosion|WatermelonSplash) $1 tk2dSprite tk2dSpriteAnimator ~$1
Prefabs\.Trail\w*
";
	/// <summary>
	/// Each nonblank line of Rules splits at its first space. The pattern is wrapped in a
	/// non-capturing group and anchored at both ends, so an alternation such as (A|B) has to match
	/// the whole key. The rest of the line is the rule. A line with no space, such as
	/// Prefabs\.Trail\w*, gets an empty rule but still matches, and that match is what lets Prefab
	/// accept the name.
	/// </summary>
	static readonly (Regex re, string rule)[] Table = Rules.Split('\n').Where(l => l.Trim().Length > 0)
		.Select(l => (new Regex("^(?:" + l.Split(' ')[0] + ")$"), l.Contains(' ') ? l.Substring(l.IndexOf(' ') + 1) : "")).ToArray();
	/// <summary>
	/// BuildGameScene writes these into Engine.ExecutionOrder every time GameScene loads.
	/// </summary>
	static readonly Dictionary<Type, int> Order = new Dictionary<Type, int>
		{ { typeof(FailBar), -3 }, { typeof(FeedbackTextManager), -3 }, { typeof(GameController), -2 } };

	/// <summary>
	/// Holds one object per prefab name for this host, and each is built at most once; Start makes
	/// a new host, so prefabs are rebuilt after each Start.
	/// </summary>
	readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// The first matching line wins, so specific lines sit above general ones:
	/// "ShopManager.m_oContainer01A" hits the container line before the catch-all
	/// ShopManager\.m_\w+. Result expands the groups: "TerracesManager.m_oLeftSpectator03" gives
	/// $1=Left and so "^TerracesManager.m_oLeftTerrace01". A key that matches nothing gets "",
	/// which leaves a plain object under its owner.
	/// </summary>
	static string Rule(string key)
	{
		foreach (var (re, rule) in Table)
		{
			Match m = re.Match(key);
			if (m.Success) return m.Result(rule);
		}
		return "";
	}

	// GameScene: roots Manager, GameController, OnApplicationController and what their fields reach.
	void BuildGameScene()
	{
		foreach (var o in Order) Engine.ExecutionOrder[o.Key] = o.Value;
		var b = new Builder();
		var man = new GameObject("Manager").AddComponent<Manager>();
		man.m_oGameController = new GameObject("GameController").AddComponent<GameController>();
		new GameObject("OnApplicationController").AddComponent<OnApplicationController>();
		// The upper anchors go into made before the walk, and Finish later places each one by its
		// own rule, for example UL under C at (-W,H,0).
		foreach (string a in new[] { "UL", "UR", "UC" }) b.made[a] = new GameObject("Anchor" + a);
		b.Fill(man);
		// C can only be set here, because m_oCamera2D is filled during Fill; Finish resolves every
		// ^C after this point.
		b.made["C"] = man.m_oCamera2D.gameObject;
		// LC, LL and LR are second keys for Manager's anchor objects. No rule matches "LC", so
		// Finish moves them only under their Manager key.
		foreach (string a in new[] { "LC", "LL", "LR" }) b.made[a] = b.made["Manager.m_oCamera2DAnchor" + a];
		var panel = new GameObject("TogglePanel");   // a panel the CBMenuToggleVisibility.ToShow/ToHide buttons move
		// Adding CBMenuToggleVisibility also fills that script's own references, because Add calls
		// Fill on game scripts.
		b.Apply(panel, "CBMenuToggleVisibility %PositionIncrement=0,-40,0");
		panel.transform.parent = b.made["UC"].transform;
		// Finish runs after the whole walk because a share or parent key may be created later in
		// the walk than the field that names it.
		b.Finish();
	}

	// Resources.Load("Prefabs/Name"): the prefab asset, built once from its rule.
	Object Prefab(string path)
	{
		// Only the last path segment names the prefab: "Prefabs/Coin" becomes "Coin".
		string n = path.Substring(path.LastIndexOf('/') + 1);
		if (prefabs.TryGetValue(n, out GameObject p)) return p;
		// An unknown name is not cached, so every later load of it logs again and returns null.
		if (!Table.Any(r => r.re.IsMatch("Prefabs." + n))) { Debug.Log("no prefab " + path); return null; }
		p = new GameObject(n);
		Engine.MarkAsset(p);
		var b = new Builder();
		// The prefab gets its own Builder, so its keys and parents resolve only among objects made
		// for this prefab, e.g. Bomb.m_oWick goes under Bomb.m_oBombChild.
		b.Apply(p, Rule("Prefabs." + n));
		b.Finish();
		return prefabs[n] = p;
	}

	/// <summary>
	/// One build pass. made maps keys (Class.field or an anchor) to objects, rules keeps each made
	/// key's rule, and shares holds the = fields until Finish.
	/// </summary>
	sealed class Builder
	{
		public readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		readonly Dictionary<string, string> rules = new Dictionary<string, string>();
		readonly List<(Component c, FieldInfo f, string rule)> shares = new List<(Component, FieldInfo, string)>();

		// Every null serialized reference of a game script (or null element of a pre-sized array) is filled.
		public void Fill(Component c)
		{
			// Walks up the base classes while they are game scripts, using DeclaredOnly at each
			// level. The key still uses the concrete class name, so an inherited field matches
			// under the subclass.
			for (Type t = c.GetType(); IsScript(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
					// Serialized means public without NonSerialized, or marked SerializeField; the
					// element type must also be GameObject or a Component.
					if (!(f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField)))
						|| !(et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et))) continue;
					string key = c.GetType().Name + "." + f.Name, rule = Rule(key);
					if (ft.IsArray)
					{
						var a = (Array)f.GetValue(c);
						// A null array is left alone. Each null slot gets an object named field
						// plus index, such as m_oItem0. All slots share one key, so made keeps
						// only the last slot's object for Finish.
						for (int i = 0; a != null && i < a.Length; i++)
							if ((Object)a.GetValue(i) == null) a.SetValue(Make(c, key, f.Name + i, et, rule), i);
					}
					else if ((Object)f.GetValue(c) == null)
					{
						// An = field stays null until Finish assigns the shared object.
						if (rule.StartsWith("=")) shares.Add((c, f, rule));
						else f.SetValue(c, Make(c, key, f.Name, ft, rule));
					}
				}
		}

		object Make(Component owner, string key, string name, Type t, string rule)
		{
			// A "." word puts the component on the owner's own object. Nothing is recorded in
			// made, so ^, @ and ! in that rule have no effect.
			bool self = rule.Split(' ').Contains(".");
			GameObject g = self ? owner.gameObject : new GameObject(name);
			if (!self)
			{
				// Every new object starts under its owner; a ^ word in Finish can move it
				// elsewhere.
				g.transform.parent = owner.transform;
				made[key] = g;
				rules[key] = rule;
			}
			// GameObject and Transform fields need no component. Any other type goes through Add,
			// which makes the walk depth-first through every script it reaches.
			Component c = t == typeof(GameObject) || t == typeof(Transform) ? null : Add(g, t);
			Apply(g, rule);
			return t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : (object)c;
		}

		Component Add(GameObject g, Type t)
		{
			// An existing component is reused, so a rule naming the field's own type, or a type
			// named twice, adds it only once.
			Component c = g.GetComponent(t);
			if (c != null) return c;
			c = g.AddComponent(t);
			// Every newly added BoxCollider2D starts at 10 by 10.
			if (c is BoxCollider2D box) box.size = new Vector2(10, 10);
			if (IsScript(t)) Fill(c);
			return c;
		}

		// The components, inspector values and clips a rule names.
		public void Apply(GameObject g, string rule)
		{
			// A word starting with a letter adds a component only if TypeOf finds that type; other
			// letter words are skipped. Words starting with ^, @, =, ! and . are ignored here;
			// Make and Finish act on them.
			foreach (string w in rule.Split(' ').Where(w => w.Length > 0))
				if (char.IsLetter(w[0]) && TypeOf(w) != null) Add(g, TypeOf(w));
				else if (w[0] == '~')
					g.GetComponent<tk2dSpriteAnimator>().clips = w.Substring(1).Split(',')
						.Select(n => new tk2dSpriteAnimationClip { name = n }).ToArray();
				else if (w[0] == '%') Set(g, w.Substring(1).Split('='));
		}

		/// <summary>
		/// Every component on g that has a property or field of that name gets the value, and a
		/// property is preferred over a field of the same name. Examples: "%RepeatTimes=4" converts
		/// to 4 for an int, and "%AutoPlay=false" to false for a bool.
		/// </summary>
		static void Set(GameObject g, string[] kv)
		{
			foreach (Component c in g.GetComponents<Component>())
			{
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				PropertyInfo p = c.GetType().GetProperty(kv[0], all);
				FieldInfo f = p == null ? c.GetType().GetField(kv[0], all) : null;
				Type t = p?.PropertyType ?? f?.FieldType;
				if (t == null) continue;
				object v = t == typeof(Vector3) ? Vec(kv[1]) : t.IsArray ? Cut((Array)(p?.GetValue(c) ?? f.GetValue(c)), int.Parse(kv[1]))
					: Convert.ChangeType(kv[1], t, IC);
				if (p != null) p.SetValue(c, v); else f.SetValue(c, v);
			}
		}

		// An inspector array of another length: the first n elements of the filled one.
		static Array Cut(Array a, int n)
		{
			// n must not exceed the filled length, or Array.Copy throws; "%m_oAllsSuares=5" keeps
			// the first five elements.
			Array b = Array.CreateInstance(a.GetType().GetElementType(), n);
			Array.Copy(a, b, n);
			return b;
		}

		static Vector3 Vec(string s)
		{
			// H is 50 world units and W scales it by the aspect ratio: at 1280x720, W =
			// 50*1280/720 ≈ 88.89, so "-W,H,0" becomes (-88.89,50,0).
			float w = 50f * Screen.width / Screen.height;
			float[] v = s.Replace("W", w.ToString(IC)).Replace("H", "50").Split(',').Select(x => float.Parse(x, IC)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}

		// Shares, then parents and positions, then the objects that start inactive.
		public void Finish()
		{
			// The word after = is a made key and must exist in this Builder. GameObject and
			// Transform fields get the object itself; a component field gets that component, added
			// if it is missing.
			foreach (var (c, f, rule) in shares)
			{
				GameObject g = made[rule.Split(' ')[0].Substring(1)];
				f.SetValue(c, f.FieldType == typeof(GameObject) ? g : f.FieldType == typeof(Transform) ? g.transform : (object)Add(g, f.FieldType));
			}
			foreach (var k in made.Keys.ToArray())
			{
				// Made keys use their stored rule; anchors and aliases are looked up again.
				string[] w = (rules.TryGetValue(k, out string r) ? r : Rule(k)).Split(' ');
				Transform t = made[k].transform;
				string up = w.FirstOrDefault(x => x.StartsWith("^")), at = w.FirstOrDefault(x => x.StartsWith("@"));
				if (up != null)
				{
					// Moving an object under ^ resets its local rotation and scale. With no @, it
					// sits at the new parent's origin; an @ without ^ only sets the position under
					// the current parent.
					t.parent = made[up.Substring(1)].transform;
					t.localRotation = Quaternion.identity;
					t.localScale = Vector3.one;
				}
				if (up != null || at != null) t.localPosition = at == null ? Vector3.zero : Vec(at.Substring(1));
			}
			// Deactivation runs only after every object has been parented, and an inactive object
			// hides its children too: EndGameManager.m_oEndGame takes its texts with it.
			foreach (var k in made.Keys.ToArray())
				if ((rules.TryGetValue(k, out string r) ? r : Rule(k)).Split(' ').Contains("!")) made[k].SetActive(false);
		}
	}
}
