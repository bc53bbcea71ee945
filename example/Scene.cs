// The game's scene, built in code as a scene file holds it: prefabs with their components and
// inspector values, and the objects placed in the scene, which wake once all are in place.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Objects made by Place wait here, inactive, until Load switches them on; the list is static
	/// and shared by every call, and Load empties it at the end so a later Load activates only its
	/// own objects.
	/// </summary>
	static List<GameObject> placed = new List<GameObject>();

	/// <summary>
	/// Builds the scene in dependency order: the UISpawner first, because the UI manager it creates
	/// holds the menus that the PlayHaven spawner needs at the end, then the cameras and scene
	/// objects, and only then the activation of everything placed.
	/// </summary>
	public static void Load()
	{
		UISpawner spawner = Spawner(Place("UISpawner"));
		GameObject mainCamera = Place("Main Camera");
		// Camera.mainCamera finds the camera by this tag, and only while its object is active in
		// the hierarchy, so it gives null until the activation loop below has run.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		// With no parent, position and localPosition are the same value, so the camera starts at
		// world (0, 2, -10).
		mainCamera.transform.position = new Vector3(0, 2, -10);
		GameObject uiCamera = Place("UI Camera");
		uiCamera.tag = "UICamera";
		uiCamera.AddComponent<Camera>();

		Place("Ground").AddComponent<Ground>();
		Place("Chopper Trigger").AddComponent<ChopperTrigger>();
		EmitOnce muzzle = Place("Muzzle Flash").AddComponent<EmitOnce>();
		muzzle.emitterTag = "Sparks";
		muzzle.emitOnUpdate = true;
		Place("Mode Select").AddComponent<GameModeSelector>();
		Place("Input").AddComponent<InputManager>();
		Place("Fyber").AddComponent<FyberManager>();
		// The menus are the array UIManagerPrefab built inside Spawner on the first line of Load,
		// so this line must come after it; PlayHavenPrefab picks its store menus and ignored menus
		// out of that array by position.
		Place("PlayHaven Spawner").AddComponent<PlayHavenSpawner>().playHavenManager = PlayHavenPrefab(spawner.uiManager.GetComponent<UIMenuManager>().menus);

		// Activation comes last, so every component, field and parent link in the scene is set
		// before SetActive(true) hands any object to Host.Enable; objects are switched on in the
		// order they were placed.
		foreach (GameObject go in placed)
			go.SetActive(true);
		placed.Clear();
	}

	/// <summary>
	/// Adds a UISpawner with every manager prefab to an inactive object.
	/// </summary>
	public static UISpawner Spawner(GameObject go)
	{
		UISpawner spawner = go.AddComponent<UISpawner>();
		// Manager<T> names each prefab after the type's short name, so this one is called
		// "AnalyticsManager", without its namespace.
		spawner.analyticsManager = Manager<PriraRia.Analytics.AnalyticsManager>();
		spawner.saveGameManager = Manager<SaveGameManager>();
		spawner.dynamicBinPrefab = Manager<DynamicBin>();
		spawner.sharedParticles = Manager<SharedParticles>();
		// Both particle prefabs take the shared particles prefab's transform as their parent, so
		// sharedParticles has to be assigned on the line before.
		Host.Prefab("Sparks", spawner.sharedParticles.transform).AddComponent<ParticleEmitter>();
		GameObject smoke = Host.Prefab("Smoke", spawner.sharedParticles.transform);
		smoke.tag = "Smoke";
		smoke.AddComponent<ParticleEmitter>();
		spawner.uiManager = UIManagerPrefab();
		// The social network prefab reads menus 7 and 8 from the UI manager, so the UI manager
		// must be built first.
		spawner.socialNetworkManager = SocialNetworkPrefab(spawner.uiManager.GetComponent<UIMenuManager>().menus);
		spawner.socialNetworkManager.AddComponent<SocialNetworkSingleton>();
		spawner.persistantDataManager = PersistentDataPrefab();
		spawner.persistantDataManager.AddComponent<PersistantDataSingleton>();
		spawner.audioController = Manager<AudioControllerSingleton>();
		spawner.dayNightCycle = Manager<DayNightCycle>();
		spawner.preallocatedObjects = Manager<ObjectPoolManager>();
		spawner.achievements = Manager<InGameAchievementManager>();
		spawner.storeItems = StorePrefab();
		return spawner;
	}

	/// <summary>
	/// Manager&lt;DayNightCycle&gt;(), for example, gives a prefab called "DayNightCycle" that
	/// holds one DayNightCycle; the game object is returned rather than the component, because that
	/// is what the spawner's fields take, and the new() constraint is there because
	/// AddComponent&lt;T&gt; demands it.
	/// </summary>
	static GameObject Manager<T>() where T : Component, new()
	{
		GameObject manager = Host.Prefab(typeof(T).Name);
		manager.AddComponent<T>();
		return manager;
	}

	public static GameObject UIManagerPrefab()
	{
		GameObject manager = Host.Prefab("UIManager");
		// Other methods read this array by index: 0 GenericPopup, 1 LoadingPopup, 2 StoreMenu, 3
		// ArmoryMenu, 7 TweetMenu and 8 ScoreTweetMenu are taken by PlayHavenPrefab and
		// SocialNetworkPrefab, so inserting or reordering entries changes what those methods get.
		manager.AddComponent<UIMenuManager>().menus = new UIMenu[] { Popup("GenericPopup"), Popup("LoadingPopup"), Menu("StoreMenu"), Menu("ArmoryMenu"), Menu("MainMenu"), MissionEndMenu(), RouletteMenu(), Menu("TweetMenu"), Menu("ScoreTweetMenu") };
		return manager;
	}

	static UIMenu Menu(string name)
	{
		return Host.Prefab(name).AddComponent<UIMenu>();
	}

	static UIMenu MissionEndMenu()
	{
		UIMenu menu = Menu("MissionEndMenu");
		// The bonus component sits on the menu's own object and its button is a child; the
		// button's Renderer and TextMesh share that child, so descriptionText is on the same
		// object as element.
		MissionEndAdWatchCoinBonus bonus = menu.gameObject.AddComponent<MissionEndAdWatchCoinBonus>();
		bonus.element = Host.Prefab("Bonus Button", menu.transform).AddComponent<UIElement>();
		bonus.element.gameObject.AddComponent<Renderer>();
		bonus.descriptionText = bonus.element.gameObject.AddComponent<TextMesh>();
		return menu;
	}

	static UIMenu RouletteMenu()
	{
		UIMenu menu = Menu("RouletteMenu");
		menu.gameObject.AddComponent<RewardRoulette>();
		menu.gameObject.AddComponent<RewardRouletteAdWatchFreeSpinHelper>();
		return menu;
	}

	static UIMenu Popup(string name)
	{
		// The popup is returned as a UIMenu so that popups and plain menus can share one menus
		// array; its message and two button texts are separate child objects.
		GenericPopup popup = Host.Prefab(name).AddComponent<GenericPopup>();
		popup.messageText = Host.Prefab("Message", popup.transform).AddComponent<TextMesh>();
		popup.button1Text = Host.Prefab("Button1", popup.transform).AddComponent<TextMesh>();
		popup.button2Text = Host.Prefab("Button2", popup.transform).AddComponent<TextMesh>();
		return popup;
	}

	public static GameObject StorePrefab()
	{
		GameObject store = Host.Prefab("Store");
		store.AddComponent<Store>();
		// The object names "CoinMint" and "Grenades" double as product IDs, because Store.Start
		// requests vendor data by item name and GetStoreItem finds purchases by it; the title is
		// only for display.
		Item(store, "CoinMint", "Coin Mint", StoreItem.PurchaseType.NonConsumable, 1.99f).gameObject.AddComponent<CoinMintTrialDescriptionUpdater>();
		Item(store, "Grenades", "Grenades", StoreItem.PurchaseType.Consumable, 0.99f);
		return store;
	}

	static StoreItem Item(GameObject store, string name, string title, StoreItem.PurchaseType type, float price)
	{
		StoreItem item = Host.Prefab(name, store.transform).AddComponent<StoreItem>();
		item.displayTitle = title;
		item.purchaseType = type;
		// The price is what Store.VendorPurchaseComplete adds to RealWorldUserValue, for example
		// 1.99 for a Coin Mint purchase.
		item.price = price;
		return item;
	}

	/// <summary>
	/// The PlayHaven manager with the game's handlers, a placement trigger for each placement, and
	/// the store trigger, given the UI manager's menus.
	/// </summary>
	public static GameObject PlayHavenPrefab(UIMenu[] menus)
	{
		GameObject manager = Host.Prefab("PlayHavenManager");
		manager.AddComponent<PlayHavenManager>();
		manager.AddComponent<PlayHavenHelper>();
		manager.AddComponent<PlayHavenManualOpenCalls>();
		manager.AddComponent<PlayHavenGamePauser>();
		manager.AddComponent<PlayHavenInputBlocker>();
		manager.AddComponent<PlayHavenRewardHandler>();
		PlayHavenInStoreTrigger storeTrigger = manager.AddComponent<PlayHavenInStoreTrigger>();
		// With the order set in UIManagerPrefab, this picks StoreMenu and ArmoryMenu as the store
		// menus and the two popups as the menus to ignore on change.
		storeTrigger.storeMenus = new UIMenu[] { menus[2], menus[3] };
		storeTrigger.ignoreChangeMenus = new UIMenu[] { menus[0], menus[1] };
		// Makes one child per PlacementId value, named by the value's ToString, and each child
		// pairs a content requester for that placement with a trigger; a new enum value gets its
		// child here with no other change.
		foreach (PlayHavenConstants.PlacementId placement in System.Enum.GetValues(typeof(PlayHavenConstants.PlacementId)))
		{
			GameObject trigger = Host.Prefab(placement.ToString(), manager.transform);
			trigger.AddComponent<PlayHaven.PlayHavenContentRequester>().placement = placement;
			trigger.AddComponent<PlayHavenPlacementTrigger>();
		}
		return manager;
	}

	public static GameObject PersistentDataPrefab()
	{
		GameObject data = Host.Prefab("PersistentData");
		PersistantLevelDataManager levels = data.AddComponent<PersistantLevelDataManager>();
		levels.chapterNames = new[] { "the JUNGLE", "tropics" };
		levels.levelNames = new[] { "first blood", "river run", "the BRIDGE", "beach head", "palm DOWN", "last stand" };
		// Two chapter names at three levels each give 2 × 3 = 6, the number of level names listed.
		levels.levelsPerChapter = 3;
		return data;
	}

	/// <summary>
	/// The sharing texts, icons and buttons are its children; the tweet menus are the UI manager's.
	/// </summary>
	public static GameObject SocialNetworkPrefab(UIMenu[] menus)
	{
		GameObject social = Host.Prefab("SocialNetwork");
		social.AddComponent<RJFacebookManager>();
		social.AddComponent<RJTwitterManager>();
		SocialNetworkSharing sharing = social.AddComponent<SocialNetworkSharing>();
		Transform t = social.transform;
		// Indices 7 and 8 are TweetMenu and ScoreTweetMenu in the array from UIManagerPrefab.
		sharing.gameTweetMenu = menus[7];
		sharing.scoreTweetMenu = menus[8];
		sharing.gameTweetIntro = Text(t, "\"I'm playing");
		sharing.gameTweetGameTitle = Text(t, "this game");
		sharing.gameTweetPlatform = Text(t, string.Empty);
		sharing.gameTweetEnding = Text(t, "and it's a blast!\"");
		sharing.scoreTweetIntro = Text(t, "\"I scored");
		sharing.scoreTweetScore = Text(t, string.Empty);
		sharing.scoreTweetGame = Text(t, "in this game");
		sharing.scoreTweetMode = Text(t, string.Empty);
		sharing.scoreTweetMission = Text(t, string.Empty);
		sharing.messageParent = Host.Prefab("Message", t).transform;
		sharing.twitterCoinsText = new[] { Text(t, string.Empty) };
		sharing.facebookCoinsText = new[] { Text(t, string.Empty) };
		// The icon and toggle fields take Renderers, so each uses the Renderer that Text adds
		// beside its TextMesh; without that, .renderer would be null.
		sharing.twitterButtonIcon = new[] { Text(t, string.Empty).renderer };
		sharing.facebookButtonIcon = new[] { Text(t, string.Empty).renderer };
		sharing.twitterButton = new[] { Host.Prefab("Twitter Button", t).AddComponent<UIElement>() };
		sharing.facebookButton = new[] { Host.Prefab("Facebook Button", t).AddComponent<UIElement>() };
		sharing.twitterLoginToggle = new[] { Text(t, string.Empty).renderer };
		sharing.facebookLoginToggle = new[] { Text(t, string.Empty).renderer };
		// The materials are new and empty, told apart only by their names.
		sharing.twitterActive = new Material { name = "twitterActive" };
		sharing.twitterDisabled = new Material { name = "twitterDisabled" };
		sharing.facebookActive = new Material { name = "facebookActive" };
		sharing.facebookDisabled = new Material { name = "facebookDisabled" };
		return social;
	}

	static TextMesh Text(Transform parent, string text)
	{
		// Every call makes another child named "Text", so many children of one parent share that
		// name and are told apart only by the field that holds them.
		GameObject go = Host.Prefab("Text", parent);
		go.AddComponent<Renderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Place(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// New objects start active, so this one is switched off at once, and Load's final loop
		// switches it back on after the scene is complete.
		go.SetActive(false);
		// A null parent makes it a root object, and for a root object activeInHierarchy follows
		// its own active flag, so the later SetActive(true) brings it into the hierarchy.
		go.transform.parent = parent;
		placed.Add(go);
		return go;
	}
}
