// Stand-in for the part of the Unity engine's API (namespace UnityEngine) that the scripts call, and
// Engine, the stand-in's frame loop. Nothing is rendered: each change a player would see or hear is
// printed as a line with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part: the loaded scene, the clock (a frame is 1/60 s) and the order in which a
	/// frame sends its messages.
	/// </summary>
	public static class Engine
	{
		public static Action[] levels;

		public static readonly List<GameObject> scene = new List<GameObject>();

		public static long frame;

		public static bool quit;

		internal static int? levelToLoad;

		internal static readonly List<Object> doomed = new List<Object>();

		static readonly List<Routine> routines = new List<Routine>();

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		static bool building;

		public static double time => frame / 60.0;

		public static void Log(string text)
		{
			if (!building)
			{
				Console.WriteLine($"{time,7:0.00}  {text}");
			}
		}

		/// <summary>Destroys the scene and builds level n with its registered builder.</summary>
		public static void Load(int n)
		{
			foreach (var o in scene.ToList())
			{
				o.Die();
			}
			routines.Clear();
			Log("level " + n + " loaded");
			building = true;
			levels[n]();
			building = false;
		}

		public static void Frame()
		{
			frame++;
			foreach (var b in Behaviours())
			{
				// Unlike Unity, which calls Awake as soon as a component is added to an active
				// object or its scene loads, this stub sends Awake (and then Start) only at the
				// next Frame. A freshly built scene therefore has run no script until the first
				// frame.
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
					Send(b, "Main");
				}
			}
			foreach (var b in Behaviours())
			{
				if (b.enabled && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			Send("Update");
			foreach (var r in routines.ToList())
			{
				if (!r.owner || (r.after < frame && time >= r.wake - 1e-9 && !Step(r)))
				{
					routines.Remove(r);
				}
			}
			Send("OnGUI");
			foreach (var o in doomed)
			{
				o.Die();
			}
			doomed.Clear();
			if (levelToLoad is int n)
			{
				levelToLoad = null;
				Load(n);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r))
			{
				routines.Add(r);
			}
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				return false;
			}
			r.after = frame;
			r.wake = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
			return true;
		}

		// The behaviours on active objects, checked again as each is reached.
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var o in scene.ToList())
			{
				foreach (var c in o.components.ToList())
				{
					if (o.activeSelf && c is MonoBehaviour b && !b.destroyed)
					{
						yield return b;
					}
				}
			}
		}

		static void Send(string message)
		{
			foreach (var b in Behaviours())
			{
				if (b.enabled && b.started)
				{
					Send(b, message);
				}
			}
		}

		static void Send(MonoBehaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
			{
				messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			method?.Invoke(b, null);
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public long after;
			public double wake;
		}
	}

	public class Object
	{
		public string name;

		internal bool destroyed;

		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		/// <summary>Takes effect at the frame's end.</summary>
		public static void Destroy(Object o) => Engine.doomed.Add(o);

		internal virtual void Die() => this.destroyed = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
			this.transform = this.AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;

		public Light light => (Light)this.GetComponent(typeof(Light));

		public AudioSource audio => (AudioSource)this.GetComponent(typeof(AudioSource));

		public Renderer renderer => (Renderer)this.GetComponent(typeof(Renderer));

		public ParticleSystem particleSystem => (ParticleSystem)this.GetComponent(typeof(ParticleSystem));

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);

		public void SetActive(bool value)
		{
			if (value != this.activeSelf)
			{
				Engine.Log(this.name + (value ? " shown" : " hidden"));
			}
			this.activeSelf = value;
		}

		/// <summary>Adds first what the class's [RequireComponent] asks for and is missing.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (this.GetComponent(required.type) == null)
				{
					this.AddComponent(required.type);
				}
			}
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			this.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

		public Component GetComponent(Type type) => this.components.FirstOrDefault(type.IsInstanceOfType);

		internal override void Die()
		{
			base.Die();
			this.components.ForEach(c => c.destroyed = true);
			Engine.scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => this.gameObject.transform;

		public string tag => this.gameObject.tag;

		public Renderer renderer => this.gameObject.renderer;

		public AudioSource audio => this.gameObject.audio;

		public Light light => this.gameObject.light;

		public ParticleSystem particleSystem => this.gameObject.particleSystem;

		public Rigidbody rigidbody => (Rigidbody)this.GetComponent(typeof(Rigidbody));

		public Component GetComponent(Type type) => this.gameObject.GetComponent(type);

		internal void Say(string text) => Engine.Log(this.gameObject.name + " " + text);

		internal override void Die()
		{
			base.Die();
			this.gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => this.on;
			set
			{
				if (value != this.on)
				{
					// Here a change only prints a line. Unity would also send OnEnable or
					// OnDisable to the script, which this stub never does.
					this.Changed(value);
				}
				this.on = value;
			}
		}

		protected virtual void Changed(bool on)
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		internal bool started;

		public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartRoutine(this, routine);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) => this.type = type;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion localRotation = Quaternion.identity;

		public Vector3 TransformDirection(Vector3 direction) => this.localRotation * direction;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public static readonly Vector3 left = new Vector3(-1, 0, 0);

		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public Vector3 normalized => this * (1 / (float)Math.Sqrt(Dot(this, this)));

		public override string ToString() => $"({this.x:0.00}, {this.y:0.00}, {this.z:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var half = angle * Mathf.Deg2Rad / 2;
			var v = axis.normalized * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		/// <summary>Turns about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler(Vector3 angles) => AngleAxis(angles.y, Vector3.up) * AngleAxis(angles.x, new Vector3(1, 0, 0)) * AngleAxis(angles.z, Vector3.forward);

		/// <summary>Normalised interpolation along the shorter arc; t is clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t, r = 1 - t;
			var q = new Quaternion(a.x * r + b.x * s, a.y * r + b.y * s, a.z * r + b.z * s, a.w * r + b.w * s);
			var n = 1 / (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x * n, q.y * n, q.z * n, q.w * n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public const float Deg2Rad = PI / 180;

		static readonly System.Random seed = new System.Random(1);

		static readonly int[] permutation = Enumerable.Range(0, 256).OrderBy(i => seed.Next()).ToArray();

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Lerp(float a, float b, float t)
		{
			t = Clamp(t, 0, 1);
			return (1 - t) * a + t * b;
		}

		public static float Cos(float f) => (float)Math.Cos(f);

		/// <summary>Gradient noise on a unit grid, smoothly blended, in 0..1.</summary>
		public static float PerlinNoise(float x, float y)
		{
			int i = (int)Math.Floor(x), j = (int)Math.Floor(y);
			float fx = x - i, fy = y - j;
			float u = fx * fx * fx * (fx * (fx * 6 - 15) + 10), v = fy * fy * fy * (fy * (fy * 6 - 15) + 10);
			float bottom = Lerp(Gradient(i, j, fx, fy), Gradient(i + 1, j, fx - 1, fy), u);
			float top = Lerp(Gradient(i, j + 1, fx, fy - 1), Gradient(i + 1, j + 1, fx - 1, fy - 1), u);
			return Clamp((Lerp(bottom, top, v) + 1) / 2, 0, 1);
		}

		static float Gradient(int i, int j, float x, float y)
		{
			int h = permutation[(permutation[i & 255] + j) & 255];
			return ((h & 1) == 0 ? x : -x) + ((h & 2) == 0 ? y : -y);
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>
		/// Here max is never returned, since NextDouble is below 1. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time => (float)Engine.time;

		/// <summary>
		/// Fixed at one sixtieth of a second here, whereas Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	/// <summary>The start sets what is held and the mouse's movement for the frames it runs.</summary>
	public static class Input
	{
		public static KeyCode? held;

		public static float mouseX, mouseY;

		public static bool GetKey(KeyCode key) => held == key;

		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
	}

	public static class Application
	{
		public static void LoadLevel(int level) => Engine.levelToLoad = level;

		public static void Quit()
		{
			Engine.Log("quit");
			Engine.quit = true;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest active object whose tag is not "Untagged", taken as a sphere of 0.5 m around
		/// its position that the ray enters within the distance; one that holds the origin is passed over.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var d = direction.normalized;
			foreach (var o in Engine.scene)
			{
				var c = o.transform.position - origin;
				float along = Vector3.Dot(c, d), miss = Vector3.Dot(c, c) - along * along;
				float enter = along - (float)Math.Sqrt(0.25f - miss);
				// Unity's raycast hits colliders whatever their tag. Here an "Untagged" object can
				// never be hit or block the ray.
				if (o.activeSelf && o.tag != "Untagged" && Vector3.Dot(c, c) > 0.25f && miss <= 0.25f && enter >= 0 && enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("log: " + message);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;

		public Color color = new Color(1, 1, 1, 1);

		protected override void Changed(bool on) => this.Say("light " + (on ? "on" : "off"));
	}

	public class Renderer : Behaviour
	{
		public readonly Material material;

		public Renderer() => this.material = new Material { owner = this };

		protected override void Changed(bool on) => this.Say("renderer " + (on ? "on" : "off"));
	}

	public class Material
	{
		internal Renderer owner;

		Texture2D texture;

		public Color color = new Color(1, 1, 1, 1);

		public Texture2D mainTexture
		{
			get => this.texture;
			set
			{
				if (value != this.texture)
				{
					this.owner.Say("shows " + value?.name);
				}
				this.texture = value;
			}
		}
	}

	public class Texture2D : Object
	{
	}

	/// <summary>A named placeholder with a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1;

		AudioClip sounding;

		double end;

		/// <summary>From Play until the clip's length has passed or Stop.</summary>
		public bool isPlaying => Engine.time < this.end;

		public void Play()
		{
			this.Say("plays " + this.clip.name);
			this.sounding = this.clip;
			this.end = Engine.time + this.clip.length;
		}

		public void Stop()
		{
			if (this.isPlaying)
			{
				this.Say("stops " + this.sounding.name);
			}
			this.end = 0;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Engine.Log(clip.name + " sounds at " + position);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) => this.bools.TryGetValue(name, out var value) && value;

		public void SetBool(string name, bool value)
		{
			if (value != this.GetBool(name))
			{
				this.Say(name + " " + value);
			}
			this.bools[name] = value;
		}
	}

	public class ParticleSystem : Behaviour
	{
		public bool enableEmission
		{
			get => this.enabled;
			set => this.enabled = value;
		}

		protected override void Changed(bool on) => this.Say("emission " + (on ? "on" : "off"));
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}
}
