// Stand-in for Unity's renderers, materials, sound, animator, particles, text assets and value types:
// only the members that the game and the host call. Nothing is drawn or heard; sounds are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		public Material sharedMaterial { get => shared; set { shared = value; own = false; } }

		// The first read makes the renderer its own copy, so colouring one tile leaves the others alone.
		public Material material
		{
			get
			{
				if (!own && shared != null)
					shared = new Material(shared);
				own = true;
				return shared;
			}
			set
			{
				shared = value;
				own = true;
			}
		}

		internal override void Copied()
		{
			own = false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	/// <summary>The speakers' stand-in: playing prints the object and the volume.</summary>
	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine("Sound: " + gameObject.name + " plays at volume " + AudioListener.volume);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Keeps the integers that the game sets, for the host to print.</summary>
	public class Animator : Component
	{
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}
	}

	/// <summary>Alive until its duration has passed since the copy was made.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float born;

		public bool IsAlive() => Time.time < born + duration;

		internal override void Copied()
		{
			born = Time.time;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public enum KeyCode
	{
		Space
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

		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	/// <summary>Holds Euler angles in degrees: the stand-in does no rotation maths.</summary>
	public struct Quaternion
	{
		public float x, y, z;

		public static Quaternion identity => new Quaternion();

		public override string ToString() => new Vector3(x, y, z).ToString();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color yellow => new Color(1, 1, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);

		public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}
}
