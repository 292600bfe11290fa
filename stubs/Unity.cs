// Stand-in for the Unity engine (UnityEngine and its UI, Events, SceneManagement): plain objects
// with the members this project calls, and Engine for the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero => default;
		public static Vector2 down => new Vector2(0, -1);
		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => default;
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public class Object
	{
		public string name;

		// Clones the whole GameObject with its children and components, then wakes the clones.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = Owner(original), copy = source.Copy();
			return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Owner(copy).transform.position = position;
			return copy;
		}

		/// <summary>
		/// The cast makes destroying a component throw here; Unity destroys just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((Time.time + t, (GameObject)obj));

		/// <summary>
		/// Only MonoBehaviours in Engine.live are found here, active or not; Unity also finds other
		/// component types and skips inactive objects.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object => Engine.live.Find(b => b is T) as T;

		static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new RectTransform { gameObject = this });
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Only a flag here: behaviours on an inactive object still get Update, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

		internal GameObject Copy()
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.ConvertAll(c => c.Copy(copy));
			foreach (Transform child in transform.children) {
				child.gameObject.Copy().transform.SetParent(copy.transform);
			}
			copy.components.ForEach(Engine.Awaken);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new();
		/// <summary>
		/// A plain field here, not derived from the parent as Unity's world position is.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// A null parent throws here; in Unity SetParent(null) moves the object to the root.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
		}

		internal override Component Copy(GameObject owner)
		{
			Transform copy = (Transform)base.Copy(owner);
			copy.parent = null;
			copy.children = new();
			return copy;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		/// <summary>
		/// Writes "sound: " and the clip name to standard output instead of playing audio.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	public static class Resources
	{
		// In ordinal order of path, as a folder listing gives it: "10" comes before "2".
		internal static SortedDictionary<string, Object> assets = new(StringComparer.Ordinal);

		// The host's part: puts an asset where the Resources folder would hold it.
		public static void Add(string path, Object asset)
		{
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets[path] = asset;
		}

		/// <summary>
		/// A missing path throws KeyNotFoundException here, where Unity's Resources.Load returns
		/// null.
		/// </summary>
		public static T Load<T>(string path) where T : Object => As<T>(assets[path]);

		public static T[] LoadAll<T>(string path) where T : Object =>
			assets.Where(a => a.Key.StartsWith(path, StringComparison.Ordinal)).Select(a => As<T>(a.Value)).Where(a => a != null).ToArray();

		// A GameObject asset loads as one of its components, e.g. its Transform.
		static T As<T>(Object asset) where T : Object => asset as T ?? (asset as GameObject)?.components.Find(c => c is T) as T;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Random
	{
		static System.Random random = new();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 1/64 s here, unlike Unity's measured frame time.
		/// </summary>
		public static float deltaTime => 1f / 64;
	}

	// Awake at once, Start before the next frame; then each frame Update, due Invokes, due Destroys.
	public static class Engine
	{
		internal static List<MonoBehaviour> live = new(), starts = new();
		internal static List<(float time, MonoBehaviour target, string method)> invokes = new();
		internal static List<(float time, GameObject target)> destroys = new();

		// An empty world: no objects, timers, assets or PlayerPrefs, and no video ad loaded.
		public static void Reset()
		{
			live.Clear();
			starts.Clear();
			invokes.Clear();
			destroys.Clear();
			Resources.assets.Clear();
			PlayerPrefs.ints.Clear();
			VideoAds.RewardedVideo.ready = false;
		}

		// Runs frames of 1/64 s for the given time.
		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end;) {
				Time.time += Time.deltaTime;
				Take(starts, b => true).ForEach(b => Call(b, "Start"));
				live.ToList().ForEach(b => Call(b, "Update"));
				Take(invokes, i => i.time <= Time.time).FindAll(i => live.Contains(i.target)).ForEach(i => Call(i.target, i.method));
				Take(destroys, d => d.time <= Time.time).ForEach(d => Remove(d.target));
			}
		}

		internal static void Awaken(Component component)
		{
			if (component is MonoBehaviour behaviour) {
				live.Add(behaviour);
				starts.Add(behaviour);
				Call(behaviour, "Awake");
			}
		}

		static List<T> Take<T>(List<T> list, Predicate<T> due)
		{
			List<T> taken = list.FindAll(due);
			list.RemoveAll(due);
			return taken;
		}

		static void Remove(GameObject gameObject)
		{
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			live.RemoveAll(gameObject.components.Contains);
			starts.RemoveAll(gameObject.components.Contains);
			gameObject.transform.children.ToList().ForEach(child => Remove(child.gameObject));
		}

		static void Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new();

		// A clone's button has no listeners of its own yet.
		internal override Component Copy(GameObject owner)
		{
			Button copy = (Button)base.Copy(owner);
			copy.onClick = new UnityEvent();
			return copy;
		}
	}

	public class ScrollRect : Component
	{
		public RectTransform content;
		public Vector2 velocity;
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action listeners;

		public void AddListener(Action call) => listeners += call;

		public void Invoke() => listeners?.Invoke();
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Empty here; Unity's SceneManager has members such as LoadScene.
	/// </summary>
	public static class SceneManager { }
}
