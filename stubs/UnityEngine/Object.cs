// Stand-in for the Unity engine's object model: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if(aNull || bNull) return aNull && bNull;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return id; }

		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		/// <summary>Active components of a type, in creation order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(GameObject go in Engine.all) {
				if(!go.activeInHierarchy) continue;
				foreach(Component c in go.components) {
					if(c is T t) found.Add(t);
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if(!active || destroyed) return false;
				Transform p = transform.parent;
				return p == null ? !asset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if(active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			Engine.FillEmpty(c);
			if(c is RectTransform && components.Count > 0) {
				Transform old = transform;
				((Transform)(Component)c).TakeOver(old);
				components[0] = c;
			} else {
				components.Add(c);
			}
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach(Component c in components) {
				if(c is T t) return t;
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name) {
			foreach(GameObject go in Engine.all) {
				if(go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach(GameObject go in Engine.all) {
				if(go.tag == tag && go.activeInHierarchy) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, notified, started;
	}

	public class Transform : Component {
		Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		internal void TakeOver(Transform old) {
			localPosition = old.localPosition;
			localScale = old.localScale;
			rotation = old.rotation;
			children = old.children;
			foreach(Transform child in children) child.parentField = this;
			parentField = old.parentField;
			if(parentField != null) parentField.children[parentField.children.IndexOf(old)] = this;
		}

		public Transform parent { get { return parentField; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name) {
			foreach(Transform child in children) {
				if(child.gameObject.name == name) return child;
			}
			return null;
		}

		public Vector3 lossyScale {
			get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentField == null ? localPosition : parentField.position + Vector3.Scale(parentField.lossyScale, localPosition); }
			set {
				if(parentField == null) { localPosition = value; return; }
				localPosition = Divide(value - parentField.position, parentField.lossyScale);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			Vector3 world = position, scale = lossyScale;
			if(parentField != null) parentField.children.Remove(this);
			parentField = newParent;
			if(newParent != null) newParent.children.Add(this);
			if(worldPositionStays) {
				position = world;
				localScale = Divide(scale, newParent == null ? Vector3.one : newParent.lossyScale);
			}
			Engine.Refresh(gameObject);
		}

		/// <summary>Component-wise a / b, 0 where b is 0.</summary>
		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}
}
