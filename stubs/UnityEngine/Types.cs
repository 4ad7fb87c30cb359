// Stand-in for Unity's value types, clock, input, application, screen, log, maths and
// attributes: only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Floor (float f)
		{
			return (float)Math.Floor (f);
		}
	}

	public static class Random
	{
		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : EngineHost.random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// Unity's float Range includes max, but here NextDouble stays below 1, so max itself
			// is never returned.
			return min + (float)EngineHost.random.NextDouble () * (max - min);
		}
	}

	public static class Time
	{
		public static float time { get { return EngineHost.time; } }

		public static float unscaledTime { get { return EngineHost.unscaledTime; } }

		public static float realtimeSinceStartup { get { return EngineHost.realtime; } }

		public static float timeScale { get { return EngineHost.timeScale; } set { EngineHost.timeScale = value; } }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown (string name)
		{
			return EngineHost.keyDown == name;
		}

		/// <summary>
		/// Only Escape is recognised, so any other key is never reported, unlike Unity, which
		/// tracks every key.
		/// </summary>
		public static bool GetKeyUp (KeyCode key)
		{
			return key == KeyCode.Escape && EngineHost.keyUp == "escape";
		}
	}

	public static class Application
	{
		/// <summary>
		/// This is fixed at false, whereas Unity gives true inside the Editor. The identifier and
		/// names below are also fixed.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static string identifier { get { return "com.example.game"; } }

		public static string productName { get { return "Game"; } }

		public static string companyName { get { return "Example"; } }

		public static string loadedLevelName { get { return EngineHost.sceneName; } }

		public static void LoadLevel (string name)
		{
			EngineHost.RequestScene (name);
		}

		/// <summary>
		/// Nothing is opened; the URL is only printed, while Unity hands it to the system.
		/// </summary>
		public static void OpenURL (string url)
		{
			EngineHost.Print ("url", url);
		}

		/// <summary>
		/// The app does not quit; only a log line and the Quitted flag are written.
		/// </summary>
		public static void Quit ()
		{
			EngineHost.Print ("log", "Application.Quit");
			EngineHost.Quitted = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280×720, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			EngineHost.Print ("log", "" + message);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum TextAnchor
	{
		UpperLeft,
		LowerCenter
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object wait;
		internal float until;
		internal bool done;

		internal bool Ready ()
		{
			if (wait is WaitForSeconds) {
				return EngineHost.time >= until;
			}
			Coroutine inner = wait as Coroutine;
			return inner == null || inner.done;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}
}
