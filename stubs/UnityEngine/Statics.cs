// Stand-in for Unity's static services: Random, Input, Time, Application, Debug and GUILayout,
// with only the members that the game calls. Input, time, levels and the GUI are run by Engine.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random draw = new System.Random();

		/// <summary>Unity 4's seed: setting it makes the draws that follow repeatable.</summary>
		public static int seed
		{
			set { draw = new System.Random(value); }
		}

		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) => max > min ? draw.Next(min, max) : min;

		/// <summary>The upper bound is in.</summary>
		public static float Range(float min, float max) => min + (max - min) * draw.Next((1 << 24) + 1) / (1 << 24);
	}

	public static class Input
	{
		/// <summary>True during the one frame after the host pressed the key.</summary>
		public static bool GetKeyDown(string name) => Engine.keys.Contains(name);

		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
	}

	public static class Time
	{
		/// <summary>Every frame is one fixed step.</summary>
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The level is built at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index);
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(Engine.LevelIndex(name));
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit: the game quits");
			Engine.Quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>What OnGUI draws in a frame is kept in Engine.Gui for the host to print.</summary>
	public static class GUILayout
	{
		public static void Label(string text)
		{
			Engine.Gui.Add(text);
		}

		/// <summary>True in the frame after the host clicked this text.</summary>
		public static bool Button(string text)
		{
			Engine.Gui.Add("[" + text + "]");
			return text == Engine.button;
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}
	}
}
