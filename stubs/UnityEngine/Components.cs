// Stand-in for the Unity 4 engine (UnityEngine): the built-in components. Audio, animation,
// particles, lights and cameras keep state only; nothing is rendered or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true, freezeRotation;
		internal bool onGround;
		public Vector3 position { get { return transform.position; } }
	}

	public class Collider : Component
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		public bool isTrigger;

		/// <summary>
		/// Every collider here is an axis-aligned box at the transform's position plus center,
		/// sized by size, with rotation and scale ignored, unlike Unity, where colliders turn and
		/// scale with their transform.
		/// </summary>
		internal bool Contains(Vector3 p)
		{
			Vector3 c = transform.position + center;
			return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2 && Math.Abs(p.z - c.z) <= size.z / 2;
		}

		internal bool Overlaps(Collider o)
		{
			Vector3 a = transform.position + center, b = o.transform.position + o.center;
			return Math.Abs(a.x - b.x) * 2 <= size.x + o.size.x && Math.Abs(a.y - b.y) * 2 <= size.y + o.size.y
				&& Math.Abs(a.z - b.z) * 2 <= size.z + o.size.z;
		}

		// Distance along the ray to this box, or -1.
		internal float Hit(Ray ray)
		{
			Vector3 c = transform.position + center;
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), h = Screen.height / 2f;
			var local = new Vector3((position.x - Screen.width / 2f) / h * half, (position.y - h) / h * half, 1);
			// The ray starts at the camera's own position, unlike Unity, whose ray starts on the
			// near clip plane.
			return new Ray(transform.position, transform.rotation * local);
		}

		// Screen point of p; z is its depth in front of the camera.
		internal Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), h = Screen.height / 2f;
			float z = Math.Max(local.z, 1e-4f);
			return new Vector3(Screen.width / 2f + local.x / z / half * h, h + local.y / z / half * h, local.z);
		}
	}

	public class Light : Behaviour { }

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public float pitch = 1f;
		public AudioClip lastOneShot;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public void CrossFade(string animation) { playing = animation; }
		public bool Play() { playing = playing ?? "default"; return true; }
		public void Stop() { playing = null; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Texture : Object
	{
		public int width, height;
		public Texture(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
	}

	public class GUIElement : Behaviour
	{
		public virtual bool HitTest(Vector3 screenPosition) { return false; }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;

		// The element's place: the transform's viewport position plus the inset, in pixels from the bottom left.
		internal Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public override bool HitTest(Vector3 screenPosition)
		{
			return gameObject.activeInHierarchy && enabled && ScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Terrain : Component
	{
		public float height;
		public Vector3 GetPosition() { return transform.position; }
		/// <summary>
		/// This stub gives the same height at every position, unlike Unity, which samples the
		/// terrain's heightmap there.
		/// </summary>
		public float SampleHeight(Vector3 worldPosition) { return height; }
	}
}

// Stand-in for the standard-asset touch Joystick: the host sets the stick's deflection.
public class Joystick : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector2 position;
}
