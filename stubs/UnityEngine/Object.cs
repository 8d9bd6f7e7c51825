// Stand-in for the Unity engine, which is not rebuilt here: objects, components, the transform
// hierarchy, activation and cloning, with only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference is false here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Only a GameObject can be cloned here, and a component throws InvalidCastException,
		/// whereas Unity clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) {
			return Engine.Clone((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Finds at most one T per object, the first that GetComponent gives, whereas Unity returns
		/// every active component of type T.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects) {
				T c = go.GetComponent<T>();
				if (c != null && go.activeInHierarchy) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) {
				Engine.behaviours.Add((MonoBehaviour)c);
			}
		}

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy {
			get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			self = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool value) {
			SetSelf(this, value);
			Engine.Refresh(this);
		}

		static void SetSelf(GameObject go, bool value) {
			go.self = value;
			foreach (Transform child in go.transform.children) {
				SetSelf(child.gameObject, value);
			}
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		/// <summary>
		/// A method that no component has is skipped silently, whereas Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.Call(c, methodName, value);
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual void CopyFrom(Component original, Dictionary<Object, Object> map) {
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, on, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return new Coroutine(this, routine);
		}

		// As Unity does, only public fields are copied; a reference into the original's hierarchy
		// is pointed at its clone.
		internal override void CopyFrom(Component original, Dictionary<Object, Object> map) {
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						f.SetValue(this, Remap(f.GetValue(original), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object[] array = value as Object[];
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(Remap(array[i], map), i);
				}
				return copy;
			}
			Object o = value as Object;
			Object clone;
			if (o != null && map.TryGetValue(o, out clone)) {
				return clone;
			}
			return value;
		}
	}

	public class Transform : Component {
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return p; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (p != null) {
					p.children.Remove(this);
				}
				p = value;
				if (p != null) {
					p.children.Add(this);
				}
				position = pos;
				rotation = rot;
				Engine.Refresh(gameObject);
			}
		}

		public Vector3 position {
			// The parent's scale is left out here, whereas Unity multiplies localPosition by the
			// parent's scale.
			get { return p == null ? localPosition : p.position + p.rotation * localPosition; }
			set { localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
		}

		public Quaternion rotation {
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right {
			get { return rotation * new Vector3(1, 0, 0); }
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public int GetChildCount() {
			return children.Count;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		internal override void CopyFrom(Component original, Dictionary<Object, Object> map) {
			Transform t = (Transform)original;
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}
}
