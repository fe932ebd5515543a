// Stand-in for Unity's UnityEngine.dll: its object model (objects, components, behaviours, transforms),
// only the members that the game's scripts, the example and the tests call, with Unity's names and meanings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		/// <summary>
		/// This stub does not overload == as Unity does, so a destroyed object still compares
		/// unequal to null; only this bool conversion sees it as gone.
		/// </summary>
		public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

		public static T Instantiate<T>(T original) where T : Object
		{
			// A component passed here throws an InvalidCastException in this stub, unlike Unity,
			// which clones the component's whole object and returns the copy of that component.
			Transform transform = ((GameObject)(Object)original).transform;
			return Instantiate(original, transform.position, transform.rotation);
		}

		// Copies the hierarchy; each component gets the original's public field values, arrays copied and
		// references into the hierarchy pointed at the copy. Awakened at once once the scene is loaded.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = copy_tree((GameObject)(Object)original, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies.Where(pair => pair.Key is Component))
			{
				for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (var field in type.GetFields(Engine.all | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if ((field.IsPublic || type.Assembly == typeof(Object).Assembly) && !field.IsDefined(typeof(NonSerializedAttribute), false))
						{
							field.SetValue(pair.Value, remap(field.GetValue(pair.Key), copies));
						}
					}
				}
			}
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Engine.loading)
			{
				Engine.awaken(copy.tree());
			}
			return (T)(Object)copy;
		}

		private static GameObject copy_tree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.SetParent(parent);
			foreach (Component component in original.components.Skip(1))
			{
				copies[component] = copy.add((Component)Activator.CreateInstance(component.GetType()));
			}
			foreach (Transform child in original.transform.children)
			{
				copy_tree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		private static object remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object original && copies.TryGetValue(original, out Object copy))
			{
				return copy;
			}
			if (value is Array array)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(remap(array.GetValue(i), copies), i);
				}
				return array;
			}
			return value;
		}

		public static void Destroy(Object target)
		{
			// This stub only sets a flag and removes a component from its list; a destroyed
			// GameObject stays in the scene and is still found and updated. Unity removes it at
			// the end of the frame.
			target.destroyed = true;
			if (target is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted in this stub; Unity throws when a tag is set that is not defined
		/// in its tag list.
		/// </summary>
		public string tag = "Untagged";

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)add(new Transform());
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was_active = activeInHierarchy;
			activeSelf = value;
			if (!was_active && activeInHierarchy && !Engine.loading)
			{
				Engine.awaken(tree());
			}
		}

		internal Component add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new() => (T)add(new T());

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// This stub also searches inactive children, unlike Unity, whose default call skips
		/// components on inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() => tree().SelectMany(each => each.components.OfType<T>()).FirstOrDefault();

		public T GetComponentInParent<T>()
		{
			Transform above = transform;
			while (above != null && above.GetComponent<T>() == null)
			{
				above = above.parent;
			}
			return above == null ? default : above.GetComponent<T>();
		}

		// Self first, then each child's tree.
		internal IEnumerable<GameObject> tree() => transform.children.SelectMany(child => child.gameObject.tree()).Prepend(this);

		// Calls the method of that name (public or not, 0 or 1 parameter) on every behaviour of the object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				received |= Engine.call(behaviour, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			foreach (GameObject each in tree().ToArray())
			{
				each.SendMessage(methodName, parameter, options);
			}
		}

		private static IEnumerable<GameObject> active => Engine.scene.Where(each => each.activeInHierarchy);

		public static GameObject Find(string name) => active.FirstOrDefault(each => each.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => active.FirstOrDefault(each => each.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => active.Where(each => each.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => StartCoroutine(invoke(methodName, time));

		private IEnumerator invoke(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.call(this, methodName, null);
		}

		public void StartCoroutine(IEnumerator routine) => Engine.step(routine);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.find(this, methodName).Invoke(this, null));
	}

	// Positions are the parent's plus the local one: the stand-in has no rotated or scaled parents.
	public class Transform : Component
	{
		public Vector3 localPosition;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		[field: NonSerialized]
		public Transform parent { get; private set; }

		[NonSerialized]
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform new_parent)
		{
			parent?.children.Remove(this);
			parent = new_parent;
			new_parent?.children.Add(this);
		}

		// Turns about the y axis to face the target.
		public void LookAt(Transform target)
		{
			Vector3 to = target.position - position;
			double half = Math.Atan2(to.x, to.z) / 2;
			rotation = new Quaternion(0f, (float)Math.Sin(half), 0f, (float)Math.Cos(half));
		}
	}
}
