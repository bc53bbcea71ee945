/*
 * Checks small gameplay components one at a time, each built with Add and started with Activate so
 * its fields can be set before it wakes. Messages go out through SendMessage, and Recorder objects
 * collect what they hear in their heard list. Host.log holds every Debug line, so each test
 * asserts on those lists or on the particle and static state a component leaves behind.
 */
using System;
using UnityEngine;
using Xunit;

public class BaseTests : EngineTest
{
	[Fact]
	public void GroundTellsTheTouchingHierarchyAndIgnoresObjectsWithoutHandler()
	{
		// The handler sits on Player, the parent of Foot, and hears enter and exit for both
		// trigger and collision messages. Rock has no handler above it, so nothing is heard and
		// nothing is logged.
		Ground ground = Activate(Add<Ground>("Ground"));
		Recorder player = Activate(Add<Recorder>("Player"));
		Collider foot = Activate(Add<Collider>("Foot", player.transform));

		ground.gameObject.SendMessage("OnTriggerEnter", foot);
		ground.gameObject.SendMessage("OnTriggerExit", foot);
		ground.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = foot.gameObject });
		ground.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = foot.gameObject });
		ground.gameObject.SendMessage("OnTriggerEnter", Activate(Add<Collider>("Rock")));

		Assert.Equal(new[] { "enter Ground", "exit Ground", "enter Ground", "exit Ground" }, player.heard);
		Assert.Empty(Host.log);
	}

	[Fact]
	public void ChopperTriggerFiresOnceForTheFirstCollider()
	{
		// Only the first collider counts: the chopper and that collider's object hear "chopper",
		// the second collider's object hears nothing, and the trigger object deactivates itself.
		Recorder chopper = Activate(Add<Recorder>("Chopper"));
		ChopperTrigger trigger = Activate(Add<ChopperTrigger>("Trigger", chopper.transform));
		Recorder first = Activate(Add<Recorder>("First"));
		Recorder second = Activate(Add<Recorder>("Second"));

		trigger.gameObject.SendMessage("OnTriggerEnter", first.gameObject.AddComponent<Collider>());
		trigger.gameObject.SendMessage("OnTriggerEnter", second.gameObject.AddComponent<Collider>());

		Assert.Equal(new[] { "chopper" }, chopper.heard);
		Assert.Equal(new[] { "chopper" }, first.heard);
		Assert.Empty(second.heard);
		Assert.False(trigger.gameObject.activeSelf);
	}

	[Fact]
	public void SharedParticlesFindsChildrenByNameThenTagAndLogsDuplicates()
	{
		// Children are added before Activate so the setup sees them all. The two Sparks children
		// share a name and the two Fire-tagged children share a tag, which gives the two duplicate
		// errors. By name the first Sparks is returned. By tag the second Sparks, the first child
		// tagged Fire, is returned with a warning. An unknown name returns null and logs an error.
		SharedParticles shared = Add<SharedParticles>("Shared");
		GameObject sparks = Add<Transform>("Sparks", shared.transform).gameObject;
		Add<Transform>("Sparks", shared.transform).tag = "Fire";
		GameObject smoke = Add<Transform>("Smoke", shared.transform).gameObject;
		smoke.tag = "Fire";
		Activate(shared);

		Assert.Equal(2, Host.log.FindAll(line => line.StartsWith("Error: SharedParticles.GetSharedEffect() two children have the same")).Count);
		Assert.Same(sparks, SharedParticles.GetSharedEffect("Sparks"));
		Assert.Equal("Sparks", SharedParticles.GetSharedEffect("Fire").name);
		Assert.True(Logged("Warning: SharedParticles.GetSharedEffect() script using shared effect Tag"));
		Assert.Null(SharedParticles.GetSharedEffect("Rain"));
		Assert.True(Logged("Error: SharedParticles.GetSharedEffect() shared effect does not exist: Rain"));
	}

	/// <summary>
	/// Left inactive so a test can set its fields before OnEnable runs.
	/// </summary>
	static EmitOnce Emitter(ParticleEmitter emitter = null)
	{
		EmitOnce emit = Add<EmitOnce>("Emit");
		emit.emitter = emitter;
		return emit;
	}

	/// <summary>
	/// A fixed emission of 3 makes each emission add exactly 3 particles, which the counts below
	/// rely on.
	/// </summary>
	static ParticleEmitter Particles(string name = "Particles", Transform parent = null)
	{
		ParticleEmitter particles = Add<ParticleEmitter>(name, parent);
		particles.minEmission = particles.maxEmission = 3;
		return Activate(particles);
	}

	[Fact]
	public void EmitOnceEmitsOnEnableStartAndEachInterval()
	{
		ParticleEmitter particles = Particles();
		EmitOnce emit = Emitter(particles);
		emit.emitOnUpdate = true;
		emit.emissionInterval = 0.5f;

		Activate(emit);
		Assert.Equal(3, particles.particleCount);
		Assert.False(particles.emit);
		Host.Frame();
		Assert.Equal(9, particles.particleCount);
		Host.Run(0.6f);
		Assert.Equal(12, particles.particleCount);
		emit.gameObject.SetActive(false);
		emit.gameObject.SetActive(true);
		Assert.Equal(15, particles.particleCount);
	}

	[Fact]
	public void EmitOnceFindsTheSharedOwnOrChildEmitter()
	{
		SharedParticles shared = Add<SharedParticles>("Shared");
		ParticleEmitter sharedSparks = Particles("Sparks", shared.transform);
		Activate(shared);
		EmitOnce byTag = Emitter();
		byTag.emitterTag = "Sparks";
		Activate(byTag);
		EmitOnce own = Emitter();
		ParticleEmitter ownParticles = own.gameObject.AddComponent<ParticleEmitter>();
		ownParticles.minEmission = ownParticles.maxEmission = 3;
		Activate(own);
		EmitOnce withChild = Emitter();
		ParticleEmitter childParticles = Particles("Child", withChild.transform);
		Activate(withChild);

		Assert.Equal(3, sharedSparks.particleCount);
		Assert.Equal(3, ownParticles.particleCount);
		Assert.Equal(3, childParticles.particleCount);
	}

	[Fact]
	public void EmitOnceOverridesWorldSizeForTheEmissionOnly()
	{
		ParticleEmitter particles = Particles();
		particles.minSize = 1;
		particles.maxSize = 2;
		EmitOnce emit = Emitter(particles);
		emit.overrideWorldSize = true;
		emit.overrideWorldMinSize = emit.overrideWorldMaxSize = 5;

		Activate(emit);

		Assert.All(particles.particles, p => Assert.Equal(5, p.size));
		Assert.Equal(1, particles.minSize);
		Assert.Equal(2, particles.maxSize);
	}

	[Theory]
	[InlineData(false, 10)]
	[InlineData(true, 4)]
	public void EmitOnceScalesScreenSpaceSizesByCameraDistance(bool useUICamera, float distance)
	{
		Activate(Add<Camera>("Main")).tag = "MainCamera";
		Camera ui = Activate(Add<Camera>("UI"));
		ui.tag = "UICamera";
		ui.transform.position = new Vector3(0, 0, -4);
		GameObject.FindWithTag("MainCamera").transform.position = new Vector3(0, 0, -10);
		ParticleEmitter particles = Particles();
		particles.minSize = particles.maxSize = 1;
		EmitOnce emit = Emitter(particles);
		emit.worldSpaceSize = false;
		emit.useUICamera = useUICamera;

		Activate(emit);

		Assert.Equal(3, particles.particleCount);
		Assert.All(particles.particles, p => Assert.Equal(distance, p.size, 4));
		Assert.Equal(1, particles.maxSize);
	}

	[Fact]
	public void EmitOnceOverridesVelocitiesOnBothPaths()
	{
		Activate(Add<Camera>("Main")).tag = "MainCamera";
		GameObject.FindWithTag("MainCamera").transform.position = new Vector3(0, 0, -10);
		ParticleEmitter particles = Particles();
		particles.minEmission = particles.maxEmission = 4;
		particles.localVelocity = new Vector3(3, 4, 0);
		EmitOnce emit = Emitter(particles);
		emit.worldSpaceSize = false;
		emit.overrideEmitterVelocity = true;
		emit.uniformRotationDistribution = true;
		emit.minSpawnVelocity = emit.maxSpawnVelocity = 2;
		emit.emitOnEnable = false;
		Activate(emit);

		emit.Emit();
		emit.uniformRotationDistribution = false;
		emit.minSpawnVelocity = 1;
		emit.maxSpawnVelocity = 9;
		emit.Emit();

		float[][] expected = { new[] { 0f, 20 }, new[] { -20f, 0 }, new[] { 0f, -20 }, new[] { 20f, 0 }, new[] { 30f, 40 } };
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(expected[i][0], particles.particles[i].velocity.x, 3);
			Assert.Equal(expected[i][1], particles.particles[i].velocity.y, 3);
		}
		Assert.Equal(8, particles.particleCount);
	}

	[Fact]
	public void UnityEventNamesItsParametersAndFiresEachListener()
	{
		UnityEvent plain = new UnityEvent();
		UnityEvent hit = new UnityEvent("Hit", true, typeof(int), typeof(string));
		Recorder a = Activate(Add<Recorder>("A"));
		Recorder b = Activate(Add<Recorder>("B"));
		hit.invoker.listeners = new[] { new Invoker.Listener { target = a, methodName = "Hit" }, new Invoker.Listener { target = b, methodName = "Hit" } };
		hit.invoker.debugInvoker = true;

		hit.Fire(3, "rocket");

		Assert.Equal(" ()", plain.InspectorNamePostfix());
		Assert.Equal(" (  Int32, String )", hit.InspectorNamePostfix());
		Assert.Equal(new[] { "3 by rocket" }, a.heard);
		Assert.Equal(new[] { "3 by rocket" }, b.heard);
		Assert.True(Logged("Log: Hit calls A.Hit"));
	}

	[Fact]
	public void UnityEventSupportsOnlyMatchingParameters()
	{
		// Recorder.Hit takes (int, string); only an event with those types in that order supports
		// it, and an event with no types supports only a method with none.
		System.Reflection.ParameterInfo[] hitParameters = typeof(Recorder).GetMethod("Hit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetParameters();
		System.Reflection.ParameterInfo[] none = new System.Reflection.ParameterInfo[0];

		Assert.True(new UnityEvent().ParametersSupported(none));
		Assert.True(new UnityEvent(typeof(int), typeof(string)).ParametersSupported(hitParameters));
		Assert.False(new UnityEvent(typeof(string), typeof(int)).ParametersSupported(hitParameters));
		Assert.False(new UnityEvent(typeof(int)).ParametersSupported(hitParameters));
		Assert.False(new UnityEvent().ParametersSupported(hitParameters));
	}

	[Fact]
	public void GameModeSelectorSetsModeAndLevel()
	{
		// SetMode and SetInitialLevel write straight to GameModeManager's static fields.
		GameModeSelector selector = Activate(Add<GameModeSelector>("Select"));

		selector.SetMode(GameModes.Survival);
		selector.SetInitialLevel(4);

		Assert.Equal(GameModes.Survival, GameModeManager.gameMode);
		Assert.Equal(4, GameModeManager.initialLevel);
	}
}
