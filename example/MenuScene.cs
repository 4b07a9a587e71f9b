/*
 * Builds the Menu scene. It creates the persistent objects on the first load, then the camera, the
 * stats, and a street of decorations. A canvas then holds the title, the mascot, the Play button,
 * the available items, the shop, a window, the exit panel, the loading screen and the fade.
 * ShopObjects does most of the wiring: it fills Shop, ShopUI, ShopReal and BillingSystem with
 * panels, item buttons and packs, with CoinItem, Slot and Pack making the pieces. Click handlers
 * are lambdas, so anything they read is looked up when clicked, not while building.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The Menu scene as its scene file would hold it: camera, loading screen, shop, packs, ads,
/// play button and decorations. The persistent objects are built on the first load only.
/// </summary>
public static class MenuScene {

	public static void Build(){
		// Persistent returns at once when ProgressController.instance is already set. Stats must
		// come after it because CurrentStats copies its values from that controller in Awake.
		Persistent();
		Camera cam = MainCamera();
		Stats();
		Decorations();

		GameObject canvas = UICanvas(cam).gameObject;
		// The title pulses between 0.95 and 1.05 of its size with a timeBeat of 0.5.
		Text title = Txt("Title", canvas, "Tap to shoot");
		ContinuousScaleBeat beat = title.gameObject.AddComponent<ContinuousScaleBeat>();
		beat.minScale = 0.95f;
		beat.maxScale = 1.05f;
		beat.timeBeat = 0.5f;
		// The image starts with "mascot0", which is also the first of the three sprites it
		// switches between every 2.
		RandomizeUIImage mascot = Img("Mascot", canvas, "mascot0").gameObject.AddComponent<RandomizeUIImage>();
		mascot.changeTime = 2;
		mascot.images = new Sprite[]{ new Sprite("mascot0"), new Sprite("mascot1"), new Sprite("mascot2") };

		// SceneFadeInOut.fadeInOut is read only when Play is clicked, so it doesn't matter that
		// Fade is built at the end of this method.
		Btn("Play", canvas, "Play", () => SceneFadeInOut.fadeInOut.EndScene("Game"));

		GameObject items = Obj("AvailableItems", canvas);
		// Five types are listed here; heal, which the Game scene's slots include, has no entry.
		Available(items, itemType.shotgun);
		Available(items, itemType.laser);
		Available(items, itemType.bomb);
		Available(items, itemType.shield);
		Available(items, itemType.timer);

		ShopObjects(canvas);
		Window(canvas);

		// The exit panel starts inactive, and AndroidShortcut is given it as the object to show.
		GameObject exit = Inactive(Obj("ExitPanel", canvas));
		Txt("ExitText", exit, "Exit the game?");
		Add<AndroidShortcut>("AndroidShortcut", canvas).showObject = exit;

		// The loading screen starts active, and its bar starts empty with a fill of 0.
		LoadingController loading = Add<LoadingController>("LoadingController", canvas);
		loading.loadingScreen = Obj("LoadingScreen", canvas);
		loading.loadingBar = Bar("LoadingBar", loading.loadingScreen, 0);

		Fade(canvas);
	}

	static void Available(GameObject parent, itemType type){
		// Object names come from the enum's name, for example "Available shotgun" with a text
		// called "shotgunPrice". The item image has no sprite, and the coin and locked images
		// start inactive.
		AvailableItem ai = Add<AvailableItem>("Available " + type, parent);
		ai.type = type;
		ai.img = Img("img", ai.gameObject);
		ai.amount = Txt(type + "Price", ai.gameObject, "");
		ai.coin = Inactive(Img("coin", ai.gameObject, "coin").gameObject);
		ai.locked = Inactive(Img("locked", ai.gameObject, "locked").gameObject);
	}

	/// <summary>
	/// Shop and ShopUI on the active "Shop" object, ShopReal and BillingSystem on "ShopReal", the
	/// ad popup; the panels they open are inactive children.
	/// </summary>
	static void ShopObjects(GameObject canvas){
		// Shop and ShopUI share one object, so the lambdas below can reach both.
		GameObject go = Obj("Shop", canvas);
		Shop shop = go.AddComponent<Shop>();
		ShopUI ui = go.AddComponent<ShopUI>();
		// ShopPanel is the inactive parent of every panel. Only MainShopPanel is active inside it,
		// so opening the shop shows the main panel first.
		shop.ShopPanel = Inactive(Obj("ShopPanel", go));
		shop.MainShopPanel = Obj("MainShopPanel", shop.ShopPanel);
		Txt("ShopTitle", shop.MainShopPanel, "Shop");
		shop.UpgradeShopPanel = Inactive(Obj("UpgradeShopPanel", shop.ShopPanel));
		shop.BosstersShopPanel = Inactive(Obj("BoostersShopPanel", shop.ShopPanel));
		shop.PacksShopPanel = Inactive(Obj("PacksShopPanel", shop.ShopPanel));
		// The panel is activated before prepareShop runs, all in one click.
		Btn("ShopButton", canvas, "Shop", () => { shop.ShopPanel.SetActive(true); ui.prepareShop(); });
		Btn("ShopHome", shop.ShopPanel, "Shop", shop.EnterMainShopPanel);
		// Btn registers shop.EnterUpdateShop, and AddListener then adds setFront as a second
		// listener on the same click. The boosters and packs tabs below work the same way.
		Btn("UpgradesTab", shop.ShopPanel, "Upgrades", shop.EnterUpdateShop).onClick.AddListener(() => ui.setFront(shop.UpgradeShopPanel));
		Btn("BoostersTab", shop.ShopPanel, "Boosters", shop.EnterBoostersShop).onClick.AddListener(() => ui.setFront(shop.BosstersShopPanel));
		Btn("PacksTab", shop.ShopPanel, "Packs", shop.EnterPacksShop).onClick.AddListener(() => ui.setFront(shop.PacksShopPanel));
		Btn("ShopBack", shop.ShopPanel, "Back", shop.BackButton);
		ui.txt_coins = Txt("Coins", shop.ShopPanel, "0");
		ui.txt_momPoints = Txt("MOMPoints", shop.ShopPanel, "0");

		ui.damageItems = new ShopUI.coinItem[5];
		ui.consumableItems = new ShopUI.coinItem[5];
		for(int i = 0; i < 5; i++){
			// n is a fresh copy for each pass. If the lambdas captured i instead, they would all
			// share one variable, and every button would call with 5 once the loop ends.
			int n = i;
			ui.damageItems[i] = CoinItem(Bare("Upgrade" + i, shop.UpgradeShopPanel, () => ui.buyItem(n)));
			ui.consumableItems[i] = CoinItem(Bare("Consumable" + i, shop.BosstersShopPanel, () => ui.buyConsumableItem(n)));
		}
		// Bare has already added the Button that Slot fetches with GetComponent.
		ui.extraSlot = Slot(Bare("ExtraSlot", shop.UpgradeShopPanel, ui.buyExtraSlot).gameObject);

		ui.ammoItems.ammoContainer = Obj("AmmoList", shop.BosstersShopPanel);
		Btn("AmmoPrev", shop.BosstersShopPanel, "<", ui.ammo_prev);
		Btn("AmmoNext", shop.BosstersShopPanel, ">", ui.ammo_next);
		// The prefab gets its Image and Button before Slot runs, because Slot fetches the Button
		// from it.
		GameObject slot = Host.Prefab("ShopItemSlot");
		slot.AddComponent<Image>();
		slot.AddComponent<Button>();
		ui.itemSlot = Slot(slot);
		ui.soldOut = Host.Prefab("SoldOut");
		ui.soldOut.AddComponent<Image>().sprite = new Sprite("soldOut");

		ui.confirmPopUp.confirmPanel = Inactive(Obj("ConfirmBuyPanel", shop.ShopPanel));
		ui.confirmPopUp.description = Txt("ConfirmDescription", ui.confirmPopUp.confirmPanel, "");
		ui.confirmPopUp.image = Img("ConfirmImage", ui.confirmPopUp.confirmPanel);
		Btn("ConfirmBuy", ui.confirmPopUp.confirmPanel, "Buy", ui.confirmBuy);
		Btn("CancelBuy", ui.confirmPopUp.confirmPanel, "Cancel", ui.cancelBuy);

		GameObject realGo = Obj("ShopReal", canvas);
		ShopReal real = realGo.AddComponent<ShopReal>();
		BillingSystem billing = realGo.AddComponent<BillingSystem>();
		// The loop at the end reads packs[0] to packs[2], so this array must hold at least three
		// packs.
		billing.packs = new BillingSystem.Pack[]{
			Pack("handful_of_mom_points", "Handful of MOM Points", "100 MOM Points to spend in the shop", "MOM Points", 100),
			Pack("bag_of_coins", "Bag of Coins", "5000 coins to spend in the shop", "Coins", 5000),
			Pack("big_mom_pack", "Big MOM Pack", "500 MOM Points to spend in the shop", "MOM Points", 500)
		};
		billing.failedPurchase = new Sprite("failedPurchase");
		// ShopReal and BillingSystem get the same failure sprite.
		real.failedPurchase = billing.failedPurchase;
		real.ConfirmPanel = Inactive(Obj("ConfirmPackPanel", realGo));
		real.confirmImage = Img("PackImage", real.ConfirmPanel);
		real.description = Txt("PackDescription", real.ConfirmPanel, "");
		Btn("ConfirmPack", real.ConfirmPanel, "Buy", real.confirmBuyItem);
		Btn("CancelPack", real.ConfirmPanel, "Cancel", real.cancelItem);
		for(int i = 0; i < 3; i++){
			int n = i;
			Sprite img = new Sprite("pack" + i);
			// Each button's label is its pack's name. A click calls buyItem with the captured
			// index and then sets the confirm image, for example "pack1" for n = 1.
			Btn("Pack" + i, shop.PacksShopPanel, billing.packs[i].name, () => { real.buyItem(n); real.setConfirmImg(img); });
		}
		// The free coins button marks the purchase as ad-supported before it opens ConfirmPanel.
		Button free = Btn("FreeCoins", shop.PacksShopPanel, "Free coins", () => { real.setAdSupported(); real.ConfirmPanel.SetActive(true); });

		GameObject popup = Obj("AdPopup", canvas);
		popup.AddComponent<Animator>();
		popup.AddComponent<AdPopup>();
		// adsButtons holds the free coins button from the packs panel and the WatchAd button on
		// the popup, in that order.
		real.adsButtons = new Button[]{ free, Btn("WatchAd", popup, "Watch an ad: 1000 coins", real.RunAd) };
	}

	/// <summary>
	/// An upgrade or consumable button: exactly two children, its image and its price.
	/// </summary>
	static ShopUI.coinItem CoinItem(Button btn){
		// The button comes from Bare, which adds no label, so image and price are its only two
		// children.
		ShopUI.coinItem item = new ShopUI.coinItem();
		item.itemButton = btn;
		item.itemImage = Img("image", btn.gameObject);
		item.itemPrice = Txt("price", btn.gameObject, "0");
		return item;
	}

	static ShopItemSlot Slot(GameObject go){
		ShopItemSlot slot = go.AddComponent<ShopItemSlot>();
		// GetComponent returns null unless the caller has already added a Button to go.
		slot.button = go.GetComponent<Button>();
		slot.image = Img("image", go);
		slot.price = Txt("price", go, "0");
		// Both currency images are added to every slot.
		slot.CoinsImg = Img("coins", go, "coins");
		slot.MomPointsImg = Img("momPoints", go, "momPoints");
		return slot;
	}

	static BillingSystem.Pack Pack(string id, string name, string description, string currency, int amount){
		BillingSystem.Pack p = new BillingSystem.Pack();
		p.id = id;
		p.name = name;
		p.description = description;
		p.currency = currency;
		p.amount = amount;
		return p;
	}

	/// <summary>
	/// The street behind the menu, each piece carrying one of the decoration scripts.
	/// </summary>
	static void Decorations(){
		// The root sits at the origin. Every piece is placed by world position after parenting.
		GameObject deco = Obj("Decorations");
		GameObject sky = Obj("Sky", deco, new Vector3(0, 6, 30));
		Rend(sky, "sky");
		sky.AddComponent<OffsetScroller>().scrollSpeedX = 0.02f;

		Obj("Fan", deco, new Vector3(-5, 4, 8)).AddComponent<ContinuousRotation>().zRPM = 20;

		GameObject clouds = Obj("Clouds", deco, new Vector3(0, 7, 20));
		// The cloud sits at (-8, 7, 20), and its movement runs from (-8, 0, 0) to (8, 0, 0) with a
		// time of 10 and a delay of 2.
		ContinuousRepeatedMovement cloud = Obj("Cloud", clouds, new Vector3(-8, 7, 20)).AddComponent<ContinuousRepeatedMovement>();
		cloud.initialPoint = new Vector3(-8, 0, 0);
		cloud.endPoint = new Vector3(8, 0, 0);
		cloud.timeToMove = 10;
		cloud.delayBetweenMoves = 2;

		Obj("Flag", deco, new Vector3(5, 4, 8)).AddComponent<WindController>().shiftTimeInterval = 3;

		GameObject house = Obj("House", deco, new Vector3(-6, 0, 12));
		RandomizeMaterial walls = house.AddComponent<RandomizeMaterial>();
		walls.randomMaterials = new Material[]{ new Material("brick"), new Material("plaster"), new Material("wood") };
		// Rend returns each renderer, so both walls go straight into toApply. Both start with
		// "brick" out of three possible materials.
		walls.toApply = new Renderer[]{ Rend(Obj("Front", house, new Vector3(-6, 0, 12)), "brick"), Rend(Obj("Side", house, new Vector3(-7, 0, 13)), "brick") };

		GameObject car = Obj("Car", deco, new Vector3(3, 0, 6));
		Rend(car, "car");
		// randomHUE is set on the car's RandomMaterialColor.
		car.AddComponent<RandomMaterialColor>().randomHUE = true;
	}
}
