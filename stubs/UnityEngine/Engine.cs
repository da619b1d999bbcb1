// Stands in for the Unity engine, which can't run here: the frames of its player loop, scene loads,
// keys, time, random numbers, vectors, sound, animation and colliders, with only the members that
// the scripts in src/ and the start in play/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Runs the frames as Unity does, calling the behaviours' private methods by name
	public static class PlayerLoop
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// One frame of 0.02 s; the keys given are down in this frame only
		public static void RunFrame(params KeyCode[] keys)
		{
			Input.down = keys;
			List<MonoBehaviour> behaviours = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours)
				Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in behaviours)
				Call(b, "Update");
			Overlaps();
			foreach (Object o in destroyed)
				Remove(o);
			destroyed.Clear();
			Input.down = new KeyCode[0];
			Time.frameCount++;
		}

		// OnTriggerEnter goes to both objects when two active colliders begin to overlap; only the
		// colliders of objects that receive it are tested against the others
		static void Overlaps()
		{
			List<Collider> colliders = Active().SelectMany(o => o.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders.Where(c => c.gameObject.components.Any(b => Method(b, "OnTriggerEnter") != null)).ToList())
				foreach (Collider b in colliders)
					if (b.gameObject != a.gameObject && a.Overlaps(b) && !now.Contains((b, a)) && now.Add((a, b))
						&& !touching.Contains((a, b)) && !touching.Contains((b, a)))
					{
						Send(a.gameObject, b);
						Send(b.gameObject, a);
					}
			touching = now;
		}

		static void Send(GameObject to, Collider other)
		{
			foreach (Component c in to.components.ToList())
				Call(c, "OnTriggerEnter", other);
		}

		static void Remove(Object o)
		{
			if (o is Component c)
				c.gameObject.components.Remove(c);
			else if (o is GameObject g && g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
			else
				roots.Remove((GameObject)o);
		}

		internal static List<GameObject> Active()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots)
				root.Collect(all, true);
			return all;
		}

		static MethodInfo Method(Component c, string name)
		{
			(Type, string) key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		internal static void Call(Component c, string name, params object[] args)
		{
			Method(c, name)?.Invoke(c, args);
		}
	}

	public static class Application
	{
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static string loadedLevelName;
		public static bool hasQuit;

		// There are no scene files: the start registers a builder for each scene
		public static void RegisterScene(string name, Action builder)
		{
			builders[name] = builder;
		}

		// Drops every scene object but those kept by DontDestroyOnLoad, then builds the scene
		public static void LoadLevel(string name)
		{
			PlayerLoop.roots.RemoveAll(o => !o.kept);
			PlayerLoop.destroyed.Clear();
			loadedLevelName = name;
			builders[name]();
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			hasQuit = true;
		}
	}

	public enum KeyCode { A, D }

	public static class Input
	{
		internal static KeyCode[] down = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		// The upper bound is left out
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum Space { World }

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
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

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("AudioSource.Play: " + gameObject.name);
		}
	}

	public class Animation : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Animation.Play: " + gameObject.name);
		}
	}

	public class ParticleSystem : Component
	{
	}

	// A box of the given size around the object's position
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
