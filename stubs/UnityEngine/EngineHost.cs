// Stand-in for the Unity player loop: the scene's objects, Awake/Start/Update, Invoke,
// coroutines, SendMessage, scene loading and a fixed-step clock. Its public members are the
// host's own surface (build a scene, run frames, press a key, send focus, clear everything),
// which Unity itself does not have.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		const float Step = 0.02f;

		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Pending> invokes = new List<Pending> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<Action> later = new List<Action> ();
		static List<MonoBehaviour> toAwake = new List<MonoBehaviour> ();
		static bool loading;
		static string pendingScene;
		internal static string sceneName = string.Empty;
		internal static float time, unscaledTime, realtime, timeScale = 1;
		static bool away;
		internal static string keyDown, keyUp;
		static string keyPressed;
		internal static System.Random random = new System.Random (0);

		/// <summary>Builds a scene's objects by name; set by the host.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool Quitted { get; internal set; }

		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Every live object of the scene and of the kept ones, active or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return Live (); } }

		internal static IEnumerable<GameObject> Live ()
		{
			return objects.ToArray ().Where (g => g);
		}

		/// <summary>Destroys every object not kept, builds the named scene, then wakes it.</summary>
		public static void LoadScene (string name)
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (go && go.transform.parent == null && !go.kept) {
					Object.Destroy (go);
				}
			}
			sceneName = name;
			Print ("scene", name);
			loading = true;
			try {
				SceneBuilder (name);
			} finally {
				loading = false;
			}
			foreach (MonoBehaviour mb in toAwake.ToArray ()) {
				if (mb.gameObject.activeInHierarchy) {
					Wake (mb);
				}
			}
		}

		/// <summary>Runs the frames of so many seconds of unscaled time; while the app is away, only real time passes.</summary>
		public static void Run (float seconds)
		{
			if (away) {
				realtime += seconds;
				return;
			}
			// Unity's frames vary in length, but here each frame advances every clock by the fixed
			// Step, so Run(1) is 1 / 0.02 = 50 frames.
			int frames = (int)Math.Round (seconds / Step);
			for (int i = 0; i < frames && !Quitted; i++) {
				Frame ();
			}
		}

		/// <summary>The player pressed a key ("escape"): down on the next frame, up on the one after.</summary>
		public static void PressKey (string key)
		{
			keyPressed = key;
		}

		/// <summary>The app lost (false) or regained (true) the focus.</summary>
		public static void SendFocus (bool focus)
		{
			away = !focus;
			foreach (GameObject go in Live ()) {
				Send (go, "OnApplicationFocus", focus, true, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>Clears every object, the clock and the static state of the stand-ins and of these scripts, as a new start of the program; the saved prefs are read again from their file.</summary>
		public static void Reset (params Assembly[] scripts)
		{
			foreach (Assembly asm in scripts.Concat (new[] { typeof (EngineHost).Assembly })) {
				foreach (Type type in asm.GetTypes ().Where (t => !t.ContainsGenericParameters && t != typeof (EngineHost))) {
					foreach (FieldInfo f in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsLiteral && !f.IsInitOnly) {
							f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
						}
					}
				}
			}
			objects = new List<GameObject> ();
			invokes = new List<Pending> ();
			coroutines = new List<Coroutine> ();
			later = new List<Action> ();
			toAwake = new List<MonoBehaviour> ();
			pendingScene = keyDown = keyUp = keyPressed = null;
			sceneName = string.Empty;
			time = unscaledTime = realtime = 0;
			away = false;
			timeScale = 1;
			random = new System.Random (0);
			Quitted = false;
		}

		internal static void Print (string tag, string message)
		{
			Console.WriteLine ("[" + tag + "] " + message);
		}

		internal static void SendMessage (GameObject target, string name)
		{
			Send (target, name, null, false, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Later (Action action)
		{
			later.Add (action);
		}

		static void Frame ()
		{
			keyUp = keyDown;
			keyDown = keyPressed;
			keyPressed = null;
			time += Step * timeScale;
			unscaledTime += Step;
			realtime += Step;
			List<Action> answers = later;
			later = new List<Action> ();
			foreach (MonoBehaviour mb in Behaviours ().Where (b => !b.started)) {
				mb.started = true;
				object result = Call (mb, "Start", null);
				if (result is IEnumerator) {
					StartCoroutine (mb, (IEnumerator)result);
				}
			}
			// Only Start and Update are called each frame; Unity also calls FixedUpdate and
			// LateUpdate, which scripts never receive here.
			foreach (MonoBehaviour mb in Behaviours ().Where (b => b.started)) {
				if (mb) {
					Call (mb, "Update", null);
				}
			}
			foreach (Action answer in answers) {
				Guard (answer);
			}
			foreach (Pending p in invokes.ToArray ()) {
				if (p.at <= time) {
					invokes.Remove (p);
					if (p.owner) {
						if (Method (p.owner.GetType (), p.method, 0) == null) {
							Print ("error", "Trying to Invoke method: " + p.owner.GetType ().Name + "." + p.method + " couldn't be called.");
						} else {
							Call (p.owner, p.method, null);
						}
					}
				}
			}
			// Unity stops a behaviour's coroutines when its GameObject is deactivated; here a
			// coroutine is dropped only once its owner is destroyed, and it keeps resuming while
			// inactive.
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (!co.owner) {
					coroutines.Remove (co);
				} else if (co.Ready ()) {
					Resume (co);
				}
			}
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene (name);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return Live ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.ToArray ()).OfType<MonoBehaviour> ()
				.Where (b => b && b.awoken && b.enabled).ToArray ();
		}

		internal static void RequestScene (string name)
		{
			pendingScene = name;
		}

		internal static void Added (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) {
				return;
			}
			if (!loading && c.gameObject.activeInHierarchy) {
				Wake (mb);
			} else {
				toAwake.Add (mb);
			}
		}

		internal static void AwakeActive (GameObject go)
		{
			if (loading) {
				return;
			}
			foreach (MonoBehaviour mb in toAwake.ToArray ()) {
				if (mb && mb.gameObject.activeInHierarchy) {
					Wake (mb);
				}
			}
		}

		internal static bool BeginClone ()
		{
			bool was = loading;
			loading = true;
			return was;
		}

		internal static void EndClone (bool was)
		{
			loading = was;
			AwakeActive (null);
		}

		static void Wake (MonoBehaviour mb)
		{
			toAwake.Remove (mb);
			if (mb.awoken) {
				return;
			}
			mb.awoken = true;
			// Only Awake is called, while Unity calls OnEnable right after it; this stub never
			// calls OnEnable or OnDisable.
			Call (mb, "Awake", null);
		}

		internal static MethodInfo Method (Type type, string name, int args)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo found = t.GetMethods (AnyInstance).Where (m => m.Name == name && m.GetParameters ().Length <= args)
					.OrderByDescending (m => m.GetParameters ().Length).FirstOrDefault ();
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		static object Call (Component target, string name, object[] args)
		{
			MethodInfo m = Method (target.GetType (), name, args == null ? 0 : args.Length);
			if (m == null) {
				return null;
			}
			object result = null;
			Guard (() => result = m.Invoke (target, m.GetParameters ().Length == 0 ? null : args));
			return result;
		}

		internal static void Guard (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) {
					e = e.InnerException;
				}
				Print ("error", e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n').FirstOrDefault ()?.Trim ());
			}
		}

		internal static void Send (GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (Method (mb.GetType (), name, hasValue ? 1 : 0) != null) {
					received = true;
					Call (mb, name, hasValue ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Print ("error", "SendMessage " + name + " has no receiver!");
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push (routine);
			Resume (co);
			if (!co.done) {
				coroutines.Add (co);
			}
			return co;
		}

		static void Resume (Coroutine co)
		{
			co.wait = null;
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek ();
				bool more = false;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Guard (() => { throw e; });
					co.stack.Clear ();
					break;
				}
				if (!more) {
					co.stack.Pop ();
					continue;
				}
				if (top.Current is IEnumerator) {
					co.stack.Push ((IEnumerator)top.Current);
					continue;
				}
				co.wait = top.Current;
				WaitForSeconds w = co.wait as WaitForSeconds;
				if (w != null) {
					co.until = time + w.seconds;
				}
				return;
			}
			co.done = true;
			coroutines.Remove (co);
		}
	}
}
