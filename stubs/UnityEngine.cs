// Plain stand-in for the Unity engine: no player, rendering or scenes, only the members the menu
// scripts and their host use. Objects keep their components and active flags, PlayerPrefs keeps
// its values in a text file, and Application records what it was asked.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Animator : Behaviour { }

	public class Sprite
	{
		public string name;
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform>();
		Transform parent_;

		public Transform parent
		{
			get { return parent_; }
			set { parent_ = value; value.children.Add(this); }
		}

		// A direct child by name, or null.
		public Transform Find(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public class GameObject
	{
		public string name;
		public readonly Transform transform;
		List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	// Kept across runs in a text file, one "key<TAB>value" line each.
	public static class PlayerPrefs
	{
		static string path_ = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		// The file's path; setting it makes the next use read that file.
		public static string path
		{
			get { return path_; }
			set { path_ = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path_))
						foreach (string[] pair in File.ReadAllLines(path_).Select(line => line.Split('\t', 2)).Where(pair => pair.Length == 2))
							values[pair[0]] = pair[1];
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(path_, values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	// There is no player, scene or browser here: each request is recorded for the host to show.
	public static class Application
	{
		public static bool quit;
		public static int loadedLevel = -1;
		public static string openedURL;

		public static void Quit() { quit = true; }
		public static void LoadLevel(int index) { loadedLevel = index; }
		public static void OpenURL(string url) { openedURL = url; }
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class InputField : Component
	{
		public string text = "";
	}
}
