// Stand-in for Unity's ParticleSystem and the legacy particle components: particles counted, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

	public sealed class ParticleSystem : Component
	{
		List<float> particles = new List<float>();
		bool playing, paused;
		float emitDebt;
		public float time;
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;
		public ParticleSystemSimulationSpace simulationSpace;

		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing && !paused; } }
		public int particleCount { get { return particles.Count; } }

		IEnumerable<ParticleSystem> Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { if (!p.paused) p.time = 0f; p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.playing = p.paused = false; }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) if (p.playing) p.paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.particles.Clear(); }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) if (p.playing || p.particles.Count > 0) return true; return false; }

		public void Emit(int count)
		{
			for (int i = 0; i < count && particles.Count < maxParticles; i++) particles.Add(startLifetime);
		}

		public void Simulate(float t) { Advance(t); }

		internal override void OnEnabled() { if (playOnAwake) Play(false); }

		internal override void EngineTick() { if (!paused) Advance(Time.deltaTime * playbackSpeed); }

		void Advance(float dt)
		{
			for (int i = particles.Count - 1; i >= 0; i--)
				if ((particles[i] -= dt) <= 0f) particles.RemoveAt(i);
			if (!playing) return;
			time += dt;
			if (time < startDelay) return;
			if (enableEmission && (loop || time - startDelay < duration))
			{
				emitDebt += emissionRate * dt;
				int n = (int)emitDebt;
				emitDebt -= n;
				Emit(n);
			}
			if (!loop && time - startDelay >= duration && particles.Count == 0) playing = false;
			else if (loop && duration > 0f && time - startDelay >= duration) time -= duration;
		}
	}

	public class ParticleEmitter : Component
	{
		[SerializeField] bool m_Enabled = true;
		[System.NonSerialized] List<float> particles = new List<float>();
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public bool useWorldSpace = true;

		internal override bool isEnabled { get { return m_Enabled; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int particleCount { get { return particles.Count; } }

		public void Emit() { Emit((int)Random.Range(minEmission, maxEmission)); }
		public void Emit(int count) { for (int i = 0; i < count; i++) particles.Add(Random.Range(minEnergy, maxEnergy)); }
		public void ClearParticles() { particles.Clear(); }

		internal override void EngineTick()
		{
			for (int i = particles.Count - 1; i >= 0; i--)
				if ((particles[i] -= Time.deltaTime) <= 0f) particles.RemoveAt(i);
			if (emit) Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission) * Time.deltaTime));
		}
	}

	public class ParticleRenderer : Renderer
	{
		public float lengthScale = 2f, velocityScale, maxParticleSize = 0.25f;
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
		public bool doesAnimateColor = true;
		public Color[] colorAnimation = new Color[5];
		public Vector3 force, rndForce, localRotationAxis, worldRotationAxis;
		public float damping = 1f, sizeGrow;
	}
}
