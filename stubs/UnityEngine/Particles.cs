// Stand-in for Unity's ParticleSystem and the legacy particle components: particles counted, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		/// <summary>
		/// Each entry holds only the particle's remaining lifetime in seconds, so particles are
		/// counted and aged but have no position, speed or size, unlike Unity's ParticleSystem.
		/// </summary>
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
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;

		public bool isPlaying { get { return playing && !paused; } }
		public bool isStopped { get { return !playing && !paused; } }

		IEnumerable<ParticleSystem> Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { if (!p.paused) p.time = 0f; p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.playing = p.paused = false; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.particles.Clear(); }

		public void Emit(int count)
		{
			for (int i = 0; i < count && particles.Count < maxParticles; i++) particles.Add(startLifetime);
		}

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
		public bool emit = true;
	}

	public class ParticleRenderer : Renderer
	{
		public float lengthScale = 2f, velocityScale, maxParticleSize = 0.25f;
	}
}
