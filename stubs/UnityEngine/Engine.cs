// Stand-in for Unity's engine services (Unity itself is not available here): time, input, screen, application,
// player prefs, coroutine yields, attributes, enums, and the audio, render, particle and text components, which keep
// their state and draw or sound nothing. Written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional, Japanese, Korean, French, German, Spanish, Unknown }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class YieldInstruction {}
	public sealed class WaitForEndOfFrame : YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal Coroutine waitFor;
		internal float until;
		internal int frame;
		internal bool done, endOfFrame;
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;
		internal static void Advance(float delta) { deltaTime = delta * timeScale; time += deltaTime; frameCount++; }
		internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; timeScale = 1; }
	}

	public static class Debug {
		/// <summary>
		/// This stub's body is empty, while Unity writes the message to its console and log.
		/// </summary>
		public static void Log(object message) {}
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static float dpi { get; private set; }
		internal static void Set(int w, int h, float d) { width = w; height = h; dpi = d; }
		/// <summary>
		/// This stub fixes the screen at 800 by 480 pixels and 160 dpi, unlike Unity, which reports
		/// the device's screen.
		/// </summary>
		static Screen() { Set(800, 480, 160); }
	}

	public struct Touch {
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		internal static bool held, wasHeld;
		static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		internal static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> pressedBefore = new HashSet<string>(), pressedNow = new HashSet<string>();
		static readonly List<Touch> touches = new List<Touch>();
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

		internal static void Reset() {
			held = wasHeld = down = up = false; mousePosition = Vector3.zero;
			buttons.Clear(); axes.Clear(); pressedBefore.Clear(); pressedNow.Clear(); touches.Clear(); fingers.Clear();
		}
		internal static void NextFrame() {
			down = held && !wasHeld; up = !held && wasHeld; wasHeld = held;
			pressedBefore = pressedNow;
			pressedNow = new HashSet<string>();
			foreach (KeyValuePair<string, bool> b in buttons) if (b.Value) pressedNow.Add(b.Key);
			List<Touch> next = new List<Touch>();
			foreach (Touch t in touches) if (!fingers.ContainsKey(t.fingerId) && t.phase != TouchPhase.Ended) next.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Ended });
			foreach (KeyValuePair<int, Vector2> f in fingers) {
				int old = touches.FindIndex(t => t.fingerId == f.Key && t.phase != TouchPhase.Ended);
				next.Add(new Touch { fingerId = f.Key, position = f.Value, phase = old < 0 ? TouchPhase.Began : touches[old].position.x == f.Value.x && touches[old].position.y == f.Value.y ? TouchPhase.Stationary : TouchPhase.Moved });
			}
			touches.Clear(); touches.AddRange(next);
		}
		internal static void SetTouch(int fingerId, Vector2 position) { fingers[fingerId] = position; }
		internal static void LiftTouch(int fingerId) { fingers.Remove(fingerId); }

		/// <summary>
		/// In this stub only button 0 can ever be pressed, while Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetButton(string buttonName) { return pressedNow.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return pressedNow.Contains(buttonName) && !pressedBefore.Contains(buttonName); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
	}

	public static class Application {
		public static SystemLanguage systemLanguage { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { Host.Load(name); }
		public static void LoadLevel(int index) { Host.Load(index); }
		/// <summary>
		/// This stub only records the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Host.LastURL = url; }
		public static void Quit() { Host.Quitted = true; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// This stub keeps values in memory only, so they are lost when the process ends, while
		/// Unity stores them on the device.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Handheld {
		public static void Vibrate() { Host.Vibrations++; }
	}

	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) {}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { name = "Texture2D"; }
	}
	public class Font : Object {}
	public class AudioClip : Object {}
	public class Material : Object {
		public Color color = Color.white;
		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : Color.black; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		internal override void AfterClone() { base.AfterClone(); if (own != null) { Color c = own.color; own = new Material { color = c }; } }
	}
	public class LineRenderer : Renderer {
		public List<Vector3> positions = new List<Vector3>();
		public Color startColor = Color.white, endColor = Color.white;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetPosition(int index, Vector3 position) {
			while (positions.Count <= index) positions.Add(Vector3.zero);
			positions[index] = position;
		}
		internal override void AfterClone() { base.AfterClone(); positions = new List<Vector3>(positions); }
	}
	public class Skybox : Behaviour {
		public Material material;
	}
	public class TextMesh : Component {
		public string text;
	}
	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, isPlaying;
		float playedAt;
		/// <summary>
		/// This stub counts from Play and reads 0 after Pause, unlike Unity, where time is the
		/// position in the clip and a pause keeps it.
		/// </summary>
		public float time { get { return isPlaying ? Time.time - playedAt : 0; } } // seconds since Play started the clip
		public void Play() { isPlaying = true; playedAt = Time.time; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// This stub plays nothing, while Unity plays the clip from a temporary source at that
		/// point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {}
	}

	public class ControllerColliderHit {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
