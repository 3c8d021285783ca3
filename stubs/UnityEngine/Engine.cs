// Stand-in for the engine's player loop (not the engine): the host and the tests register scenes,
// run frames of 0.02 s, press keys, report contacts and visibility, and read the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Every frame advances time by this fixed step, for Update as well as FixedUpdate. In
		/// Unity the frame time varies, and FixedUpdate can run zero or several times per frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static double time;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string scene;
		public static readonly List<string> log = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string levelToLoad;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Job> jobs = new List<Job>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static readonly ShareLog shareLog = message => Debug.Log(Marshal.PtrToStringUTF8(message));

		class Job {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public double at;
			public float rate;
			public bool done;
		}
		delegate void ShareLog(IntPtr message);

		// ShareController's native share sheet ("__Internal" on iOS) is the stand-in built from stubs/ShareSheet.c.
		static Engine() {
			NativeLibrary.SetDllImportResolver(typeof(Engine).Assembly, (library, assembly, path) => {
				if (library != "__Internal") return IntPtr.Zero;
				IntPtr handle = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libsharesheet.so"));
				Marshal.GetDelegateForFunctionPointer<ShareLog>(NativeLibrary.GetExport(handle, "setShareLog"))(Marshal.GetFunctionPointerForDelegate(shareLog));
				return handle;
			});
		}

		public static void Register(string sceneName, Action build) => scenes[sceneName] = build;
		public static GameObject Find(string name) =>
			objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? objects.FirstOrDefault(o => o.name == name);
		public static IEnumerable<T> FindAll<T>() where T : Component => objects.SelectMany(o => o.components.OfType<T>()).ToArray();
		public static void Press(KeyCode key) => pressed.Add(key);

		// OnCollisionEnter to both sides, or OnTriggerEnter when either collider is a trigger; with end, OnCollisionExit.
		public static void Contact(GameObject a, GameObject b, bool end = false) {
			if (!Touchable(a) || !Touchable(b)) return;
			// Unlike Unity, a contact needs no rigidbody on either side. Ending a trigger contact
			// also sends OnCollisionExit here, where Unity would send OnTriggerExit.
			bool trigger = !end && (a.collider && a.collider.isTrigger || b.collider && b.collider.isTrigger);
			foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) }) {
				self.SendMessage(trigger ? "OnTriggerEnter" : end ? "OnCollisionExit" : "OnCollisionEnter",
					trigger ? other.collider : new Collision { gameObject = other });
			}
		}
		static bool Touchable(GameObject o) => o && o.activeInHierarchy && (!o.collider || o.collider.enabled);

		public static void View(GameObject o, bool visible) {
			o.renderer.isVisible = visible;
			o.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Step();
		}

		public static void Step() {
			time += deltaTime;
			keys = pressed;
			pressed = new HashSet<KeyCode>();
			Each(b => !b.started, b => { b.started = true; Call(b, "Start"); });
			Each(b => b.started, b => Call(b, "FixedUpdate"));
			foreach (Rigidbody body in FindAll<Rigidbody>()) {
				if (body && body.gameObject.activeInHierarchy) body.Step(deltaTime);
			}
			Each(b => b.started, b => Call(b, "Update"));
			foreach (Job job in jobs.ToArray()) {
				if (job.done || !job.owner || time < job.at - 1e-6) continue;
				if (job.routine != null) {
					Advance(job);
				}
				else {
					job.at += job.rate;
					Call(job.owner, job.name);
				}
			}
			jobs.RemoveAll(j => j.done || !j.owner);
			keys.Clear();
			foreach ((Object obj, double at) in doomed.ToArray()) {
				if (time >= at - 1e-6) {
					doomed.Remove((obj, at));
					Remove(obj);
				}
			}
			if (levelToLoad != null) Load();
		}

		static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act) {
			foreach (MonoBehaviour b in FindAll<MonoBehaviour>()) {
				if (b && b.awoken && b.enabled && b.gameObject.activeInHierarchy && when(b)) act(b);
			}
		}

		// Destroys all that DontDestroyOnLoad did not keep, then builds the scene; Awake waits for the builder.
		static void Load() {
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject o in objects.ToArray()) {
				Transform root = o.transform;
				while (root.parent) root = root.parent;
				if (!root.gameObject.kept) Remove(o);
			}
			scene = name;
			Debug.Log("load " + name);
			building = true;
			try {
				scenes[name]();
			}
			finally {
				building = false;
			}
			foreach (GameObject o in objects.ToArray()) AwakeAll(o);
		}

		public static void Reset() {
			foreach (GameObject o in objects.ToArray()) Remove(o);
			jobs.Clear();
			doomed.Clear();
			log.Clear();
			pressed.Clear();
			PlayerPrefs.prefs.Clear();
			Random.generator = new System.Random(1);
			RenderSettings.skybox = null;
			RenderSettings.ambientLight = Color.white;
			time = 0;
			platform = RuntimePlatform.LinuxPlayer;
			levelToLoad = scene = null;
		}

		internal static void Awake(MonoBehaviour b) {
			if (building || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}
		internal static void AwakeAll(GameObject o) {
			foreach (MonoBehaviour b in o.GetComponentsInChildren<MonoBehaviour>()) {
				if (b.gameObject.activeInHierarchy) Awake(b);
			}
		}

		internal static object Call(MonoBehaviour b, string name, object arg = null) {
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				}
				methods[(b.GetType(), name)] = m;
			}
			if (m == null) return null;
			try {
				ParameterInfo[] ps = m.GetParameters();
				// Unlike Unity's SendMessage, a string argument is converted to the method's
				// parameter type. This lets typed words such as "3" reach an int parameter.
				if (ps.Length > 0 && arg is string && ps[0].ParameterType != typeof(string)) {
					arg = Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture);
				}
				return m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
			}
			catch (Exception e) {
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Debug.Log("exception in " + b.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message);
				return null;
			}
		}

		internal static void Start(MonoBehaviour owner, string name, IEnumerator routine) {
			if (routine == null) return;
			Job job = new Job { owner = owner, name = name, routine = routine };
			jobs.Add(job);
			Advance(job);
		}
		internal static void Repeat(MonoBehaviour owner, string name, float delay, float rate) =>
			jobs.Add(new Job { owner = owner, name = name, at = time + delay, rate = rate });
		internal static void Stop(MonoBehaviour owner, string name, bool coroutine) {
			foreach (Job job in jobs) {
				if (job.owner == owner && job.name == name && (job.routine != null) == coroutine) job.done = true;
			}
		}
		static void Advance(Job job) {
			try {
				job.done = !job.routine.MoveNext();
			}
			catch (Exception e) {
				Debug.Log("exception in " + job.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
				job.done = true;
			}
			WaitForSeconds wait = job.done ? null : job.routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds resumes on the next step, including a nested
			// coroutine, which Unity would wait for.
			job.at = time + (wait != null ? wait.seconds : deltaTime / 2);
		}

		internal static void Destroy(Object obj, float t) {
			if (obj) doomed.Add((obj, time + t));
		}
		static void Remove(Object obj) {
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject o = (GameObject)obj;
			foreach (Transform child in o.transform.children.ToArray()) Remove(child.gameObject);
			foreach (Component part in o.components) part.destroyed = true;
			if (o.transform.parentTransform) o.transform.parentTransform.children.Remove(o.transform);
			objects.Remove(o);
		}

		// Instantiate: an active copy at the root, its children and components copied.
		internal static GameObject Clone(GameObject original) {
			GameObject copy = Copy(original);
			copy.transform.parentTransform = null;
			copy.SetActive(true);
			AwakeAll(copy);
			return copy;
		}
		static GameObject Copy(GameObject original) {
			GameObject copy = (GameObject)original.Copy();
			copy.components = new List<Component>();
			foreach (Component part in original.components) {
				Component c = (Component)part.Copy();
				c.gameObject = copy;
				if (c is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(c);
			}
			copy.transform.children = new List<Transform>();
			foreach (Transform child in original.transform.children) {
				GameObject c = Copy(child.gameObject);
				c.transform.parentTransform = copy.transform;
				copy.transform.children.Add(c.transform);
			}
			objects.Add(copy);
			return copy;
		}
	}
}
