// Stand-in for Unity's object model (Unity itself is not available here): objects, game objects, components,
// transforms and behaviours, written from the game's callers. Host (Host.cs) drives them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object x, Object y) {
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		internal Object CloneRaw() { return (Object)MemberwiseClone(); }
		internal virtual void AfterClone() {}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = source.CloneTree(null, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Object o in map.Values) if (o is Component) Remap((Component)o, map);
			clone.name = source.name + "(Clone)";
			foreach (Object o in map.Values) if (o is GameObject) Host.AddToScene((GameObject)o);
			// Awake runs here only while Host.InFrame is set, whereas Unity calls Awake on each
			// active clone's behaviours during Instantiate itself.
			if (Host.InFrame) foreach (Object o in map.Values) if (o is MonoBehaviour) Host.Awake((MonoBehaviour)o);
			return map[original];
		}

		// as Unity's serialization does: references into the original's hierarchy point at the clone, null strings become ""
		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					Object target;
					if (f.FieldType == typeof(string) && v == null && f.IsPublic && !f.IsNotSerialized) f.SetValue(c, "");
					else if (v is Object && map.TryGetValue((Object)v, out target)) f.SetValue(c, target);
					else if (v is Object[]) {
						Object[] items = (Object[])((Object[])v).Clone();
						for (int i = 0; i < items.Length; i++) if (items[i] != null && map.TryGetValue(items[i], out target)) items[i] = target;
						f.SetValue(c, items);
					}
				}
		}

		public static void Destroy(Object obj) { if (obj != null) Host.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			// This marks the root of any object passed in, whereas Unity only keeps root objects
			// and warns and does nothing for a child.
			go.transform.root.gameObject.keep = true;
		}
	}

	public class ScriptableObject : Object {}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, prefab, keep, inScene;
		internal int order;
		Transform trans;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			this.name = name;
			trans = new Transform();
			Attach(trans);
			Host.AddToScene(this);
		}
		GameObject(string name, bool detached) { this.name = name; }

		public Transform transform { get { return trans; } }
		public bool active { get { return activeInHierarchy; } set { activeSelf = value; } }
		/// <summary>
		/// This only sets the flag, whereas Unity also calls OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool activeInHierarchy {
			get { return activeSelf && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		void Attach(Component c) { c.go = this; c.name = name; components.Add(c); }

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) { Type t = Host.FindType(type); return t == null ? null : GetComponent(t); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (Host.InFrame && c is MonoBehaviour && inScene) Host.Awake((MonoBehaviour)c);
			return c;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Host.Send(this, methodName, value, options == SendMessageOptions.RequireReceiver);
		}

		public static GameObject Find(string name) {
			// This matches the whole name only, whereas Unity also accepts a hierarchy path
			// separated by '/'.
			foreach (GameObject go in Host.Objects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			// An undefined tag gives an empty array in this stub, whereas Unity throws for a tag
			// that is not defined.
			foreach (GameObject go in Host.Objects()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			GameObject clone = new GameObject(name, true);
			clone.tag = tag; clone.activeSelf = activeSelf; clone.layer = layer;
			map[this] = clone;
			foreach (Component c in components) {
				if (c.destroyed) continue;
				Component copy;
				if (c is Transform) copy = clone.trans = new Transform();
				else {
					copy = (Component)c.CloneRaw();
					copy.AfterClone();
				}
				clone.Attach(copy);
				map[c] = copy;
			}
			clone.trans.SetParent(parent);
			clone.trans.localPosition = trans.localPosition;
			clone.trans.localRotation = trans.localRotation;
			clone.trans.localScale = trans.localScale;
			foreach (Transform child in trans.children.ToArray()) child.gameObject.CloneTree(clone.trans, map);
			return clone;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		internal override void AfterClone() { awoken = started = false; destroyed = false; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			return StartCoroutine((IEnumerator)Host.Call(this, Host.Method(GetType(), methodName), value));
		}
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform value) {
			Vector3 p = position; Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = p; rotation = r;
		}

		Vector3 Scaled(Vector3 v) { return new Vector3(v.x * lossyScale.x, v.y * lossyScale.y, v.z * lossyScale.z); }
		public Vector3 lossyScale {
			get {
				Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Scaled(p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
	}
}
