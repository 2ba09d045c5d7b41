// Stand-in for the rest of the Unity API the scripts call: time, input, prefs, scenes, UI, audio,
// meshes and physics data. Audio, movies and URLs are printed, not played or opened.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keys.Contains (key);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept, and only in memory; unlike Unity, nothing survives the process.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}

		/// <summary>
		/// This does nothing in the stub, while Unity writes the preferences to disk.
		/// </summary>
		public static void Save ()
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Out.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Engine.Out.WriteLine ("error: " + message);
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool isEditor { get { return false; } }

		public static void LoadLevel (string name)
		{
			Engine.Load (Engine.SceneIndex (name));
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			return Engine.LoadAsync (Engine.SceneIndex (name));
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("open URL: " + url);
		}
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		public static void PlayFullScreenMovie (string path, Color background, FullScreenMovieControlMode mode)
		{
			Debug.Log ("movie: " + path);
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets ()
		{
		}
	}

	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		public float volume = 1;

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("sound: " + name + " plays " + (clip ? clip.name : "nothing") + (loop ? ", looped" : "") + " at volume " + volume);
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return Engine.Active ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled); }
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])points.Clone (); } set { points = (Vector3[])value.Clone (); } }

		public void RecalculateNormals ()
		{
		}

		/// <summary>
		/// Both recalculations are empty here, while Unity computes normals and bounds from the
		/// vertices.
		/// </summary>
		public void RecalculateBounds ()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		internal override Component Clone ()
		{
			var c = (MeshFilter)base.Clone ();
			c.mesh = new Mesh { name = mesh.name, vertices = mesh.vertices };
			return c;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
	}

	public class WheelCollider : Component
	{
		/// <summary>
		/// This is a settable field that defaults to true, while Unity computes the value from
		/// wheel contact and makes it read-only.
		/// </summary>
		public bool isGrounded = true;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;

		public ContactPoint (Vector3 point, Vector3 normal)
		{
			this.point = point;
			this.normal = normal;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public ContactPoint[] contacts { get; }
		public Vector3 relativeVelocity { get; }

		public Collision (GameObject other, ContactPoint[] contacts, Vector3 relativeVelocity)
		{
			gameObject = other;
			this.contacts = contacts;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int index)
		{
			Engine.Load (index);
		}

		public static AsyncOperation LoadSceneAsync (string name)
		{
			return Engine.LoadAsync (Engine.SceneIndex (name));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

// Namespaces the scripts name in a using and take nothing from.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}

namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
	}
}
