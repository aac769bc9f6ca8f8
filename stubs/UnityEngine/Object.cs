// Stand-in for the game engine's API (UnityEngine), written from what src/ calls: objects,
// components, transforms and scripts. Not the engine; see README.md and shared/engine.md.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Engine objects as plain C# objects: a flag makes a destroyed object equal to null, scene
	/// objects share one list, and scripts wake through Engine calls.
	/// </summary>
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Alive(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Clones the object with copies of its components, puts it in the scene, then wakes it.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			// The rotation argument is ignored and child objects are not cloned, unlike Unity,
			// which applies the rotation and copies the whole hierarchy.
			clone.transform.position = position;
			foreach (Component c in original.components) {
				if (c is Transform || !c) continue;
				clone.Attach((Component)c.MemberwiseClone());
			}
			foreach (Component c in clone.components.ToArray()) {
				if (c is MonoBehaviour b) Engine.Call(b, "Awake");
			}
			return clone;
		}

		// The object compares equal to null at once; it leaves the scene at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				foreach (Transform child in go.transform) Destroy(child.gameObject);
			}
			else if (obj is Component c) {
				c.destroyed = true;
				// The component leaves its object's list at once, unlike Unity, where it stays
				// until the frame ends.
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// A component passed here throws an invalid cast, unlike Unity, which keeps the
		/// component's game object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in Engine.objects) {
				if (!go) continue;
				foreach (Component c in go.components) {
					if (c is T found && c) return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			transform = Attach(new Transform());
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;

		internal T Attach<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Awake runs at once for an object in the scene; a prefab's scripts wake in their clones.
		public T AddComponent<T>() where T : Component, new() {
			T component = Attach(new T());
			if (inScene && component is MonoBehaviour b) Engine.Call(b, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T found && c) return found;
			}
			return null;
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(o => o && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 worldPosition;

		// Moving a transform moves its children by the same amount.
		public Vector3 position {
			get => worldPosition;
			set {
				Vector3 move = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += move;
			}
		}

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
		}
	}
}
