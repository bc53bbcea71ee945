/*
 * Checks how PlayHavenManager reacts to pauses, menus, purchases, shown content and rewards. Load
 * builds the input, UI, store and PlayHaven objects and runs one frame. It then dismisses the
 * launch content with id 1 and clears the log, so each test starts from an empty Host.log. Calls
 * keeps only the PlayHavenManager lines in order, which is what most tests compare.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayHavenTests : EngineTest
{
	static GameObject Prefab()
	{
		return Scene.PlayHavenPrefab(Scene.UIManagerPrefab().GetComponent<UIMenuManager>().menus);
	}

	/// <summary>
	/// The input, UI, store and PlayHaven managers, after the first frame, with the launch content closed.
	/// </summary>
	static PlayHavenManager Load()
	{
		Activate(Add<InputManager>("Input"));
		GameObject ui = Scene.UIManagerPrefab();
		Object.Instantiate(ui);
		Object.Instantiate(Scene.StorePrefab());
		Object.Instantiate(Scene.PlayHavenPrefab(ui.GetComponent<UIMenuManager>().menus));
		Host.Frame();
		PlayHavenManager.Instance.DismissContent(1);
		Host.log.Clear();
		return PlayHavenManager.Instance;
	}

	static List<string> Calls()
	{
		return Host.log.FindAll(line => line.StartsWith("Log: PlayHavenManager."));
	}

	[Fact]
	public void SpawnerMakesOnePersistentManagerAndRemovesItself()
	{
		// Each spawner destroys itself, and the manager made by the first outlives the level load.
		// The second spawner adds no other manager, so OpenNotification is logged once.
		PlayHavenSpawner first = Add<PlayHavenSpawner>("Spawner");
		first.playHavenManager = Prefab();
		Activate(first);
		Host.Frame();
		Host.LoadLevel(1);
		PlayHavenSpawner second = Add<PlayHavenSpawner>("Spawner");
		second.playHavenManager = Prefab();
		Activate(second);
		Host.Frame();

		Assert.False(first);
		Assert.False(second);
		Assert.Equal("PlayHavenManager(Clone)", PlayHavenManager.Instance.name);
		Assert.Single(Host.log, "Log: PlayHavenManager.OpenNotification");
	}

	[Fact]
	public void OpenCallsAtStartAndOnResumeAfterARealPause()
	{
		// The first Pause(false) has no pause before it and adds nothing; only the real pause and
		// resume give the second notification and the game_resume request.
		Activate(Add<InputManager>("Input"));
		Object.Instantiate(Prefab());
		Host.Frame();
		Host.Pause(false);
		Host.Pause(true);
		Host.Pause(false);

		Assert.Equal(new[] { "Log: PlayHavenManager.OpenNotification", "Log: PlayHavenManager.ContentRequest game_launch",
			"Log: PlayHavenManager.OpenNotification", "Log: PlayHavenManager.ContentRequest game_resume" }, Calls());
	}

	[Fact]
	public void PlacementReachesOnlyItsTrigger()
	{
		PlayHavenHelper helper = Load().GetComponent<PlayHavenHelper>();

		helper.PlayHavenRequestContent(PlayHavenConstants.PlacementId.leveled_up);
		helper.MoreGamesEntered();
		helper.AbortMission();

		Assert.Equal(new[] { "Log: PlayHavenManager.ContentRequest leveled_up", "Log: PlayHavenManager.ContentRequest more_games_opened",
			"Log: PlayHavenManager.ContentRequest mission_aborted" }, Calls());
	}

	[Fact]
	public void StoreVisitsGiveEnterAndTheRightExit()
	{
		Load();
		UIMenuManager ui = UIMenuManager.GetInstance();
		UIMenu[] menus = ui.menus;

		// Pushing menus[2] over menus[4] logs store_enter, and replacing it with menus[3] logs
		// store_exit_no_purchase. Pushing and popping menus[0] logs nothing, and a second store
		// visit with a purchase ends in store_exit.
		ui.PushMenu(menus[4], UIMenuManager.StackOptions.Push);
		ui.PushMenu(menus[2], UIMenuManager.StackOptions.Push);
		ui.PushMenu(menus[3], UIMenuManager.StackOptions.Pop);
		ui.PushMenu(menus[0], UIMenuManager.StackOptions.Push);
		ui.PopMenu();
		ui.PopMenu();
		ui.PushMenu(menus[2], UIMenuManager.StackOptions.Push);
		IABAndroidManager.purchaseSucceeded("mmGrenades");
		ui.PopMenu();

		Assert.Equal(new[] { "Log: PlayHavenManager.ContentRequest store_enter", "Log: PlayHavenManager.ContentRequest store_exit_no_purchase",
			"Log: PlayHavenManager.ContentRequest store_enter", "Log: PlayHavenManager.ProductPurchaseTrackingRequest Grenades success",
			"Log: PlayHavenManager.ContentRequest store_exit" }, Calls());
	}

	[Fact]
	public void PurchaseTrackingReportsPurchasedAndCanceledOnly()
	{
		Load();
		// refunded is sent too but produces no line.
		foreach (GooglePurchase.GooglePurchaseState state in new[] { GooglePurchase.GooglePurchaseState.purchased, GooglePurchase.GooglePurchaseState.canceled, GooglePurchase.GooglePurchaseState.refunded })
			PlayHavenHelper.TrackPurchaseMade(new GooglePurchase { productId = "Grenades", purchaseState = state });

		Assert.Equal(new[] { "Log: PlayHavenManager.ProductPurchaseTrackingRequest Grenades success",
			"Log: PlayHavenManager.ProductPurchaseTrackingRequest Grenades cancellation" }, Calls());
	}

	[Fact]
	public void ContentPausesTheGameAndItsDismissalResumesOnlyThatPause()
	{
		PlayHavenManager manager = Load();
		// Dismissing the content restores time scale and audio; dismissing it again after another
		// pause began leaves that pause in place.
		int content = manager.ContentRequest("leveled_up");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		manager.DismissContent(content);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);

		PauseGameControl.PauseStatic(true, true);
		manager.DismissContent(content);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void InputIsBlockedWhileAnyContentShows()
	{
		PlayHavenManager manager = Load();
		int content = manager.ContentRequest("leveled_up");
		// Once content reports it is displayed, the next tap is marked processed, while a tap two
		// frames later is left unprocessed.
		manager.gameObject.SendMessage("OnDidDisplayContent", content);
		Host.Tap(Vector3.zero);
		Host.Frame();
		Assert.True(InputManager.inputData[0].processed);

		Host.Frame();
		Host.Tap(Vector3.zero);
		Host.Frame();
		Assert.False(InputManager.inputData[0].processed);
	}

	[Fact]
	public void RewardsGoToTheWalletOrTheStore()
	{
		PlayHavenManager manager = Load();
		StoreItem mint = Store.GetStoreItem("CoinMint");

		// coins land in the saved coin count and Grenades gains 3, but CoinMint ends owned once
		// despite two rewards of 3; Medal changes none of the checked values.
		foreach (string name in new[] { "coins", "Grenades", "CoinMint", "CoinMint", "Medal" })
			manager.gameObject.SendMessage("OnPlayHavenRewardGiven", new PlayHaven.Reward { name = name, quantity = 3 });

		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		Assert.Equal(3, Store.GetStoreItem("Grenades").owned);
		Assert.Equal(1, mint.owned);
		Assert.Equal(1, PlayerPrefs.GetInt("StoreItem.CoinMint"));
	}

	[Fact]
	public void NothingHappensOnOtherPlatforms()
	{
		// On Standalone, pause, store and reward events make no PlayHavenManager calls and pay no
		// coins.
		Platforms.platform = Platform.Standalone;
		Activate(Add<InputManager>("Input"));
		Object.Instantiate(Prefab());
		Host.Frame();
		Host.Pause(true);
		Host.Pause(false);
		PlayHavenHelper.StoreEnter();
		PlayHavenManager.Instance.gameObject.SendMessage("OnPlayHavenRewardGiven", new PlayHaven.Reward { name = "coins", quantity = 3 });

		Assert.Empty(Calls());
		Assert.Equal(0, Wallet.coins);
	}
}
