// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, MonoBehaviour,
// Transform): only the members that the game and the host call. Engine keeps the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		static GameObject Owner(Object original) => original as GameObject ?? ((Component)original).gameObject;

		public static Object Instantiate(Object original)
		{
			Transform from = Owner(original).transform;
			return Instantiate(original, from.localPosition, from.localRotation);
		}

		/// <summary>
		/// Copies the whole object with every component into the scene; returns the copy's GameObject,
		/// or its component of the kind given.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = Owner(original);
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (Component c in source.components)
				copy.Attach(c.CopyTo(copy));
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return original is Component ? copy.components[source.components.IndexOf((Component)original)] : copy;
		}

		/// <summary>The object or component goes at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public bool activeSelf { get; private set; } = true;
		public Renderer renderer => GetComponent<Renderer>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component
		{
			// Unity makes components without calling a constructor that takes arguments (FissureSpawned has no other).
			T c = (T)(typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(typeof(T)) : RuntimeHelpers.GetUninitializedObject(typeof(T)));
			c.gameObject = this;
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			components.Add(c);
			if (inScene && c is MonoBehaviour)
				Engine.behaviours.Add((MonoBehaviour)c);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Calls the named method on every behaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				Engine.Send(b, methodName);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Every field is copied, as Unity copies a prefab's component; the copy belongs to its new object.
		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.Copied();
			return c;
		}

		internal virtual void Copied()
		{
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal override void Copied()
		{
			started = false;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		// The stand-in composes no parents, so the world position is the local one.
		public Vector3 position { get => localPosition; set => localPosition = value; }
	}
}
