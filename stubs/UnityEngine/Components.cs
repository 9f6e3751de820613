// Stand-in for the engine's built-in components: colliders and physics, renderers, materials, cameras,
// particles, animation, audio and 3D text. Nothing is drawn or heard; what they are asked to do is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		public bool enabled = true;
		public bool isTrigger;
		public Collider() { all.Add(this); }
		/// <summary>
		/// A plain Collider here has zero-size bounds at its position; in Unity, bounds cover the
		/// collider's shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return !destroyed && enabled && gameObject.live && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>World bounds: the box's eight corners through the transform.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 p = transform.TransformPoint(corner);
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> all = new List<Rigidbody>();
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public Rigidbody() { all.Add(this); }
		/// <summary>
		/// Moves the transform at once, whereas in Unity MovePosition takes effect at the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }

		/// <summary>Falls under gravity, and comes to rest on top of a solid (non-trigger) collider it sinks into.</summary>
		internal void Fall()
		{
			velocity += Physics.gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
			foreach (Collider own in GetComponents<Collider>())
			{
				if (!own.Live || own.isTrigger) continue;
				Bounds box = own.bounds;
				foreach (Collider other in Collider.all.Where(c => c.Live && !c.isTrigger && c.gameObject != gameObject).ToList())
				{
					Bounds ground = other.bounds;
					if (!box.Intersects(ground) || ground.max.y > box.center.y) continue;
					transform.position += new Vector3(0, ground.max.y - box.min.y, 0);
					velocity.y = 0;
					box = own.bounds;
				}
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static readonly List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Moves the bodies that fall under gravity, then sends OnTriggerEnter once to both
		/// sides of a newly overlapping pair where one is a trigger, and OnTriggerExit when they part.</summary>
		internal static void Step()
		{
			Rigidbody.all.RemoveAll(b => b.destroyed);
			foreach (Rigidbody body in Rigidbody.all.Where(b => b.useGravity && !b.isKinematic && b.gameObject.live && b.gameObject.activeInHierarchy).ToList()) body.Fall();
			Collider.all.RemoveAll(c => c.destroyed);
			List<Collider> live = Collider.all.Where(c => c.Live).ToList();
			List<Bounds> boxes = live.Select(c => c.bounds).ToList();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			// Any overlapping pair with a trigger counts here, with or without a Rigidbody; Unity
			// sends trigger messages only when at least one side has a Rigidbody.
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && boxes[i].Intersects(boxes[j]))
						now.Add((live[i], live[j]));
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
			{
				touching.Remove((a, b));
				if (a.Live && b.Live) { Notify(a, b, "OnTriggerExit"); Notify(b, a, "OnTriggerExit"); }
			}
			foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList())
			{
				touching.Add((a, b));
				if (a.Live && b.Live) Notify(a, b, "OnTriggerEnter");
				if (a.Live && b.Live) Notify(b, a, "OnTriggerEnter");
			}
		}

		static void Notify(Collider self, Collider other, string message)
		{
			Engine.Send(self.gameObject, message, other, true);
			Transform body = self.transform.parent;
			while (body != null && body.GetComponent<Rigidbody>() == null) body = body.parent;
			if (body != null && self.GetComponent<Rigidbody>() == null && body.gameObject.activeInHierarchy) Engine.Send(body.gameObject, message, other, true);
		}

		/// <summary>The nearest collider box the ray enters within maxDistance; boxes the ray starts in are passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Collider.all.Where(c => c.Live))
			{
				// The ray is tested against world-aligned bounds, so a rotated box counts as the
				// larger box around it; Unity tests the collider's own shape.
				Bounds b = c.bounds;
				float near = 0, far = float.MaxValue;
				bool inside = true, missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = origin[axis], lo = b.min[axis], hi = b.max[axis];
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(d[axis]) < 1e-6f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d[axis], t2 = (hi - o) / d[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					missed = near > far;
				}
				if (missed || inside || near > best) continue;
				best = near;
				hit = new RaycastHit { collider = c, distance = near, point = origin + d * near };
			}
			return hit.collider != null;
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instanceMaterial;
		/// <summary>The renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (instanceMaterial == null) instanceMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				return instanceMaterial;
			}
			set { instanceMaterial = value; sharedMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60;
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;
		public float startSpeed = 5;
		public void Play() { isPlaying = true; }
		/// <summary>
		/// Stops only this system; Unity's Stop() with no argument also stops the child systems.
		/// </summary>
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren)
		{
			isPlaying = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public AnimationBlendMode blendMode;
		public WrapMode wrapMode;
		public float weight;
		public float normalizedTime;
		public int layer;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		/// <summary>
		/// The clip is ignored and only a named state is kept, whereas Unity's Animation stores the
		/// clip under that name.
		/// </summary>
		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { name = name }; }
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	/// <summary>Plays nothing; records what it is asked to play, for the host's `sounds` command.</summary>
	public class AudioSource : Behaviour
	{
		public static readonly List<string> played = new List<string>();
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = clip != null;
			played.Add((clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : ""));
		}
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { played.Add((oneShot == null ? "(none)" : oneShot.name) + " (one-shot)"); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public TextAnchor anchor;
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}
}
