// Stands in for the Unity engine, which can't run here: scene objects, their components and
// transforms, with only the members that the scripts in src/ and the start in play/ call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Puts a copy of a template, with copies of its components and children, into the scene
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy();
			copy.transform.position = position;
			List<GameObject> all = new List<GameObject>();
			copy.Collect(all, false);
			foreach (GameObject o in all)
				foreach (Component c in o.components.ToList())
					PlayerLoop.Call(c, "Awake");
			return copy;
		}

		// Takes an object or a component out of the scene at the end of the frame
		public static void Destroy(Object obj)
		{
			PlayerLoop.destroyed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return PlayerLoop.Active().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool kept;

		// A new object stands in the scene
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			PlayerLoop.roots.Add(this);
		}

		// A template (prefab): no part of frames or overlaps, only copied by Instantiate
		public static GameObject Prefab(string name)
		{
			GameObject template = new GameObject(name);
			PlayerLoop.roots.Remove(template);
			return template;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			PlayerLoop.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.Active().Where(o => o.tag == tag).ToArray();
		}

		// This object and those under it; an inactive object hides its children
		internal void Collect(List<GameObject> into, bool activeOnly)
		{
			if (activeOnly && !activeSelf)
				return;
			into.Add(this);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(into, activeOnly);
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			foreach (Component c in components)
				copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// The inspector values are copied as they are
		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Set once, on a root object; its world position stays
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				PlayerLoop.roots.Remove(gameObject);
				parentTransform = value;
				value.children.Add(this);
				position = world;
			}
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + translation;
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}
	}
}
