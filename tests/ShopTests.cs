/*
 * Exercises the Menu scene's shop, ads, progress file, fade, analytics and exit panel by clicking
 * named UI objects through the test host. The tests check balances, CurrentStats fields and
 * displayed texts. Purchases are two clicks, the item button then ConfirmBuy, with currency seeded
 * and read through Unibiller. Restart resets the host and re-registers both scenes, so a test can
 * reload Menu from the progress file on disk and confirm that a purchase or flag persisted.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Fixture
{
	/// <summary>
	/// Tests read and edit this file directly to check saving and loading.
	/// </summary>
	string progressPath { get { return Path.Combine(dataPath, "progress.json"); } }

	/// <summary>
	/// Clears host state, reattaches the test output and re-registers the Menu and Game builders
	/// before loading Menu. Unibiller balances still carry over: the upgrade test buys for 250 from
	/// the 300 left before its restart.
	/// </summary>
	void Restart()
	{
		Host.Reset();
		Host.output = output;
		Host.RegisterScene("Menu", MenuScene.Build);
		Host.RegisterScene("Game", GameScene.Build);
		Load("Menu");
	}

	/// <summary>
	/// Fails the test if either the shop button or the tab could not be clicked.
	/// </summary>
	static void Open(string tab)
	{
		Assert.True(Host.Click("ShopButton"));
		Assert.True(Host.Click(tab));
	}

	/// <summary>
	/// The price label is the button's second child.
	/// </summary>
	static Text Price(string button)
	{
		return GameObject.Find(button).transform.GetChild(1).GetComponent<Text>();
	}

	/// <summary>
	/// Sold out means a direct child named SoldOut(Clone) is present; deeper children are not
	/// checked.
	/// </summary>
	static bool SoldOut(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; i++)
			if (go.transform.GetChild(i).name == "SoldOut(Clone)") return true;
		return false;
	}

	static decimal Bal(string currency) { return Unibiller.GetCurrencyBalance(currency); }

	static string Confirm() { return Find<Text>("ConfirmDescription").text; }

	/// <summary>
	/// Short-circuits: a refused item click returns false without ever clicking ConfirmBuy.
	/// </summary>
	static bool Buy(string button) { return Host.Click(button) && Host.Click("ConfirmBuy"); }

	[Fact]
	public void UpgradeIsChargedSavedAndSoldOutAtTheLastLevel()
	{
		// 400 coins: paying 100 for level 2 leaves 300, then paying 250 for level 3 leaves 50,
		// after which the pistol is at its last level.
		Unibiller.CreditBalance("Coins", 400);
		Load("Menu");
		Open("UpgradesTab");
		Assert.Equal("100", Price("Upgrade0").text);
		Assert.True(Host.Click("Upgrade0"));
		Assert.Equal("Pistol level 2: more damage", Confirm());
		Assert.Equal(0, CurrentStats.instance.pistolLvl);
		Assert.True(Host.Click("ConfirmBuy"));
		// After confirming, the panel is no longer found as an active object.
		Assert.Null(GameObject.Find("ConfirmBuyPanel"));
		Assert.Equal(1, CurrentStats.instance.pistolLvl);
		Assert.Equal(300m, Bal("Coins"));
		// The restart proves the level was saved, and the price shown is recomputed from the saved
		// level.
		Restart();
		Assert.Equal(1, CurrentStats.instance.pistolLvl);
		Open("UpgradesTab");
		Assert.Equal("250", Price("Upgrade0").text);
		Assert.True(Buy("Upgrade0"));
		Assert.Equal(2, CurrentStats.instance.pistolLvl);
		Assert.Equal(50m, Bal("Coins"));
		// At the last level the price reads 0, the marker is added and clicks are refused.
		// Upgrade1 is not interactable yet has no marker, so locked and sold out are distinct
		// states.
		Assert.Equal("0", Price("Upgrade0").text);
		Assert.True(SoldOut(GameObject.Find("Upgrade0")));
		Assert.False(Host.Click("Upgrade0"));
		Assert.False(Find<Button>("Upgrade1").interactable);
		Assert.False(SoldOut(GameObject.Find("Upgrade1")));
		Assert.Empty(Host.errors);
	}

	/// <summary>Slip 1: Upgrade3 shows and buys the shield, Upgrade4 the timer.</summary>
	[Fact]
	public void ShieldAndTimerUpgradesBuyWhatTheirSlotsShow()
	{
		// 200 coins cover both upgrades. The timerLevel check right after buying Upgrade3 confirms
		// that slot changes only the shield.
		Unibiller.CreditBalance("Coins", 200);
		Load("Menu");
		Open("UpgradesTab");
		Assert.Equal("shield1", GameObject.Find("Upgrade3").transform.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.True(Host.Click("Upgrade3"));
		Assert.Equal("Shield level 2", Confirm());
		Assert.True(Host.Click("ConfirmBuy"));
		Assert.Equal(1, CurrentStats.instance.shieldLevel);
		Assert.Equal(0, CurrentStats.instance.timerLevel);
		Assert.True(Buy("Upgrade4"));
		Assert.Equal(1, CurrentStats.instance.timerLevel);
		Assert.Equal(1, CurrentStats.instance.shieldLevel);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AmmoTypesSwitchAndAPackSetsTheMaximum()
	{
		// MOM Points pay for the ammo pack: 30 − 20 = 10 is checked below.
		Unibiller.CreditBalance("MOM Points", 30);
		Unibiller.CreditBalance("Coins", 20);
		Load("Menu");
		Open("BoostersTab");
		Transform list = GameObject.Find("AmmoList").transform;
		Func<int, ShopItemSlot> slot = i => list.GetChild(i).GetComponent<ShopItemSlot>();
		Assert.Equal("shotgunAmmo0", slot(0).image.sprite.name);
		// AmmoNext and AmmoPrev switch the ammo type and refill the list, which keeps three
		// entries; two AmmoPrev clicks from laser pass shotgun and wrap round to bomb.
		Assert.True(Host.Click("AmmoNext"));
		Assert.Equal(3, list.childCount);
		Assert.Equal("laserAmmo0", slot(0).image.sprite.name);
		Assert.True(Host.Click("AmmoPrev"));
		Assert.True(Host.Click("AmmoPrev"));
		Assert.Equal("bombAmmo1", slot(1).image.sprite.name);
		Assert.Equal("20", slot(1).price.text);
		Assert.False(slot(2).button.interactable);
		// A consumable's confirm is opened and cancelled first; the ammo buy after it must still
		// show its own description.
		Assert.True(Host.Click("Consumable0") && Host.Click("CancelBuy"));
		slot(1).button.onClick.Invoke();
		Assert.Equal("Carry 3 bombs", Confirm());
		Assert.True(Host.Click("ConfirmBuy"));
		// Bomb pack level 1 sets the bomb maximum to 3 and leaves the shotgun maximum at 1. The
		// entries up to the bought one get the marker and the next does not.
		Assert.Equal(3, CurrentStats.instance.maxBombQuantity);
		Assert.Equal(1, CurrentStats.instance.maxShotgunQuantity);
		Assert.Equal(10m, Bal("MOM Points"));
		Assert.Equal(3, list.childCount);
		Assert.True(SoldOut(slot(0).gameObject) && SoldOut(slot(1).gameObject));
		Assert.False(slot(1).button.interactable);
		Assert.False(SoldOut(slot(2).gameObject));
		Assert.Empty(Host.errors);
	}

	/// <summary>A consumable adds one to stock, is sold out at the maximum and comes back when stock drops.</summary>
	[Fact]
	public void ConsumableAddsOneAndIsSoldOutAtTheMaximum()
	{
		Unibiller.CreditBalance("Coins", 100);
		Load("Menu");
		Open("BoostersTab");
		GameObject item = GameObject.Find("Consumable0");
		Assert.Equal("20", Price("Consumable0").text);
		Assert.True(Host.Click("Consumable0"));
		Assert.Equal("One more shotgun", Confirm());
		Assert.True(Host.Click("ConfirmBuy"));
		// Stock 1 equals the default shotgun maximum of 1, which is why a single purchase sells it
		// out.
		Assert.Equal(1, CurrentStats.instance.currentShotgunQuantity);
		Assert.Equal(80m, Bal("Coins"));
		Assert.True(SoldOut(item));
		Assert.False(Host.Click("Consumable0"));
		// Dropping stock to 0 and clicking ShopButton again refreshes the item, so it becomes
		// buyable once stock is below the maximum.
		CurrentStats.instance.currentShotgunQuantity = 0;
		Assert.True(Host.Click("ShopButton"));
		Assert.False(SoldOut(item));
		Assert.True(item.GetComponent<Button>().interactable);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ExtraSlotRaisesSlotsUntilSoldOut()
	{
		Unibiller.CreditBalance("MOM Points", 750);
		Load("Menu");
		Open("UpgradesTab");
		// Prices follow 50 × (slots − 1): 50, 100, 150, 200 and 250 for slots 2 to 6, totalling
		// 750, which the seeded balance covers exactly.
		for (int slots = 2; slots <= 6; slots++)
		{
			Assert.Equal((50 * (slots - 1)).ToString(), Price("ExtraSlot").text);
			Assert.True(Buy("ExtraSlot"));
			Assert.Equal(slots, CurrentStats.instance.currentSlots);
		}
		Assert.Equal(0m, Bal("MOM Points"));
		Assert.True(SoldOut(GameObject.Find("ExtraSlot")));
		Assert.False(Host.Click("ExtraSlot"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TabsShowOnePanelAndBackHidesTheShop()
	{
		Load("Menu");
		Shop s = Shop.instance;
		GameObject[] panels = { s.MainShopPanel, s.UpgradeShopPanel, s.BosstersShopPanel, s.PacksShopPanel };
		string[] tabs = { "ShopButton", "UpgradesTab", "BoostersTab", "PacksTab", "ShopHome" };
		// Clicks ShopButton, the three tabs, then ShopHome; i % 4 maps ShopHome (i = 4) back to
		// the main panel, so exactly one panel is active after each click.
		for (int i = 0; i < tabs.Length; i++)
		{
			Assert.True(Host.Click(tabs[i]));
			Assert.Equal(Enumerable.Range(0, 4).Select(j => j == i % 4), panels.Select(p => p.activeSelf));
			// Each opened sub-panel must be ShopPanel's last child, which uGUI draws on top of its
			// siblings.
			if (i % 4 > 0) Assert.Same(panels[i].transform, s.ShopPanel.transform.GetChild(s.ShopPanel.transform.childCount - 1));
		}
		// Upgrade0 is not found because the upgrades panel is inactive again.
		Assert.Null(GameObject.Find("Upgrade0"));
		Assert.True(Host.Click("ShopBack"));
		Assert.False(s.ShopPanel.activeSelf);
		Assert.Equal(new[] { true, false, false, false }, panels.Select(p => p.activeSelf));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PackIsRefusedUnpaidAndCreditedWhenPaid()
	{
		Load("Menu");
		Open("PacksTab");
		Assert.True(Host.Click("Pack0"));
		Assert.Equal("100 MOM Points to spend in the shop", Find<Text>("PackDescription").text);
		// Without testPurchasesPaid the pack is refused, an error window shows and neither
		// currency is credited.
		Assert.True(Host.Click("ConfirmPack"));
		Assert.Null(GameObject.Find("ConfirmPackPanel"));
		Assert.Equal("The purchase could not be completed", Find<Text>("WindowText").text);
		Assert.Equal(0m, Bal("MOM Points"));
		Assert.Equal(0m, Bal("Coins"));
		Assert.True(Host.Click("CloseWindow"));
		// The flag is reset in finally so a failed click here cannot leak a paid state into later
		// tests.
		Unibiller.testPurchasesPaid = true;
		try
		{
			Assert.True(Host.Click("Pack1"));
			Assert.True(Host.Click("ConfirmPack"));
		}
		finally { Unibiller.testPurchasesPaid = false; }
		Assert.Equal("Bag of Coins", Find<Text>("WindowText").text);
		Assert.Equal("pack1", Find<Image>("WindowImage").sprite.name);
		// Pack1 credits 5000 coins and the menu's coin label updates at once.
		Assert.Equal(5000m, Bal("Coins"));
		Assert.Equal(0m, Bal("MOM Points"));
		Assert.Equal("5000", Find<Text>("Coins").text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FreeCoinsAdPaysOnceADay()
	{
		Load("Menu");
		Open("PacksTab");
		// One ad view pays 1000 coins, disables both ad buttons and clears dailyCoinsAd both in
		// memory and in the saved JSON.
		Assert.True(Host.Click("FreeCoins"));
		Assert.True(Host.Click("ConfirmPack"));
		Host.Wait(0.2f);
		Assert.Equal(1000m, Bal("Coins"));
		Assert.False(Find<Button>("FreeCoins").interactable);
		Assert.False(Find<Button>("WatchAd").interactable);
		Assert.False(ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd);
		Assert.Contains("\"dailyCoinsAd\":false", File.ReadAllText(progressPath));
		// A restart on the same day keeps the ad locked.
		Restart();
		Assert.False(Find<Button>("WatchAd").interactable);
		// lastCheck is moved back one day in the saved JSON to stand for the next day. On restart
		// dailyCoinsAd is set again and the button unlocks, while no coins are paid without a new
		// view.
		JsonNode save = JsonNode.Parse(File.ReadAllText(progressPath));
		save["gameProgress"]["lastCheck"] = DateTime.Now.AddDays(-1);
		File.WriteAllText(progressPath, save.ToJsonString());
		Restart();
		Assert.True(ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd);
		Assert.True(Find<Button>("WatchAd").interactable);
		Assert.Equal(1000m, Bal("Coins"));
		Assert.Empty(Host.errors);
	}

	/// <summary>Slip 12: ShowAd stops scaled time while the ad shows and puts it back after.</summary>
	[Fact]
	public void ShowAdStopsScaledTimeWhileTheAdShows()
	{
		Load("Menu");
		AdsManager.instance.ShowAd("rewardedVideoZone");
		// timeScale is 0 at once and still 0 one frame later, then back to 1 after 0.2 s, with
		// addCheckedOut counting the one completed show.
		Assert.Equal(0f, Time.timeScale);
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		Host.Wait(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, AdsManager.instance.addCheckedOut);
		Assert.Empty(Host.errors);
	}

	/// <summary>Slip 3: a failed ad shows the error window and pays nothing.</summary>
	[Fact]
	public void FailedAdShowsTheErrorWindow()
	{
		Load("Menu");
		Assert.True(Host.Click("WatchAd"));
		// Setting addCheckedOut to 3 after WatchAd is clicked is how this test drives the failure
		// path on the next frame.
		AdsManager.instance.addCheckedOut = 3;
		Host.Frame();
		Assert.True(GenericWindow.instance.window.activeSelf);
		Assert.Equal("An error has ocurred while showing the ad, try again later", Find<Text>("WindowText").text);
		Assert.Equal(0m, Bal("Coins"));
		Assert.True(Find<Button>("WatchAd").interactable);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ProgressIsSavedReadBackAndNewWhenMissing()
	{
		Load("Menu");
		GeneralProgress p = ProgressController.instance.currentGeneralProgress;
		p.gameProgress.highestKills = 42;
		p.itemProgress.laserLvl = 2;
		// save writes the given GeneralProgress to progress.json as JSON.
		ProgressController.instance.save(p);
		Assert.Contains("\"highestKills\":42", File.ReadAllText(progressPath));
		// After a restart the saved laser level appears in CurrentStats, so loading copies item
		// progress into the live stats.
		Restart();
		Assert.Equal(42, ProgressController.instance.currentGeneralProgress.gameProgress.highestKills);
		Assert.Equal(2, CurrentStats.instance.laserLvl);
		// With the file deleted, a restart starts from defaults: zero kills and laser level, one
		// shotgun and one slot.
		File.Delete(progressPath);
		Restart();
		Assert.Equal(0, ProgressController.instance.currentGeneralProgress.gameProgress.highestKills);
		Assert.Equal(0, CurrentStats.instance.laserLvl);
		Assert.Equal(1, CurrentStats.instance.maxShotgunQuantity);
		Assert.Equal(1, CurrentStats.instance.currentSlots);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FadeClearsThenPlayFadesOutToGame()
	{
		Load("Menu", 0);
		Image fade = Find<Image>("Fade");
		// The fade starts nearly opaque and is cleared and disabled by 2.5 s.
		Assert.True(fade.enabled && fade.color.a > 0.9f);
		Host.Wait(2.5f);
		Assert.False(fade.enabled);
		Assert.Equal(0f, fade.color.a);
		// After Play the fade is partway done at 2 s while Menu is still loaded, and Game is
		// loaded by 4.5 s.
		Assert.True(Host.Click("Play"));
		Host.Wait(2);
		Assert.True(fade.enabled);
		Assert.InRange(fade.color.a, 0.1f, 0.9f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Host.Wait(2.5f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnalyticsEventsCarryTheirNamesAndKeys()
	{
		// Calls every AnalyticsController helper once, with no scene loaded, and checks the
		// recorded events' names, key order and values.
		AnalyticsController.analyticsGameOver(3, 120, 2, 15f, itemType.bomb, itemType.heal, itemType.shield, 4, 1, 65.5f);
		AnalyticsController.analyticsMoneyPerGame(250, 65.5f);
		AnalyticsController.analyticsAdsContinue();
		AnalyticsController.analyticsStartGame();
		AnalyticsController.analyticsCheckLeaderboar();
		AnalyticsController.analyticsCheckAchievements();
		var ev = Analytics.events;
		Assert.Equal(new[] { "gameOver", "Money Per Game", "AdsContinue", "Start Game", "CheckLeaderboard", "CheckAchevements" }, ev.Select(e => e.Key));
		string[] keys = { "Wave", "Experience", "Level", "Kills", "Item 1", "Item 2", "Item 3", "Replay #", "Continue", "Time Played" };
		Assert.Equal(keys, ev[0].Value.Keys);
		// itemType.heal is reported as "-", and the int and float arguments keep their types in
		// the event.
		Assert.Equal(new object[] { 3, 120, 2, 15f, "bomb", "-", "shield", 4, 1, 65.5f }, keys.Select(k => ev[0].Value[k]));
		Assert.Equal(new[] { "Coins", "Time Played" }, ev[1].Value.Keys);
		Assert.Equal(new object[] { 250, 65.5f }, ev[1].Value.Values);
		// The last four events carry no parameters.
		Assert.All(ev.Skip(2), e => Assert.Empty(e.Value));
	}

	[Fact]
	public void EscapeShowsTheExitPanel()
	{
		Load("Menu");
		GameObject exit = Find<AndroidShortcut>("AndroidShortcut").showObject;
		// The panel stays hidden through 0.2 s of frames and opens only on Escape.
		Assert.False(exit.activeSelf);
		Host.Wait(0.2f);
		Assert.False(exit.activeSelf);
		Host.Key(KeyCode.Escape);
		Assert.True(exit.activeSelf);
		Assert.Equal("Exit the game?", Find<Text>("ExitText").text);
		Assert.Empty(Host.errors);
	}

	/// <summary>Slip 6: each AvailableItem shows its *Consume price, the shield's too, and none is greyed.</summary>
	[Fact]
	public void AvailableItemsShowTheConsumePrices()
	{
		Load("Menu");
		string[] types = { "shotgun", "laser", "bomb", "shield", "timer" };
		// Prices rise by 5 from shotgun to timer.
		Assert.Equal(new[] { "20", "25", "30", "35", "40" }, types.Select(t => Find<Text>(t + "Price").text));
		Assert.All(types, t => Assert.Equal(Color.white, GameObject.Find("Available " + t).transform.GetChild(0).GetComponent<Image>().color));
		Assert.Empty(Host.errors);
	}
}
