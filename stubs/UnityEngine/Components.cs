// Stand-in for the engine's built-in components and assets (UnityEngine) that the scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class Material : Object { }

	public class AnimationClip : Object { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Camera : Component
	{
		public static Camera mainCamera
		{
			get
			{
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				return tagged == null ? null : tagged.camera;
			}
		}
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float size, energy;
		public Color color;
	}

	/// <summary>
	/// Keeps the particles it was given, standing in for the renderer that would draw them.
	/// </summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEmission = 10, maxEmission = 10, minEnergy = 1, maxEnergy = 1;
		public Vector3 localVelocity, rndVelocity;
		public List<Particle> particles = new List<Particle>();

		public int particleCount { get { return particles.Count; } }

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Vector3 random = new Vector3(Random.Range(-rndVelocity.x, rndVelocity.x), Random.Range(-rndVelocity.y, rndVelocity.y), Random.Range(-rndVelocity.z, rndVelocity.z));
				Emit(transform.position, localVelocity + random, Random.Range(minSize, maxSize), Random.Range(minEnergy, maxEnergy), Color.white);
			}
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
		{
			// Particles are only ever added: none moves, ages or dies when its energy runs out,
			// and emit = true starts no emission, unlike Unity's legacy emitter.
			particles.Add(new Particle { position = pos, velocity = velocity, size = size, energy = energy, color = color });
		}
	}
}
