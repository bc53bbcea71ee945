// The game's scene, built in code as a scene file holds it: prefabs with their components and
// inspector values, and the objects placed in the scene, which wake once all are in place.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	static List<GameObject> placed = new List<GameObject>();

	public static void Load()
	{
		GameObject mainCamera = Place("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.transform.position = new Vector3(0, 2, -10);
		GameObject uiCamera = Place("UI Camera");
		uiCamera.tag = "UICamera";
		uiCamera.AddComponent<Camera>();

		GameObject shared = Place("SharedParticles");
		shared.AddComponent<SharedParticles>();
		Place("Sparks", shared.transform).AddComponent<ParticleEmitter>();
		GameObject smoke = Place("Smoke", shared.transform);
		smoke.tag = "Smoke";
		smoke.AddComponent<ParticleEmitter>();

		Place("Ground").AddComponent<Ground>();
		Place("Chopper Trigger").AddComponent<ChopperTrigger>();
		EmitOnce muzzle = Place("Muzzle Flash").AddComponent<EmitOnce>();
		muzzle.emitterTag = "Sparks";
		muzzle.emitOnUpdate = true;
		Place("Mode Select").AddComponent<GameModeSelector>();
		Object.Instantiate(UIManagerPrefab());
		Object.Instantiate(StorePrefab());

		foreach (GameObject go in placed)
			go.SetActive(true);
		placed.Clear();
	}

	public static GameObject UIManagerPrefab()
	{
		GameObject manager = Host.Prefab("UIManager");
		manager.AddComponent<UIMenuManager>().menus = new UIMenu[] { Popup("GenericPopup"), Popup("LoadingPopup") };
		return manager;
	}

	static UIMenu Popup(string name)
	{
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
		Item(store, "CoinMint", "Coin Mint", StoreItem.PurchaseType.NonConsumable, 1.99f).gameObject.AddComponent<CoinMintTrialDescriptionUpdater>();
		Item(store, "Grenades", "Grenades", StoreItem.PurchaseType.Consumable, 0.99f);
		return store;
	}

	static StoreItem Item(GameObject store, string name, string title, StoreItem.PurchaseType type, float price)
	{
		StoreItem item = Host.Prefab(name, store.transform).AddComponent<StoreItem>();
		item.displayTitle = title;
		item.purchaseType = type;
		item.price = price;
		return item;
	}

	static GameObject Place(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		placed.Add(go);
		return go;
	}
}
