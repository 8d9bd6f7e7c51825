// Stand-in for the Unity engine's player loop: the host steps frames with Engine.Step, and the
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable) and coroutines run as Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static int frame;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Unloads the scene: every object is forgotten and the clock starts again.
		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
		}

		/// <summary>
		/// Only Start, Update, coroutines and LateUpdate run per step; Unity also sends
		/// FixedUpdate, OnGUI and rendering messages, which this stub never calls.
		/// </summary>
		public static void Step(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.on && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Run("Update");
			foreach (Coroutine c in routines.ToArray()) {
				c.Resume();
			}
			routines.RemoveAll(c => c.done);
			Run("LateUpdate");
		}

		static void Run(string message) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.on && b.started) {
					Call(b, message);
				}
			}
		}

		internal static void Call(Component c, string name, object arg = null) {
			string key = c.GetType().FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				m = Array.Find(c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) {
				return;
			}
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		// Awake the first time a behaviour's object is active in the hierarchy, then OnEnable;
		// OnDisable, and the end of its coroutines, when it stops being active.
		internal static void Refresh(GameObject go) {
			bool act = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.on == act) {
					continue;
				}
				b.on = act;
				if (act) {
					if (!b.awoken) {
						b.awoken = true;
						Call(b, "Awake");
					}
					Call(b, "OnEnable");
				} else {
					Call(b, "OnDisable");
					routines.ForEach(r => r.done |= r.owner == b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Refresh(child.gameObject);
			}
		}

		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) {
					((Component)pair.Value).CopyFrom((Component)pair.Key, map);
				}
			}
			Refresh(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.self = original.self;
			go.transform.p = parent;
			if (parent != null) {
				parent.children.Add(go.transform);
			}
			map[original.transform] = go.transform;
			map[original] = go;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(n);
					map[c] = n;
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
			frame = Engine.frame;
			Engine.routines.Add(this);
			Next();
		}

		internal void Resume() {
			if (done || frame == Engine.frame) {
				return;
			}
			object wait = routine.Current;
			if (wait is WaitForSeconds && Time.time < ((WaitForSeconds)wait).until
				|| wait is WWW && !((WWW)wait).isDone
				|| wait is Coroutine && !((Coroutine)wait).done) {
				return;
			}
			Next();
		}

		void Next() {
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				done = true;
			}
		}
	}

	public sealed class WaitForSeconds {
		internal float until;

		public WaitForSeconds(float seconds) {
			until = Time.time + seconds;
		}
	}

	// A real HTTP GET; the default proxy follows the http_proxy environment variable.
	public sealed class WWW {
		static HttpClient client = new HttpClient();
		Task<string> request;
		string failure;

		public WWW(string url) {
			request = Task.Run(async () => {
				try {
					return await client.GetStringAsync(url);
				} catch (Exception e) {
					failure = e.Message;
					return "";
				}
			});
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result : ""; } }
		public string error { get { return isDone ? failure : null; } }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static string GetString(string key) {
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}
}
