// Stand-in for the Unity 4 engine (not the engine): objects, components, scripts and transforms,
// with only the members that the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		internal Object Copy() => (Object)MemberwiseClone();
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object obj) {
			Transform t = obj is Component c ? c.transform : ((GameObject)obj).transform;
			while (t.parent) t = t.parent;
			t.gameObject.kept = true;
		}
		/// <summary>
		/// The cast to GameObject means a Component passed here throws InvalidCastException,
		/// whereas Unity clones the component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (activeInHierarchy) Engine.AwakeAll(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) Engine.Awake(b);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// This walks inactive children too, unlike Unity, whose GetComponentsInChildren skips
		/// inactive objects unless asked to include them; the object's own components come first,
		/// then each child's subtree in child order.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		public bool CompareTag(string tag) => this.tag == tag;
		// Private methods too; with no argument given, a method that takes one gets null.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			// options is ignored, so a message that no script handles passes silently, where Unity
			// with RequireReceiver reports an error.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
		}
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.Start(this, null, routine);
		// Only a coroutine started by name can be stopped by name.
		public void StartCoroutine(string methodName, object value = null) =>
			Engine.Start(this, methodName, Engine.Call(this, methodName, value) as IEnumerator);
		public void StopCoroutine(string methodName) => Engine.Stop(this, methodName, true);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Engine.Stop(this, methodName, false);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
			set => localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value;
		}
		public Quaternion rotation {
			get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
			set => localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
		}
		/// <summary>
		/// This is write-only here, where Unity's eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;
		// Keeps the world position, as in Unity.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// This matches direct children by exact name only; Unity's FindChild also follows a
		/// slash-separated path to deeper children.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
