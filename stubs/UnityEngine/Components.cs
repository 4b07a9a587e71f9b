// Stand-in for Unity's built-in components and assets (Camera, colliders, Physics, Rigidbody, Renderer, Material,
// Sprite, AudioClip, AudioSource, Animator, ParticleSystem, NavMeshAgent, Canvas): not Unity itself; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Blank named placeholder for a sprite asset.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>Blank named placeholder for a sound asset.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		/// <summary>Blank named placeholder for a material asset.</summary>
		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			foreach (KeyValuePair<string, Vector2> o in source.offsets) offsets[o.Key] = o.Value;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool instanced;

		/// <summary>The renderer's own copy, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				instanced = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.destroyed || go.tag != "MainCamera" || !go.live || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float aspect { get { return Screen.width / (float)Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray starts at the camera's position here, while Unity's ray starts on the near
			// clip plane.
			float x = (2 * position.x / Screen.width - 1) * tanHalf * aspect;
			float y = (2 * position.y / Screen.height - 1) * tanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		/// <summary>z is the distance in front of the camera (negative behind it).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(p.z) < 1e-6f) p.z = 1e-6f;
			return new Vector3((p.x / (p.z * tanHalf * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * tanHalf) + 1) / 2 * Screen.height, p.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center); } }

		/// <summary>Distance along the ray to the surface; -1 for a miss or when the ray starts inside.</summary>
		internal abstract float intersect(Ray ray);

		/// <summary>A point of the collider nearest to p (p itself when inside).</summary>
		internal abstract Vector3 closest(Vector3 p);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override float intersect(Ray ray)
		{
			Vector3 oc = ray.origin - worldCenter;
			float r = worldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			if (c <= 0) return -1;
			float disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}

		internal override Vector3 closest(Vector3 p)
		{
			Vector3 d = p - worldCenter;
			return d.magnitude <= worldRadius ? p : worldCenter + d.normalized * worldRadius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		Vector3 half { get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

		internal override float intersect(Ray ray)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - worldCenter), d = inv * ray.direction, h = half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near > 0 ? near : -1;
		}

		internal override Vector3 closest(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - worldCenter), h = half;
			l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return worldCenter + transform.rotation * l;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// Velocity changes at once here, unlike Unity, where an added force takes effect in the
		/// next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
	}

	/// <summary>Raycasts against active colliders; triggers are not hit. Moves rigidbodies and sends trigger messages.</summary>
	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> active()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.live || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.enabled) list.Add(col);
				}
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// <summary>
		/// Unity's Raycast also hits triggers unless queriesHitTriggers is off; this stub always
		/// skips them.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in active())
			{
				if (c.isTrigger) continue;
				float t = c.intersect(ray);
				if (t < 0 || t > maxDistance || t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { distance = t, collider = c, point = ray.origin + ray.direction * t };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Bodies pass through colliders with no contact response. Only OnTriggerStay and
		/// OnTriggerExit are sent, and only to the trigger's object. Unity, by contrast, resolves
		/// collisions, sends OnTriggerEnter on first contact and messages both objects.
		/// </summary>
		internal static void step(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * dt;
				rb.transform.position += rb.velocity * dt;
			}
			List<Collider> colliders = active();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider trigger in colliders)
			{
				if (!trigger.isTrigger) continue;
				foreach (Collider other in colliders)
				{
					if (other.gameObject == trigger.gameObject) continue;
					Vector3 p = other.closest(trigger.worldCenter);
					if (trigger.closest(p) == p) now.Add(Tuple.Create(trigger, other));
				}
			}
			foreach (Tuple<Collider, Collider> pair in now)
				if (Object.alive(pair.Item1) && pair.Item1.gameObject.activeInHierarchy) pair.Item1.gameObject.SendMessage("OnTriggerStay", pair.Item2, SendMessageOptions.DontRequireReceiver);
			foreach (Tuple<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && Object.alive(pair.Item1) && pair.Item1.gameObject.activeInHierarchy) pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2, SendMessageOptions.DontRequireReceiver);
			touching = now;
		}

		internal static void clear() { touching.Clear(); }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Nothing is heard: the host prints the clip's name.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Host.log("sound " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	/// <summary>There is no navigation mesh: every path is straight, with no corners.</summary>
	public class NavMeshAgent : Behaviour
	{
		/// <summary>
		/// Unity answers false when no path is found and lists the start and end points among the
		/// corners; here the answer is always true, with an empty corner array.
		/// </summary>
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.corners = new Vector3[0];
			return true;
		}
	}
}
