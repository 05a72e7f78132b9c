// Stand-in for the Unity player loop, and the one host-facing class: the only members that Unity
// itself lacks. The host registers its scenes, marks prefabs, queues clicks and keys, and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static string button;
		static readonly List<GameObject> clicks = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int pendingLevel = -1;

		/// <summary>What OnGUI drew in the last frame, an element a line, buttons in brackets.</summary>
		public static readonly List<string> Gui = new List<string>();
		/// <summary>Set by Application.Quit: the host's run ends.</summary>
		public static bool Quit;
		/// <summary>The scene's objects in creation order; prefabs are not among them.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Registers a scene under the next build index.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		/// <summary>Takes the object out of the scene: only its copies are found and run.</summary>
		public static void Prefab(GameObject prefab)
		{
			prefab.inScene = false;
			objects.Remove(prefab);
			behaviours.RemoveAll(b => b.gameObject == prefab);
		}

		public static void PressKey(string key)
		{
			keys.Add(key);
		}

		public static void Click(GameObject target)
		{
			clicks.Add(target);
		}

		public static void ClickButton(string text)
		{
			button = text;
		}

		internal static int LevelIndex(string name) => scenes.FindIndex(s => s.name == name);

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count)
				Console.WriteLine("No level " + index + " in the build");
			else
				pendingLevel = index;
		}

		/// <summary>
		/// One frame: queued clicks, Awake and Start of new behaviours, every Update in creation order,
		/// OnGUI, then destroyed objects go and a pending level loads. Returns whether one did.
		/// </summary>
		public static bool Frame()
		{
			foreach (GameObject target in clicks.ToList())
				target.SendMessage("OnMouseDown");
			clicks.Clear();
			List<MonoBehaviour> fresh = Live().Where(b => !b.started).ToList();
			foreach (MonoBehaviour b in fresh)
				Send(b, "Awake");
			foreach (MonoBehaviour b in fresh)
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
				Send(b, "Update");
			Gui.Clear();
			foreach (MonoBehaviour b in Live().ToList())
				Send(b, "OnGUI");
			button = null;
			keys.Clear();
			foreach (Object o in doomed)
			{
				GameObject go = o as GameObject;
				if (go != null)
				{
					objects.Remove(go);
					behaviours.RemoveAll(b => b.gameObject == go);
				}
				else
				{
					((Component)o).gameObject.components.Remove((Component)o);
					behaviours.Remove(o as MonoBehaviour);
				}
			}
			doomed.Clear();
			bool loading = pendingLevel >= 0;
			if (loading)
			{
				// Every scene object goes; static state stays.
				Console.WriteLine("Loading level " + pendingLevel + " \"" + scenes[pendingLevel].name + "\"");
				objects.Clear();
				behaviours.Clear();
				Application.loadedLevel = pendingLevel;
				pendingLevel = -1;
				scenes[Application.loadedLevel].build();
			}
			Time.time += Time.deltaTime;
			return loading;
		}

		static IEnumerable<MonoBehaviour> Live() => behaviours.Where(b => b.gameObject.activeSelf);

		/// <summary>Calls a message by name: only the most derived declaration answers, private ones too.</summary>
		internal static void Send(MonoBehaviour target, string name)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(type, name)] = method;
			}
			try
			{
				method?.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the frame goes on.
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
