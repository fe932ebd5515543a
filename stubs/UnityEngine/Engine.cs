// Stand-in for the Unity host: the scene that it loads and the frames that it runs. Unity has no such class;
// the example and the tests call it where Unity would load a scene and run its player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static List<GameObject> scene = new List<GameObject>();

		internal static bool loading = true;

		private static List<(float due, IEnumerator routine)> routines = new List<(float, IEnumerator)>();

		private static float now;

		// An empty scene in loading mode: what is made now is awakened by Load.
		public static void Reset()
		{
			scene.Clear();
			routines.Clear();
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1f;
			now = 0f;
			loading = true;
		}

		// Takes the object and its children out of the scene: never found, updated or awakened; Instantiate copies it in.
		public static void MakePrefab(GameObject prefab) => scene.RemoveAll(prefab.tree().Contains);

		public static void Load()
		{
			loading = false;
			awaken(scene);
		}

		// One frame: Start, FixedUpdate (while time runs), Update, due invokes and coroutines, agents, animators.
		public static void Tick(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour behaviour in running<MonoBehaviour>().Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				call(behaviour, "Start", null);
			}
			if (Time.timeScale > 0f)
			{
				send("FixedUpdate");
			}
			send("Update");
			foreach ((float due, IEnumerator routine) due in routines.Where(routine => routine.due <= now).ToArray())
			{
				routines.Remove(due);
				step(due.routine);
			}
			foreach (NavMeshAgent agent in running<NavMeshAgent>())
			{
				agent.step();
			}
			foreach (Animator animator in running<Animator>())
			{
				animator.step();
			}
		}

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (int frame = (int)System.Math.Round(seconds / dt); frame > 0; frame--)
			{
				Tick(dt);
			}
		}

		private static T[] running<T>() where T : Behaviour
		{
			return scene.Where(each => each.activeInHierarchy).SelectMany(each => each.components.OfType<T>()).Where(each => each.enabled).ToArray();
		}

		private static void send(string message)
		{
			foreach (MonoBehaviour behaviour in running<MonoBehaviour>().Where(behaviour => behaviour.started))
			{
				if (behaviour.enabled)
				{
					call(behaviour, message, null);
				}
			}
		}

		// Awake then OnEnable of each active behaviour of these scene objects.
		internal static void awaken(IEnumerable<GameObject> objects)
		{
			foreach (GameObject each in objects.Where(each => each.activeInHierarchy && scene.Contains(each)).ToArray())
			{
				foreach (MonoBehaviour behaviour in each.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!behaviour.awoken)
					{
						behaviour.awoken = true;
						call(behaviour, "Awake", null);
					}
					if (behaviour.enabled)
					{
						call(behaviour, "OnEnable", null);
					}
				}
			}
		}

		// Runs a coroutine to its next yield; a WaitForSeconds resumes it after that much scaled time.
		internal static void step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add((now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
			}
		}

		internal static MethodInfo find(object target, string name)
		{
			return target.GetType().GetMethods(all).FirstOrDefault(method => method.Name == name && method.GetParameters().Length < 2);
		}

		internal static bool call(object target, string name, object value)
		{
			MethodInfo method = find(target, name);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			return method != null;
		}
	}
}
