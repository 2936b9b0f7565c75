// A stand-in for the Unity engine: the members that src/ calls, and Engine for the host's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public class Sprite
	{
		public string name;
	}

	public class GameObject
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<RectTransform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public static GameObject Find(string name)
		{
			return scene.Find(found => found.name == name);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return GetComponent<Transform>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		/// <summary>
		/// Width and height, by Axis.
		/// </summary>
		public readonly float[] size = new float[2];

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			this.size[(int)axis] = size;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		/// <summary>
		/// Calls the method named, private ones too, after time scaled seconds, then every
		/// repeatRate seconds (never when 0) until cancelled.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(pending => pending.target == this && pending.method == methodName);
		}
	}

	/// <summary>
	/// The host's side: loads a scene anew, runs frames and presses keys.
	/// </summary>
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		/// <summary>
		/// Scaled seconds since the scene was loaded.
		/// </summary>
		internal static double time;

		/// <summary>
		/// Drops the earlier scene's objects and invokes: a fresh start at time scale 1.
		/// </summary>
		public static void LoadScene()
		{
			GameObject.scene.Clear();
			invokes.Clear();
			started.Clear();
			time = 0;
			Time.timeScale = 1;
		}

		public static void PressKey(KeyCode key)
		{
			Input.pressed = key;
		}

		/// <summary>
		/// One frame of the given seconds: Start once on each behaviour before its first Update,
		/// then Update on each, then the invokes that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(made => made.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(started.Add))
				Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in behaviours)
				Call(behaviour, "Update");
			Input.pressed = null;
			foreach (Pending pending in invokes.Where(pending => pending.due <= time).ToList())
			{
				if (pending.repeat > 0)
					pending.due += pending.repeat;
				else
					invokes.Remove(pending);
				Call(pending.target, pending.method);
			}
		}

		static void Call(MonoBehaviour target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(target, null);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// The frame's seconds times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static KeyCode? pressed;

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed == key;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The device's size in pixels, which the host sets.
		/// </summary>
		public static int width, height;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>
		/// Asked afresh at each read: NotReachable when no network interface but loopback is up.
		/// </summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				return NetworkInterface.GetAllNetworkInterfaces().Any(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		/// <summary>
		/// The host program's assembly name.
		/// </summary>
		public static string productName { get { return Assembly.GetEntryAssembly().GetName().Name; } }
		public static string version { get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); } }

		/// <summary>
		/// There is no browser: prints the address.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		/// <summary>
		/// Saves PlayerPrefs, as Unity does on quitting, then ends the program.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Environment.Exit(0);
		}
	}

	/// <summary>
	/// Save keeps them in a file in the working folder, read back on first use.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					foreach (string[] line in File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t')) : new string[0][])
						values[line[0]] = line[1] == "int" ? int.Parse(line[2]) : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out object value) && value is int stored ? stored : 0;
		}

		public static float GetFloat(string key)
		{
			return Values.TryGetValue(key, out object value) && value is float stored ? stored : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + ((IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture)));
		}
	}
}
