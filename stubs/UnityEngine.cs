// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is not here and which no
// registry serves. It holds the members that src/gameplan.cs calls, doing what Unity does with them
// as plainly as it can, and the host's means (marked "Host:") to build a scene, load it, step its
// frames and read it back. Nothing is drawn, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>Host: whether Destroy was called on this object.</summary>
		public bool destroyed { get; private set; }

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public string name;
		public string tag;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.behaviours.Add(behaviour);
			return component;
		}

		/// <summary>Calls the method of that name, private ones too, on each behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Collider : Component
	{
	}

	public class Light : Component
	{
		public float intensity;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out var value) && value;
		}
	}

	public class Animation : Component
	{
		string playing;

		public void Play(string animation)
		{
			playing = animation;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Schedule(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.pending.RemoveAll(p => p.behaviour == this && p.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.pending.Any(p => p.behaviour == this && p.method == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		internal void Call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1, 0, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		/// <summary>Host: the keys held down in this frame.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Ints by key, 0 when unset, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out var value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void Save()
		{
		}

		/// <summary>Host: whether the key was set.</summary>
		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		/// <summary>Host: forgets every key, as a new install would.</summary>
		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		/// <summary>Set by the host when it loads a scene (Engine.Load).</summary>
		public static int loadedLevel { get; internal set; }

		/// <summary>Host: the scene that LoadLevel asked for, until the host loads it.</summary>
		public static int? levelAsked { get; internal set; }

		public static void LoadLevel(int index)
		{
			levelAsked = index;
		}
	}

	/// <summary>
	/// Host: the player loop that Unity runs. Invoke calls and coroutine waits run on scaled time,
	/// so a timeScale of 0 freezes them, while Update is called every frame all the same.
	/// </summary>
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour behaviour;
			public string method;
			public IEnumerator routine;
			public double due;
			public float rate;
		}

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> pending = new List<Pending>();
		static double time;

		internal static void Schedule(MonoBehaviour behaviour, string method, float delay, float rate)
		{
			pending.Add(new Pending { behaviour = behaviour, method = method, due = time + delay, rate = rate });
		}

		/// <summary>Runs the coroutine to its next yield, which in gameplan is always a WaitForSeconds.</summary>
		internal static void Resume(MonoBehaviour behaviour, IEnumerator routine)
		{
			if (routine.MoveNext())
				pending.Add(new Pending { behaviour = behaviour, routine = routine, due = time + ((WaitForSeconds)routine.Current).seconds });
		}

		/// <summary>One frame of that many real seconds: Update, then the calls that fell due.</summary>
		public static void Step(double seconds)
		{
			Time.deltaTime = (float)(seconds * Time.timeScale);
			time += seconds * Time.timeScale;
			foreach (var behaviour in behaviours.ToList())
				if (behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed)
					behaviour.Call("Update");
			Pending next;
			while ((next = pending.Where(p => p.due <= time + 1e-6).OrderBy(p => p.due).FirstOrDefault()) != null)
			{
				if (next.rate > 0)
					next.due += next.rate;
				else
					pending.Remove(next);
				if (next.routine != null)
					Resume(next.behaviour, next.routine);
				else
					next.behaviour.Call(next.method);
			}
		}

		/// <summary>Loads scene `level`: the old scene's behaviours and their pending calls end.</summary>
		public static void Load(int level)
		{
			behaviours.Clear();
			pending.Clear();
			Application.loadedLevel = level;
			Application.levelAsked = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}
}
