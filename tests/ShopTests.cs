// Closet, stadium upgrades, staff, coin shop, options, progress kept between runs.
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs against its own prefs file: the name gets a "shop-" prefix here and a "tests-"
/// prefix in Profile.Prefs, so no two tests, here or in other classes, open the same file.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Gives the same path that Menu passes to Profile.Menu, so the last test's second start
	/// reopens the file its first run wrote.
	/// </summary>
	static string Prefs(string name) => Profile.Prefs("shop-" + name);

	// A saved profile at the main menu, given coins the game's own way.
	static GameHost Menu(string name, int coins = 0)
	{
		GameHost h = Profile.Menu("shop-" + name);
		// The coins are added after the second start has reached the menu, so they go to the
		// running game and not to the prefs written between the two starts.
		Manager.Instance.AddCoins(coins);
		return h;
	}

	// A menu button, its panel's slide-in, then a button on the panel.
	static void Open(GameHost h, string button, string then = null)
	{
		h.Press(button);
		// The 1.5 seconds let the panel finish sliding in before the second button is pressed;
		// without then, the wait still happens.
		h.Wait(1.5f);
		if (then != null) h.Press(then);
	}


	/// <summary>
	/// A ball counts only while its object is active in the hierarchy; WaitFor polls this to know
	/// the throw is on.
	/// </summary>
	static bool BallInPlay => Engine.Objects.Any(g => g.activeInHierarchy && g.GetComponent<Ball>() != null);

	static int Coins => Manager.Instance.GetCurrentCoins();
	static ShopManager Shop => Manager.Instance.m_oShopManager;
	/// <summary>
	/// Gives the index of the team in DEFS_TEAMS.Teams, which is the number the prefs keys "2" and
	/// "9_&lt;index&gt;" hold, or -1 if no team has that name.
	/// </summary>
	static int Team(string name) => Array.FindIndex(DEFS_TEAMS.Teams, t => t.m_strName == name);
	static Color Shirt => Manager.Instance.PlayerHUD.m_oShirt.GetComponent<tk2dSprite>().color;

	[Fact]
	public void TheClosetSellsAShirtForItsShownPriceAndTheHeroWearsIt()
	{
		// 1300 coins: Cardiff's 1000 leaves 300, then the hair at 200 leaves 100.
		GameHost h = Menu("closet", 1300);
		Open(h, "MainMenuManager.ShowCloset");
		Assert.Equal("Cardiff", Shop.m_tm04Name01.text);
		Assert.Equal("1000", Shop.m_tmPrice04.text);
		h.Press("ShopManager.Button04");
		Assert.Equal(300, Coins);
		Assert.False(Shop.m_oPadlock04.activeSelf);
		Assert.True(Shop.m_oTic04.activeSelf);
		// After the buy, key "2" holds the worn team's index and the per-entry key "9_<index>"
		// holds 1 for the bought flag.
		Assert.Equal(Team("Cardiff"), PlayerPrefs.GetInt("2"));
		Assert.Equal(1, PlayerPrefs.GetInt("9_" + Team("Cardiff")));
		Assert.Equal((Color)DEFS_TEAMS.Teams[Team("Cardiff")].m_cColorBase, Shirt);

		h.Press("ShopManager.ActionHairButton");
		h.Wait(0.5f);
		// Next shows a second page whose first slot is priced 300; Back returns to the first page,
		// where slot 2 shows 200.
		h.Press("ShopManager.Next");
		Assert.Equal("300", Shop.m_tmPrice01.text);
		h.Press("ShopManager.Back");
		Assert.Equal("200", Shop.m_tmPrice02.text);
		h.Press("ShopManager.Button02");
		Assert.Equal(100, Coins);
		// Key "4" indexes the worn hair, which must be the one priced 200 that was just bought.
		Assert.Equal(200, DEFS_HAIRS.Hairs[PlayerPrefs.GetInt("4")].m_iPrice);
	}

	// Every filled slot of a tab charges the price it shows (nothing when owned); the empty slots of a last, partly
	// filled page do nothing; at the end each item of the tab is owned and the coins for all of them are spent.
	[Theory]
	[InlineData("ShopManager.ActionShirtButton")]
	[InlineData("ShopManager.ActionSkinButton")]
	[InlineData("ShopManager.ActionHairButton")]
	[InlineData("ShopManager.ActionHairFacialButton")]
	public void EachSlotChargesItsShownPriceAndEveryItemOfTheTabCanBeBought(string tab)
	{
		// Negative prices count as 0, so all is exactly what buying every item costs and the coins
		// end at 0.
		int all = tab.Contains("Shirt") ? DEFS_TEAMS.Teams.Sum(t => Math.Max(0, t.m_iPrice))
			: tab.Contains("Skin") ? DEFS_SKINS.Skins.Sum(t => Math.Max(0, t.m_iPrice))
			: tab.Contains("Facial") ? DEFS_FACIALHAIRS.FacialHairs.Sum(t => Math.Max(0, t.m_iPrice))
			: DEFS_HAIRS.Hairs.Sum(t => Math.Max(0, t.m_iPrice));
		GameHost h = Menu("tab", all);
		Open(h, "MainMenuManager.ShowCloset", tab);
		h.Wait(0.5f);
		string log = Profile.Log(() =>
		{
			// Goes page by page until the right arrow hides; each pass rebuilds the slot list from
			// the shop's current fields.
			for (bool more = true; more; )
			{
				var slots = new[] { (Shop.m_oContainer01, Shop.m_oPadlock01, Shop.m_tmPrice01), (Shop.m_oContainer02, Shop.m_oPadlock02, Shop.m_tmPrice02),
					(Shop.m_oContainer03, Shop.m_oPadlock03, Shop.m_tmPrice03), (Shop.m_oContainer04, Shop.m_oPadlock04, Shop.m_tmPrice04),
					(Shop.m_oContainer05, Shop.m_oPadlock05, Shop.m_tmPrice05), (Shop.m_oContainer06, Shop.m_oPadlock06, Shop.m_tmPrice06) };
				for (int i = 0; i < 6; i++)
				{
					var (item, padlock, price) = slots[i];
					// A price is expected only for a visible, locked slot; owned items and hidden
					// slots must cost 0. For example, with 500 coins and a locked slot showing
					// 200, the press must leave 300.
					int before = Coins, shown = item.activeSelf && padlock.activeSelf ? int.Parse(price.text) : 0;
					h.Press("ShopManager.Button0" + (i + 1));
					Assert.Equal(shown, before - Coins);
					// After a press, no visible slot may still be locked, whether it was bought
					// now or already owned.
					Assert.False(padlock.activeSelf && item.activeSelf);
				}
				// more takes the arrow's state in the condition itself, and Next is pressed only
				// while another page exists.
				if (more = Shop.m_oArrowRight.activeSelf) h.Press("ShopManager.Next");
			}
		});
		// Pressing the empty slots of the last page must not log any exception text.
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(0, Coins);
		bool[] owned = tab.Contains("Shirt") ? Manager.Instance.GetPurchasedTeams() : tab.Contains("Skin") ? Manager.Instance.GetPurchasedSkins()
			: tab.Contains("Facial") ? Manager.Instance.GetPurchasedFacialHairs() : Manager.Instance.GetPurchasedHairs();
		Assert.All(owned, Assert.True);
	}

	// A save from before an update added teams (its bought-shirt list ends before Cardiff): the closet shows the added
	// teams locked and sells one.
	[Fact]
	public void ASaveFromBeforeNewTeamsWereAddedSellsTheNewOnes()
	{
		// The saved action writes bool array "9" with Team("Cardiff") entries, one short of
		// Cardiff, between the two starts.
		GameHost h = Profile.Menu("shop-older-save", () => PlayerPrefsX.SetBoolArray("9", new bool[Team("Cardiff")]));
		Manager.Instance.AddCoins(1000);
		string log = Profile.Log(() =>
		{
			Open(h, "MainMenuManager.ShowCloset");
			Assert.True(Shop.m_oPadlock04.activeSelf);
			h.Press("ShopManager.Button04");
		});
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(0, Coins);
		// Key "9" is read as the array's length and must have grown to the full team count, with
		// Cardiff's entry set.
		Assert.Equal(DEFS_TEAMS.Teams.Length, PlayerPrefs.GetInt("9"));
		Assert.Equal(1, PlayerPrefs.GetInt("9_" + Team("Cardiff")));
	}

	[Fact]
	public void AnOwnedItemIsOnlyWornAndTooFewCoinsOpenTheCoinShop()
	{
		GameHost h = Menu("owned", 1500);
		Open(h, "MainMenuManager.ShowCloset");
		// Cardiff costs 1000, so the 500 left after it cannot pay for the next press.
		h.Press("ShopManager.Button04");
		h.Press("ShopManager.Button05");   // Fulham, 1000: 500 left
		Assert.Equal(500, Coins);
		Assert.False(Manager.Instance.GetPurchasedTeams()[Team("Fulham")]);
		Assert.Equal(Team("Cardiff"), Manager.Instance.GetSelectTeam());
		// The refused buy opens the coin shop and leaves the worn team as it was.
		Assert.True(Manager.Instance.ShopCoinsManager.IsShopCoinShow());
		h.Wait(0.5f);
		h.Press("MainMenuManager.Back");
		h.Wait(0.5f);
		Assert.False(Manager.Instance.ShopCoinsManager.IsShopCoinShow());
		h.Press("ShopManager.Button01");   // Heerenveen, free
		Assert.Equal(Team("Heerenveen"), PlayerPrefs.GetInt("2"));
		// Pressing the owned Cardiff again charges nothing and only puts it back on, moving the
		// tick from slot 1 to slot 4.
		h.Press("ShopManager.Button04");
		Assert.Equal(500, Coins);
		Assert.Equal(Team("Cardiff"), PlayerPrefs.GetInt("2"));
		Assert.Equal((Color)DEFS_TEAMS.Teams[Team("Cardiff")].m_cColorBase, Shirt);
		Assert.True(Shop.m_oTic04.activeSelf);
		Assert.False(Shop.m_oTic01.activeSelf);
	}

	[Fact]
	public void AnUpgradeLevelsUpForItsPriceAndRaisesTheScore()
	{
		GameHost h = Menu("upgrade", 1000);
		Open(h, "MainMenuManager.ShowUpdates", "ShopUpdatesManager.Updates");
		Assert.Equal("187", Manager.Instance.m_oUpdatesScorePost.m_oTextCoin.text);   // 250 x 0.75: the first level is not free
		h.Press("Manager.UpdateScorePost");
		Assert.Equal("375", Manager.Instance.m_oUpdatesScorePost.m_oTextCoin.text);
		h.Press("Manager.UpdateScorePost");
		// 1000 − 187 − 375 leaves 438.
		Assert.Equal(438, Coins);
		Assert.Equal(2, Manager.Instance.ScorePostManager.Level);
		// Key "60" stores the score post's level.
		Assert.Equal(2, PlayerPrefs.GetInt("60"));
		// At level 2 the squares at index 1 and below are checked, and the square at index 2
		// offers the next level.
		Assert.Equal("UpgradeSquareCheck", Manager.Instance.m_oUpdatesScorePost.m_oAllsSuares[1].spriteName);
		Assert.Equal("UpgradeSquarePlus", Manager.Instance.m_oUpdatesScorePost.m_oAllsSuares[2].spriteName);
		h.Press("MainMenuManager.Back");
		h.Press("MainMenuManager.Back");
		h.Wait(1.5f);
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		h.Press("GameController.SkipPowerups");
		// Play starts only once a ball is in flight; SwipeAt reports whether it hit one.
		Profile.WaitFor(h, () => BallInPlay);
		h.Wait(0.5f);
		Assert.True(h.SwipeAt("Ball"));
		Assert.Equal("280", Manager.Instance.ScoreText.text);   // 200 x (1 + level 2 / 5)
	}

	[Fact]
	public void AnUpgradeStopsAtItsTopLevelAndIsRefusedWhenShort()
	{
		// 2998 is the five levels' 2811 plus 187; the sixth press finds the top level, charges
		// nothing and must not open the coin shop.
		GameHost h = Menu("cap", 2998);
		Open(h, "MainMenuManager.ShowUpdates", "ShopUpdatesManager.Updates");
		for (int i = 0; i < 6; i++) h.Press("Manager.UpdateScorePost");   // 187 + 375 + 562 + 750 + 937, then the top
		Assert.Equal(187, Coins);
		Assert.Equal(5, Manager.Instance.ScorePostManager.Level);
		Assert.False(Manager.Instance.ShopCoinsManager.IsShopCoinShow());
		// The first fence level takes the last 187; the second is refused for lack of coins and
		// opens the coin shop.
		h.Press("Manager.UpdateFence");
		h.Press("Manager.UpdateFence");
		Assert.Equal(1, Manager.Instance.FenceManager.Level);
		Assert.True(Manager.Instance.ShopCoinsManager.IsShopCoinShow());
	}

	[Fact]
	public void StaffCountersAreRefilledForCoins()
	{
		// 2687 pays 2000 for shoes and security together, then 187 for chairs and 500 for the
		// band.
		GameHost h = Menu("staff", 2687);
		Open(h, "MainMenuManager.ShowUpdates", "ShopUpdatesManager.Staff");
		StaffManager staff = Manager.Instance.ShopUpdatesManager.m_oStaffManager;
		// The counter starts empty, at "0/6".
		Assert.Equal("0/6", staff.m_oUsesShoes.text);
		h.Press("StaffManager.BuyShoes");
		h.Press("StaffManager.BuySecurity");
		h.Press("StaffManager.BuyShoes");   // full: nothing charged
		Assert.Equal(687, Coins);
		Assert.Equal("6/6", staff.m_oUsesShoes.text);
		Assert.Equal("10/10", staff.m_oUsesSecurity.text);
		// Keys "49" and "47" hold the shoe and security counts.
		Assert.Equal(6, PlayerPrefs.GetInt("49"));
		Assert.Equal(10, PlayerPrefs.GetInt("47"));
		// Before the field upgrade, band and ground refills are refused with this message and cost
		// nothing.
		h.Press("StaffManager.BuyBand");
		h.Press("StaffManager.BuyDamageGroud");
		Assert.Equal("Available after improve field", staff.m_oStaffText.text);
		Assert.Equal(687, Coins);
		h.Press("MainMenuManager.Back");
		h.Press("ShopUpdatesManager.Updates");
		h.Press("Manager.UpdateChairs");   // level 1, 187, brings the band
		h.Press("MainMenuManager.Back");
		h.Press("ShopUpdatesManager.Staff");
		h.Press("StaffManager.BuyBand");
		Assert.Equal("5/5", staff.m_oUsesBand.text);
		Assert.Equal(0, Coins);
		// Key "48" holds the band count.
		Assert.Equal(5, PlayerPrefs.GetInt("48"));
	}

	[Fact]
	public void TheCoinShopGrantsAPackOnlyWhenThePurchaseGoesThrough()
	{
		GameHost h = Menu("coins");
		Open(h, "ShopCoinsManager.ShowShopCoin");
		Assert.Equal("Buy\n200,000 Coins", Manager.Instance.ShopCoinsManager.m_oBuyText02.text);
		// Without the flag, no pack is granted; only the last sku pressed is recorded.
		h.Press("ShopCoinsManager.Coins1");
		h.Press("ShopCoinsManager.Coins2");
		h.Press("ShopCoinsManager.Coins3");
		Assert.Equal("sfs_coins_03", GPaymnetManagerExample.LastSku);
		Assert.Equal(0, Coins);
		try
		{
			// The flag is static, so the finally resets it even if the press throws, keeping later
			// tests from completing purchases.
			GPaymnetManagerExample.TestPurchasesGoThrough = true;
			h.Press("ShopCoinsManager.Coins2");
		}
		finally { GPaymnetManagerExample.TestPurchasesGoThrough = false; }
		Assert.Equal(200000, Coins);
		// Key "8" holds the coins, and the counter shows them with a thousands separator.
		Assert.Equal(200000, PlayerPrefs.GetInt("8"));
		Assert.Equal("200,000", Manager.Instance.m_oCoinsCounterText.text);
	}

	[Fact]
	public void OptionsMuteTheSoundShowTheCreditsAndOpenTheLeaderboard()
	{
		GameHost h = Menu("options");
		OptionsManager options = Manager.Instance.OptionsManager;
		// Opens the options panel; the wait lets it appear before Sound is pressed.
		h.Press("OptionsManager.HitPanel");
		h.Wait(0.5f);
		h.Press("OptionsManager.Sound");
		Assert.True(MasterAudio.IsMuted);
		// Muting writes 0 to key "1", and unmuting writes 1.
		Assert.Equal(0, PlayerPrefs.GetInt("1"));
		Assert.Equal("OptionsSoundOFF", options.m_oSound.spriteName);
		h.Press("OptionsManager.Sound");
		Assert.False(MasterAudio.IsMuted);
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		// Cleared first so the list holds only the call made by this press.
		GooglePlayManager.Calls.Clear();
		h.Press("OptionsManager.UpdateShopOS");
		Assert.Equal(new[] { "showLeaderBoardById YOUR_LEADERBOARD_ID" }, GooglePlayManager.Calls);
		h.Press("OptionsManager.ShowCredits");
		h.Wait(0.5f);
		Assert.True(options.CreditsIsShow() && options.m_oCredits.activeSelf && options.m_oArrowRed.activeSelf);
		h.Press("MainMenuManager.Back");
		h.Wait(0.5f);
		// Back closes the credits and their arrow but leaves the options panel open.
		Assert.False(options.CreditsIsShow() || options.m_oCredits.activeSelf || options.m_oArrowRed.activeSelf);
		Assert.True(options.m_oOptions.activeSelf);
	}

	// The first run plays a game, buys in the closet from the end screen, mutes, refills and upgrades; the second
	// run of the same prefs file starts with all of it.
	[Fact]
	public void ASecondRunStartsWithTheProgressOfTheFirst()
	{
		GameHost h = Menu("progress", 3000);
		h.Press("MainMenuManager.StartGame");
		h.Wait(1);
		h.Press("GameController.SkipPowerups");
		Profile.WaitFor(h, () => BallInPlay);
		h.Wait(0.5f);
		h.SwipeAt("Ball");
		Profile.WaitFor(h, () => Manager.Instance.m_oEndGameManager.m_oEndGame.activeSelf);
		h.Wait(1.5f);
		// Measured after the game's end, so any coins it paid count too; the two 1000s are Cardiff
		// and the shoe refill.
		int coins = Coins - 1000 - 1000;
		Open(h, "EndGameManager.Closet", "ShopManager.Button04");
		h.Wait(0.5f);
		h.Press("MainMenuManager.Back");
		h.Wait(1.5f);
		h.Press("OptionsManager.HitPanel");
		h.Wait(0.5f);
		h.Press("OptionsManager.Sound");
		Open(h, "MainMenuManager.ShowUpdates", "ShopUpdatesManager.Staff");
		h.Press("StaffManager.BuyShoes");
		h.Press("MainMenuManager.Back");
		h.Press("ShopUpdatesManager.Updates");
		h.Press("Manager.UpdateChairs");
		h.Press("Manager.UpdateChairs");   // 187 + 375, the last thing before quitting
		// Read before quitting, to compare with what the second start loads.
		int record = Manager.Instance.m_oPlayerData.RecordScore, missions = DEFS_MISSIONS.m_iIndexCurrnetMissions;
		Assert.True(record > 0);
		h.Run("quit");

		// Unlike Profile.Menu, this start deletes nothing, so it loads the first run's prefs.
		GameHost.Start(new HostSettings { Prefs = Prefs("progress") });
		// 562 is the two chair levels, 187 + 375.
		Assert.Equal(coins - 562, Coins);
		Assert.Equal(Team("Cardiff"), Manager.Instance.GetSelectTeam());
		Assert.True(Manager.Instance.GetPurchasedTeams()[Team("Cardiff")]);
		Assert.Equal((Color)DEFS_TEAMS.Teams[Team("Cardiff")].m_cColorBase, Shirt);
		// Two chair levels give terrace level 2, and the next one is priced 562.
		Assert.Equal(2, Manager.Instance.TerracesManager.GetLevel());
		Assert.Equal("562", Manager.Instance.m_oUpdatesChairs.m_oTextCoin.text);
		// The one shoe refill bought before quitting must still give 6 uses.
		Assert.Equal(6, Manager.Instance.Player.CurrentUses);
		// One game was played before quitting.
		Assert.Equal(1, DEFS_MISSIONS.TIMES_PLAY);
		Assert.Equal(missions, DEFS_MISSIONS.m_iIndexCurrnetMissions);
		Assert.Equal(1, Manager.Instance.m_oPlayerData.RecordHits);
		Assert.Equal(record, Manager.Instance.m_oPlayerData.RecordScore);
		Assert.True(MasterAudio.IsMuted);
	}
}
