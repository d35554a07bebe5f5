// Stand-in for the Unity engine, which can't be had here: the members the level's scripts call, and the
// host's side (Host) that runs frames and delivers collisions and button presses. It draws nothing,
// simulates no physics, and a parent neither moves nor turns its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = (target - current).magnitude;
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	/// <summary>Holds only the Euler angles, in degrees.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public class Object
	{
		public string name;

		/// <summary>Copies a GameObject with its tag, active state and components, not its children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original, clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.SetActive(source.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour script)
					script.started = false;
				clone.components.Add(copy);
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 position, localEulerAngles, localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();

		public Quaternion rotation
		{
			get => new Quaternion { eulerAngles = localEulerAngles };
			set => localEulerAngles = value.eulerAngles;
		}

		public Vector3 forward
		{
			get
			{
				float pitch = localEulerAngles.x * MathF.PI / 180, heading = localEulerAngles.y * MathF.PI / 180;
				return new Vector3(MathF.Cos(pitch) * MathF.Sin(heading), -MathF.Sin(pitch), MathF.Cos(pitch) * MathF.Cos(heading));
			}
		}

		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public void SetParent(Transform parent) => parent.children.Add(this);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			localEulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the named coroutine to its first yield now; the host resumes it when its wait is over.</summary>
		public void StartCoroutine(string methodName) =>
			Host.Resume((IEnumerator)GetType().GetMethod(methodName, Host.Any).Invoke(this, null));
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		public Vector3 velocity;
	}

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour { }

	public class AudioClip : Object { }

	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string animation) => playing = animation;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	/// <summary>The engine's host side: the scene's objects, the frame loop and what the player does.</summary>
	public static class Host
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(IEnumerator routine, float due)> waiting = new List<(IEnumerator, float)>();

		/// <summary>Empties the scene, the coroutines, the clock and the saved preferences.</summary>
		public static void Clear()
		{
			objects.Clear();
			waiting.Clear();
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1;
			Time.deltaTime = Time.time = 0;
		}

		/// <summary>One frame: Start where not yet run, Update, the coroutines that are due, LateUpdate.</summary>
		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			// A Start may show more objects, whose scripts start in the same frame.
			List<MonoBehaviour> starting;
			while ((starting = Running().Where(s => !s.started).ToList()).Count > 0)
				foreach (MonoBehaviour script in starting)
				{
					script.started = true;
					Send(script, "Start", Any);
				}
			Call("Update");
			foreach (var due in waiting.Where(w => w.due <= Time.time).ToList())
			{
				waiting.Remove(due);
				Resume(due.routine);
			}
			Call("LateUpdate");
		}

		/// <summary>BY hits TARGET: OnCollisionEnter on TARGET's scripts.</summary>
		public static void Collide(GameObject target, GameObject by) =>
			Scripts(target).ForEach(s => Send(s, "OnCollisionEnter", Any, new Collision { gameObject = by }));

		/// <summary>A button press: the named public method on TARGET's scripts. False where none has it.</summary>
		public static bool Press(GameObject target, string method) =>
			Scripts(target).Count(s => Send(s, method, BindingFlags.Instance | BindingFlags.Public)) > 0;

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Call(string method) => Running().Where(s => s.started).ToList().ForEach(s => Send(s, method, Any));

		static List<MonoBehaviour> Scripts(GameObject o) => o.components.OfType<MonoBehaviour>().ToList();

		static List<MonoBehaviour> Running() => objects.Where(o => o.activeSelf).SelectMany(Scripts).Where(s => s.enabled).ToList();

		static bool Send(MonoBehaviour script, string method, BindingFlags flags, params object[] args)
		{
			MethodInfo found = script.GetType().GetMethod(method, flags);
			found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			return found != null;
		}
	}
}

// The scripts only say `using UnityEngine.UI;`: another assembly sees a namespace only through a type in it.
namespace UnityEngine.UI
{
	internal class Placeholder { }
}
