// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the members that the
// game's scripts call, and Engine, a plain runner that builds the scenes the player registers, sends the engine's
// messages, and runs frames, coroutines and Invoke calls. No physics and no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The stand-in's own runner: what the engine does between the scripts' calls.
	/// </summary>
	public static class Engine
	{
		class Waiting
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float left;
		}

		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static string pendingScene;
		static List<Waiting> waiting = new List<Waiting>();

		/// <summary>
		/// Ends the objects on screen (OnDestroy; their coroutines and Invoke calls stop), builds the named scene and
		/// sends Awake to every component, then Start to those shown.
		/// </summary>
		public static void Load(string name)
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				Send(gameObject, "OnDestroy");
			}
			objects.Clear();
			waiting.Clear();
			pendingScene = null;
			scenes[name]();
			// Awake goes to every component, hidden objects included, where Unity wakes an object
			// only once it is active in the hierarchy.
			foreach (GameObject gameObject in objects.ToArray())
			{
				Send(gameObject, "Awake");
			}
			StartShown();
		}

		public static void StartShown()
		{
			foreach (MonoBehaviour behaviour in Shown())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			StartShown();
			List<Waiting> due = waiting.ToList();
			foreach (MonoBehaviour behaviour in Shown())
			{
				Send(behaviour, "Update");
			}
			// Due coroutines resume whether or not their object is still shown, while Unity stops
			// an object's coroutines when it is deactivated.
			foreach (Waiting next in due)
			{
				next.left -= Time.deltaTime;
				if (next.left > 0.0001f)
				{
					continue;
				}
				waiting.Remove(next);
				if (next.routine != null)
				{
					Step(next.owner, next.routine);
				}
				else
				{
					Send(next.owner, next.method);
				}
			}
			Input.keysDown.Clear();
			Input.axes.Clear();
		}

		static List<MonoBehaviour> Shown()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext())
				{
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add(new Waiting { owner = owner, routine = routine, left = wait == null ? 0f : wait.seconds });
		}

		internal static void Later(MonoBehaviour owner, string method, float seconds)
		{
			waiting.Add(new Waiting { owner = owner, method = method, left = seconds });
		}

		/// <summary>
		/// Calls the component's method of that name, private or not, as GameObject.SendMessage does.
		/// </summary>
		public static void Send(Component target, string message, params object[] args)
		{
			// A component without the method is skipped with no error, where Unity's SendMessage
			// by default logs one when nothing receives it.
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		public static void Send(GameObject target, string message, params object[] args)
		{
			foreach (Component component in target.GetComponents<Component>())
			{
				Send(component, message, args);
			}
		}

		/// <summary>
		/// Prints a script's exception, as the engine's console does.
		/// </summary>
		public static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Tests only for null; Unity's conversion also gives false for an object that has been
		/// destroyed.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>
		/// Makes a bare GameObject with only a Transform, copying position and angles but no
		/// components or children, where Unity clones the whole object; anything not a GameObject
		/// throws InvalidCastException here.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			return copy;
		}
	}

	public class GameObject : Object
	{
		List<Component> components = new List<Component>();

		bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// A Transform subclass (RectTransform) takes the place of the object's Transform.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			if (component is Transform replacement)
			{
				replacement.parent = transform?.parent;
				components.Remove(transform);
				transform = replacement;
			}
			components.Add(component);
			return component;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag: Unity also sends OnEnable or OnDisable and, on first activation,
		/// Awake, none of which this stub does.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, methodName, time);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// A child's position and angles are kept as given, with no parent-space math.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position { get; set; }

		public Transform parent { get; set; }

		public Vector3 eulerAngles { get; set; }

		public Vector3 localEulerAngles
		{
			get { return eulerAngles; }
			set { eulerAngles = value; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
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

		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(Dot(this, this)); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 1E-05f ? this * (1f / magnitude) : new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>
		/// Turns current toward target by at most maxRadiansDelta, and moves its length toward target's by at most
		/// maxMagnitudeDelta.
		/// </summary>
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float length = current.magnitude + Mathf.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
			Vector3 from = current.normalized;
			Vector3 to = target.normalized;
			float cos = Mathf.Clamp(Dot(from, to), -1f, 1f);
			if (Math.Acos(cos) <= maxRadiansDelta)
			{
				return to * length;
			}
			Vector3 across = (to - from * cos).normalized;
			return (from * (float)Math.Cos(maxRadiansDelta) + across * (float)Math.Sin(maxRadiansDelta)) * length;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static implicit operator Vector4(Vector2 v)
		{
			return new Vector4 { x = v.x, y = v.y };
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Mathf.Deg2Rad / 2.0;
			float s = (float)Math.Sin(half);
			return new Quaternion { x = ax * s, y = ay * s, z = az * s, w = (float)Math.Cos(half) };
		}

		/// <summary>
		/// Turns about Z, then X, then Y, as Unity does.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, 0f, 1f, 0f) * AngleAxis(x, 1f, 0f, 0f) * AngleAxis(z, 0f, 0f, 1f);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
			double yaw = Math.Atan2(forward.x, forward.z);
			return Euler((float)(pitch / Mathf.Deg2Rad), (float)(yaw / Mathf.Deg2Rad), 0f);
		}

		public Vector3 eulerAngles
		{
			get
			{
				double pitch = Math.Asin(Mathf.Clamp(2f * (w * x - y * z), -1f, 1f));
				double yaw = Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
				double roll = Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees(double radians)
		{
			double degrees = radians / Mathf.Deg2Rad;
			return (float)(degrees < -0.00001 ? degrees + 360.0 : Math.Max(degrees, 0.0));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion
			{
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				z = a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Only F is defined, with Unity's value; Unity's KeyCode names every key.
	/// </summary>
	public enum KeyCode
	{
		F = 102
	}

	/// <summary>
	/// The player sets the keys down and the axes for the next frame; Engine.Frame clears them.
	/// </summary>
	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// An axis not set for this frame reads 0, where Unity throws ArgumentException for an axis
		/// name missing from its input settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	/// <summary>
	/// Keeps its ints in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Lost when the program ends, unlike Unity, which keeps PlayerPrefs between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// Writes a blank placeholder file under the name given.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			File.WriteAllBytes(filename, new byte[0]);
			Console.WriteLine("Screenshot saved: " + filename);
		}

		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Opens " + url);
		}

		/// <summary>
		/// Does not end the process, unlike Unity's player build: it prints and raises quitting,
		/// and the player's handler ends its read loop.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("The game quits");
			quitting?.Invoke();
		}
	}

	/// <summary>
	/// Load returns the blank placeholder that the player registered under that name, and null for any other.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, GameObject asset)
		{
			Engine.objects.Remove(asset);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody { get; set; }
	}

	public class RenderTexture : Object
	{
	}

	public class Material : Object
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(string name)
		{
			this.name = name;
		}

		public void SetFloat(string name, float value)
		{
			values[name] = value.ToString(CultureInfo.InvariantCulture);
		}

		public void SetVector(string name, Vector4 value)
		{
			values[name] = value;
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// No renderer: prints the material's name and the values set on it.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			Console.WriteLine("Blit " + mat.name + string.Concat(mat.values.Select(v => " " + v.Key + "=" + v.Value)));
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Image : Behaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// As in Unity, the scene loads at the end of the frame: the player asks Engine to load it.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}
	}
}
