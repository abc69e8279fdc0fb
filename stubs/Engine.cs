// Stand-in for the Unity player: the frame loop and scene loading of the engine stand-in. The host
// registers the scenes, loads one and runs frames; the scripts reach it through UnityEngine's types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Roots = new List<GameObject>();
		public static readonly string[] Layers = new string[32];
		/// <summary>The texts OnGUI drew in the last frame.</summary>
		public static readonly List<string> Drawn = new List<string>();
		public static string Scene;
		/// <summary>Scaled seconds since the start.</summary>
		public static double Now;
		public static bool quitting;
		/// <summary>Gets OnMouseDown in the next frame.</summary>
		public static GameObject Clicked;

		internal static string next;
		internal static bool loading, constructing;
		internal static readonly List<Call> Invokes = new List<Call>();
		internal static readonly List<(Object obj, double due)> Doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Call { public MonoBehaviour behaviour; public string method; public double due; public float rate; }

		public static IEnumerable<GameObject> Objects() => Roots.SelectMany(Tree);
		static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);
		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

		internal static bool InScene(GameObject g)
		{
			var t = g.transform;
			while (t.parent is not null) t = t.parent;
			return Roots.Contains(t.gameObject);
		}

		/// <summary>Calls the script's message by name, as Unity does, if it has one.</summary>
		internal static void Send(object target, string message)
		{
			var key = (target.GetType(), message);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>Starts afresh: prefs, time and input cleared, then the scene loaded.</summary>
		public static void Boot(string scene)
		{
			PlayerPrefs.values.Clear();
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Input.acceleration = default;
			Time.timeScale = 1;
			Now = 0;
			quitting = false;
			Load(scene);
		}

		/// <summary>Destroys the scene, builds the named one, then gives each behaviour Awake.</summary>
		public static void Load(string scene)
		{
			foreach (var g in Roots.ToList()) Kill(g);
			Invokes.Clear();
			Doomed.Clear();
			next = null;
			Scene = scene;
			Console.WriteLine("loaded scene " + scene);
			loading = true;
			Scenes[scene]();
			loading = false;
			foreach (var b in Behaviours(Objects())) Send(b, "Awake");
		}

		public static void Frame(float deltaTime)
		{
			float delta = deltaTime * Time.timeScale;
			Now += delta;
			var all = Behaviours(Objects());
			foreach (var b in all.Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			if (Clicked is not null)
				foreach (var b in Clicked.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnMouseDown");
			foreach (var b in all.Where(b => b.enabled && b.started)) Send(b, "Update");
			foreach (var c in Invokes.ToList())
				for (; !c.behaviour.destroyed && c.due <= Now + 1e-5; c.due += c.rate) Send(c.behaviour, c.method);
			foreach (var r in Objects().SelectMany(g => g.components).OfType<Rigidbody2D>())
				r.transform.position += r.velocity * delta;
			Drawn.Clear();
			foreach (var b in Behaviours(Objects()).Where(b => b.enabled && b.started)) Send(b, "OnGUI");

			foreach (var d in Doomed.Where(d => d.due <= Now).ToList())
			{
				Doomed.Remove(d);
				Kill(d.obj);
			}
			Invokes.RemoveAll(c => c.behaviour.destroyed);
			if (next != null) Load(next);
		}

		static void Kill(Object obj)
		{
			if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			var g = (GameObject)obj;
			Roots.Remove(g);
			g.transform.parent?.children.Remove(g.transform);
			foreach (var o in Tree(g).ToList())
			{
				o.destroyed = true;
				o.components.ForEach(k => k.destroyed = true);
			}
		}

		/// <summary>Instantiate: copies the object with its children and components, points references
		/// inside the copy at the copy's own parts, puts it in the scene and gives it Awake.</summary>
		internal static Object Copy(Object original, Vector3? position)
		{
			var map = new Dictionary<Object, Object>();
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mine)) f.SetValue(c, mine);
			Roots.Add(copy);
			foreach (var b in Behaviours(Tree(copy))) Send(b, "Awake");
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { layer = source.layer };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => c is not Transform))
			{
				var k = c.Clone();
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in source.transform.children) Clone(child.gameObject, map).transform.SetParent(g.transform);
			return g;
		}
	}
}
