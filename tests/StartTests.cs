/*
 * Tests for start-up: the first UI spawner creates the missing singleton managers exactly once and
 * keeps an existing persistent-data object, BuildProcess spawns the store and UI manager and
 * clears their prefab references, and post-load messages reach registered objects only once a
 * non-spawn-scene spawner has run. Each test builds objects through the EngineTest helpers (Add,
 * Activate, Host.Frame) and checks singletons and the host log.
 */
using PriraRia.Analytics;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	/// <summary>
	/// Counts how many times the spawner delivers its post-load call to this object.
	/// </summary>
	class PostLoad : UISpawner.PostLoadMessage
	{
		public int calls;

		public void OnPostLoad() { calls++; }
	}

	static UISpawner Spawner(bool spawnScene = false)
	{
		UISpawner spawner = Scene.Spawner(Add<Transform>("UISpawner").gameObject);
		spawner.spawnScene = spawnScene;
		return spawner;
	}

	[Fact]
	public void FirstSpawnerSpawnsTheMissingManagersOnce()
	{
		// Runs the spawn as if in the editor.
		Application.isEditor = true;
		Recorder data = Add<Recorder>("Data");
		data.gameObject.AddComponent<PersistantDataSingleton>();
		Activate(data);
		// The UI camera can only be found once a camera carries the "UICamera" tag.
		Assert.Null(CachedUniqueTagObjectMap.GetObject("UICamera"));
		Activate(Add<Camera>("UI Camera")).tag = "UICamera";

		Activate(Spawner());
		Assert.True(AnalyticsManager.InstanceExists() && SaveGameManager.InstanceExists() && DynamicBin.InstanceExists() && SharedParticles.InstanceExists()
			&& SocialNetworkSingleton.InstanceExists() && AudioControllerSingleton.InstanceExists() && UIMenuManager.GetInstance() != null
			&& DayNightCycle.InstanceExists() && ObjectPoolManager.InstanceExists() && InGameAchievementManager.InstanceExists() && Store.InstanceExists());
		// The existing Data object is kept as the persistent-data singleton rather than replaced,
		// and its Recorder hears "persist" exactly once.
		Assert.Same(data.gameObject, PersistantDataSingleton.GetInstance().gameObject);
		Assert.Equal(new[] { "persist" }, data.heard);
		Assert.NotNull(CachedUniqueTagObjectMap.GetObject("UICamera"));

		// A later spawner does not recreate a manager that was destroyed, so only the first
		// spawner spawns.
		Object.Destroy(SaveGameManager.GetInstance().gameObject);
		Activate(Spawner());
		Assert.False(SaveGameManager.InstanceExists());
	}

	[Fact]
	public void BuildProcessSpawnsAndClearsThePrefabs()
	{
		UISpawner spawner = Spawner(true);

		spawner.BuildProcess();

		Assert.True(Store.InstanceExists() && UIMenuManager.GetInstance() != null);
		// After spawning, BuildProcess sets both prefab fields to null.
		Assert.Null(spawner.storeItems);
		Assert.Null(spawner.uiManager);
	}

	[Fact]
	public void PostLoadReachesRegisteredObjectsOutsideSpawnScenes()
	{
		PostLoad first = new PostLoad(), second = new PostLoad(), gone = new PostLoad(), inSpawnScene = new PostLoad(), late = new PostLoad();
		UISpawner.RegisterPostLoadMessageObject(first);
		UISpawner.RegisterPostLoadMessageObject2(second);
		UISpawner.RegisterPostLoadMessageObject(gone);
		UISpawner.UnregisterPostLoadMessageObject(gone);
		// A spawn-scene spawner delivers nothing, so first and inSpawnScene are still at zero
		// after its frame.
		Activate(Spawner(true));
		Host.Frame();
		UISpawner.RegisterPostLoadMessageObject(inSpawnScene);
		Assert.Equal(0, first.calls + inSpawnScene.calls);

		Activate(Spawner());
		Host.Frame();
		// Registering after the post-load has run still yields exactly one call, and unregistered
		// objects get none.
		UISpawner.RegisterPostLoadMessageObject2(late);

		Assert.Equal(new[] { 1, 1, 0, 1, 1 }, new[] { first.calls, second.calls, gone.calls, inSpawnScene.calls, late.calls });
	}

	[Fact]
	public void TheGameStartsWithoutErrors()
	{
		Program.Main();

		// A full start through Program.Main logs no line beginning with "Error" and leaves time
		// running at scale 1.
		Assert.DoesNotContain(Host.log, line => line.StartsWith("Error"));
		Assert.Contains("Log: Fyber.Start", Host.log);
		Assert.Contains("Log: PlayHavenManager.ContentRequest game_launch", Host.log);
		Assert.True(RJFacebookManager.InstanceExists() && PersistantDataSingleton.GetInstance() != null && Store.InstanceExists());
		Assert.Equal(1, Time.timeScale);
	}
}
