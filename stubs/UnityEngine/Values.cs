// Stand-in for Unity's UnityEngine.dll: its values, settings and small components, only the members
// that the game's scripts, the example and the tests call, with Unity's names and meanings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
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

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}

	public static class Random
	{
		private static System.Random source = new System.Random();

		public static int Range(int min, int max) => source.Next(min, max);

		/// <summary>
		/// Max is never returned in this stub, unlike Unity, whose float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);

		public static void InitState(int seed) => source = new System.Random(seed);
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class RenderSettings
	{
		public static Material skybox;

		public static Color ambientLight, fogColor;

		public static float fogDensity;
	}

	// A named placeholder: no shader or texture.
	public class Material : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public struct AnimatorStateInfo
	{
		internal string name, tag;

		public float normalizedTime;

		/// <summary>
		/// Matches the exact state name only in this stub; Unity's IsName also accepts the
		/// layer-qualified path.
		/// </summary>
		public bool IsName(string name) => name == this.name;

		public bool IsTag(string tag) => tag == this.tag;
	}

	// The controller is laid out by the host with AddState. Each frame, after the scripts' Update, a playing state
	// ends (back to the empty default state) once its length has passed or its bool is false; in the default state
	// the first added state whose bool is true starts. One change a frame.
	public class Animator : Behaviour
	{
		private List<(string name, string tag, string bool_name, float length)> states = new List<(string, string, string, float)>();

		[NonSerialized]
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		private int playing = -1;

		private float played;

		public void AddState(string name, string tag, string bool_name, float length) => states.Add((name, tag, bool_name, length));

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (playing < 0)
			{
				return new AnimatorStateInfo();
			}
			var state = states[playing];
			return new AnimatorStateInfo { name = state.name, tag = state.tag, normalizedTime = played / state.length };
		}

		internal void step()
		{
			if (playing < 0)
			{
				playing = states.FindIndex(state => GetBool(state.bool_name));
				played = 0f;
			}
			else
			{
				played += Time.deltaTime;
				if (played >= states[playing].length || !GetBool(states[playing].bool_name))
				{
					playing = -1;
				}
			}
		}
	}
}

namespace UnityEngine.AI
{
	// No navmesh data: the agent walks a straight line to its destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;

		private Vector3 destination;

		private bool stopped;

		public bool hasPath { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			stopped = false;
			// Always true in this stub; Unity returns false when the destination request fails.
			return true;
		}

		public void Stop() => stopped = true;

		public void Resume() => stopped = false;

		public void ResetPath() => hasPath = false;

		internal void step()
		{
			if (hasPath && !stopped)
			{
				transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	// Only its namespace is named by the scripts.
	public static class SceneManager
	{
	}
}
