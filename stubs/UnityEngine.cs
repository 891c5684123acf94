// A plain stand-in for the Unity engine, which can't be had here: only what the scripts call and
// what the host of example/ needs to run them. Application.RunFrame is not Unity's: it runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public static GameObject Find(string name)
		{
			return all.Find(go => go.name == name && go.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Looks in inactive children too, unlike Unity, which only returns a component found on an
		/// active GameObject.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found == null)
				{
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs at once even on an inactive GameObject; Unity waits until the object
			// becomes active.
			component.Call("Awake");
			return component;
		}

		/// <summary>
		/// A method that no component has is ignored; Unity's SendMessage logs an error when it
		/// finds no receiver.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				component.Call(methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(this, null);
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				// A null parent throws here; Unity moves the transform to the scene root.
				value.children.Add(this);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.routine = routine;
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			coroutines.RemoveAll(coroutine => coroutine.routine == routine);
		}

		internal static void Resume(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				coroutines.Remove(coroutine);
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			// A yield of null is due at once, so a routine started in Start or Update resumes
			// again in the same frame; Unity resumes it on the next frame.
			coroutine.resumeTime = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// t is not clamped; Unity's Vector3.Lerp clamps it to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white = new Color(1, 1, 1, 1);
		public static Color gray = new Color(0.5f, 0.5f, 0.5f, 1);
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
		public static float timeScale = 1;
	}

	public static class Application
	{
		const float frameStep = 1f / 32;
		static string nextLevel;
		public static string loadedLevelName = "";
		public static string persistentDataPath = ".";
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>
		/// Set by the host: builds the scene of the level named, once the old one is dropped.
		/// </summary>
		public static Action<string> levelLoader;

		public static void LoadLevel(string name)
		{
			nextLevel = name;
		}

		/// <summary>
		/// Runs one frame: Start where it is due, Update on active objects, then coroutines. A level
		/// loaded by the host between frames takes effect before the frame, one loaded in it after.
		/// </summary>
		public static void RunFrame()
		{
			LoadNextLevel();
			List<MonoBehaviour> behaviours = GameObject.all.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.Call("Update");
				}
			}
			foreach (Coroutine coroutine in MonoBehaviour.coroutines.ToArray())
			{
				if (Time.time >= coroutine.resumeTime && MonoBehaviour.coroutines.Contains(coroutine))
				{
					MonoBehaviour.Resume(coroutine);
				}
			}
			LoadNextLevel();
			Time.frameCount++;
			Time.time += frameStep * Time.timeScale;
		}

		static void LoadNextLevel()
		{
			if (nextLevel == null)
			{
				return;
			}
			foreach (GameObject go in GameObject.all)
			{
				go.destroyed = true;
			}
			GameObject.all.Clear();
			MonoBehaviour.coroutines.Clear();
			loadedLevelName = nextLevel;
			nextLevel = null;
			levelLoader(loadedLevelName);
		}
	}
}
