// Stand-in for the Unity engine: only the API that src/ calls, doing its plain work, so the scripts
// compile and run under the host program. No rendering, physics or audio output.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.active = original.active;
			copy.comps.Clear();
			foreach (Component c in original.comps)
			{
				Component n = (Component)c.MemberwiseClone();
				n.gameObject = copy;
				copy.comps.Add(n);
			}
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		// Every object made since the host last cleared it: the scene as the host sees it.
		public static List<GameObject> scene = new List<GameObject>();

		internal List<Component> comps = new List<Component>();

		public bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			comps.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			active = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator body;

			public float left;
		}

		List<Routine> routines = new List<Routine>();

		// Routines started this frame, which wait from the next frame on.
		List<Routine> started = new List<Routine>();

		public void StartCoroutine(IEnumerator body)
		{
			Routine r = new Routine { body = body };
			if (Next(r))
			{
				started.Add(r);
			}
		}

		bool Next(Routine r)
		{
			if (!r.body.MoveNext())
			{
				return false;
			}
			r.left = r.body.Current is WaitForSeconds w ? w.seconds : 0f;
			return true;
		}

		// Called by the host once a frame, after Update: resumes each routine whose wait has
		// passed in scaled time.
		public void RunCoroutines()
		{
			if (Time.timeScale > 0f)
			{
				foreach (Routine r in routines.ToArray())
				{
					r.left -= Time.deltaTime;
					if (r.left <= 0f && !Next(r))
					{
						routines.Remove(r);
					}
				}
			}
			routines.AddRange(started);
			started.Clear();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// No sound here: the clips played, for the host to show.
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;

		public Transform transform;

		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		// The keys the host holds down.
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;

		public const int SystemSetting = -2;
	}

	public static class Application
	{
		public static int loadedLevel;

		// The level last asked for; loading it is the host's part.
		public static string asked;

		public static void LoadLevel(string name)
		{
			asked = name;
		}

		public static void LoadLevel(int index)
		{
			asked = index.ToString();
		}
	}
}
