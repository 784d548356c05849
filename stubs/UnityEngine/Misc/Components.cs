// Stand-in for the Unity engine: rendering, audio, physics and animation components (state kept, nothing drawn, played or simulated).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour { }

	public sealed class Canvas : Behaviour
	{
		[SerializeField] Camera m_Camera;

		public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
	}

	public sealed class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

		// Playing a clip from Play() (after any delay) until its length has passed, unless looping; positions follow game time.
		public bool isPlaying { get { return m_Playing && clip != null && Time.time >= m_StartTime && (loop || Time.time - m_StartTime < clip.length); } }
		public float time { get { float t = System.Math.Max(0f, Time.time - m_StartTime); return clip == null || clip.length <= 0f ? 0f : loop ? t % clip.length : System.Math.Min(t, clip.length); } }

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { m_Playing = true; m_StartTime = Time.time + delay; }
		public void Stop() { m_Playing = false; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; } = new Material();
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return new[] { sharedMaterial }; } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public sealed class LODGroup : Component
	{
		public bool enabled { get; set; } = true;
		public int lodCount { get; set; }
		public void ForceLOD(int index) { }
	}

	public sealed class ParticleSystem : Component
	{
		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop() { }
		public void Stop(bool withChildren) { }
	}

	public sealed class Rigidbody : Component { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider { }

	public sealed class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
	}

	public static class Physics
	{
		// Enabled colliders of active objects whose position lies within the sphere (sphere colliders count their radius).
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float reach = radius + (c is SphereCollider s ? s.radius : 0f);
				if (c.enabled && Vector3.Distance(c.transform.position, position) <= reach)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}
