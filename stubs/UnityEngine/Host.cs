// Stand-in for the Unity player (Unity itself is not available here): the host's frame driver. It keeps the scene,
// steps frames (Awake, Start, Update, coroutines and Invoke, animation, triggers and mouse, OnGUI, end-of-frame
// destroys and level loads), sends messages by reflection, takes the host's input and lets it read the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Drawing {
		public string kind, text;
		public Rect rect;
		public Texture texture;
		public override string ToString() { return kind + " " + (text ?? (texture == null ? "" : texture.name)); }
	}

	public static class Host {
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> levels = new List<string>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static int nextOrder;
		static string pendingLevel;
		static GameObject mouseTarget;

		public static bool InFrame { get; private set; }
		public static readonly List<Drawing> Drawn = new List<Drawing>();
		public static readonly List<string> Errors = new List<string>();
		public static string LastURL;
		public static bool Quitted;
		public static int Vibrations;

		class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		public static void Reset() {
			foreach (GameObject go in scene) Kill(go);
			scene.Clear(); doomed.Clear(); builders.Clear(); levels.Clear(); routines.Clear(); invokes.Clear();
			touching.Clear(); Drawn.Clear(); Errors.Clear();
			pendingLevel = null; mouseTarget = null; LastURL = null; Quitted = false; Vibrations = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); GUI.Reset();
			Application.loadedLevelName = null; Application.loadedLevel = -1; Application.systemLanguage = SystemLanguage.English;
			Screen.Set(800, 480, 160);
			AudioListener.volume = 1;
		}

		public static void SetScreen(int width, int height, float dpi) { Screen.Set(width, height, dpi); }
		public static void SetLanguage(SystemLanguage language) { Application.systemLanguage = language; }

		// scenes
		public static void Register(string level, Action build) { builders[level] = build; if (!levels.Contains(level)) levels.Add(level); }
		public static void Load(string level) { pendingLevel = level; if (!InFrame) LoadPending(); }
		internal static void Load(int index) { Load(levels[index]); }
		static void LoadPending() {
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in scene.ToArray()) if (!go.transform.root.gameObject.keep) Kill(go);
			scene.RemoveAll(go => go.destroyed);
			touching.Clear();
			Application.loadedLevelName = level;
			Application.loadedLevel = levels.IndexOf(level);
			Action build;
			if (builders.TryGetValue(level, out build)) build();
		}

		internal static void AddToScene(GameObject go) { go.inScene = true; go.order = nextOrder++; scene.Add(go); }
		public static GameObject Prefab(GameObject go) {
			go.prefab = true; go.inScene = false; scene.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}
		public static List<GameObject> Objects() { return scene.FindAll(go => !go.destroyed); }
		public static List<T> FindAll<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Objects()) if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add((T)c);
			return found;
		}

		internal static void Destroy(Object obj) { if (!doomed.Exists(o => ReferenceEquals(o, obj))) doomed.Add(obj); }
		static void Kill(GameObject go) {
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Kill(c);
			go.destroyed = true;
			foreach (Transform child in go.transform) Kill(child.gameObject);
		}
		static void Kill(Component c) {
			if (c.destroyed) return;
			if (c is MonoBehaviour && c.awoken) Message((MonoBehaviour)c, "OnDestroy", null);
			c.destroyed = true;
		}

		// frames
		public static void Step(float delta = 0.02f) {
			InFrame = true;
			Time.Advance(delta);
			Input.NextFrame();
			foreach (MonoBehaviour b in Behaviours()) Awake(b);
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && !b.started) { b.started = true; Message(b, "Start", null); }
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && !b.destroyed) Message(b, "Update", null);
			RunCoroutines(false);
			RunInvokes();
			foreach (Animation a in FindAll<Animation>()) a.Advance(Time.deltaTime);
			Triggers();
			MouseMessages();
			GUI.NextFrame();
			Drawn.Clear();
			// Unity calls OnGUI at least twice a frame, for the layout and repaint events and once
			// more per input event; this stub calls it once per enabled behaviour per frame and
			// resets GUI state before each call.
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && !b.destroyed) { GUI.Reset(); Message(b, "OnGUI", null); }
			RunCoroutines(true);
			InFrame = false;
			while (doomed.Count > 0) {
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o is GameObject) Kill((GameObject)o);
				else if (o is Component) { Kill((Component)o); ((Component)o).go.components.RemoveAll(c => ReferenceEquals(c, o)); }
			}
			scene.RemoveAll(go => go.destroyed);
			if (pendingLevel != null) LoadPending();
		}
		public static void Run(float seconds, float delta = 0.02f) {
			for (float t = 0; t < seconds; t += delta) Step(delta);
		}
		public static bool RunUntil(Func<bool> done, float seconds = 30, float delta = 0.02f) {
			for (float t = 0; t < seconds; t += delta) { if (done()) return true; Step(delta); }
			return done();
		}

		static List<MonoBehaviour> Behaviours() { return FindAll<MonoBehaviour>(); }
		internal static void Awake(MonoBehaviour b) { if (!b.awoken) { b.awoken = true; Message(b, "Awake", null); } }

		// messages
		internal static MethodInfo Method(Type type, string name) {
			MethodInfo m;
			Tuple<Type, string> key = Tuple.Create(type, name);
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			return methods[key] = m;
		}
		internal static object Call(MonoBehaviour target, MethodInfo m, object value) {
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) args[0] = value is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, ps[0].ParameterType) : value;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Error(target.GetType().Name + "." + m.Name + ": " + Describe(e.InnerException)); return null; }
		}
		internal static bool Message(MonoBehaviour target, string name, object value) {
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			IEnumerator routine = Call(target, m, value) as IEnumerator;
			if (routine != null) StartCoroutine(target, routine);
			return true;
		}
		internal static void Send(GameObject go, string name, object value, bool requireReceiver) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) received |= Message((MonoBehaviour)c, name, value);
			if (!received && requireReceiver) Error("SendMessage " + name + " has no receiver on " + go.name);
		}
		static string Describe(Exception e) { string[] lines = e.ToString().Split('\n'); return lines[0] + (lines.Length > 1 ? lines[1] : ""); }
		internal static void Error(string message) { Errors.Add(message); Console.Error.WriteLine(message); }

		internal static Type FindType(string name) {
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type candidate in a.GetTypes())
					if (candidate.Name == name && typeof(Component).IsAssignableFrom(candidate) && (candidate.Namespace == null || candidate.Namespace == "UnityEngine")) t = candidate;
			return types[name] = t;
		}

		// coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			routines.Add(co);
			Resume(co);
			return co;
		}
		static void Resume(Coroutine co) {
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Error(co.owner.GetType().Name + " coroutine: " + Describe(e)); more = false; }
			co.waitFor = null; co.endOfFrame = false; co.until = 0; co.frame = Time.frameCount;
			if (!more) { co.done = true; return; }
			object current = co.routine.Current;
			// Only these yield types get a wait of their own; anything else, such as an
			// AsyncOperation or WaitForFixedUpdate, resumes next frame, whereas Unity waits for
			// the operation to finish or for the next physics step.
			if (current is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is WaitForEndOfFrame) co.endOfFrame = true;
			else if (current is Coroutine) co.waitFor = (Coroutine)current;
			else if (current is IEnumerator) co.waitFor = StartCoroutine(co.owner, (IEnumerator)current);
		}
		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine co in routines.ToArray()) {
				if (co.done) continue;
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.endOfFrame != endOfFrame || (co.waitFor != null && !co.waitFor.done)) continue;
				if (!endOfFrame && (Time.time < co.until || Time.frameCount <= co.frame)) continue;
				Resume(co);
			}
			routines.RemoveAll(co => co.done);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) {
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) {
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Exists(i => i.owner == (object)owner && i.method == method); }
		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (i.owner == null) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.at += Mathf.Max(i.repeat, 0.0001f);
				if (i.owner.gameObject.activeInHierarchy) Message(i.owner, i.method, null);
			}
		}

		// physics messages
		static void Triggers() {
			// Here an overlap plus a trigger on either side is enough; Unity also needs a
			// Rigidbody on at least one of the two objects before it sends any trigger message.
			List<Collider> all = FindAll<Collider>().FindAll(c => c.enabled);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add(Tuple.Create(a, b));
				}
			foreach (Tuple<Collider, Collider> pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (Tuple<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null) Touch(pair, "OnTriggerExit");
			touching = now;
		}
		static void Touch(Tuple<Collider, Collider> pair, string message) {
			pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}
		/// <summary>
		/// Only OnMouseDown and OnMouseUp reach the clicked object here; Unity also sends
		/// OnMouseUpAsButton, OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit.
		/// </summary>
		static void MouseMessages() {
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
				mouseTarget = hit.collider.gameObject;
				mouseTarget.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetMouseButtonUp(0) && mouseTarget != null) {
				mouseTarget.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
				mouseTarget = null;
			}
		}

		// input
		public static void Press(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Input.held = true; }
		public static void Release() { Input.held = false; }
		public static void Click(float x, float y, float delta = 0.02f) { Press(x, y); Step(delta); Release(); Step(delta); }
		public static void Click(Rect screenRect) { Click(screenRect.x + screenRect.width / 2, screenRect.y + screenRect.height / 2); }
		public static void Click(GUIElement element) { Click(element.GetScreenRect()); }
		public static bool ClickText(string text) {
			Drawing d = Drawn.FindLast(x => x.text == text);
			if (d == null) return false;
			Click(d.rect.x + d.rect.width / 2, Screen.height - (d.rect.y + d.rect.height / 2));
			return true;
		}
		public static void Touch(int fingerId, float x, float y) { Input.SetTouch(fingerId, new Vector2(x, y)); }
		public static void Lift(int fingerId) { Input.LiftTouch(fingerId); }
		public static void SetButton(string name, bool down) { Input.buttons[name] = down; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		// the screen as drawn: OnGUI output, then the shown GUIText texts
		public static List<string> Shown() {
			List<string> shown = new List<string>();
			foreach (Drawing d in Drawn) if (!string.IsNullOrEmpty(d.text)) shown.Add(d.text);
			foreach (GUIText t in FindAll<GUIText>()) if (t.enabled && !string.IsNullOrEmpty(t.text)) shown.Add(t.text);
			return shown;
		}
	}
}
