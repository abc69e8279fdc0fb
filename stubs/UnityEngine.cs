// Stand-in for the Unity engine (UnityEngine): only the types and members that src/ calls, kept
// plain: no renderer, no sound, no gravity or collision response. Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original) => Engine.Copy(original, null);
		/// <summary>
		/// The rotation is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position);
		public static void Destroy(Object obj, float t = 0) => Engine.Doomed.Add((obj, Engine.Now + t));
	}

	public sealed class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public T AddComponent<T>() where T : Component, new()
		{
			Engine.constructing = true;
			T c;
			try { c = new T { gameObject = this }; } finally { Engine.constructing = false; }
			components.Add(c);
			if (!Engine.loading && Engine.InScene(this)) Engine.Send(c, "Awake");
			return c;
		}

		public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.Invokes.Add(new Engine.Call { behaviour = this, method = methodName, due = Engine.Now + time, rate = repeatRate });
	}

	public class Transform : Component
	{
		public Transform parent;
		public readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position here is the parent's position plus localPosition, ignoring the
			// parent's rotation and scale, which Unity applies.
			get => parent is null ? localPosition : parent.position + localPosition;
			set => localPosition = parent is null ? value : value - parent.position;
		}

		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		/// <summary>
		/// Unlike Unity's SetParent, which keeps the world position by default, this keeps
		/// localPosition, so the world position moves with the new parent. It also leaves the
		/// transform in its old parent's children.
		/// </summary>
		public void SetParent(Transform p)
		{
			parent = p;
			p.children.Add(this);
		}
	}

	/// <summary>Screen-space image; pixelInset is placed at the transform's viewport point.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition) => new Rect(transform.position.x * Screen.width + pixelInset.x,
			transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
	}

	public class GUIText : Behaviour { public string text = ""; }
	public class Rigidbody2D : Component { public Vector2 velocity; }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
	public class ParticleSystem : Component { public float startLifetime = 5; }
	public class AudioClip : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
		public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("clip played: " + clip.name);
	}

	public static class AudioListener { public static bool pause; }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion { public static Quaternion identity => default; }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Color
	{
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextSingle is below 1, so max is never returned; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * random.NextSingle();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>As in Unity, reading the size from a behaviour's constructor or field initializer throws.</summary>
	public static class Screen
	{
		public static int width => Size(480);
		public static int height => Size(800);
		static int Size(int pixels) => Engine.constructing
			? throw new InvalidOperationException("Screen is not readable while a component is constructed; read it in Awake or Start") : pixels;
	}

	/// <summary>Kept in memory for the life of the program.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>The stand-in is a phone.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void LoadLevel(string name) => Engine.next = name;

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quitting = true;
		}
	}

	/// <summary>Touches, tilt and held keys, set by the host.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		// No virtual buttons are set up on the stand-in phone, so none is ever pressed.
		public static bool GetButtonDown(string buttonName) => false;
	}

	/// <summary>Position in pixels from the bottom-left.</summary>
	public struct Touch { public Vector2 position; public TouchPhase phase; }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape, Home, LeftControl }

	public static class Time { public static float timeScale = 1; }
	public static class QualitySettings { public static int vSyncCount; }

	/// <summary>Tests BoxCollider2D boxes, centred on their transforms, on the mask's layers.</summary>
	public static class Physics2D
	{
		static IEnumerable<BoxCollider2D> Boxes(int layerMask) =>
			Engine.Objects().Where(g => (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<BoxCollider2D>());

		static Rect Box(BoxCollider2D b) =>
			new Rect(b.transform.position.x - b.size.x / 2, b.transform.position.y - b.size.y / 2, b.size.x, b.size.y);

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Boxes(layerMask).FirstOrDefault(b =>
		{
			var r = Box(b);
			float dx = point.x - Math.Clamp(point.x, r.x, r.x + r.width), dy = point.y - Math.Clamp(point.y, r.y, r.y + r.height);
			return dx * dx + dy * dy <= radius * radius;
		});

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) =>
			new RaycastHit2D { collider = Boxes(layerMask).FirstOrDefault(b => Crosses(start, end, Box(b))) };

		// Clips the segment against each side of the box; it crosses when something is left.
		static bool Crosses(Vector2 a, Vector2 b, Rect r)
		{
			float t0 = 0, t1 = 1, dx = b.x - a.x, dy = b.y - a.y;
			foreach (var (p, q) in new[] { (-dx, a.x - r.x), (dx, r.x + r.width - a.x), (-dy, a.y - r.y), (dy, r.y + r.height - a.y) })
			{
				if (p == 0) { if (q < 0) return false; }
				else if (p < 0) t0 = Math.Max(t0, q / p);
				else t1 = Math.Min(t1, q / p);
			}
			return t0 <= t1;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
		public static int NameToLayer(string layerName) => Array.IndexOf(Engine.Layers, layerName);
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.WriteLine("error: " + message);
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Records what is drawn; a button is pressed in the frame a touch begins inside it.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color, backgroundColor;
		public static void Label(Rect position, string text) => Engine.Drawn.Add(text);
		public static void Box(Rect position, string text) => Engine.Drawn.Add(text);

		public static bool Button(Rect position, string text)
		{
			Engine.Drawn.Add(text);
			// GUI rects count from the top-left, touches from the bottom-left.
			return Input.touches.Any(t => t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}

	public class GUISkin { public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle(); }
	public class GUIStyle { public int fontSize; public FontStyle fontStyle; }
	public enum FontStyle { Normal, Bold }

	public class SerializeField : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
