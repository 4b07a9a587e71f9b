/*
 * Helpers that both scene builders call. Each one creates GameObjects by name, adds components and
 * returns the piece the caller wires next. The UI helpers build on one another: Add goes through
 * Obj, Txt and Img go through Add, Bar builds on Img, and Btn builds on Bare. Persistent and Stats
 * share one order rule: the progress object must exist before CurrentStats is added, and
 * Persistent does nothing once it does. ShopTable builds the item table through Lvl, Weapon,
 * Amount and Group, filling each Item in nested calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// What both scenes are made of: named objects, UI pieces, the persistent objects, the camera and
/// the shop's item table. Wiring only.
/// </summary>
public static class SceneParts {

	/// <summary>
	/// A null parent leaves the new object at the root of the scene.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null){
		GameObject go = new GameObject(name);
		if(parent != null){
			go.transform.SetParent(parent.transform);
		}
		return go;
	}

	/// <summary>
	/// Parents keep the world position, so the child is placed after parenting.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, Vector3 position){
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Each call makes a new object holding just T and returns the component, so callers reach the
	/// object through gameObject.
	/// </summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Returns the same object, so a call can sit inside an assignment or a chain.
	/// </summary>
	public static GameObject Inactive(GameObject go){
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A null sprite leaves the image without one. Otherwise each call makes a new Sprite by name.
	/// </summary>
	public static Image Img(string name, GameObject parent, string sprite = null){
		Image img = Add<Image>(name, parent);
		if(sprite != null){
			img.sprite = new Sprite(sprite);
		}
		return img;
	}

	/// <summary>
	/// The bar's sprite is named after the bar itself. The default fill of 1 means full, and
	/// callers pass 0 for bars that start empty.
	/// </summary>
	public static Image Bar(string name, GameObject parent, float fill = 1){
		Image img = Img(name, parent, name);
		img.type = Image.Type.Filled;
		img.fillAmount = fill;
		return img;
	}

	public static Text Txt(string name, GameObject parent, string text){
		Text txt = Add<Text>(name, parent);
		txt.text = text;
		return txt;
	}

	/// <summary>
	/// A button with its Image and a "Label" text child; the host clicks it by name.
	/// </summary>
	public static Button Btn(string name, GameObject parent, string label, UnityAction onClick){
		// The label is a child called "Label", so a button made by Btn has exactly one child.
		Button btn = Bare(name, parent, onClick);
		Txt("Label", btn.gameObject, label);
		return btn;
	}

	/// <summary>
	/// A button with its Image and no children (shop buttons bring their own two).
	/// </summary>
	public static Button Bare(string name, GameObject parent, UnityAction onClick){
		GameObject go = Obj(name, parent);
		// The sprite is named after the button, for example "Play".
		go.AddComponent<Image>().sprite = new Sprite(name);
		Button btn = go.AddComponent<Button>();
		// A null handler adds no listener and leaves the button inert.
		if(onClick != null){
			btn.onClick.AddListener(onClick);
		}
		return btn;
	}

	public static Renderer Rend(GameObject go, string material){
		Renderer rend = go.AddComponent<Renderer>();
		// Each call makes a new Material, so no two renderers share one instance.
		rend.sharedMaterial = new Material(material);
		return rend;
	}

	/// <summary>
	/// The particle is a prefab, not a scene object. The pools receive it with its SelfDeactivate
	/// countdown already set.
	/// </summary>
	public static GameObject Particle(string name, float countdown){
		GameObject p = Host.Prefab(name);
		p.AddComponent<ParticleSystem>();
		p.AddComponent<SelfDeactivate>().CountDown = countdown;
		return p;
	}

	public static Camera MainCamera(){
		// A root object at world position (0, 2, -10), tagged MainCamera.
		GameObject go = Obj("Main Camera", null, new Vector3(0, 2, -10));
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	public static Canvas UICanvas(Camera camera){
		// Each call makes a new root object named Canvas.
		Canvas canvas = Add<Canvas>("Canvas");
		canvas.worldCamera = camera;
		return canvas;
	}

	public static SceneFadeInOut Fade(GameObject canvas){
		GameObject go = Obj("Fade", canvas);
		// The fade image gets no sprite.
		go.AddComponent<Image>();
		return go.AddComponent<SceneFadeInOut>();
	}

	/// <summary>
	/// GenericWindow stays active; its window opens inactive.
	/// </summary>
	public static GenericWindow Window(GameObject canvas){
		GenericWindow gw = Add<GenericWindow>("GenericWindow", canvas);
		// The text, image and OK button are children of the inactive window, so they stay hidden
		// along with it. The OK button calls gw.closeWindow.
		gw.window = Inactive(Obj("Window", gw.gameObject));
		gw.text = Txt("WindowText", gw.window, "");
		gw.image = Img("WindowImage", gw.window);
		Btn("CloseWindow", gw.window, "OK", gw.closeWindow);
		return gw;
	}

	public static void Stats(){
		// CurrentStats is added before ShopItems. Each call gives ShopItems a freshly built table.
		Add<CurrentStats>("CurrentStats");
		Add<ShopItems>("ShopItems").Items = ShopTable();
	}

	/// <summary>
	/// Objects kept across scenes, built once: ProgressController comes first so CurrentStats can
	/// read it when it wakes.
	/// </summary>
	public static void Persistent(){
		// Once ProgressController.instance is set, the rest is skipped, so a second scene load
		// builds no duplicates.
		if(ProgressController.instance != null){
			return;
		}
		Add<ProgressController>("ProgressController");
		Add<AdsManager>("AdsManager");

		ProceduralLevelCreation plc = Add<ProceduralLevelCreation>("ProceduralLevelCreation");
		// Three street segments and one crossing, each paired with 10. minDistance is 30 and
		// direction is +Z.
		plc.possibleLevels = new ProceduralLevelCreation.proceduralObjects[]{
			new ProceduralLevelCreation.proceduralObjects(Segment("Street A"), 10),
			new ProceduralLevelCreation.proceduralObjects(Segment("Street B"), 10),
			new ProceduralLevelCreation.proceduralObjects(Segment("Street C"), 10)
		};
		plc.divisions = new ProceduralLevelCreation.proceduralObjects[]{
			new ProceduralLevelCreation.proceduralObjects(Segment("Crossing"), 10)
		};
		plc.minDistance = 30;
		plc.direction = new Vector3(0, 0, 1);

		// This laser pool is built with the persistent objects, unlike the shot and explosion
		// pools that the Game scene builds.
		shotsLaserParticlePool laser = Add<shotsLaserParticlePool>("shotsLaserParticlePool");
		laser.shotsParticles = Particle("LaserParticle", 0.5f);
		laser.poolSize = 20;

		// The Music object carries only DontDestroy.
		Add<DontDestroy>("Music");
	}

	/// <summary>
	/// A level segment prefab: Waypoints on the root and three numbered points around it.
	/// </summary>
	static GameObject Segment(string name){
		GameObject seg = Host.Prefab(name);
		seg.AddComponent<Waypoints>();
		// Three waypoints with indices 0, 1 and 2, each placed by world position after parenting.
		Obj("Waypoint0", seg, new Vector3(-3, 0.5f, -2)).AddComponent<WaypointScript>().index = 0;
		Obj("Waypoint1", seg, new Vector3(0, 0.5f, 3)).AddComponent<WaypointScript>().index = 1;
		Obj("Waypoint2", seg, new Vector3(3, 0.5f, 0)).AddComponent<WaypointScript>().index = 2;
		return seg;
	}

	static Item Lvl(int level, string sprite, string description, int coinPrice = 0, int realPrice = 0){
		Item it = new Item();
		it.level = level;
		// The level is appended to the sprite name, so Lvl(1, "pistol", ..., 100) gives level 1,
		// sprite "pistol1", coinPrice 100 and realPrice 0.
		it.itemImage = new Sprite(sprite + level);
		it.description = description;
		it.coinPrice = coinPrice;
		it.realPrice = realPrice;
		return it;
	}

	/// <summary>
	/// Fills the weapon fields on the same Item and returns it, so it can wrap a Lvl call.
	/// </summary>
	static Item Weapon(Item it, float damage, float fireRate, float duration, float cooldown){
		it.damage = damage;
		it.fireRate = fireRate;
		it.duration = duration;
		it.cooldown = cooldown;
		return it;
	}

	/// <summary>
	/// Sets amount on the same Item and returns it, for wrapping a Lvl call the same way.
	/// </summary>
	static Item Amount(Item it, int amount){
		it.amount = amount;
		return it;
	}

	/// <summary>
	/// params lets each group list any number of levels; a single-level group is an array of one.
	/// </summary>
	static ShopItems.DamageItem Group(string name, itemType type, params Item[] items){
		ShopItems.DamageItem d = new ShopItems.DamageItem();
		d.name = name;
		d.type = type;
		d.item = items;
		return d;
	}

	/// <summary>
	/// One Item per level; the last upgrade level is priced 0 so the shop shows it sold out. The
	/// consumables' level 0 coin price is also their price during a run.
	/// </summary>
	public static ShopItems.DamageItem[] ShopTable(){
		// Upgrade levels 1 and 2 cost 100 and 250 coins, and their damage rises from 1 to 1.5, 2
		// and 3. Ammo and extra slots pass their price as realPrice: ammo costs 10, 20 and 40 for
		// amounts 2, 3 and 5, and slots cost 50 to 250 for levels 2 to 6. The consumable groups
		// reuse the upgrade names but carry separate types.
		return new ShopItems.DamageItem[]{
			Group("Pistol", itemType.pistol,
				Weapon(Lvl(0, "pistol", "Pistol"), 1, 4, 0, 0),
				Weapon(Lvl(1, "pistol", "Pistol level 2: more damage", 100), 1.5f, 4, 0, 0),
				Weapon(Lvl(2, "pistol", "Pistol level 3: more damage", 250), 2, 4, 0, 0),
				Weapon(Lvl(3, "pistol", "Pistol: max level"), 3, 4, 0, 0)),
			Group("Shotgun", itemType.shotgun,
				Weapon(Lvl(0, "shotgun", "Shotgun"), 1, 1.5f, 10, 10),
				Weapon(Lvl(1, "shotgun", "Shotgun level 2: more damage", 100), 1.5f, 1.5f, 10, 10),
				Weapon(Lvl(2, "shotgun", "Shotgun level 3: more damage", 250), 2, 1.5f, 10, 10),
				Weapon(Lvl(3, "shotgun", "Shotgun: max level"), 3, 1.5f, 10, 10)),
			Group("Laser", itemType.laser,
				Weapon(Lvl(0, "laser", "Laser"), 1, 5, 10, 10),
				Weapon(Lvl(1, "laser", "Laser level 2: more damage", 100), 1.5f, 5, 10, 10),
				Weapon(Lvl(2, "laser", "Laser level 3: more damage", 250), 2, 5, 10, 10),
				Weapon(Lvl(3, "laser", "Laser: max level"), 3, 5, 10, 10)),
			Group("Bomb", itemType.bomb,
				Weapon(Lvl(0, "bomb", "Bomb: damages every enemy"), 100, 1, 0, 10)),
			Group("Shield", itemType.shield,
				Weapon(Lvl(0, "shield", "Shield"), 0, 1, 8, 10),
				Weapon(Lvl(1, "shield", "Shield level 2", 100), 0, 1, 8, 10),
				Weapon(Lvl(2, "shield", "Shield level 3", 250), 0, 1, 8, 10),
				Weapon(Lvl(3, "shield", "Shield: max level"), 0, 1, 8, 10)),
			Group("Slow Time", itemType.timer,
				Weapon(Lvl(0, "timer", "Slow time"), 0, 1, 8, 10),
				Weapon(Lvl(1, "timer", "Slow time level 2", 100), 0, 1, 8, 10),
				Weapon(Lvl(2, "timer", "Slow time level 3", 250), 0, 1, 8, 10),
				Weapon(Lvl(3, "timer", "Slow time: max level"), 0, 1, 8, 10)),
			Group("Heal", itemType.heal, Lvl(0, "heal", "Heal to full health", 30)),
			Group("Shotgun", itemType.shotgunConsume, Lvl(0, "shotgunConsume", "One more shotgun", 20)),
			Group("Laser", itemType.laserConsume, Lvl(0, "laserConsume", "One more laser", 25)),
			Group("Bomb", itemType.bombConsume, Lvl(0, "bombConsume", "One more bomb", 30)),
			Group("Shield", itemType.shieldConsume, Lvl(0, "shieldConsume", "One more shield", 35)),
			Group("Slow Time", itemType.timerConsume, Lvl(0, "timerConsume", "One more slow time", 40)),
			Group("Shotgun Ammo", itemType.shotgunAmmo,
				Amount(Lvl(0, "shotgunAmmo", "Carry 2 shotguns", 0, 10), 2),
				Amount(Lvl(1, "shotgunAmmo", "Carry 3 shotguns", 0, 20), 3),
				Amount(Lvl(2, "shotgunAmmo", "Carry 5 shotguns", 0, 40), 5)),
			Group("Laser Ammo", itemType.laserAmmo,
				Amount(Lvl(0, "laserAmmo", "Carry 2 lasers", 0, 10), 2),
				Amount(Lvl(1, "laserAmmo", "Carry 3 lasers", 0, 20), 3),
				Amount(Lvl(2, "laserAmmo", "Carry 5 lasers", 0, 40), 5)),
			Group("Bomb Ammo", itemType.bombAmmo,
				Amount(Lvl(0, "bombAmmo", "Carry 2 bombs", 0, 10), 2),
				Amount(Lvl(1, "bombAmmo", "Carry 3 bombs", 0, 20), 3),
				Amount(Lvl(2, "bombAmmo", "Carry 5 bombs", 0, 40), 5)),
			Group("Extra Slot", itemType.slotSpace,
				Lvl(2, "slotSpace", "A second power-up slot", 0, 50),
				Lvl(3, "slotSpace", "A third power-up slot", 0, 100),
				Lvl(4, "slotSpace", "A fourth power-up slot", 0, 150),
				Lvl(5, "slotSpace", "A fifth power-up slot", 0, 200),
				Lvl(6, "slotSpace", "A sixth power-up slot", 0, 250),
				Lvl(7, "slotSpace", "All slots open"))
		};
	}
}
