// Stand-in for the Unity engine (UnityEngine), the host of these scripts: only the members the game
// calls, plus EngineLoop, the frame loop that the engine itself runs. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Removes a component from its object, or an object with all its children.</summary>
		public static void Destroy(Object obj)
		{
			// Destruction is immediate here; Unity defers it to the end of the frame.
			if (obj is Component component)
			{
				component.gameObject.mComponents.Remove(component);
				return;
			}
			GameObject go = (GameObject)obj;
			for (int ii = go.transform.childCount - 1; ii >= 0; --ii)
				Destroy(go.transform.GetChild(ii).gameObject);
			go.transform.SetParent(null);
			go.mDestroyed = true;
			GameObject.sAll.Remove(go);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject.transform;
		public T GetComponent<T>() => mGameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> sAll = new List<GameObject>();
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mDestroyed;
		private bool mActiveSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform, whereas Unity's new GameObject gets a plain
			// Transform.
			transform = new RectTransform { mGameObject = this };
			sAll.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => mActiveSelf;
		internal bool activeInHierarchy => !mDestroyed && mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => mActiveSelf = value;

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		internal Component GetComponent(Type type) => type.IsInstanceOfType(transform) ? transform : mComponents.Find(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.mGameObject = this;
			mComponents.Add(component);
			// Awake runs even on an inactive object here; Unity waits until the object is
			// activated.
			EngineLoop.Call(component, "Awake");
			return component;
		}

		/// <summary>The first active object of that name, or null.</summary>
		public static GameObject Find(string name) => sAll.Find(go => go.name == name && go.activeInHierarchy);

		/// <summary>Calls the method of that name, private too, on each of the object's MonoBehaviours.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A method that no behaviour has is skipped silently, whereas Unity's default logs an
			// error when there is no receiver.
			foreach (MonoBehaviour behaviour in mComponents.OfType<MonoBehaviour>().ToList())
				EngineLoop.Call(behaviour, methodName, value);
		}
	}

	public class Transform : Component
	{
		private Transform mParent;
		private readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Transform parent => mParent;
		public int childCount => mChildren.Count;
		public Transform GetChild(int index) => mChildren[index];
		/// <summary>
		/// Parent rotation and scale are ignored; this is just the sum of the local positions.
		/// </summary>
		public Vector3 position => mParent == null ? localPosition : mParent.position + localPosition;

		public void SetParent(Transform parent)
		{
			mParent?.mChildren.Remove(this);
			mParent = parent;
			mParent?.mChildren.Add(this);
		}

		public void SetAsLastSibling() => SetParent(mParent);
	}

	/// <summary>Every object's transform; anchoredPosition is localPosition's x and y.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	/// <summary>
	/// Stand-in only: what the engine does each frame. Play sets Time.deltaTime, then calls Start once
	/// and Update, by name, private too, on the MonoBehaviours of every active object.
	/// </summary>
	public static class EngineLoop
	{
		private static readonly HashSet<Component> sStarted = new HashSet<Component>();

		public static void Play(float dt, int frames = 1)
		{
			for (int ff = 0; ff < frames; ++ff)
			{
				Time.deltaTime = dt;
				List<MonoBehaviour> live = GameObject.sAll.Where(go => go.activeInHierarchy)
					.SelectMany(go => go.mComponents.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour behaviour in live.Where(sStarted.Add).ToList())
					Call(behaviour, "Start");
				foreach (MonoBehaviour behaviour in live.Where(b => b.gameObject.activeInHierarchy))
					Call(behaviour, "Update");
			}
		}

		internal static void Call(Component target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, Array.ConvertAll(args, a => a.GetType()), null);
			info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	/// <summary>
	/// Holds only Euler angles, not Unity's x, y, z and w components.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random
	{
		private static readonly System.Random sRandom = new System.Random();
		/// <summary>
		/// NextDouble never returns 1, whereas Unity's Random.value can.
		/// </summary>
		public static float value => (float)sRandom.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public int priority;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only a flag is set; no sound is played.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Material : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Stands for the Android side: records each call in Calls ("class.method(args)") and prints it;
	/// answers nothing. Android's later reply is GameObject.Find(name).SendMessage(method, json).
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		private readonly string mClassName;

		public AndroidJavaObject(string className) => mClassName = className;

		public void Call(string methodName, params object[] args)
		{
			string call = mClassName + "." + methodName + "(" + string.Join(", ", args) + ")";
			Calls.Add(call);
			Console.WriteLine("Android: " + call);
		}

		/// <summary>Releases the reference to the Java object; nothing is held here.</summary>
		public void Dispose() { }
	}
}
