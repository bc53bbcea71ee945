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

		foreach (GameObject go in placed)
			go.SetActive(true);
		placed.Clear();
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
