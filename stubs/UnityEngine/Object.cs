// Engine stand-in (Unity): objects, game objects, components and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string object_name;
		internal bool destroyed;
		public virtual string name { get { return object_name; } set { object_name = value; } }

		public static bool operator ==(Object a, Object b) {
			bool a_gone = a is null || a.destroyed, b_gone = b is null || b.destroyed;
			return a_gone || b_gone ? a_gone && b_gone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { if (o) Engine.destroy_queue.Add(o); }

		public static Object Instantiate(Object original) {
			if (original is GameObject g) return copy_tree(g);
			if (original is Component c) return copy_tree(c.gameObject).components[c.gameObject.components.IndexOf(c)];
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null) {
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>Copies a hierarchy as the engine does: the serialized (public) fields, with
		/// references into the copied hierarchy pointed at the copies and plain [Serializable] classes,
		/// arrays and lists copied; other fields keep their initial values.</summary>
		static GameObject copy_tree(GameObject original) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = make_copies(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = original.transform.position;
			root.transform.localRotation = original.transform.rotation;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) {
					var to = (Component)pair.Value;
					if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
					for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (serialized(f)) f.SetValue(to, copy_value(f.GetValue(from), map));
				}
			if (!Engine.is_loading && root.activeInHierarchy) Engine.awake(root);
			return root;
		}

		static GameObject make_copies(GameObject original, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(original.name);
			go.tag = original.tag;
			go.active_self = original.active_self;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parent_to(parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform)) map[c] = go.attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in original.transform.children)
				make_copies(child.gameObject, go.transform, map);
			return go;
		}

		static bool serialized(FieldInfo f) {
			// Only public fields count in this stub. Unity also copies private fields marked
			// [SerializeField].
			return f.IsPublic && !f.IsNotSerialized && !f.IsInitOnly;
		}

		static object copy_value(object value, Dictionary<object, object> map) {
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object) return value;
			if (value is Array array) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(copy_value(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(copy_value(item, map));
				return copy;
			}
			if (!value.GetType().IsSerializable) return value;
			object plain = Activator.CreateInstance(value.GetType(), true);
			map[value] = plain;
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (serialized(f)) f.SetValue(plain, copy_value(f.GetValue(value), map));
			return plain;
		}
	}

	public enum PrimitiveType { Cube, Plane }

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active_self = true;
		/// <summary>A prefab registered for Resources: kept out of the scene.</summary>
		internal bool prefab;
		public Transform transform;
		/// <summary>
		/// Any string is accepted as a tag in this stub. Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = (Transform)attach(new Transform());
			Engine.objects.Add(this);
		}

		internal Component attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy {
			get { return active_self && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active_self = value;
			if (!was && activeInHierarchy && !Engine.is_loading) Engine.awake(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		/// <summary>
		/// This stub searches inactive children too. Unity's overload without arguments leaves out
		/// components on inactive children.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			var found = new List<T>(components.OfType<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = attach((Component)Activator.CreateInstance(type, true));
			if (activeInHierarchy && !Engine.is_loading) Engine.awake_component(c);
			return c;
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			else go.AddComponent<MeshCollider>().size = new Vector3(10, 0, 10);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>Scripts: the engine sends them Awake, Start, Update, FixedUpdate, LateUpdate, OnGUI
	/// and OnTriggerEnter (see Engine).</summary>
	public class MonoBehaviour : Behaviour { }

	public class Transform : Component, IEnumerable {
		Transform parent_transform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void parent_to(Transform p) {
			parent_transform?.children.Remove(this);
			parent_transform = p;
			p?.children.Add(this);
		}
		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parent_transform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parent_to(value);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
		public Vector3 lossyScale { get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); } }
		public Vector3 position {
			get { return parent_transform == null ? localPosition : parent_transform.TransformPoint(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
			set { localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 v) { position = position + rotation * v; }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
		public Transform FindChild(string child_name) { return children.Find(c => c.name == child_name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
