// Stand-in for the Unity engine: only the members that the game's scripts call. Nothing is drawn;
// the host program (example/) builds the scene, sends Awake, Start and Update, and advances Time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return this.gameObject.transform; } }

		public override string name { get { return this.gameObject.name; } }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Collider : Component
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main;

		public float fieldOfView = 60;
		public float aspect = 1;

		/// <summary>
		/// Camera.main is the last camera built here, whereas Unity gives the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public Camera ()
		{
			main = this;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;
	}

	public class GameObject : Object
	{
		public Transform transform;
		public Renderer renderer;
		public bool activeSelf = true;

		List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			this.transform = new Transform { gameObject = this };
			this.renderer = new Renderer { gameObject = this };
		}

		/// <summary>
		/// Only the flag changes here; in Unity an inactive object also stops getting Update, but
		/// here it is still sent.
		/// </summary>
		public void SetActive (bool value)
		{
			this.activeSelf = value;
		}

		// Only adds: Awake comes from the host once the scene is wired, as a scene load does.
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			this.components.Add (component);
			return component;
		}

		public Component GetComponent (Type type)
		{
			return this.components.Find (type.IsInstanceOfType);
		}

		/// <summary>
		/// A message no component takes is dropped silently here, where Unity's default logs an
		/// error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in this.components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new object[] { value });
				}
			}
		}
	}

	public class Material
	{
		public Color color = new Color (1, 1, 1, 1);
		public Texture mainTexture;
		public Shader shader;
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
	}

	// A blank placeholder: no pixels are kept.
	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Any index other than 0 gives y here, where Unity throws for indexes past 1.
		/// </summary>
		public float this [int index] { get { return index == 0 ? this.x : this.y; } }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float) Math.PI / 180;

		public static float Tan (float f)
		{
			return (float) Math.Tan (f);
		}

		public static float Clamp01 (float value)
		{
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		public static float SmoothStep (float from, float to, float t)
		{
			t = Clamp01 (t);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}
	}

	public static class Time
	{
		public static float timeSinceLevelLoad;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static float Range (float min, float max)
		{
			// The result stays below max, where Unity's float Range can return max itself.
			return min + (float) generator.NextDouble () * (max - min);
		}
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Application
	{
		// The game runs as a player, never in the editor.
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// Only logs the URL, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}
