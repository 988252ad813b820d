// Stand-in for the Unity engine (UnityEngine), which is the host and is not rebuilt: objects,
// components and services with only the members that the game's scripts call. Nothing is
// rendered or heard. Engine.cs holds the frame loop that the start program (host/) drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only a null reference counts as false in this stub, whereas Unity also treats an object that
	/// has been destroyed as false.
	/// </summary>
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Copies the GameObject with its components and fields, as a new object of the scene.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components)
				if (!(c is Transform))
					copy.components.Add(c.CopyTo(copy));
			// Only the source object and its components are copied here, so children of the source
			// are left out, whereas Unity's Instantiate clones the whole hierarchy beneath it.
			if (original is GameObject) return (T)(object)copy;
			return (T)(object)copy.GetComponent(original.GetType());
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// This object first, then its active children, depth first.
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null && child.gameObject.activeInHierarchy)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		// Calls the method on every component that has it, public or private.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				received |= Engine.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name is matched in this stub, whereas Unity's Find also accepts a path
		/// such as "Parent/Child" through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Keeps the world position and rotation, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public enum KeyCode { Escape }

	// The state is set by the start program's commands (Engine.held, axes, acceleration).
	public static class Input
	{
		public static Vector3 acceleration { get { return Engine.acceleration; } }

		public static bool GetMouseButton(int button) { return Engine.held.Contains("mouse" + button); }

		public static bool GetButton(string buttonName) { return Engine.held.Contains(buttonName); }

		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key.ToString()); }

		public static float GetAxis(string axisName)
		{
			float value;
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	// Kept in a plain file, one "key<TAB>type<TAB>value" a line, so saved data lasts between runs.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		// Hook for the start program and the tests: which file holds the saved data.
		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
				values[line[0]] = line[1] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }

		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			File.WriteAllLines(file, values.OrderBy(p => p.Key).Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer }

	public static class Application
	{
		public static int loadedLevel { get { return Engine.scene; } }

		/// <summary>
		/// Always LinuxPlayer in this stub, whereas Unity reports the platform the game actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// The switch happens at the end of the frame.
		public static void LoadLevel(int index) { Engine.pending = index; }

		public static void Quit() { Engine.quit = true; Debug.Log("Application quits"); }

		/// <summary>
		/// The link is only logged here, whereas Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Opens " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>
		/// Has an empty body, so nothing is drawn or logged, whereas Unity draws the line in the
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmo line " + from + " to " + to + " " + color); }

		public static void DrawCube(Vector3 center, Vector3 size) { Debug.Log("Gizmo cube at " + center + " size " + size + " " + color); }
	}

	public static class GUI
	{
		// True on the frame after the start program pressed that label.
		public static bool Button(Rect position, string text) { return Engine.pressed.Contains(text); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("The device vibrates"); }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		// Nothing is heard: Play says which sound starts, and with no clip to end it keeps playing.
		public bool isPlaying;

		public void Play() { isPlaying = true; Debug.Log(name + " plays"); }
	}

	public class AudioListener : Behaviour { }

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public float startSpeed;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		Material own;

		// This renderer's own instance of its material.
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class Sprite : Object { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
		public int fillOrigin;
	}

	public class Button : Behaviour { }
}
